// Stands in for ChartDirector's Chart class (netchartdir.dll): the colour constants, the .NET
// colour conversion and the licence-code call that 007_DiskMonitor uses.
using System;
using System.Drawing;

namespace ChartDirector
{
    public class Chart
    {
        /// <summary>The first data colour of the chart's palette; 0xffffXXXX values name palette entries.</summary>
        public const int DataColor = unchecked((int)0xffff0008);
        /// <summary>Alpha byte 0xFF: fully transparent (ChartDirector colours count transparency, not opacity).</summary>
        public const int Transparent = unchecked((int)0xff000000);
        public const int DefaultShading = 0;
        public const int Left = 4;

        private static string licenseCode;

        public static void setLicenseCode(string licCode)
        {
            licenseCode = licCode;
        }

        public static int CColor(Color c)
        {
            return ((255 - c.A) << 24) | (c.R << 16) | (c.G << 8) | c.B;
        }

        internal static Color ToColor(int c, int[] palette)
        {
            if (((uint)c >> 16) == 0xffff && palette.Length > 0)
            {
                c = palette[Math.Max(c - DataColor, 0) % palette.Length];
            }
            return Color.FromArgb(255 - ((c >> 24) & 0xff), (c >> 16) & 0xff, (c >> 8) & 0xff, c & 0xff);
        }
    }
}

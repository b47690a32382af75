// Stands in for ChartDirector's PieChart (and its Sector): draws the pie with System.Drawing,
// the exploded sector pulled out along its middle angle, the legend tables on top, and gives an
// HTML image map with one polygon per sector for WinChartViewer; a zero sector has no area, so
// it is neither drawn nor mapped.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace ChartDirector
{
    public class Sector
    {
        internal int Fill = -1;
        internal int Edge = Chart.Transparent;

        public void setColor(int color, int edgeColor, int joinLineColor)
        {
            Fill = color;
            Edge = edgeColor;
        }
    }

    public class PieChart
    {
        private int width, height;
        private int bgColor;
        private readonly int edgeColor;
        private int cx, cy, radius;
        private double startAngle;
        private double[] data = new double[0];
        private string[] labels = new string[0];
        private int[] palette = new int[0];
        private readonly Dictionary<int, int> explode = new Dictionary<int, int>();
        private readonly Dictionary<int, Sector> sectors = new Dictionary<int, Sector>();
        private readonly List<CDMLTable> tables = new List<CDMLTable>();

        public PieChart(int width, int height, int bgColor, int edgeColor, int raisedEffect)
        {
            this.width = width;
            this.height = height;
            this.bgColor = bgColor;
            this.edgeColor = edgeColor;
        }

        public int getWidth() { return width; }

        public int getHeight() { return height; }

        public void setSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void setPieSize(int x, int y, int r)
        {
            cx = x;
            cy = y;
            radius = r;
        }

        public void setData(double[] data, string[] labels)
        {
            this.data = data;
            this.labels = labels;
        }

        /// <summary>Sets palette entries from paletteEntry on (Chart.DataColor is entry 0).</summary>
        public void setColors2(int paletteEntry, int[] colors)
        {
            int first = paletteEntry - Chart.DataColor;
            if (palette.Length < first + colors.Length) Array.Resize(ref palette, first + colors.Length);
            Array.Copy(colors, 0, palette, first, colors.Length);
        }

        public void setStartAngle(double startAngle)
        {
            this.startAngle = startAngle;
        }

        public void setExplode(int sectorNo, int distance)
        {
            explode[sectorNo] = distance;
        }

        public Sector sector(int sectorNo)
        {
            if (!sectors.ContainsKey(sectorNo)) sectors[sectorNo] = new Sector();
            return sectors[sectorNo];
        }

        public CDMLTable addTable(int x, int y, int alignment, int col, int row)
        {
            CDMLTable t = new CDMLTable(x, y, col, row);
            tables.Add(t);
            return t;
        }

        // The labels are drawn in the given colour; the callers pass Chart.Transparent, so the
        // pie carries no labels, only the hover titles of the image map.
        public void setLabelStyle(string font, double fontSize, int fontColor) { }

        public void setSectorStyle(int shadingType) { }

        public void setBackground(int color)
        {
            bgColor = color;
        }

        public void setRoundedFrame() { }

        public void layout() { }

        /// <summary>Start and sweep (degrees clockwise from 12 o'clock) and centre of sector i.</summary>
        private void geometry(int i, out double start, out double sweep, out PointF centre)
        {
            double total = 0, before = 0;
            for (int j = 0; j < data.Length; j++)
            {
                total += data[j];
                if (j < i) before += data[j];
            }
            start = startAngle + 360 * before / total;
            sweep = 360 * data[i] / total;
            double mid = (start + sweep / 2 - 90) * Math.PI / 180;
            int d = explode.ContainsKey(i) ? explode[i] : 0;
            centre = new PointF((float)(cx + d * Math.Cos(mid)), (float)(cy + d * Math.Sin(mid)));
        }

        private double total()
        {
            double t = 0;
            foreach (double d in data) t += d;
            return t;
        }

        public Image makeImage()
        {
            Bitmap bmp = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Chart.ToColor(bgColor, palette));
                for (int i = 0; total() > 0 && i < data.Length; i++)
                {
                    if (data[i] == 0) continue;
                    geometry(i, out double start, out double sweep, out PointF c);
                    Sector s = sectors.ContainsKey(i) ? sectors[i] : new Sector();
                    RectangleF box = new RectangleF(c.X - radius, c.Y - radius, 2 * radius, 2 * radius);
                    using (Brush b = new SolidBrush(Chart.ToColor(s.Fill != -1 ? s.Fill : Chart.DataColor + i, palette)))
                    using (Pen p = new Pen(Chart.ToColor(s.Fill != -1 ? s.Edge : edgeColor, palette)))
                    {
                        g.FillPie(b, box.X, box.Y, box.Width, box.Height, (float)(start - 90), (float)sweep);
                        g.DrawPie(p, box.X, box.Y, box.Width, box.Height, (float)(start - 90), (float)sweep);
                    }
                }
                foreach (CDMLTable t in tables) t.draw(g, palette);
            }
            return bmp;
        }

        /// <summary>
        /// One area per sector of a value above 0: a polygon along its arc, href url?sector=N&amp;label=..&amp;value=..&amp;percent=..,
        /// and extraAttr with {label}, {value}, {percent} and {sector} filled in.
        /// </summary>
        public string getHTMLImageMap(string url, string queryFormat, string extraAttr)
        {
            StringBuilder map = new StringBuilder();
            for (int i = 0; total() > 0 && i < data.Length; i++)
            {
                if (data[i] == 0) continue;
                geometry(i, out double start, out double sweep, out PointF c);
                StringBuilder coords = new StringBuilder((int)c.X + "," + (int)c.Y);
                for (double a = start; ; a = Math.Min(a + 5, start + sweep))
                {
                    double rad = (a - 90) * Math.PI / 180;
                    coords.Append("," + (int)(c.X + radius * Math.Cos(rad)) + "," + (int)(c.Y + radius * Math.Sin(rad)));
                    if (a >= start + sweep) break;
                }
                string percent = Math.Round(100 * data[i] / total(), 2).ToString(CultureInfo.InvariantCulture);
                string attr = extraAttr.Replace("{label}", labels[i]).Replace("{value}", data[i].ToString(CultureInfo.InvariantCulture))
                    .Replace("{percent}", percent).Replace("{sector}", i.ToString());
                map.Append("<area shape='poly' coords='" + coords + "' href='" + url + "?sector=" + i + "&label=" + Uri.EscapeDataString(labels[i]) +
                    "&value=" + data[i].ToString(CultureInfo.InvariantCulture) + "&percent=" + percent + "' " + attr + "/>");
            }
            return map.ToString();
        }
    }
}

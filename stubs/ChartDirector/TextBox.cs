// Stands in for ChartDirector's TextBox: the style of a table, column or row (font, margins and
// background) as 007_DiskMonitor sets it.
namespace ChartDirector
{
    public class TextBox
    {
        internal string FontName;
        internal double FontSize;
        internal int Background = Chart.Transparent;
        internal int[] Margin;

        public void setFontStyle(string font)
        {
            FontName = font;
        }

        public void setFontSize(double fontSize)
        {
            FontSize = fontSize;
        }

        public void setAlignment(int a)
        {
        }

        public void setBackground(int color, int edgeColor = Chart.Transparent)
        {
            Background = color;
        }

        public void setMargin(int leftMargin, int rightMargin, int topMargin, int bottomMargin)
        {
            Margin = new[] { leftMargin, rightMargin, topMargin, bottomMargin };
        }
    }
}

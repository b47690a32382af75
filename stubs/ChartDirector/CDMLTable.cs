// Stands in for ChartDirector's CDMLTable: a grid of CDML texts placed on a chart. The CDML tags
// are read for the block width, the font colour and an image file; the rest is drawn as text.
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

namespace ChartDirector
{
    public class CDMLTable
    {
        private int x, y;
        private readonly int cols, rows;
        private readonly string[,] texts;
        private readonly TextBox style = new TextBox { FontName = "Arial", FontSize = 8 };
        private readonly TextBox[] colStyles, rowStyles;

        internal CDMLTable(int x, int y, int cols, int rows)
        {
            this.x = x;
            this.y = y;
            this.cols = cols;
            this.rows = rows;
            texts = new string[cols, rows];
            colStyles = new TextBox[cols];
            rowStyles = new TextBox[rows];
            for (int i = 0; i < cols; i++) colStyles[i] = new TextBox();
            for (int i = 0; i < rows; i++) rowStyles[i] = new TextBox();
        }

        public void setPos(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public TextBox setText(int col, int row, string text)
        {
            texts[col, row] = text;
            return colStyles[col];
        }

        public TextBox getStyle() { return style; }

        public TextBox getColStyle(int col) { return colStyles[col]; }

        public TextBox getRowStyle(int row) { return rowStyles[row]; }

        private Font font()
        {
            return new Font(style.FontName, (float)style.FontSize);
        }

        private int[] margin(int col)
        {
            return colStyles[col].Margin ?? new[] { 3, 3, 1, 1 };
        }

        private static string tag(string cdml, string name)
        {
            Match m = Regex.Match(cdml ?? "", name + "=([^,*]*)");
            return m.Success ? m.Groups[1].Value : null;
        }

        private static string plain(string cdml)
        {
            return Regex.Replace(cdml ?? "", @"<\*.*?\*>", "").Trim();
        }

        private int colWidth(int col)
        {
            int w = 0;
            using (Font f = font())
            {
                for (int r = 0; r < rows; r++)
                {
                    string width = tag(texts[col, r], "width");
                    w = Math.Max(w, width != null ? int.Parse(width) : (int)Math.Ceiling(measure(plain(texts[col, r]), f)));
                }
            }
            return w + margin(col)[0] + margin(col)[1];
        }

        public int getRowHeight(int row)
        {
            int h = 0;
            using (Font f = font())
            {
                for (int c = 0; c < cols; c++)
                {
                    h = Math.Max(h, (int)Math.Ceiling(f.GetHeight(96)) + margin(c)[2] + margin(c)[3]);
                }
            }
            return h;
        }

        public int getWidth()
        {
            int w = 0;
            for (int c = 0; c < cols; c++) w += colWidth(c);
            return w;
        }

        public int getHeight()
        {
            int h = 0;
            for (int r = 0; r < rows; r++) h += getRowHeight(r);
            return h;
        }

        internal void draw(Graphics g, int[] palette)
        {
            int width = getWidth();
            int top = y;
            using (Font f = font())
            {
                for (int r = 0; r < rows; r++)
                {
                    int height = getRowHeight(r);
                    using (Brush b = new SolidBrush(Chart.ToColor(rowStyles[r].Background, palette)))
                    {
                        g.FillRectangle(b, x, top, width, height);
                    }
                    int left = x;
                    for (int c = 0; c < cols; c++)
                    {
                        int cw = colWidth(c);
                        int[] m = margin(c);
                        string text = texts[c, r];
                        int textLeft = left + m[0];
                        string img = tag(text, "img");
                        if (img != null && File.Exists(img))
                        {
                            using (Image i = Image.FromFile(img))
                            {
                                g.DrawImage(i, textLeft, top + (height - i.Height) / 2);
                                textLeft += i.Width;
                            }
                        }
                        string color = tag(text, "color");
                        using (Brush b = new SolidBrush(Chart.ToColor(color != null ? Convert.ToInt32(color, 16) : 0, palette)))
                        {
                            g.DrawString(plain(text), f, b, new RectangleF(textLeft, top + m[2], left + cw - m[1] - textLeft, height - m[2] - m[3]),
                                new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter });
                        }
                        left += cw;
                    }
                    top += height;
                }
            }
        }

        private static float measure(string text, Font f)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                return g.MeasureString(text, f).Width;
            }
        }
    }
}

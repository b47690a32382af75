// Stands in for ChartDirector's WinChartViewer: a PictureBox that reads the chart's HTML image
// map, shows the hand cursor and the title of the area under the mouse, and raises ClickHotSpot
// with the attributes (and href query values) of the clicked area.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChartDirector
{
    public class WinHotSpotEventArgs : EventArgs
    {
        public WinHotSpotEventArgs(Hashtable attrValues)
        {
            AttrValues = attrValues;
        }

        public Hashtable AttrValues { get; private set; }
    }

    public delegate void WinHotSpotEventHandler(object sender, WinHotSpotEventArgs e);

    public class WinChartViewer : PictureBox
    {
        private string imageMap = "";
        private readonly List<KeyValuePair<GraphicsPath, Hashtable>> hotSpots = new List<KeyValuePair<GraphicsPath, Hashtable>>();
        private readonly ToolTip toolTip = new ToolTip();
        private Hashtable shown;

        public event WinHotSpotEventHandler ClickHotSpot;

        /// <summary>The viewer takes the size of the chart image unless a caller sets another SizeMode.</summary>
        public WinChartViewer()
        {
            SizeMode = PictureBoxSizeMode.AutoSize;
        }

        public Cursor HotSpotCursor { get; set; } = Cursors.Hand;

        public string ImageMap
        {
            get { return imageMap; }
            set
            {
                imageMap = value ?? "";
                hotSpots.Clear();
                foreach (Match area in Regex.Matches(imageMap, @"<area\s(.*?)/?>", RegexOptions.IgnoreCase))
                {
                    Hashtable attrs = new Hashtable();
                    foreach (Match a in Regex.Matches(area.Groups[1].Value, @"(\w+)\s*=\s*(['""])(.*?)\2"))
                    {
                        attrs[a.Groups[1].Value.ToLower()] = a.Groups[3].Value;
                    }
                    string href = (string)attrs["href"] ?? "";
                    if (href.Contains("?"))
                    {
                        foreach (string pair in href.Substring(href.IndexOf('?') + 1).Split('&'))
                        {
                            string[] kv = pair.Split(new[] { '=' }, 2);
                            attrs[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
                        }
                    }
                    string[] c = ((string)attrs["coords"] ?? "").Split(',');
                    GraphicsPath path = new GraphicsPath();
                    if (((string)attrs["shape"] ?? "").ToLower() == "rect")
                    {
                        path.AddRectangle(Rectangle.FromLTRB(int.Parse(c[0]), int.Parse(c[1]), int.Parse(c[2]), int.Parse(c[3])));
                    }
                    else
                    {
                        PointF[] points = new PointF[c.Length / 2];
                        for (int i = 0; i < points.Length; i++) points[i] = new PointF(float.Parse(c[2 * i]), float.Parse(c[2 * i + 1]));
                        path.AddPolygon(points);
                    }
                    hotSpots.Add(new KeyValuePair<GraphicsPath, Hashtable>(path, attrs));
                }
            }
        }

        private Hashtable hotSpotAt(Point p)
        {
            foreach (KeyValuePair<GraphicsPath, Hashtable> h in hotSpots)
            {
                if (h.Key.IsVisible(p)) return h.Value;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Hashtable h = hotSpotAt(e.Location);
            Cursor = h != null ? HotSpotCursor : Cursors.Default;
            if (h != shown) toolTip.SetToolTip(this, h != null ? (string)h["title"] : null);
            shown = h;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Hashtable h = hotSpotAt(e.Location);
            if (h != null && ClickHotSpot != null) ClickHotSpot(this, new WinHotSpotEventArgs(h));
        }
    }
}

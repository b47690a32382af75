using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Disk_Monitor
{
    /// <summary>
    /// A drive label drawn as a circle with the drive name in it; the selected drive's circle is
    /// filled (FillLabel), the others only outlined (DeFillLabel).
    /// </summary>
    public class circleLabel : Label
    {
        private Color circleColor = Color.FromArgb(126, 192, 208);
        private bool filled;

        public void FillLabel(Color color)
        {
            circleColor = color;
            filled = true;
            Invalidate();
        }

        public void DeFillLabel(Color color)
        {
            circleColor = color;
            filled = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle circle = new Rectangle(2, 2, Width - 5, Height - 5);
            if (filled)
            {
                e.Graphics.FillEllipse(new SolidBrush(circleColor), circle);
            }
            e.Graphics.DrawEllipse(new Pen(circleColor, 2), circle);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, filled ? Color.White : ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

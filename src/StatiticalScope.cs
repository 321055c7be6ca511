namespace Melnevik
{
    using System.Drawing;

    /// <summary>
    /// The text-table surface of the Statistics window: draws on its own bitmap.
    /// </summary>
    public class StatiticalScope
    {
        Bitmap b = new Bitmap(1200, 550);
        Graphics g;

        public StatiticalScope()
        {
            g = Graphics.FromImage(b);
        }

        public void Clear(Color color)
        {
            g.Clear(color);
        }

        /// <summary>Draws text centred on x.</summary>
        public void DrawString(string text, Color color, int x, int y)
        {
            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Center;
            g.DrawString(text ?? "", new Font("Microsoft Sans Serif", 8), new SolidBrush(color), x, y, f);
        }

        public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
        {
            g.DrawLine(pen, x1, y1, x2, y2);
        }

        public void Refresh()
        {
            g.Flush();
        }
    }
}

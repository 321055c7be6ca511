using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Melnevik
{
    /// <summary>
    /// A scope drawn on the NewExperiment window: a signal area and, below it, a strip of
    /// setting bars that cycle their options on a click. Samples are in microvolts and come at
    /// 50000 a second. Drawing goes to a back buffer, which Refresh copies to the screen, so the
    /// playback thread may draw while the window paints.
    /// </summary>
    public class SBscope : Control
    {
        public struct ScopeSetting
        {
            public double Gain;
            public Color SignalColor;
            public double VerticalScale;    // volts per division
            public double HorizentalScale;  // 5 x seconds per division
            public int VerticalOffset;      // pixel row of 0 V
            public int Invert;              // 1, or -1 for an inverted trace
        }

        public struct SettingBarParameter
        {
            public int Scroll;
            public int StateNumber;
        }

        /// <summary>Non-zero while a playback thread runs.</summary>
        public static int RunningStatus = 0;

        public ScopeSetting Setting;
        public SettingBarParameter[] SettingBarParameters;
        public int ParamNumbers1;
        public Color[] LevelColor = new Color[4];

        const int BarHeight = 14;
        readonly int kind;
        int bars, selectedLevel = -1, lastX, lastY;
        string[] captions, barText;
        string[][] labels;
        double[][] values;
        Point[] sweep = new Point[0];   // the main scope's signal, kept across clears
        string info1 = "", info2 = "";
        Color infoColor;
        int ix1, iy1, ix2, iy2, infoSize = 8;
        readonly Bitmap back, front;
        readonly Graphics g, gFront;

        /// <summary>
        /// kind 0 is the main scope (signal, level lines, setting bars), 4 a strip of setting
        /// bars only, others a plain trace view.
        /// </summary>
        public SBscope(Form parent, int settingBars, int kind, int width, int height, int x, int y)
        {
            this.kind = kind;
            ParamNumbers1 = settingBars;
            SettingBarParameters = new SettingBarParameter[settingBars];
            captions = new string[settingBars];
            barText = new string[settingBars];
            labels = new string[settingBars][];
            values = new double[settingBars][];
            Setting.Gain = 1;
            Setting.Invert = 1;
            Setting.VerticalScale = 0.005;
            Setting.HorizentalScale = 0.005;
            Setting.SignalColor = Color.Lime;
            Setting.VerticalOffset = (height - (settingBars > 0 && kind != 4 ? BarHeight : 0)) / 2;
            Bounds = new Rectangle(x, y, width, height);
            back = new Bitmap(width, height);
            front = new Bitmap(width, height);
            g = Graphics.FromImage(back);
            gFront = Graphics.FromImage(front);
            parent.Controls.Add(this);
            BringToFront();
            DrawDigitalScope(1, Color.White, Color.White, 0);
        }

        int PlotHeight { get { return Height - (bars > 0 && kind != 4 ? BarHeight : 0); } }

        double PixelsPerMicrovolt
        {
            get
            {
                double vd = Setting.VerticalScale > 0 ? Setting.VerticalScale : 0.005;
                return Setting.Gain * Setting.Invert * 1e-6 / vd * PlotHeight / 8.0;
            }
        }

        /// <summary>Samples per pixel: ten divisions across, T/D is 5 x seconds per division.</summary>
        double SamplesPerPixel
        {
            get
            {
                double td = Setting.HorizentalScale > 0 ? Setting.HorizentalScale : 0.005;
                return td / 5 * 50000 / (Width / 10.0);
            }
        }

        int Y(double microvolts)
        {
            return (int)Math.Max(-10000, Math.Min(10000, Setting.VerticalOffset - microvolts * PixelsPerMicrovolt));
        }

        /// <summary>
        /// Adds a setting bar from "Caption:label0,value0,label1,value1,...". The bar starts at
        /// its saved StateNumber.
        /// </summary>
        public void LoadSettingBar(string bar, Color color)
        {
            if (bars >= ParamNumbers1) return;
            string[] t = bar.Split(',');
            int c = t[0].IndexOf(':');
            captions[bars] = t[0].Substring(0, c);
            t[0] = t[0].Substring(c + 1);
            labels[bars] = new string[t.Length / 2];
            values[bars] = new double[t.Length / 2];
            for (int i = 0; i < t.Length / 2; i++)
            {
                labels[bars][i] = t[2 * i].Trim();
                values[bars][i] = double.Parse(t[2 * i + 1], CultureInfo.InvariantCulture);
            }
            int state = SettingBarParameters[bars].StateNumber;
            if (state < 0 || state >= labels[bars].Length) state = 0;
            bars++;
            Select(bars - 1, state);
            DrawDigitalScope(1, Color.White, Color.White, 0);
            Refresh();
        }

        void Select(int bar, int state)
        {
            SettingBarParameters[bar].StateNumber = state;
            double v = values[bar][state];
            barText[bar] = captions[bar] + ":" + labels[bar][state];
            switch (captions[bar])
            {
                case "V/D": Setting.VerticalScale = v; break;
                case "T/D": Setting.HorizentalScale = v; break;
                case "Gain": Setting.Gain = v; break;
                case "Invert": Setting.Invert = (int)v; break;
                case "Level": selectedLevel = (int)v; break;
            }
        }

        /// <summary>
        /// Clears the picture. Window w (1 or 2) gets its Level1 and Level2 lines in c1 and c2;
        /// the main scope shows the threshold and all four window levels.
        /// </summary>
        public void DrawDigitalScope(int a, Color c1, Color c2, int w)
        {
            lock (this)
            {
                g.Clear(Color.Black);
                using (Pen grid = new Pen(Color.FromArgb(60, 60, 60)))
                {
                    for (int i = 1; i < 10; i++) g.DrawLine(grid, Width * i / 10, 0, Width * i / 10, PlotHeight);
                    for (int i = 1; i < 8; i++) g.DrawLine(grid, 0, PlotHeight * i / 8, Width, PlotHeight * i / 8);
                }
                if (w == 1 || w == 2)
                {
                    Level(DataAcquisition.Window[w].Level1, c1);
                    Level(DataAcquisition.Window[w].Level2, c2);
                }
                if (kind == 0)
                {
                    Level(DataAcquisition.Window[0].Threshold, Color.White);
                    Level(DataAcquisition.Window[1].Level1, LevelColor[0]);
                    Level(DataAcquisition.Window[1].Level2, LevelColor[1]);
                    Level(DataAcquisition.Window[2].Level1, LevelColor[2]);
                    Level(DataAcquisition.Window[2].Level2, LevelColor[3]);
                    if (sweep.Length > 1)
                        using (Pen p = new Pen(Setting.SignalColor)) g.DrawLines(p, sweep);
                }
                DrawInfo();
                DrawBars();
            }
        }

        void Level(int microvolts, Color color)
        {
            using (Pen p = new Pen(color) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                g.DrawLine(p, 0, Y(microvolts), Width, Y(microvolts));
        }

        /// <summary>Plots sample x of a trace and joins it to the previous one.</summary>
        public void DrawDigitalSignal(double value, int x, int ch, Color color)
        {
            lock (this)
            {
                int px = (int)(x / SamplesPerPixel), py = Y(value);
                if (x == 0) { lastX = px; lastY = py; }
                using (Pen p = new Pen(color)) g.DrawLine(p, lastX, lastY, px, py);
                lastX = px;
                lastY = py;
            }
        }

        /// <summary>
        /// Draws the last samples of the ring buffer across the whole width, one column per
        /// pixel (the smallest and largest sample of the column when several fall in it).
        /// </summary>
        internal void DrawSweep(int[] ring, long end, long available)
        {
            lock (this)
            {
                double spp = SamplesPerPixel;
                long count = Math.Min((long)(spp * Width), Math.Min(available, ring.Length));
                long first = end - count;
                List<Point> points = new List<Point>();
                for (int col = 0; col < Width; col++)
                {
                    long s0 = (long)(col * spp), s1 = Math.Max(s0 + 1, (long)((col + 1) * spp));
                    if (s1 > count) break;
                    int min = int.MaxValue, max = int.MinValue;
                    for (long s = s0; s < s1; s++)
                    {
                        int v = ring[(first + s) % ring.Length];
                        if (v < min) min = v;
                        if (v > max) max = v;
                    }
                    points.Add(new Point(col, Y(max)));
                    if (min != max) points.Add(new Point(col, Y(min)));
                }
                sweep = points.ToArray();
                DrawDigitalScope(1, Color.White, Color.White, 0);
            }
            Refresh();
        }

        /// <summary>Writes two labels and shows them; they are drawn again after every clear.</summary>
        public void WriteInfoString(string t1, string t2, Color color, int x1, int y1, int x2, int y2, int size)
        {
            lock (this)
            {
                info1 = t1; info2 = t2; infoColor = color;
                ix1 = x1; iy1 = y1; ix2 = x2; iy2 = y2; infoSize = size;
                DrawInfo();
            }
            Refresh();
        }

        void DrawInfo()
        {
            if (info1 == "" && info2 == "") return;
            using (Font f = new Font("Microsoft Sans Serif", infoSize))
            using (Brush b = new SolidBrush(Color.Black))
            using (Brush t = new SolidBrush(infoColor))
            {
                g.FillRectangle(b, ix1, iy1, Width - ix1, f.Height);
                g.DrawString(info1, f, t, ix1, iy1);
                g.DrawString(info2, f, t, ix2, iy2);
            }
        }

        void DrawBars()
        {
            if (bars == 0) return;
            int top = kind == 4 ? 0 : PlotHeight, w = Width / ParamNumbers1;
            using (Font f = new Font("Microsoft Sans Serif", kind == 4 ? 6 : 7))
            using (Brush b = new SolidBrush(Color.FromArgb(40, 40, 40)))
            {
                g.FillRectangle(b, 0, top, Width, Height - top);
                for (int i = 0; i < bars; i++)
                {
                    g.DrawRectangle(Pens.Gray, i * w, top, w - 1, Height - top - 1);
                    g.DrawString(barText[i], f, Brushes.Red, i * w + 2, top);
                }
            }
        }

        /// <summary>Shows the picture drawn so far.</summary>
        public override void Refresh()
        {
            lock (this)
                lock (front)
                    gFront.DrawImageUnscaled(back, 0, 0);
            Invalidate();
        }

        /// <summary>Takes the scope off the window.</summary>
        public void Remove(int a)
        {
            Visible = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            lock (front)
                e.Graphics.DrawImageUnscaled(front, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// A click on a setting bar steps its option (right button: back). A click on the main
        /// scope's signal sets the level that the Level bar selects.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int top = kind == 4 ? 0 : PlotHeight;
            if (bars > 0 && e.Y >= top)
            {
                int bar = e.X / (Width / ParamNumbers1);
                if (bar >= bars) return;
                int n = labels[bar].Length;
                Select(bar, (SettingBarParameters[bar].StateNumber + (e.Button == MouseButtons.Right ? n - 1 : 1)) % n);
            }
            else if (kind == 0)
            {
                int v = (int)((Setting.VerticalOffset - e.Y) / PixelsPerMicrovolt);
                switch (selectedLevel)
                {
                    case -1: DataAcquisition.Window[0].Threshold = v; break;
                    case 0: DataAcquisition.Window[1].Level1 = v; break;
                    case 1: DataAcquisition.Window[1].Level2 = v; break;
                    case 2: DataAcquisition.Window[2].Level1 = v; break;
                    case 3: DataAcquisition.Window[2].Level2 = v; break;
                }
            }
            else return;
            DrawDigitalScope(1, Color.White, Color.White, 0);
            Refresh();
        }
    }
}

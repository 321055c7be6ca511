using System.Drawing;

namespace Melnevik
{
    /// <summary>
    /// One cluster outline read from a cluster file: its points and its member count.
    /// </summary>
    public struct LoadSortingInfo_
    {
        public int PointCeurveNumbers;
        public int members;
        public int[] X;
        public int[] Y;
    }

    /// <summary>
    /// Trace state of one cluster view while NewExperiment.DigitalScope draws spikes into it.
    /// </summary>
    public struct SpikeSortingSetting
    {
        public int X;               // trace column, in samples since the trace started
        public double Data;         // sample being drawn
        public int LastData;
        public int ColorMode;       // 0 gray, 1 cluster colour, 2 white
        public int ColorCounter;
        public int Refresh;
        public int SpikeError;
        public int SpikeCount;
        public int SpikeFrequency;  // spikes in the current 50000-sample block
        public int Triger;          // 0 idle, 1 triggered, 2 tracing
        public int Clear;           // 1 clears the view before the next trace
    }

    /// <summary>
    /// An off-screen bitmap with its Graphics.
    /// </summary>
    public class MyGraphics
    {
        public Bitmap Picture;
        public Graphics Graphics;

        public MyGraphics(int width, int height)
        {
            Picture = new Bitmap(width, height);
            Graphics = Graphics.FromImage(Picture);
        }
    }
}

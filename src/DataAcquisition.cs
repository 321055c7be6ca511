using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Melnevik
{
    /// <summary>
    /// The engine of the NewExperiment window. It plays a recorded file (raw little-endian
    /// samples in microvolts, 16-bit when PlayMode is 1, else 32-bit, 50000 a second) into the
    /// DecodeFIFO ring, finds the spikes that cross Window[0].Threshold, measures their
    /// features, sorts them into window clusters (1, 2) or drawn clusters (3..8) and keeps the
    /// PSTH and ISI tables. The window's DigitalScope (or DigitalScope0) runs on a playback
    /// thread and takes the samples through DecoderReadNext.
    /// </summary>
    public class DataAcquisition
    {
        public struct ProtocolInfo
        {
            public int Enable;
            public string RecordingFile;
            public string StimulationFile;
            public int BinSize;
            public double Scale;
            public int TimeFrom;
            public int TimeTo;
            public uint RecordingTime;   // ms
            public uint TrialPeriod;     // ms
            public uint TrialNumbers;
            public int[][] PSTH;         // [cluster][ms into the trial]
            public int[][] ISI;          // [cluster][interval in ms]
        }

        public struct ClusterInfo
        {
            public int Enable, members, Name, Remove;
            public Color Color;
            public int MaxX, MaxY, MinX, MinY, RX, RY;
            public int numdrawSignal;
            public int PointCurveNumber, PointCurveNumber0;
            public int[] Xcureve, Ycureve, Modecurve, X0cureve, Y0cureve;
            public int[] frequencyPower;
        }

        public struct SortingFeature
        {
            public string Text;
            public double Scale;         // feature units per pixel of the cluster plot
            public int[] Data;
            public int[] Covariance;     // correlation with each feature, in percent
            public int Num;
            public double Mean;
            public int Max, Min;
        }

        public struct WindowLevels
        {
            public int Threshold, Level1, Level2;
        }

        /// <summary>
        /// Ring of decoded samples: the signal, the spike marks by cluster, the window bits and
        /// the plot position of each spike.
        /// </summary>
        public class FIFO
        {
            public int Size;
            public int WritePointer;
            public int[] ReadPointer = new int[4];
            public int[][] AnalogChannel = new int[1][];
            public byte[][] SpikeChannel = new byte[9][];
            public byte[] SortingChannel;
            public double[][] Feature = new double[2][];

            public FIFO(int size)
            {
                Size = size;
                AnalogChannel[0] = new int[size];
                for (int i = 0; i < 9; i++) SpikeChannel[i] = new byte[size];
                SortingChannel = new byte[size];
                Feature[0] = new double[size];
                Feature[1] = new double[size];
            }
        }

        public const int ProtocolNumbers = 10;
        /// <summary>0 runs, 1 stops or pauses, 2 the window is closed.</summary>
        public static int EndAll = 1;
        public static WindowLevels[] Window = new WindowLevels[3];

        public ProtocolInfo[] Protocol = new ProtocolInfo[ProtocolNumbers];
        public ClusterInfo[] Clusterinfo = new ClusterInfo[10];
        public SortingFeature[] SortingFeatur = new SortingFeature[13];
        public FIFO DecodeFIFO = new FIFO(1 << 17);
        public Color[] ArrayClusterColor = new Color[10];
        public double[][] FeaturesToClustering = new double[2][];
        public int[] NameCluster = new int[1000];
        public short[] LoadClusterName = new short[100000];
        public int[] MSE = new int[100000];
        public int[][] PSTH, ISI, FreqSpike;
        public int[] Xcureve, Ycureve, Modecurve, X0cureve, Y0cureve;
        public int PointCurveNumber, PointCurveNumber0;
        public int X0Pen, Y0Pen, XStartPen, YStartPen, XEndPen, YEndPen;
        public int MaxXPen, MaxYPen, MinXPen, MinYPen;
        public int PenSelect, PenNumColor, MouseButtonForPen;
        public int ActiveProtocol, ClusterNumbers = 2, Clusterdrawing, ClusterMode, HoldCluste, WinCluster, StartCluster;
        public int Sortingtype = 1, PC1, PC2 = 1, DimPlan, SetScale, mincova1Index, mincova2Index;
        public int numxlarg, numylarg, numxsmall, numysmall, SampleNumbers;
        public int ShowPSTH, ShowISI, ShowFrequencyPower;
        public double ISIScale = 1, FreqScael = 1;
        public int SelectSavePSTH, ActionPotential_Write, StartDemo, RuningMode, PlayMode = 1;
        /// <summary>Samples shown before the trigger in the cluster views.</summary>
        public int DelayValue = 10;
        public int OldWritePointer;
        public long TotalTime, TimeElapsed, i_Pause;   // samples
        public int SampleRate = 50;                    // samples per ms

        const int Post = 40;        // samples after the trigger that make up a spike
        const int Chunk = 4096;
        readonly NewExperiment form;
        readonly SBscope[] Scope;
        Thread worker;
        bool paced, endOfFile, redrawPSTH, markedLast;
        long next, written, paceBase, lastSpike, played;
        int lastSlot = -1, lastDraw;
        readonly Stopwatch clock = new Stopwatch();
        double[] featureMin = new double[13];
        long[] lastSpikeMs = new long[9];
        byte[] spikeBits = new byte[0];

        public DataAcquisition(SBscope[] scope, NewExperiment form, NumericUpDown stim1, NumericUpDown stim2, TextBox events,
            Label message, Label activeProtocol, PictureBox elapsedTime, Label status, Label register)
        {
            this.form = form;
            Scope = scope;
            for (int i = 0; i < ProtocolNumbers; i++)
            {
                Protocol[i].BinSize = 1;
                Protocol[i].Scale = 1;
                Protocol[i].PSTH = Table(1);
                Protocol[i].ISI = Table(1000);
            }
            for (int i = 0; i < Clusterinfo.Length; i++) Clusterinfo[i].frequencyPower = new int[100];
            for (int i = 0; i < 13; i++) SortingFeatur[i].Scale = 1;
            // The two window views of DigitalScope0, shown in place of the window cluster views.
            for (int i = 1; i <= 2; i++)
            {
                Scope[i] = new SBscope(form, 0, 3, 152, 118, 3 + 154 * i, 290);
                Scope[i].Visible = false;
            }
        }

        static int[][] Table(int length)
        {
            int[][] t = new int[9][];
            for (int i = 0; i < 9; i++) t[i] = new int[length];
            return t;
        }

        /// <summary>Plays the file from its start in real time, unsorted by a cluster file.</summary>
        public void DemoStart()
        {
            ClusterMode = 0;
            Start(true, true);
        }

        /// <summary>Plays the file from its start as fast as it goes.</summary>
        public void FastDemoStart()
        {
            Start(true, false);
        }

        /// <summary>Plays on from i_Pause.</summary>
        public void Demo_Resume()
        {
            Start(false, paced);
        }

        /// <summary>Redraws the PSTH, on the playback thread while one runs.</summary>
        public void PSTHchange()
        {
            if (SBscope.RunningStatus != 0) redrawPSTH = true;
            else form.PSTHRefresh(-1);
        }

        void Start(bool fresh, bool realTime)
        {
            if (worker != null && worker.IsAlive)
            {
                int end = EndAll;
                EndAll = 1;
                worker.Join();
                EndAll = end;
            }
            Release();
            StartDemo = 0;
            paced = realTime;
            if (fresh)
            {
                i_Pause = TimeElapsed = played = 0;
                SampleNumbers = 0;
                StartCluster = form.StartCluster = 0;
                ProtocolInfo p = Protocol[ActiveProtocol];
                Protocol[ActiveProtocol].PSTH = Table((int)Math.Max(1, p.TrialPeriod));
                Protocol[ActiveProtocol].ISI = Table(1000);
                for (int i = 0; i < 9; i++) lastSpikeMs[i] = -1;
                spikeBits = new byte[TotalTime / SampleRate + 1];
                if (HoldCluste == 0 || SetScale == 0) MeasureScales();
            }
            Reposition(i_Pause);
            for (int i = 1; i <= 2; i++)
            {
                Scope[i].Setting = form.BarScope[0].Setting;
                Scope[i].Setting.VerticalOffset = Scope[i].Height / 2;
                Scope[i].DrawDigitalScope(0, Scope[0].LevelColor[2 * i - 2], Scope[0].LevelColor[2 * i - 1], i);
                Scope[i].Refresh();
                Scope[i].Visible = Sortingtype == 2;
                Scope[i].BringToFront();
            }
            endOfFile = false;
            SBscope.RunningStatus = 1;
            worker = new Thread(Run) { IsBackground = true };
            worker.Start();
        }

        void Run()
        {
            try
            {
                if (Sortingtype == 2) form.DigitalScope0();
                else form.DigitalScope();
            }
            finally
            {
                if (form.GraphsOff == 0) Scope[0].DrawSweep(DecodeFIFO.AnalogChannel[0], next, next - Math.Max(0, written - DecodeFIFO.Size));
                if (form.GraphsOff == 0) form.FrequencyRefresh(-1);
                if (SelectSavePSTH == 1 && played > 0)
                {
                    using (FileStream f = new FileStream(Protocol[ActiveProtocol].RecordingFile + "-Spike.bin", FileMode.Create))
                        f.Write(spikeBits, 0, (int)Math.Min(spikeBits.Length, (played - 1) / SampleRate + 1));
                }
                SBscope.RunningStatus = 0;
                // At the end of the file the window stops as its Stop button does.
                if (endOfFile && EndAll != 2)
                {
                    StartDemo = 0;
                    i_Pause = 0;
                    form.BeginInvoke(new EventHandler(form.Stopbutton_Click), form, EventArgs.Empty);
                }
            }
        }

        int BytesPerSample { get { return PlayMode == 1 ? 2 : 4; } }

        void Reposition(long position)
        {
            next = Math.Max(0, Math.Min(position, TotalTime));
            written = Math.Max(0, next - 1024);
            NewExperiment.DemoFileReader.BaseStream.Position = written * BytesPerSample;
            lastSpike = -Post;
            Release();
            paceBase = next;
            clock.Restart();
            lastDraw = 0;
        }

        /// <summary>Reads the next chunk of the file into the ring; false at the end of the file.</summary>
        bool Fill()
        {
            int bps = BytesPerSample;
            byte[] b = NewExperiment.DemoFileReader.ReadBytes(Chunk * bps);
            int n = b.Length / bps;
            FIFO f = DecodeFIFO;
            for (int i = 0; i < n; i++)
            {
                int slot = (int)((written + i) % f.Size);
                f.AnalogChannel[0][slot] = bps == 2 ? BitConverter.ToInt16(b, 2 * i) : BitConverter.ToInt32(b, 4 * i);
                Unmark(slot);
            }
            written += n;
            return n > 0;
        }

        /// <summary>Counts the spike handed out last, once, and clears its marks.</summary>
        void Release()
        {
            if (lastSlot < 0) return;
            if (markedLast) SampleNumbers++;
            Unmark(lastSlot);
            lastSlot = -1;
            markedLast = false;
        }

        void Unmark(int slot)
        {
            FIFO f = DecodeFIFO;
            for (int c = 0; c < 9; c++) f.SpikeChannel[c][slot] = 0;
            f.SortingChannel[slot] = 0;
            f.Feature[0][slot] = 0;
            f.Feature[1][slot] = 0;
        }

        /// <summary>
        /// Moves ReadPointer[n] to the next sample, with its spike marks filled in. Waits while
        /// playing in real time; returns at once when EndAll is set.
        /// </summary>
        public int DecoderReadNext(int n)
        {
            FIFO f = DecodeFIFO;
            Release();
            if (EndAll != 0) return 0;
            if (form.DemoFilePositionChanged == 1)
            {
                form.DemoFilePositionChanged = 0;
                Reposition(form.DemoFilePosition);
            }
            while (written <= next + Post)
            {
                if (!Fill())
                {
                    if (written > next) break;
                    endOfFile = true;
                    EndAll = 1;
                    return 0;
                }
            }
            if (paced && next % 500 == 0)
            {
                while (next - paceBase > clock.ElapsedMilliseconds * SampleRate)
                {
                    if (EndAll != 0) return 0;
                    Thread.Sleep(2);
                }
            }
            if (next % 50000 == 0 && next > 0 && form.GraphsOff == 0) form.FrequencyRefresh(-1);
            // The plot's axes at the start of a run, and the plot shown again each second.
            if ((next == paceBase || next % 50000 == 0) && form.GraphsOff == 0) form.ShowCluster();
            if (redrawPSTH)
            {
                redrawPSTH = false;
                form.PSTHRefresh(-1);
            }
            if (next % 1024 == 0 && form.GraphsOff == 0 && clock.ElapsedMilliseconds - lastDraw >= 50)
            {
                lastDraw = (int)clock.ElapsedMilliseconds;
                Scope[0].DrawSweep(f.AnalogChannel[0], next, next - Math.Max(0, written - f.Size));
            }

            int slot = (int)(next % f.Size);
            int prev = f.AnalogChannel[0][(slot + f.Size - 1) % f.Size], cur = f.AnalogChannel[0][slot];
            int th = Window[0].Threshold;
            if (next > 0 && next - lastSpike >= Post && next + Post <= written
                && (th >= 0 ? prev < th && cur >= th : prev > th && cur <= th))
                Mark(slot, next);
            f.ReadPointer[0] = f.ReadPointer[n] = slot;
            f.WritePointer = (int)(written % f.Size);
            lastSlot = slot;
            next++;
            played = Math.Max(played, next);
            TimeElapsed = i_Pause = next;
            return 1;
        }

        /// <summary>Marks the spike at sample s (ring slot) with its plot point and cluster.</summary>
        void Mark(int slot, long s)
        {
            FIFO f = DecodeFIFO;
            int[] w = new int[DelayValue + Post];
            for (int i = 0; i < w.Length; i++) w[i] = f.AnalogChannel[0][(int)((s - DelayValue + i + f.Size) % f.Size)];
            double[] v = Features(w);
            int x = ToPixel(v, PC1, 20, 1), y = ToPixel(v, PC2, 270, -1);
            f.Feature[0][slot] = x;
            f.Feature[1][slot] = y;
            if (!paced) form.drawFastData(x, y);

            double extreme = Window[0].Threshold >= 0 ? v[0] : v[1];
            for (int k = 1; k <= 2; k++)
                if (extreme >= Math.Min(Window[k].Level1, Window[k].Level2) && extreme <= Math.Max(Window[k].Level1, Window[k].Level2))
                    f.SortingChannel[slot] |= (byte)(1 << (k - 1));

            int number = SampleNumbers, c = 0;
            if (WinCluster == 1 && f.SortingChannel[slot] != 0) c = (f.SortingChannel[slot] & 1) != 0 ? 1 : 2;
            else if (ClusterMode == 1 && number < LoadClusterName.Length && LoadClusterName[number] > 0 && LoadClusterName[number] <= 8)
                c = LoadClusterName[number];
            else
                for (int k = 1; k <= 8 && c == 0; k++)
                {
                    ClusterInfo ci = Clusterinfo[k];
                    if ((k > 2 || WinCluster != 1) && ci.Enable == 1 && ci.PointCurveNumber > 0
                        && x >= ci.MinX && x <= ci.MaxX && y >= ci.MinY && y <= ci.MaxY) c = k;
                }
            f.SpikeChannel[c][slot] = 1;
            if (c > 0) Clusterinfo[c].members++;
            else
            {
                if (x >= 320) numxlarg++;
                if (x <= 0) numxsmall++;
                if (y >= 420) numylarg++;
                if (y <= 0) numysmall++;
            }
            if (number >= NameCluster.Length) Array.Resize(ref NameCluster, number * 2);
            NameCluster[number] = c;

            long ms = s / SampleRate;
            ProtocolInfo p = Protocol[ActiveProtocol];
            if (p.TrialPeriod > 0) p.PSTH[c][(int)(ms % p.TrialPeriod) % p.PSTH[c].Length]++;
            if (lastSpikeMs[c] >= 0 && ms - lastSpikeMs[c] < p.ISI[c].Length && ms > lastSpikeMs[c]) p.ISI[c][ms - lastSpikeMs[c]]++;
            lastSpikeMs[c] = ms;
            if (c > 0 && ms < spikeBits.Length) spikeBits[ms] |= (byte)(1 << (c - 1));
            lastSpike = s;
            markedLast = true;
        }

        /// <summary>
        /// The thirteen features in the order of SortingFeatur: Peak, Vally, Peak_Vally, Peak To
        /// Vally, Energy, SqrEnergy, Mean, Variance, Non-Linear Energy, Area, PV Slope, P Area,
        /// N Area.
        /// </summary>
        static double[] Features(int[] w)
        {
            int ip = 0, iv = 0;
            double sum = 0, energy = 0, nle = 0, area = 0, pArea = 0, nArea = 0;
            for (int i = 0; i < w.Length; i++)
            {
                if (w[i] > w[ip]) ip = i;
                if (w[i] < w[iv]) iv = i;
                sum += w[i];
                energy += (double)w[i] * w[i];
                if (i > 0 && i < w.Length - 1) nle += (double)w[i] * w[i] - (double)w[i - 1] * w[i + 1];
                area += Math.Abs(w[i]);
                if (w[i] > 0) pArea += w[i]; else nArea -= w[i];
            }
            double mean = sum / w.Length, variance = 0;
            for (int i = 0; i < w.Length; i++) variance += (w[i] - mean) * (w[i] - mean);
            int pv = w[ip] - w[iv], dt = Math.Abs(iv - ip);
            return new double[] { w[ip], w[iv], pv, dt, energy / w.Length, Math.Sqrt(energy / w.Length), mean,
                variance / w.Length, nle / w.Length, area, pv / (dt + 1.0), pArea, nArea };
        }

        /// <summary>
        /// Feature f as a pixel of the cluster plot: 280 px to the right of x0 (direction 1) or
        /// 240 px up from y0 (direction -1) span the range measured at the start of the file.
        /// </summary>
        int ToPixel(double[] v, int f, int origin, int direction)
        {
            return (int)(origin + direction * (v[f] - featureMin[f]) / SortingFeatur[f].Scale);
        }

        /// <summary>
        /// Reads up to the first 10 s of the file to set each feature's plot scale, and the pair
        /// of features that are least correlated (mincova1Index, mincova2Index).
        /// </summary>
        void MeasureScales()
        {
            BinaryReader r = NewExperiment.DemoFileReader;
            r.BaseStream.Position = 0;
            int bps = BytesPerSample;
            byte[] b = r.ReadBytes(500000 * bps);
            int[] x = new int[b.Length / bps];
            for (int i = 0; i < x.Length; i++) x[i] = bps == 2 ? BitConverter.ToInt16(b, 2 * i) : BitConverter.ToInt32(b, 4 * i);
            var spikes = new System.Collections.Generic.List<double[]>();
            int th = Window[0].Threshold;
            for (int s = Math.Max(1, DelayValue), last = -Post; s + Post <= x.Length; s++)
            {
                if (s - last < Post || !(th >= 0 ? x[s - 1] < th && x[s] >= th : x[s - 1] > th && x[s] <= th)) continue;
                int[] w = new int[DelayValue + Post];
                Array.Copy(x, s - DelayValue, w, 0, w.Length);
                spikes.Add(Features(w));
                last = s;
            }
            double[] mean = new double[13], sd = new double[13];
            for (int f = 0; f < 13; f++)
            {
                double min = double.MaxValue, max = double.MinValue;
                foreach (double[] v in spikes)
                {
                    min = Math.Min(min, v[f]);
                    max = Math.Max(max, v[f]);
                    mean[f] += v[f] / spikes.Count;
                }
                foreach (double[] v in spikes) sd[f] += (v[f] - mean[f]) * (v[f] - mean[f]);
                sd[f] = Math.Sqrt(sd[f]);
                featureMin[f] = spikes.Count > 0 ? min - (max - min) * 0.05 : 0;
                SortingFeatur[f].Scale = spikes.Count > 0 && max > min ? (max - min) * 1.1 / 240 : 1;
            }
            double best = double.MaxValue;
            for (int f = 0; f < 13; f++)
            {
                SortingFeatur[f].Covariance = new int[15];
                for (int h = 0; h < 13; h++)
                {
                    double c = 0;
                    foreach (double[] v in spikes) c += (v[f] - mean[f]) * (v[h] - mean[h]);
                    c = sd[f] * sd[h] > 0 ? Math.Abs(c / (sd[f] * sd[h])) : 1;
                    SortingFeatur[f].Covariance[h] = (int)(c * 100);
                    if (h > f && c < best) { best = c; mincova1Index = f; mincova2Index = h; }
                }
            }
            SetScale = 1;
        }
    }
}

/*
 * Computes measurements over a sample window [TA, TB] of an integer buffer: threshold-based spike
 * counting, a direct sine/cosine sum for chosen integer frequency bins, a windowed spectrogram,
 * and helpers for slope, area, energy and extrema, with raw values multiplied by VScale[0].
 * Callers set TA, TB, VC, VD, VScale and the frequency ranges as fields before calling an
 * analysis, because the routines read them directly rather than as parameters. Each reporting
 * routine appends labelled entries to the shared Result array through SetResult, which advances
 * rn, and then stores rn - 1 in AnalysisSetting.ResultNumber as the index of the last entry
 * written. Nothing here resets rn, so entries from successive analyses accumulate. An in-place
 * radix-2 transform over an interleaved real/imaginary array, with a SWAP helper, is also
 * included.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Melnevik
{
    public class EEGAnalysis
    {
        AnalysisResults AnalysisResult;

        public struct AnalysisSettings
        {
            /// <summary>
            /// SetResult uses mode + 9 as the index into Form1.PasswordValid to decide whether
            /// results are shown and saved.
            /// </summary>
            public int mode;
            public int SamplePointNumbers;
            public int AnalysisPointNumbers;
            public string Text;
            public int LineIndex1; // used for set vertical analysis lines.
            public int LineIndex2; // used for set vertical analysis lines.
            /// <summary>
            /// Receives the index of the last Result entry written by the most recent spike-count
            /// or FFT report.
            /// </summary>
            public int ResultNumber;
        }
        public struct SamplePoints
        {
            public int n;
            public int Time;
            public double Volt;
            public Color Color;
            public int Null;
            public int Error;
        }
        public int AnalyisRequest = 0;
        /// <summary>
        /// SpectrogrammF1..SpectrogrammF2 is an inclusive bin range, and each value must lie in
        /// 0..99 to index the second dimension of the Specto arrays.
        /// </summary>
        public int SpectrogrammF1 = 0; //for spectogram analysis
        public int SpectrogrammF2 = 0; //for spectogram analysis
        /// <summary>
        /// FFT_F1..FFT_F2 is an inclusive bin range, and each value indexes the 100-element FFT
        /// arrays.
        /// </summary>
        public int FFT_F1 = 0; //for FFT analysis
        public int FFT_F2 = 0; //for FFT analysis
        /// <summary>
        /// Default window length in samples for a spectrogram; Spectogramm itself takes the window
        /// length as a parameter.
        /// </summary>
        public int TimeResulatinSpectrogramm = 2000;
        /// <summary>
        /// These four arrays are indexed by integer bin number, so bin N's results sit at index N.
        /// </summary>
        public double[] FFTReal = new double[100];
        public double[] FFTImg = new double[100];
        public double[] FFTPower = new double[100];
        public double[] FFTarg = new double[100];
        /// <summary>
        /// Indexed [window, bin], which allows up to 10000 windows and bins 0..99.
        /// </summary>
        public double[,] SpectoFFTReal = new double[10000, 100];
        public double[,] SpectoFFTImg = new double[10000, 100];
        public double[,] SpectoFFTPower = new double[10000, 100];
        public double[,] SpectoFFTarg = new double[10000, 100];

        public int SaveChanging = 0;
        public int ChannelNumber = 0;
        public int[] Gain = new int[4];
        /// <summary>
        /// Next free slot in Result; SetResult writes there and then increments it, so it must stay
        /// below 1000.
        /// </summary>
        public int rn = 0;
        /// <summary>
        /// Show and Save hold mode codes set by SetResult: 0 for label-only text, 1 for a labelled
        /// value, 4 for an error, and 3 when the PasswordValid check fails.
        /// </summary>
        public struct Results
        {
            public double Data;
            public string Text;
            public int Show;
            public int Save;
            public string SaveText;
        }
        /// <summary>
        /// Fixed capacity of 1000 entries shared by every report added through SetResult.
        /// </summary>
        public Results[] Result = new Results[1000];

        public SamplePoints[] SamplePoint = new SamplePoints[20];
        public int HorizentalOffset = 0;
        public int PA = 0; //Vertical Analysis Line1
        public int PB = 1; //Vertical Analysis Line2
        public int PC = 2; //Horizental Analysis Line1
        public int PD = 3; //Horizental Analysis Line2
        public int PE = 4; //Marker Point#1
        public int PF = 5; //Marker Point#2
        public int PG = 6; //Software Averaging
        public int PH = 7;
        public int PI = 8;
        public int PJ = 9; //Vertical Analysis Line3
        public int PK = 10; //WaveFormAnalysis Line 1
        public int PL = 11; //WaveFormAnalysis Line 2
        public int PM = 12; //WaveFormAnalysis Line 3

        /// <summary>
        /// Only VScale[0] is read here; it converts raw sample units into the displayed units for
        /// every value and threshold.
        /// </summary>
        public double[] VScale = new double[4];
        /// <summary>
        /// Window bounds as sample indices; the spike scan also reads DataBuf[TB + 1], so the
        /// buffer needs at least TB + 2 samples.
        /// </summary>
        public int TA = 0;
        public int TB = 0;
        /// <summary>
        /// Spike thresholds in raw sample units: the lower one is the crossing level and the higher
        /// one is the minimum peak a spike must exceed.
        /// </summary>
        public double VC = 0;
        public double VD = 0;
        public double PGV = 0; //power supply voltage
        private int old_version_file = 0;
        private int SettingChanged = 0; //Ta baraye halate moghayesebea ghabl
        private int Scope_parameters_step_d = 1;
        private int ta1 = 0; //baraye halate moghayesebea ghabl / jorrejorrenaaa
        private int ta2;
        private int a1;
        private int a2;
        private int a3;
        private int a4;
        private int i;
        private int j;
        public int TrialNumbers = 1;
        public int TrialPeriod = 0;
        public int RecordingTime = 0;
        public int SampleRate = 1;
        public int StimCurrent1 = 0;
        public int StimCurrent2 = 0;
        public int channel_numbers = 1;
        public int BaseLineSamplePoint = 100;

        public SBOffLinescope SBOffscope;
        public int[] analysisPoint = new int[20];
        public int[] analysisNullPoint = new int[20];
        public AnalysisSettings AnalysisSetting;

        /// <summary>
        /// V10 and V90 lie 10% and 90% of the way from buf[t1] to buf[t2]. P2 is the first index
        /// from t1 whose sample is at or below V10, and P1 is the last index of the leading run of
        /// samples at or below V90. The slope 10*(V90-V10)/(P1-P2) is scaled and then truncated
        /// toward zero to two decimals; for example, 12.678 becomes 1267 and then 12.67.
        /// </summary>
        private double TenNinetySlope0(int[] buf, int t1, int t2)
        {
            int i;
            double Result = 0;
            double P1 = 0, P2 = 0;
            double V10 = 0, V90 = 0;
            int Done = 0;

            // no slope if TPeriod<=0
            if (t2 > t1)
            {
                // 0.9f and 0.1f are float literals, so after widening the levels are slightly
                // inexact: with endpoints 0 and 100, V90 is about 89.9999976 rather than 90.
                V90 = (((double)buf[t2] - buf[t1]) * 0.9f) + buf[t1];
                V10 = (((double)buf[t2] - buf[t1]) * 0.1f) + buf[t1];

                //--- Positive ----
                for (i = t1; Done == 0 && i <= t2; i++)
                    if (buf[i] <= V10)
                    {
                        P2 = i;
                        Done = 1;
                    }
                for (i = t1; buf[i] <= V90 && i <= t2; i++)
                    P1 = i;
                //--- Negative ----

                // Calculate the slope
                Result = 10.0f * (V90 - V10) / (P1 - P2);
                // Truncation happens after scaling, so the two decimals apply to the displayed
                // units.
                Result *= VScale[0];
                Result = (int)(Result * 100) / 100.0f;
            }
            return Result;
        }

        /// <summary>
        /// Picks the falling or rising search according to which endpoint is higher, then takes P1
        /// and P2 as the points where the waveform crosses the 90% and 10% levels. Example for a
        /// rise: with samples 0, 20, 40, 60, 80, 100 at t1=1..t2=6, V10 is about 10 and V90 about
        /// 90, which gives P2=2 and P1=6, so the slope is about 10*80/4, or 200, before scaling and
        /// truncation.
        /// </summary>
        private double TenNinetySlope(int[] buf, int t1, int t2)
        {
            int i;
            double Result = 0;
            double P1 = 0, P2 = 0;
            double V10 = 0, V90 = 0;
            int Done = 0;

            // no slope if TPeriod<=0
            if (t2 > t1)
            {
                // A falling edge is detected as a sample at or above the level followed by one
                // below it; a rising edge, in the else branch, as a sample at or below followed by
                // one above.
                if (buf[t2] < buf[t1])
                {
                    V90 = (((double)buf[t2] - buf[t1]) * 0.9f) + buf[t1];
                    V10 = (((double)buf[t2] - buf[t1]) * 0.1f) + buf[t1];

                    //--- Negative ----
                    for (i = t1; Done == 0 && i <= t2; i++)
                    {
                        // A search starting at index 0 is moved to 1, so sample 0 is never tested.
                        if (i == 0) i = 1;
                        if ((buf[i] >= V90) && buf[i + 1] < V90) Done = 1;
                    }
                    // Done is set inside the body, and the loop's i++ still runs before the test
                    // fails, so P1 is the index just after the crossing sample; with no crossing,
                    // P1 stays 0.
                    if (Done == 1) P1 = i;
                    Done = 0;

                    for (i = t1; Done == 0 && i <= t2; i++)
                    {
                        if (i == 0) i = 1;
                        if ((buf[i] >= V10) && buf[i + 1] < V10) Done = 1;
                    }
                    if (Done == 1) P2 = i;
                }
                else
                {
                    V90 = (((double)buf[t2] - buf[t1]) * 0.9f) + buf[t1];
                    V10 = (((double)buf[t2] - buf[t1]) * 0.1f) + buf[t1];

                    //--- Positive ----
                    for (i = t1; Done == 0 && i <= t2; i++)
                    {
                        if (i == 0) i = 1;
                        if ((buf[i] <= V90) && buf[i + 1] > V90) Done = 1;
                    }
                    if (Done == 1) P1 = i;
                    Done = 0;

                    for (i = t1; Done == 0 && i <= t2; i++)
                    {
                        if (i == 0) i = 1;
                        if ((buf[i] <= V10) && buf[i + 1] > V10) Done = 1;
                    }
                    if (Done == 1) P2 = i;
                }

                // Calculate the slope
                Result = 10.0f * (V90 - V10) / (P1 - P2);
                Result *= VScale[0];
                Result = (int)(Result * 100) / 100.0f;
            }
            return Result;
        }

        /// <summary>
        /// Like the rising branch of TenNinetySlope, but it searches for upward crossings whatever
        /// the direction of the endpoints, and the slope formula runs even when t2 &lt;= t1.
        /// </summary>
        private double TenNinetySlopePS(int[] buf, int t1, int t2)
        {
            int i;
            double Result = 0;
            double P1 = 0, P2 = 0;
            double V10 = 0, V90 = 0;
            int Done = 0;

            if (t2 > t1)
            {
                V90 = (((double)buf[t2] - buf[t1]) * 0.9f) + buf[t1];
                V10 = (((double)buf[t2] - buf[t1]) * 0.1f) + buf[t1];

                for (i = t1; Done == 0 && i <= t2; i++)
                {
                    if (i == 0) i = 1;
                    if ((buf[i] <= V90) && buf[i + 1] > V90) Done = 1;
                }
                if (Done == 1) P1 = i;
                Done = 0;

                for (i = t1; Done == 0 && i <= t2; i++)
                {
                    if (i == 0) i = 1;
                    if ((buf[i] <= V10) && buf[i + 1] > V10) Done = 1;
                }
                if (Done == 1) P2 = i;
            }

            // Calculate the slope
            Result = 10.0f * (V90 - V10) / (P1 - P2);
            Result *= VScale[0];
            Result = (int)(Result * 100) / 100.0f;
            return Result;
        }

        /// <summary>
        /// Scans t1..t2 inclusive, and the &gt;= comparison means a tie takes the last occurrence;
        /// for samples 3, 7, 7, 2 TMax is the second 7. The starting VM only has to be below any
        /// sample so that the first one is taken.
        /// </summary>
        public void Max(int[] buf, int t1, int t2, ref int TMax, ref double VMax)
        {
            int TM = t1;
            int i;
            double VM = -16777215;

            for (i = t1; i <= t2; i++)
                if (buf[i] >= VM)
                {
                    TM = i;
                    VM = buf[i];
                }
            // Returns the raw index, with only the value converted by VScale[0].
            VMax = buf[TM] * VScale[0];
            TMax = TM;
        }
        /// <summary>
        /// Mirror of Max: the &lt;= comparison returns the last occurrence of the minimum in t1..t2
        /// inclusive.
        /// </summary>
        public void Min(int[] buf, int t1, int t2, ref int TMin, ref double VMin)
        {
            int TM = t1;
            int i;
            double VM = 16777215;

            for (i = t1; i <= t2; i++)
                if (buf[i] <= VM)
                {
                    TM = i;
                    VM = buf[i];
                }
            TMin = TM;
            VMin = buf[TM] * VScale[0];
        }



        /// <summary>
        /// Two-point slope, 10 times the sample difference per index, scaled by VScale[0]; it
        /// returns 0 when t2 &lt;= t1.
        /// </summary>
        private double Slope(int[] buf, int t1, int t2)
        {
            double Result = 0;
            // no slope if TPeriod<=0
            if (t2 > t1)
            {
                // Example: buf[t1]=0, buf[t2]=50 and t2-t1=4 give 10*50/4 = 125 before scaling.
                Result = 10.0 * (buf[t2] - buf[t1]) / (t2 - t1);
                Result *= VScale[0];
                Result = (int)(Result * 100) / 100.0f;//dorost kardan nagte badazaer Result
            }
            // After the two-decimal truncation, the value is rounded to hundredths, which drops the
            // float division's error: 12.67f becomes 12.67.
            Result = Math.Round(Result, 2);
            return Result;
        }

        private double AreaUnderCurve(int[] buf, int t1, int t2)
        {
            int i;
            double Result = 0;
            // Sums absolute sample values, then scales the sum and rounds it to hundredths.
            for (i = t1; i <= t2; i++) Result = Result + Math.Abs(buf[i]);
            Result = Result * VScale[0];

            Result = Math.Round(Result, 2);
            return Result;
        }

        /// <summary>
        /// Sum of squared samples over t1..t2 inclusive, scaled by VScale[0] squared so it is in
        /// squared display units.
        /// </summary>
        private double Energy(int[] buf, int t1, int t2)
        {
            int i;
            double Result = 0;
            for (i = t1; i <= t2; i++) Result = Result + Math.Pow(buf[i], 2);
            // Scaling and rounding apply only when t1 < t2, so a single-sample window returns the
            // raw square: a sample of 10 with VScale[0]=0.5 returns 100, not 25.
            if (t1 < t2)
            {
                Result = Result * VScale[0] * VScale[0];
                Result = Math.Round(Result, 2);//va thasir e in motaghayer. Natije : dorost shod.
            }
            return Result;
        }

        /// <summary>
        /// Sums absolute deviations from a baseline in raw units; for example, samples 5 and -3
        /// with baseline 1 give 4 + 4 = 8 before scaling.
        /// </summary>
        private double AreaUnderCurvePS(int[] buf, int baseline, int t1, int t2)
        {
            int i;
            double Result = 0;
            for (i = t1; i <= t2; i++) Result = Result + Math.Abs(buf[i] - baseline);
            Result = Result * VScale[0];
            Result = Math.Round(Result, 2);
            return Result;
        }

        /// <summary>
        /// Counts spikes in TA..TB as excursions above the lower threshold whose peak exceeds the
        /// higher threshold, averages their peak values, and reports times, thresholds, count, mean
        /// peak and window energy through SetResult.
        /// </summary>
        public void DoAnalysis_SpikeCount(int[] DataBuf)
        {
            int i;
            int SpikeCount = 0;
            int SpkikeNumber = 0;
            float SpikeAve = 0;
            double Average = 0;
            int PeakSpiske = 0;
            int Cross = 0;
            int PeaLoc = 0;
            int[] SpikePoint = new int[1000];
            int[] SpikeTime = new int[1000];
            double sum = 0;

            // aslan che marg ham halat UP bashad che DOWN
            for (i = 0; i < TA; i++)
                sum += DataBuf[i];
            if (TA != 0) Average = (sum / TA); else Average = DataBuf[0];

            Cross = 0;
            // When VC <= VD, VC is the crossing level and VD the peak criterion; the else branch
            // swaps the two roles, so the lower threshold is always the crossing level.
            if (VC <= VD)
            {
                for (i = TA; i <= TB; i++)
                {
                    // An upward crossing arms Cross, and the largest sample seen while armed
                    // becomes the peak. The sample just before the crossing is also included, and
                    // peak tracking starts from 0.
                    if ((DataBuf[i] < VC) && (DataBuf[i + 1] >= VC)) Cross = 1;
                    if (Cross == 1)
                        if (DataBuf[i] > PeakSpiske)
                        {
                            PeakSpiske = DataBuf[i];
                            PeaLoc = i;
                        }
                    // A downward crossing closes the spike, which counts only if its peak exceeds
                    // VD. Example: VC=10, VD=50 and samples 5, 20, 60, 30, 8 arm at 5, peak at 60
                    // and close at 30, giving one spike with peak 60.
                    if ((Cross == 1) && (DataBuf[i] > VC) && (DataBuf[i + 1] <= VC))
                    {
                        if (PeakSpiske > VD)
                        {
                            SpikeAve += PeakSpiske;
                            SpkikeNumber++;
                        }
                        PeakSpiske = 0;
                        Cross = 0;
                    }
                }
            }
            else
            {
                for (i = TA; i <= TB; i++)
                {
                    if ((DataBuf[i] < VD) && (DataBuf[i + 1] >= VD)) Cross = 1;
                    if (Cross == 1)
                        if (DataBuf[i] > PeakSpiske)
                        {
                            PeakSpiske = DataBuf[i];
                            PeaLoc = i;
                        }
                    if ((Cross == 1) && (DataBuf[i] > VD) && (DataBuf[i + 1] <= VD))
                    {
                        if (PeakSpiske > VC)
                        {
                            SpikeAve += PeakSpiske;
                            SpkikeNumber++;
                        }
                        PeakSpiske = 0;
                        Cross = 0;
                    }
                }
            }
            // Turns the sum of counted peaks into their mean; it stays 0 when no spike was
            // counted.
            if (SpkikeNumber > 0) SpikeAve /= SpkikeNumber;

            string rtext;
            string rtext2;
            rtext = "";
            rtext2 = "";
            // Arguments are display text, show mode, save label, save mode, value and error flag;
            // mode 0 entries carry only text.
            SetResult("  \r\nSpikeCount Analysis:                    \r\n ", 0, "", 0, 0, 0);

            SetResult("  \r\n1- Time(ms):                 ", 0, "", 0, 0, 0);
            SetResult("  Time A: ", 1, "Time A(ms)", 1, TA, 0);
            SetResult("         Time B: ", 1, "Time B(ms)", 1, TB, 0);
            SetResult("  \r\n     ", 0, "", 0, 0, 0);

            SetResult("  \r\n2- Volt(mv):                   ", 0, "", 0, 0, 0);
            // Thresholds are stored in raw units and scaled here for display, as is SpikeAve below.
            SetResult("  Volt C: ", 1, "Volt C(mv)", 1, VC * VScale[0], 0);
            SetResult("        Volt D: ", 1, "Volt D(mv)", 1, VD * VScale[0], 0);
            SetResult("  \r\n  ", 0, "", 0, 0, 0);

            SetResult("  \r\n3- SpikeCount: ", 1, "SpikeCount", 1, SpkikeNumber, 0);
            SetResult("  \r\n     ", 0, "", 4, 0, 0);

            SetResult("  \r\n4- Ave. Spike Amplitude(mv): ", 1, "SpikeAve Amplitude(mv)", 1, SpikeAve * VScale[0], 0);
            SetResult("  \r\n  ", 0, "", 0, 0, 0);
            // Energy is taken over the same TA..TB window, and when TA < TB it is in squared
            // scaled units.
            SetResult("  \r\n5- Energy(mv.mv): ", 1, "Energy(mv.mv)", 1, Energy(DataBuf, TA, TB), 0);

            // Points to the last entry this report wrote.
            AnalysisSetting.ResultNumber = rn - 1;
        }

        /// <summary>
        /// For each integer bin N in FFT_F1..FFT_F2, correlates DataBuf against a cosine and a sine
        /// whose angle is proportional to N and to the absolute index i, so phase is measured from
        /// sample 0 rather than from TA.
        /// </summary>
        public void DoAnalysis_FFT(int[] DataBuf)
        {
            double PI2 = 6.28;
            // N2 is the window length and is used to normalise the sums.
            double N2 = (TB - TA);
            int ii;
            int f, N, i;
            double PHT, PI2D2, PI = 0;
            double RZERO = 0.0;
            int K = 1000000, k2 = -1000000;
            double RMS;
            PI2D2 = 0.0006283185307179586;
            // All 100 bins are cleared, so FFT_F1..FFT_F2 must stay within 0..99.
            for (ii = 0; ii < 100; ii++)
            {
                FFTReal[ii] = 0;
                FFTarg[ii] = 0;
                FFTImg[ii] = 0;
                FFTPower[ii] = 0;
            }
            i = 0;
            // 573.2957951308232 / 10 = 57.30, which is 180/π, so phase is the arctangent in degrees.
            PI = 573.2957951308232 / 10;
            for (N = FFT_F1; N <= FFT_F2; N++)
            {
                // Only every 10th sample from TA up to, but not including, TB is summed.
                for (i = TA; i < TB; i += 10)
                {
                    FFTReal[N] = FFTReal[N] + Math.Cos(PI2D2 * N * i) * DataBuf[i];
                    FFTImg[N] = FFTImg[N] + Math.Sin(PI2D2 * N * i) * DataBuf[i];
                }
                // The factor 10 compensates for the 1-in-10 sampling and 2/N2 converts the sum to
                // an amplitude; with TA=0 and TB=1000, 100 samples are summed and multiplied by
                // 0.02.
                FFTReal[N] = FFTReal[N] * 10 * 2 / N2;
                FFTImg[N] = FFTImg[N] * 10 * 2 / N2;
                FFTPower[N] = (FFTReal[N] * FFTReal[N]) + FFTImg[N] * FFTImg[N];
                // Takes the magnitude as the square root of the power; 0.5f is exactly 0.5.
                FFTPower[N] = Math.Pow( FFTPower[N] ,(0.5f));

                // Real and imaginary parts are rounded to integers before the phase is computed,
                // so the phase comes from the rounded values.
                FFTReal[N] = Math.Round(FFTReal[N], 0);
                FFTImg[N] = Math.Round(FFTImg[N], 0);
                FFTPower[N] = Math.Round(FFTPower[N], 0);

                // A real part that rounds to 0 would divide by zero in the arctangent, so the
                // phase is set to 90 in that case.
                if (FFTReal[N] == 0)
                    FFTarg[N] = 90;
                else
                {
                    // Atan of Img/Real gives only -90..90 degrees, so opposite quadrants share a
                    // value; Real=3 with Img=3 gives atan(1)=0.785 rad, or 45.0 degrees.
                    FFTarg[N] = Math.Atan(FFTImg[N] / FFTReal[N]);
                    FFTarg[N] = Math.Round(FFTarg[N] * PI, 1);
                }
            }
            string rtext;
            rtext = "";
            for (N = FFT_F1; N <= FFT_F2; N++)
            {
                rtext += "    " + N + ")" + FFTPower[N];
                if (N < 50) rtext += "     ";
            }
            rtext += "\r\nFFTarg:";
            for (N = FFT_F1; N <= FFT_F2; N++)
            {
                rtext += "    " + N + ")" + FFTarg[N];
                if (N < FFT_F2) rtext += "     ";
            }
            SetResult("  \r\nFFT Analysis:                    ", 0, "", 0, 0, 0);
            SetResult("  \r\n1- Time(ms):                 ", 0, "", 0, 0, 0);
            SetResult("  Time A: ", 1, "", 0, TA, 0);
            SetResult("         Time B: ", 1, "", 0, TB, 0);
            // Adds one power entry and then one phase entry per bin; bins 1..5, for example, add
            // ten entries after the four headings.
            for (N = FFT_F1; N <= FFT_F2; N++)
            {
                SetResult("Power " + N + "Hz", 1, "Power " + N + "Hz", 1, FFTPower[N], 0);
            }
            for (N = FFT_F1; N <= FFT_F2; N++)
            {
                SetResult("Phase " + N + "Hz", 1, "Phase " + N + "Hz", 1, FFTarg[N], 0);
            }
            AnalysisSetting.ResultNumber = rn - 1;
        }
        /// <summary>
        /// Splits TA..TB into consecutive windows of TimeResulatin samples and, for each window and
        /// each bin in SpectrogrammF1..SpectrogrammF2, stores the rounded real and imaginary parts
        /// and the magnitude in the Specto arrays. It adds no Result entries, and TimeResulatin
        /// must be positive because it is a divisor.
        /// </summary>
        public void Spectogramm(int[] DataBuf, int TimeResulatin)
        {
            int j;
            double PI2 = 6.28;
            double N2 = TimeResulatin;
            int ii;
            int i, F2, F1;
            int Start, Steps;
            double PHT, PI2D2, PI = 0;
            double RMS;
            PI2D2 = 0.0006283185307179586;
            // This clears the single-FFT arrays; each Specto cell is cleared before its window.
            for (ii = 0; ii <= 50; ii++)
            { FFTReal[ii] = 0; FFTarg[ii] = 0; FFTImg[ii] = 0; FFTPower[ii] = 0; }

            PI = 573.2957951308232 / 5;

            Start = TA; //Start
            // Each window spans TimeResulatin samples and starts where the previous one ended.
            // With TA=0, TB=10000 and TimeResulatin=2000, Steps=5, giving windows j=0..4 that
            // start at 0, 2000, …, 8000, all within TA..TB.
            Steps = (TB - TA) / TimeResulatin;
            j = 0; //array Start Range

            // Integer division drops any remainder samples at the end of TA..TB.
            for (j = 0; j < Steps; j++)
            {
                for (F1 = SpectrogrammF1; F1 <= SpectrogrammF2; F1 += 1)
                {
                    SpectoFFTReal[j, F1] = 0;
                    SpectoFFTImg[j, F1] = 0;
                    // Unlike DoAnalysis_FFT, every sample in the window is summed, so the
                    // normalisation is simply 2/TimeResulatin.
                    for (i = Start; i < Start + TimeResulatin; i += 1)
                    {
                        // j must stay below 10000 and F1 below 100.
                        SpectoFFTReal[j, F1] += Math.Cos(PI2D2 * F1 * i) * DataBuf[i];
                        SpectoFFTImg[j, F1] += Math.Sin(PI2D2 * F1 * i) * DataBuf[i];
                    }
                    // Divides by the window length as a double so the scale factor is not
                    // truncated.
                    SpectoFFTReal[j, F1] = SpectoFFTReal[j, F1] * 2 / (double)TimeResulatin;
                    SpectoFFTImg[j, F1] = SpectoFFTImg[j, F1] * 2 / (double)TimeResulatin;
                    SpectoFFTPower[j, F1] = (SpectoFFTReal[j, F1] * SpectoFFTReal[j, F1]) + SpectoFFTImg[j, F1] * SpectoFFTImg[j, F1];
                    SpectoFFTPower[j, F1] = Math.Pow(SpectoFFTPower[j, F1], (0.5f));



                    SpectoFFTReal[j, F1] = Math.Round(SpectoFFTReal[j, F1], 0);
                    SpectoFFTImg[j, F1] = Math.Round(SpectoFFTImg[j, F1], 0);
                    SpectoFFTPower[j, F1] = Math.Round(SpectoFFTPower[j, F1], 0);
                    SpectoFFTPower[j, F1] = Math.Abs(SpectoFFTPower[j, F1]);
                }
                // Moves the start to the next non-overlapping window.
                Start = Start + TimeResulatin;
            }
        }

        private struct AnalysisResults
        {
            public double[] Slope;
            public double[] Slope10_90;
            public double[] AUC;
            public double[] PS;
        }

        /// <summary>
        /// Appends one entry at rn and advances rn. The error flag itself is not stored; it only
        /// changes the show mode.
        /// </summary>
        public void SetResult(string ShowText, int ShowMode, string SaveText, int SaveMode, double Data, int Error)
        {
            // The PasswordValid check runs after this line, so when that entry is 0 the show mode
            // becomes 3 even for an error.
            if (Error == 1) ShowMode = 0x04;
            // When this entry is 0, the result is still recorded but marked with show mode 3 and
            // not saved.
            if (Form1.PasswordValid[AnalysisSetting.mode + 9] == 0)
            {
                ShowMode = 3;
                SaveMode = 0;
            }
            Result[rn].Text = ShowText;
            Result[rn].Show = ShowMode;
            Result[rn].SaveText = SaveText;
            Result[rn].Save = SaveMode;
            Result[rn].Data = Data;
            rn++;
        }

        private void DSP_FFT()
        {
        }
        /// <summary>
        /// Performs an in-place radix-2 transform on data holding interleaved real and imaginary
        /// doubles: a bit-reversal reordering followed by butterfly passes of doubling span. The
        /// halving steps assume a power-of-two complex count.
        /// </summary>
        private void FFT_cal(double[] data, long number_of_complex_samples, int isign)
        {
            // n counts doubles, two per complex sample, so even values of j and i are the real
            // halves.
            long n = 2 * number_of_complex_samples; // do doreh mohasebat mishavand
            long mmax, m;
            long i = 0;
            double wtemp, wr, wpr, wpi, wi, theta;
            double tempr, tempi;
            long j = 0;
            // Revramm
            for (j = 0; j < n / 2; j += 2)
            {
                // i is the bit-reversed double index of j, and each pair is swapped once, when i >
                // j. Only the first half of j is walked.
                if (i > j) // mosavi nistand
                {
                    SWAP(ref data[i], ref data[j]); // mohalf agezam
                    SWAP(ref data[i + 1], ref data[j + 1]);

                    // gerar
                    if (i / 2 < n / 4)
                    {
                        // Swaps the mirror-image pair in the upper half; with 16 complex samples,
                        // swapping complex 2 and 4 also swaps 13 and 11.
                        SWAP(ref data[n - (j + 2)], ref data[n - (i + 2)]);
                        SWAP(ref data[(n - (j + 2)) + 1], ref data[(n - (i + 2)) + 1]);
                    }
                }
                // Advances i to the next bit-reversed index by clearing leading set bits from the
                // top down and then setting the first clear one.
                m = n / 2;
                while (m >= 2 && i >= m)
                {
                    i = i - m;
                    m = m / 2;
                }
                i = i + m;

            }


            // mmax is the current butterfly span in doubles, and it doubles after each pass until
            // it reaches n.
            mmax = 2;
            while (n > mmax)
            {
                long istep = mmax << 1;
                // The twiddle angle is 2π divided by the span in doubles, which equals the span in
                // complex samples times two.
                theta = 6.283185307179586 / (mmax);
                wtemp = Math.Sin(0.5f * theta);

                // wpr = -2sin²(θ/2) = cos θ - 1 and wpi = sin θ, so adding w*(wpr + i·wpi) to w
                // rotates it by θ without calling cos or sin for each butterfly.
                wpr = -2.0f * wtemp * wtemp;
                wpi = Math.Sin(theta);
                wr = 1.0f;
                wi = 0.0f;

                // m walks odd, 1-based indices, so data[i - 1] is the real part and data[i] the
                // imaginary part.
                for (m = 1; m < mmax; m += 2)
                {
                    // Combines each element with the one mmax doubles ahead, storing their
                    // difference ahead and their sum in place.
                    for (i = m; i <= n; i += istep)
                    {
                        j = i + mmax;
                        tempr = wr * data[j - 1] - wi * data[j];
                        tempi = wr * data[j] + wi * data[j - 1];

                        data[j - 1] = data[i - 1] - tempr;
                        data[j] = data[i] - tempi;
                        data[i - 1] = data[i - 1] + tempr;
                        data[i] = data[i] + tempi;
                    }
                    // wtemp saves the old wr so the wi update on the next line uses the value
                    // before rotation.
                    wr = (wtemp = wr) * wpr - wi * wpi + wr;
                    wi = wi * wpr + wtemp * wpi + wi;
                }
                mmax = istep;
            }
        }
        /// <summary>
        /// Exchanges a and b in place and returns a's former value.
        /// </summary>
        public double SWAP(ref double a, ref double b)//mohaff kardane 2 adad
        {
            double temp = a;
            a = b;
            b = temp;
            return temp;
        }

    }
}

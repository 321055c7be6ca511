/*
 * Measures a sampled trace of raw integer counts at a set of lettered markers and writes what it
 * finds as labelled rows into the Result table. DoAnalysis resets the row counter, writes a header
 * of recording parameters, then passes the buffer to one of four protocols chosen by a mode from 0
 * to 3. Each protocol reads markers whose indices are already in SamplePoint, derives further
 * markers from minima, maxima and baseline crossings, stores the derived indices in analysisPoint
 * and appends rows through SetResult. The state they share is the row counter rn, the SamplePoint
 * slots, VScale[0] (which turns counts into output units) and the stored mode, which SetResult
 * uses to gate each row. Times are reported as sample index divided by 10.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melnevik
{
    /// <summary>
    /// Keeps all marker, scale and result state between calls, so a run can see what earlier runs
    /// left in SamplePoint; its Error and Volt fields change only where a protocol sets them.
    /// </summary>
    public class MyAnalysis
    {
        #region Declerations

        public SBOffLinescope SBOffscope;

        /// <summary>
        /// One output row. SetResult fills Text and Show for display and SaveText and Save for
        /// export. Show becomes 4 for a row whose search failed, and becomes 3, with Save cleared,
        /// when the current mode's password entry is 0.
        /// </summary>
        public  struct Results
        {
            public double Data;
            public string Text;
            public int Show;
            public int Save;
            public string SaveText;
        }

        /// <summary>
        /// One marker slot. n is its sample index into the data buffer and Volt its scaled value.
        /// Error is set to 1 when a baseline-crossing search found nothing and n fell back to a
        /// bounding marker.
        /// </summary>
        public struct SamplePoints
        {
            public int n;
            public int Time;
            public double Volt;
            public Color Color;
            public int Null;
            public int Error;
        }

        /// <summary>
        /// Per-run settings. mode records which protocol last ran (0 standard, 1 VP+EPSP, 2 PS, 3
        /// EPSP), and ResultNumber is the index of the last row written, which is rn - 1.
        /// </summary>
        public struct AnalysisSettings
        {
            public int mode;
            public int SamplePointNumbers;
            public int AnalysisPointNumbers;
            public string Text;
            public int LineIndex1;
            public int LineIndex2;
            public int ResultNumber;
        }

        private struct AnalysisResults
        {
            public double[] Slope;
            public double[] Slope10_90;
            public double[] AUC;
            public double[] PS;
        }

        public MyAnalysis.AnalysisSettings AnalysisSetting;
        /// <summary>
        /// Zero-based channel. The header shows it plus one and uses it to index Gain, so it must
        /// stay within 0..3.
        /// </summary>
        public int ChannelNumber = 0;
        /// <summary>
        /// Per-channel gain, four entries, read only for the header row.
        /// </summary>
        public int[] Gain = new int[4];
        /// <summary>
        /// Next free row of Result. DoAnalysis resets it to 0 and every SetResult call moves it on
        /// by one.
        /// </summary>
        public int rn = 0;
        /// <summary>
        /// Marker slots reached through the PA..PM constants; the protocols use only slots 0 to 12.
        /// </summary>
        public MyAnalysis.SamplePoints[] SamplePoint = new MyAnalysis.SamplePoints[20];
        public int HorizentalOffset = 0;
        /// <summary>
        /// Slot indices for markers A to M, used as SamplePoint[PA] and so on, so each letter stays
        /// tied to one slot.
        /// </summary>
        public int PA = 0, PB = 1, PC = 2, PD = 3, PE = 4, PF = 5, PG = 6, PH = 7, PI = 8, PJ = 9, PK = 10, PL = 11, PM = 12;



        /// <summary>
        /// Factors that turn counts into units. The analysis code reads only VScale[0], whichever
        /// channel is selected.
        /// </summary>
        public double[] VScale = new double[4];
        /// <summary>
        /// G's voltage from PS mode, turned back into raw counts by dividing by VScale[0].
        /// </summary>
        public double PGV = 0;




        private int ta2, a1, a2, a3, a4, i, j,old_version_file=0,SettingChanged=0,Scope_parameters_step_d=1;
        /// <summary>
        /// Recording parameters that DoAnalysis copies into the header rows unchanged.
        /// </summary>
        public int TrialNumbers = 1, TrialPeriod = 0, RecordingTime = 0, SampleRate = 1, StimCurrent1 = 0, StimCurrent2 = 0, channel_numbers = 1;


        /// <summary>
        /// Number of leading samples averaged into the baseline by modes 1, 2 and 3; at zero they
        /// use DataBuf[0] instead.
        /// </summary>
        public int BaseLineSamplePoint = 100;
        private int ta1 = 0;



        private AnalysisResults AnalysisResult = new AnalysisResults();


        /// <summary>
        /// Fixed table of 1000 rows, filled from index 0 by SetResult on each run.
        /// </summary>
        public Results[] Result = new Results[1000];
        


        /// <summary>
        /// Derived marker indices, with each protocol writing its own slots: standard mode 0-1,
        /// VP+EPSP 2-6, PS 7-14, EPSP 3 and 15-18.
        /// </summary>
        public int[] analysisPoint = new int[20];
        /// <summary>
        /// VP+EPSP zeroes entries 4, 7 and 8 and PS zeroes 5, 11 and 12; no other entries are
        /// written here.
        /// </summary>
        public int[] analysisNullPoint = new int[20];




        #endregion


        #region Analysis Functions

        /// <summary>
        /// A 10%-90% slope with a simpler search. X1 is the first sample from t1 that is at or
        /// below the 10% level, and Y1 is the last index of the leading run of samples at or below
        /// the 90% level. The level span is then scaled the way Slope scales it. Returns 0 unless
        /// t2 &gt; t1.
        /// </summary>
        private double TenNinetySlope0(int[] buf, int t1, int t2)
        {
            int a;
            double X1,    //time 10% Volt
            Y1,
            MaxSlope,     //max Waveform slope
            MaxVolt,
            MinVolt;
            bool Done = false;

            X1 = Y1 = MaxSlope = MaxVolt = MinVolt = 0;
            if (t2 > t1)
            {
                // The levels lie 90% and 10% of the way from buf[t1] to buf[t2]; for a falling
                // segment both are below buf[t1].
                MaxVolt = ((double)buf[t2] - (double)buf[t1]) * .9f + buf[t1];
                MinVolt = ((double)buf[t2] - (double)buf[t1]) * .1f + buf[t1];
                for (a = t1; ((a <= t2) && (!Done)); a += 1)
                {
                    if (buf[a] <= (MinVolt))
                    {
                        X1 = (a);
                        Done = true;
                    }
                }
                for (a = t1; ((buf[a] <= (MaxVolt)) && (a <= t2)); a++)
                {
                    Y1 = (a);
                }
                MaxSlope = (10) * (MaxVolt - MinVolt) / (Y1 - X1);
                MaxSlope = (MaxSlope) * VScale[0];
                MaxSlope = (int)(100 * MaxSlope) / 100.0f;
            }
            return MaxSlope;
        }

        /// <summary>
        /// Slope between the points where the trace crosses the 10% and 90% levels of the change
        /// from buf[t1] to buf[t2], searched within [t1, t2]. The branch is chosen by direction, so
        /// each search looks for a crossing that runs the same way as the segment. Returns 0 unless
        /// t2 &gt; t1.
        /// </summary>
        private double TenNinetySlope(int[] buf, int t1, int t2)
        {
            int a;
            double X1 = 0,
            Y1 = 0,
            MaxSlope = 0,     //max Waveform slope
            MaxVolt,
            MinVolt;
            bool Done = false;
            MaxVolt = MinVolt = 0;
            if (t2 > t1)
            {
                // Falling segment: look for downward crossings, where one sample is at or above
                // the level and the next is below it.
                if (buf[t2] < buf[t1])
                {
                    MaxVolt = ((double)buf[t2] - (double)buf[t1]) * .9f + buf[t1];
                    MinVolt = ((double)buf[t2] - (double)buf[t1]) * .1f + buf[t1];
                    // The loop runs its increment once more after Done is set, so a ends one past
                    // the crossing sample, on the far side of the level. Each test reads buf[a +
                    // 1], which reaches buf[t2 + 1] when no crossing is found earlier.
                    for (a = t1; ((a <= t2) && (!Done)); a += 1)
                    {
                        // A scan that would start at index 0 starts at 1 instead.
                        if (a == 0) a = 1;
                        if ((buf[a] >= MaxVolt) && (buf[a + 1] < MaxVolt))
                            Done = true;
                    }
                    // If no crossing is found, X1 stays 0.
                    if (Done == true)
                        X1 = (a);
                    Done = false;

                    for (a = t1; ((a <= t2) && (!Done)); a += 1)
                    {
                        if (a == 0) a = 1;
                        if ((buf[a] >= MinVolt) && (buf[a + 1] < MinVolt))
                            Done = true;
                    }
                    if (Done == true)
                        Y1 = (a);
                }
                else
                {
                    // Rising or flat segment: look for upward crossings, where one sample is at or
                    // below the level and the next is above it.
                    MaxVolt = ((double)buf[t2] - (double)buf[t1]) * .9f + buf[t1];
                    MinVolt = ((double)buf[t2] - (double)buf[t1]) * .1f + buf[t1];
                    for (a = t1; ((a <= t2) && (!Done)); a += 1)
                    {
                        if (a == 0) a = 1;
                        if ((buf[a] <= MaxVolt) && (buf[a + 1] > MaxVolt))
                            Done = true;
                    }
                    if (Done == true)
                        X1 = (a);
                    Done = false;

                    for (a = t1; ((a <= t2) && (!Done)); a += 1)
                    {
                        if (a == 0) a = 1;
                        if ((buf[a] <= MinVolt) && (buf[a + 1] > MinVolt))
                            Done = true;
                    }
                    if (Done == true)
                        Y1 = (a);

                }
                // MaxVolt - MinVolt is 0.8 of the change, and X1 - Y1 is the number of samples
                // between the crossings, so the sign follows the direction. Example: samples 0,
                // 20, 40, 60, 80, 100 from t1 to t2 = t1 + 5 give X1 = t1 + 5 and Y1 = t1 + 1, so
                // 10 * 80 / 4 = 200. Because .9f and .1f are floats the span is just under 80, and
                // with VScale[0] = 1 the truncation yields 199.99.
                MaxSlope = (10) * (MaxVolt - MinVolt) / (X1 - Y1);
                MaxSlope = (MaxSlope) * VScale[0];
                // The int cast truncates toward zero to hundredths, and the division by 100.0f
                // brings float precision into the double result.
                MaxSlope = (int)(100 * MaxSlope) / 100.0f;
            }
            return MaxSlope;
        }

        /// <summary>
        /// The same 10%-90% slope as the rising branch of TenNinetySlope. It searches only upward
        /// crossings, whichever end of the segment is higher.
        /// </summary>
        private double TenNinetySlopePS(int[] buf, int t1, int t2)
        {
            int a;
            double X1 = 0,
            Y1 = 0,
            MaxSlope = 0,     //max Waveform slope
            MaxVolt,
            MinVolt;
            bool Done = false;
            MaxVolt = MinVolt = 0;
            if (t2 > t1)
            {
                MaxVolt = ((double)buf[t2] - (double)buf[t1]) * .9f + buf[t1];
                MinVolt = ((double)buf[t2] - (double)buf[t1]) * .1f + buf[t1];
                for (a = t1; ((a <= t2) && (!Done)); a += 1)
                {
                    if (a == 0) a = 1;
                    if ((buf[a] <= MaxVolt) && (buf[a + 1] > MaxVolt))
                        Done = true;
                }
                if (Done == true)
                    X1 = (a);
                Done = false;

                for (a = t1; ((a <= t2) && (!Done)); a += 1)
                {
                    if (a == 0) a = 1;
                    if ((buf[a] <= MinVolt) && (buf[a + 1] > MinVolt))
                        Done = true;
                }
                if (Done == true)
                    Y1 = (a);
            }
            MaxSlope = (10) * (MaxVolt - MinVolt) / (X1 - Y1);
            MaxSlope = (MaxSlope) * VScale[0];
            MaxSlope = (int)(100 * MaxSlope) / 100.0f;
            return MaxSlope;
        }

        /// <summary>
        /// Finds the largest sample in [t1, t2] inclusive; because the test is &gt;=, ties go to
        /// the last index. TMax gets the raw index and VMax the sample times VScale[0]. If t2 &lt;
        /// t1 the loop does not run and t1 is returned.
        /// </summary>
        public void Max(int[] buf, int t1, int t2, ref int TMax, ref double VMax)
        {
            int a, TPeak = t1;
            double Peak = -1.6777215E7;
            for (a = t1; a <= t2; a++)
            {
                if (buf[a] >= Peak)
                {
                    TPeak = a;
                    Peak = buf[a];
                }
            }
            VMax = buf[TPeak] * VScale[0];
            TMax = TPeak;
        }

        /// <summary>
        /// Mirror of Max: finds the smallest sample in [t1, t2], with ties going to the last index
        /// and t1 returned when the range is empty.
        /// </summary>
        public void Min(int[] buf, int t1, int t2, ref int TMin, ref double VMin)
        {
            int a, TPeak = t1;
            double Peak = 1.6777215E7;
            for (a = t1; a <= t2; a++)
            {
                if (buf[a] <= Peak)
                {
                    TPeak = a;
                    Peak = buf[a];
                }
            }
            TMin = TPeak;
            VMin = buf[TPeak] * VScale[0];
        }

        /// <summary>
        /// Straight-line slope between two samples: 10 times the count difference per sample step,
        /// scaled by VScale[0]. Example: buf[t1] = 0, buf[t2] = 50 and t2 - t1 = 10 give 50, and
        /// VScale[0] = 0.01 makes that 0.5. Returns 0 unless t2 &gt; t1, so the order of the marker
        /// arguments matters.
        /// </summary>
        private double Slope(int[] buf, int t1, int t2)
        {
            double MaxSlope = 0;
            if (t2 > t1)
            {
                MaxSlope = ((10.0) * (buf[t2] - buf[t1])) / (t2 - t1);
                MaxSlope = (MaxSlope) * VScale[0];
                // The int cast truncates toward zero, so -0.456 becomes -0.45.
                MaxSlope = (int)(100 * MaxSlope) / 100.0f;
            }
            // After truncation to hundredths, the value is rounded to hundredths, which drops the
            // float division's error: 0.4f becomes 0.4.
            MaxSlope = System.Math.Round(MaxSlope, 2);
            return MaxSlope;
        }

        /// <summary>
        /// Sums |buf[a]| over [t1, t2] inclusive, measured from zero rather than from a baseline.
        /// The result is scaled and then rounded to hundredths. Example: samples 10, -20, 30 with
        /// VScale 0.01 give 60*0.01 = 0.6.
        /// </summary>
        private double AreaUnderCurve(int[] buf, int t1, int t2)
        {
            int a, SumUnder;
            double y;
            SumUnder = 0;
            for (a = t1; a <= t2; a++)
                SumUnder = SumUnder + (Math.Abs(buf[a]));
            y = SumUnder * VScale[0];
            y = Math.Round(y, 2);
            return y;
        }

        /// <summary>
        /// Like AreaUnderCurve, but measured from a given baseline by summing |buf[a] - baseline|
        /// over [t1, t2]. Example: baseline 10 and samples 10, 0, 30 give 0 + 10 + 20 = 30 counts
        /// before scaling.
        /// </summary>
        private double AreaUnderCurvePS(int[] buf, int baseline, int t1, int t2)
        {
            int a, SumUnder;
            double y;
            SumUnder = 0;
            for (a = t1; a <= t2; a++)
                SumUnder = SumUnder + (Math.Abs(buf[a] - baseline));
            y = SumUnder * VScale[0];
            y = Math.Round(y, 2);
            return y;
        }

        /// <summary>
        /// Entry point for one run. It rewrites the result table from row 0, header first, then
        /// adds the chosen protocol's rows. An AnalysisMode outside 0..3 leaves the stored mode
        /// unchanged and writes only the header.
        /// </summary>
        public void DoAnalysis(int[] DataBuf, int AnalysisMode)
        {


            // Starting again at row 0 overwrites the previous run's rows in place; rows past the
            // new count keep their old content.
            rn = 0;
            // The mode must be stored before the first SetResult call, because SetResult gates
            // every row, the header included, on the password entry for AnalysisSetting.mode.
            if (AnalysisMode >= 0 && AnalysisMode <= 3) AnalysisSetting.mode = AnalysisMode;

            SetResult("Recorded parameters:", 0, "", 0, 0, 0);

            SetResult("  \r\n    Trial period(ms): ", 1, "", 0, TrialPeriod, 0);

            SetResult("         Recording Time(ms): ", 1, "", 0, RecordingTime, 0);

            SetResult("  \r\n    Trial Numbers: ", 1, "", 0, TrialNumbers, 0);

            SetResult("         Sample Rate(KS/S): ", 1, "", 0, SampleRate, 0);

            SetResult("         Channel Numbers: ", 1, "", 0, channel_numbers, 0);

            SetResult("   \r\n    Stim1.Current: ", 1, "", 0, StimCurrent1, 0);

            SetResult("            Stim2.Current: ", 1, "", 0, StimCurrent2, 0);

            // Shown one-based. This is the only header row with a non-zero save mode, so the
            // channel is the only header value marked for export.
            SetResult("  \r\n    Channel: ", 1, "Channel", 1, ChannelNumber + 1, 0);

            SetResult("         Gain: ", 1, "", 0, Gain[ChannelNumber], 0);

            SetResult("  \r\n             ", 0, "", 0, 0, 0);


            // Each protocol also sets AnalysisSetting.mode itself. Called directly it still gates
            // its rows correctly, but it appends after whatever rn already holds.
            if (AnalysisMode == 0)
                DoAnalysis_Simple(DataBuf);
            else if (AnalysisMode == 1)
                DoAnalysis_VPEPSP(DataBuf);
            else if (AnalysisMode == 2)
                DoAnalysis_PS(DataBuf);
            else if (AnalysisMode == 3)
                DoAnalysis_EPSP(DataBuf);

        }

        /// <summary>
        /// Standard mode, with the user placing A and B. C and D are the minimum and maximum on [A,
        /// B].
        /// </summary>
        public void DoAnalysis_Simple(int[] DataBuf)
        {
            int a;
            double baseline = 0;

            AnalysisSetting.mode = 0;

            // A and B must already hold indices inside DataBuf; their voltages are read straight
            // from the buffer.
            SamplePoint[PA].Volt = (DataBuf[SamplePoint[PA].n] * VScale[0]);
            SamplePoint[PB].Volt = (DataBuf[SamplePoint[PB].n] * VScale[0]);

            // Mean of the samples before A, or DataBuf[0] when A is at index 0.
            for (a = 0; a < SamplePoint[PA].n; a++)
                baseline = baseline + DataBuf[a];

            if (SamplePoint[PA].n != 0)
                baseline = baseline / SamplePoint[PA].n;
            else
                baseline = DataBuf[0];

            // C is the lowest and D the highest sample on [A, B], each taking the last index on
            // ties.
            Min(DataBuf, SamplePoint[PA].n, SamplePoint[PB].n, ref SamplePoint[PC].n, ref SamplePoint[PC].Volt);
            Max(DataBuf, SamplePoint[PA].n, SamplePoint[PB].n, ref SamplePoint[PD].n, ref SamplePoint[PD].Volt);
            // Clearing C's flag stops a failed crossing search from an earlier mode 1, 2 or 3 run
            // from marking row C here.
            SamplePoint[PC].Error = 0;

            // Standard mode records its derived markers in analysisPoint slots 0 and 1.
            analysisPoint[0] = SamplePoint[PC].n;
            analysisPoint[1] = SamplePoint[PD].n;

            SetResult("  \r\nStandard Analysis:    ", 0, "", 0, 0, 0);

            SetResult("  \r\n   1- Time(ms):              ", 0, "", 0, 0, 0);
            // Sample indices become milliseconds by dividing by 10, so index 250 is reported as 25
            // ms.
            SetResult("  A: ", 1, "Time A(ms)", 1, SamplePoint[PA].n / 10.0, 0);
            SetResult("     B: ", 1, "Time B(ms)", 1, SamplePoint[PB].n / 10.0, 0);
            // C's Error is passed to SetResult, so a set flag shows this row with mode 4.
            SetResult("     C(Min): ", 1, "Time C(ms)", 1, Result[rn].Data = SamplePoint[PC].n / 10.0, SamplePoint[PC].Error);
            SetResult("     D(Max): ", 1, "Time D(ms)", 1, SamplePoint[PD].n / 10.0, 0);

            SetResult("  \r\n   2- Volt(mv):               ", 0, "", 0, 0, 0);
            SetResult("  A: ", 1, "Amp A(mv)", 1, SamplePoint[PA].Volt, 0);
            SetResult("  B: ", 1, "Amp B(mv)", 1, SamplePoint[PB].Volt, 0);
            SetResult("  C: ", 1, "Amp C(mv)", 1, SamplePoint[PC].Volt, 0);
            SetResult("  D: ", 1, "Amp D(mv)", 1, SamplePoint[PD].Volt, 0);

            SetResult("  \r\n   3- Slope:                    ", 0, "", 0, 0, 0);
            // Every pair here is passed earlier index first, since C and D lie within [A, B].
            // Slope returns 0 when both markers share an index.
            SetResult("  AB: ", 1, "AB Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PA].n, SamplePoint[PB].n), 0);
            SetResult("  AC: ", 1, "AC Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PA].n, SamplePoint[PC].n), 0);
            SetResult("  AD: ", 1, "AD Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PA].n, SamplePoint[PD].n), 0);
            SetResult("  CB: ", 1, "CB Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PC].n, SamplePoint[PB].n), 0);
            SetResult("  BD ", 1, "BD Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PD].n, SamplePoint[PB].n), 0);

            SetResult("  \r\n   4- Slope10_90:          ", 0, "", 0, 0, 0);
            // TenNinetySlope picks upward or downward crossings from the sign of buf[t2] -
            // buf[t1].
            SetResult("  AB: ", 1, "AB 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PA].n, SamplePoint[PB].n), 0);
            SetResult("  AC: ", 1, "AC 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PA].n, SamplePoint[PC].n), 0);
            SetResult("  AD: ", 1, "AD 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PA].n, SamplePoint[PD].n), 0);
            SetResult("  CB: ", 1, "CB 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PC].n, SamplePoint[PB].n), 0);
            SetResult("  BD ", 1, "BD 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PD].n, SamplePoint[PB].n), 0);

            SetResult("  \r\n   5- AreaUnderCurve (mv.ms): ", 0, "", 0, 0, 0);
            // This area is summed from zero, not from the baseline computed above.
            SetResult("  AB: ", 1, "AB Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PA].n, SamplePoint[PB].n), 0);

            // Index of the last row written in this run.
            AnalysisSetting.ResultNumber = rn - 1;

        }

        /// <summary>
        /// EPSP protocol. A, B and G must hold indices in DataBuf. D is the minimum on [B, G], C is
        /// the first baseline crossing from B toward D, E is the first crossing after D, and F is
        /// the next crossing before G. A crossing search that finds nothing falls back to a
        /// bounding marker and sets that marker's Error.
        /// </summary>
        public void DoAnalysis_EPSP(int[] DataBuf)
        {
            int a;
            double baseline = 0;
            int Done;

            // Mode 3 is stored first so that every row here is gated on its password entry.
            AnalysisSetting.mode = 3;
            AnalysisSetting.SamplePointNumbers = 3;
            AnalysisSetting.AnalysisPointNumbers = 4;

            SamplePoint[PA].Volt = (DataBuf[SamplePoint[PA].n] * VScale[0]);
            SamplePoint[PB].Volt = (DataBuf[SamplePoint[PB].n] * VScale[0]);
            SamplePoint[PG].Volt = (DataBuf[SamplePoint[PG].n] * VScale[0]);


            // The baseline is the mean of the first BaseLineSamplePoint samples, kept as a double.
            for (a = 0; a < BaseLineSamplePoint; a++)
                baseline = baseline + DataBuf[a];

            if (BaseLineSamplePoint != 0)
                baseline = baseline / BaseLineSamplePoint;
            else
                baseline = DataBuf[0];

            // D is the deepest point between B and G; its index also goes to analysisPoint[16].
            Min(DataBuf, SamplePoint[PB].n, SamplePoint[PG].n, ref SamplePoint[PD].n, ref SamplePoint[PD].Volt);
            SamplePoint[PD].Volt = (DataBuf[SamplePoint[PD].n] * VScale[0]);
            analysisPoint[16] = SamplePoint[PD].n;

            Done = 0;
            // A crossing is a sample on one side of the baseline, or on it, followed by one
            // strictly on the other side, in either direction. The increment runs after Done is
            // set, so C lands one sample past the crossing. Each test reads DataBuf[a + 1], one
            // sample past the scanned position.
            for (a = SamplePoint[PB].n; ((a <= SamplePoint[PD].n) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PC].n = (a);
                SamplePoint[PC].Error = (0);
            }
            else
            {
                // With no crossing up to D, C falls back to B and is flagged, which SetResult
                // shows as mode 4.
                SamplePoint[PC].n = (SamplePoint[PB].n);
                SamplePoint[PC].Error = (1);
            }
            // C's voltage is the magnitude of its sample, so any amplitude that uses VC ignores
            // its sign.
            SamplePoint[PC].Volt = Math.Abs(DataBuf[SamplePoint[PC].n]) * VScale[0];
            SamplePoint[PC].Null = (0);
            analysisPoint[15] = SamplePoint[PC].n;

            Done = 0;
            // E is searched from D up to, but not including, G.
            for (a = SamplePoint[PD].n; ((a < SamplePoint[PG].n) && (Done == 0)); a++)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PE].n = (a);
                SamplePoint[PE].Error = (0);
            }
            else
            {
                SamplePoint[PE].n = (SamplePoint[PG].n);
                SamplePoint[PE].Error = (1);
            }
            SamplePoint[PE].Volt = Math.Abs(DataBuf[SamplePoint[PE].n]) * VScale[0];
            SamplePoint[PE].Null = (0);
            analysisPoint[17] = SamplePoint[PE].n;


            Done = 0;
            // F's search starts at E, which is already one past E's crossing, so it finds the next
            // crossing rather than E's again. If E fell back to G the loop does not run, and F
            // also becomes G with Error 1.
            for (a = SamplePoint[PE].n; ((a < SamplePoint[PG].n) && (Done == 0)); a++)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PF].n = (a);
                SamplePoint[PF].Error = (0);
            }
            else
            {
                SamplePoint[PF].n = (SamplePoint[PG].n);
                SamplePoint[PF].Error = (1);
            }
            SamplePoint[PF].Volt = Math.Abs(DataBuf[SamplePoint[PF].n]) * VScale[0];
            SamplePoint[PF].Null = (0);
            analysisPoint[18] = SamplePoint[PF].n;

            // Slot 3 also gets D; VP+EPSP mode uses this same slot for its own D.
            analysisPoint[3] = SamplePoint[PD].n;

            SetResult("  \r\nEPSP Analysis: \r\n   1- Time(ms):                   ", 0, "", 0, 0, 0);
            SetResult("  \r\n   1- Time(ms):              ", 0, "", 0, 0, 0);
            SetResult("  A: ", 1, "Time A(ms)", 1, SamplePoint[PA].n / 10.0, 0);
            SetResult("     B: ", 1, "Time B(ms)", 1, SamplePoint[PB].n / 10.0, 0);
            SetResult("     C: ", 1, "Time C(ms)", 1, Result[rn].Data = SamplePoint[PC].n / 10.0, SamplePoint[PC].Error);
            SetResult("     D: ", 1, "Time D(ms)", 1, SamplePoint[PD].n / 10.0, 0);
            SetResult("     \r\n                                              E: ", 1, "Time E(ms)", 1, SamplePoint[PE].n / 10.0, SamplePoint[PE].Error);
            SetResult("     F: ", 1, "Time F(ms)", 1, SamplePoint[PF].n / 10.0, SamplePoint[PF].Error);
            SetResult("     G: ", 1, "Time G(ms)", 1, SamplePoint[PG].n / 10.0, 0);

            SetResult("  \r\n   2- Volt(mv):                    ", 0, "", 0, 0, 0);
            SetResult("  A: ", 1, "Amp A(mv)", 1, SamplePoint[PA].Volt, 0);
            SetResult("     B: ", 1, "Amp B(mv)", 1, SamplePoint[PB].Volt, 0);
            SetResult("     C: ", 1, "Amp C(mv)", 1, SamplePoint[PC].Volt, 0);
            SetResult("     D: ", 1, "Amp D(mv)", 1, SamplePoint[PD].Volt, 0);
            SetResult("     \r\n                                              E: ", 1, "Amp E(mv)", 1, SamplePoint[PE].Volt, 0);
            SetResult("     F: ", 1, "Amp F(mv)", 1, SamplePoint[PF].Volt, 0);
            SetResult("     G: ", 1, "Amp G(mv)", 1, SamplePoint[PG].Volt, 0);

            SetResult("  \r\n   3- Latency(ms):            ", 0, "", 0, 0, 0);
            // Example: C at 150 and A at 100 give 5 ms.
            SetResult("     Latency (TC-TA): ", 1, "Latency(TC-TA)(ms)", 1, (SamplePoint[PC].n - SamplePoint[PA].n) / 10.0, 0);

            SetResult("  \r\n   4- Amplitude (mv):        ", 0, "", 0, 0, 0);
            // VC is a magnitude while VD is signed, so when D's sample is negative this equals
            // -(|VD| + VC).
            SetResult("     Field EPSP (VD-VC): ", 1, "Field EPSP (VD-VC)", 1, SamplePoint[PD].Volt - SamplePoint[PC].Volt, 0);

            SetResult("  \r\n   5- Slope:                          ", 0, "", 0, 0, 0);
            SetResult("  CD: ", 1, "CD Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PC].n, SamplePoint[PD].n), 0);
            SetResult("  DE: ", 1, "DE Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PD].n, SamplePoint[PE].n), 0);

            SetResult("  \r\n   6- Slope10_90:                ", 0, "", 0, 0, 0);
            SetResult("  CD: ", 1, "10%-90% CD Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PC].n, SamplePoint[PD].n), 0);
            SetResult("  DE: ", 1, "10%-90% DE Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PD].n, SamplePoint[PE].n), 0);

            SetResult("  \r\n   7- AreaUnderCurve(mv.ms):          ", 0, "", 0, 0, 0);
            // Areas from zero between the crossing markers.
            SetResult("  CE: ", 1, "CE Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PC].n, SamplePoint[PE].n), 0);
            SetResult("  EF: ", 1, "EF Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PE].n, SamplePoint[PF].n), 0);

            AnalysisSetting.ResultNumber = rn - 1;
        }

        public void DoAnalysis_VPEPSP(int[] DataBuf)
        {
            int a;
            double baseline = 0;
            int Done;

            AnalysisSetting.mode = 1;
            AnalysisSetting.SamplePointNumbers = 4;
            AnalysisSetting.AnalysisPointNumbers = 5;

            SamplePoint[PA].Volt = (DataBuf[SamplePoint[PA].n] * VScale[0]);
            SamplePoint[PB].Volt = (DataBuf[SamplePoint[PB].n] * VScale[0]);
            SamplePoint[PE].Volt = (DataBuf[SamplePoint[PE].n] * VScale[0]);
            SamplePoint[PI].Volt = (DataBuf[SamplePoint[PI].n] * VScale[0]);


            for (a = 0; a < BaseLineSamplePoint; a++)
                baseline = baseline + DataBuf[a];

            if (BaseLineSamplePoint != 0)
                baseline = baseline / BaseLineSamplePoint;
            else
                baseline = DataBuf[0];

            Done = 0;
            // The search for C covers B through E inclusive; when it fails, C falls back to B with
            // Error 1.
            for (a = SamplePoint[PB].n; ((a <= SamplePoint[PE].n) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PC].n = (a);
                SamplePoint[PC].Error = (0);
            }
            else
            {
                SamplePoint[PC].n = (SamplePoint[PB].n);
                SamplePoint[PC].Error = (1);
            }
            SamplePoint[PC].Volt = Math.Abs(DataBuf[SamplePoint[PC].n]) * VScale[0];
            SamplePoint[PC].Null = (0);

            // C goes to slot 2 here; slots 2 to 6 are all written again together below.
            analysisPoint[2] = SamplePoint[PC].n;
            analysisNullPoint[4] = 0;

            // D and F are the minima before and after E, with ties going to the last index.
            Min(DataBuf, SamplePoint[PC].n, SamplePoint[PE].n, ref SamplePoint[PD].n, ref SamplePoint[PD].Volt);
            Min(DataBuf, SamplePoint[PE].n, SamplePoint[PI].n, ref SamplePoint[PF].n, ref SamplePoint[PF].Volt);

            SamplePoint[PD].Volt = (DataBuf[SamplePoint[PD].n] * VScale[0]);
            SamplePoint[PF].Volt = (DataBuf[SamplePoint[PF].n] * VScale[0]);

            Done = 0;
            for (a = SamplePoint[PF].n; ((a < SamplePoint[PI].n) && (Done == 0)); a++)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PG].n = (a);
                SamplePoint[PG].Error = (0);
            }
            else
            {
                SamplePoint[PG].n = (SamplePoint[PI].n);
                SamplePoint[PG].Error = (1);
            }
            // Only G's voltage is taken relative to the baseline: the sample's magnitude minus the
            // baseline mean, then scaled. Example: a sample of -30 with baseline 10 gives (30 -
            // 10) * VScale[0].
            SamplePoint[PG].Volt = (Math.Abs(DataBuf[SamplePoint[PG].n]) - baseline) * VScale[0];
            SamplePoint[PG].Null = (0);

            // Slot 3 is set to G here and replaced by D in the block below.
            analysisPoint[3] = SamplePoint[PG].n;
            analysisNullPoint[7] = 0;

            Done = 0;
            for (a = SamplePoint[PG].n; ((a < SamplePoint[PI].n) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PH].n = (a);
                SamplePoint[PH].Error = (0);
            }
            else
            {
                SamplePoint[PH].n = (SamplePoint[PI].n);
                SamplePoint[PH].Error = (1);
            }
            // H's voltage keeps its sign, unlike C and G.
            SamplePoint[PH].Volt = DataBuf[SamplePoint[PH].n] * VScale[0];
            SamplePoint[PH].Null = (0);

            analysisPoint[6] = SamplePoint[PH].n;
            analysisNullPoint[8] = 0;

            // Final values of slots 2 to 6: C, D, F, G and H.
            analysisPoint[2] = SamplePoint[PC].n;
            analysisPoint[3] = SamplePoint[PD].n;
            analysisPoint[4] = SamplePoint[PF].n;
            analysisPoint[5] = SamplePoint[PG].n;
            analysisPoint[6] = SamplePoint[PH].n;






            SetResult("  \r\nVP+EPSP Analysis: \r\n   1- Time(ms):                   ", 0, "", 0, 0, 0);
            SetResult("  A: ", 1, "Time A(ms)", 1, SamplePoint[PA].n / 10.0, 0);
            SetResult("     B: ", 1, "Time B(ms)", 1, SamplePoint[PB].n / 10.0, 0);
            SetResult("     C: ", 1, "Time C(ms)", 1, Result[rn].Data = SamplePoint[PC].n / 10.0, SamplePoint[PC].Error);
            SetResult("     D: ", 1, "Time D(ms)", 1, SamplePoint[PD].n / 10.0, 0);
            SetResult("     E: ", 1, "Time E(ms)", 1, SamplePoint[PE].n / 10.0, 0);
            SetResult("\r\n                                             F: ", 1, "Time F(ms)", 1, SamplePoint[PF].n / 10.0, 0);
            SetResult("     G: ", 1, "Time G(ms)", 1, SamplePoint[PG].n / 10.0, SamplePoint[PG].Error);
            SetResult("     H: ", 1, "Time H(ms)", 1, SamplePoint[PH].n / 10.0, SamplePoint[PH].Error);
            SetResult("     I: ", 1, "Time I(ms)", 1, SamplePoint[PI].n / 10.0, 0);

            SetResult("  \r\n   2- Volt(mv):                    ", 0, "", 0, 0, 0);
            SetResult("  A: ", 1, "Amp A(mv)", 1, SamplePoint[PA].Volt, 0);
            SetResult("  B: ", 1, "Amp B(mv)", 1, SamplePoint[PB].Volt, 0);
            SetResult("  C: ", 1, "Amp C(mv)", 1, SamplePoint[PC].Volt, 0);
            SetResult("  D: ", 1, "Amp D(mv)", 1, SamplePoint[PD].Volt, 0);
            SetResult("  E: ", 1, "Amp E(mv)", 1, SamplePoint[PE].Volt, 0);
            SetResult("\r\n                                             F: ", 1, "Amp F(mv)", 1, SamplePoint[PF].Volt, 0);
            SetResult("  G: ", 1, "Amp G(mv)", 1, SamplePoint[PG].Volt, 0);
            SetResult("  H: ", 1, "Amp H(mv)", 1, SamplePoint[PH].Volt, 0);
            SetResult("  I: ", 1, "Amp I(mv)", 1, SamplePoint[PI].Volt, 0);

            SetResult("  \r\n   3- Latency(ms):            ", 0, "", 0, 0, 0);
            // Latencies in ms are index differences divided by 10.
            SetResult("    Field EPSP (TC-TA): ", 1, "Latency(TC-TA)(ms):             ", 1, (SamplePoint[PC].n - SamplePoint[PA].n) / 10.0, 0);
            SetResult("       Volley Potential (TD-TA) ", 1, "Latency (TD-TA)", 1, (SamplePoint[PD].n - SamplePoint[PA].n) / 10.0, 0);
            SetResult("  \r\n                                             Peak Field EPSP (TF-TA) ", 1, "Peak Field EPSP (TF-TA)", 1, (SamplePoint[PF].n - SamplePoint[PA].n) / 10.0, 0);

            SetResult("  \r\n   4- Amplitude (mv):        ", 0, "", 0, 0, 0);
            SetResult("   Volley Potential (VD-VC): ", 1, "Volley Potential (VD-VC)", 1, SamplePoint[PD].Volt - SamplePoint[PC].Volt, 0);
            SetResult("       Field EPSP (VF-VC): ", 1, "Field EPSP (VF-VC)", 1, SamplePoint[PF].Volt - SamplePoint[PC].Volt, 0);
            // VF is a signed scaled sample, while VG is the sample's magnitude minus the baseline,
            // so the two values use different references.
            SetResult("  \r\n                                             Field EPSP (VF-VG): ", 1, "Field EPSP (VF-VG)", 1, SamplePoint[PF].Volt - SamplePoint[PG].Volt, 0);

            SetResult("  \r\n   5- Slope:                          ", 0, "", 0, 0, 0);
            SetResult("  CD: ", 1, "CD Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PC].n, SamplePoint[PD].n), 0);
            SetResult("  CF: ", 1, "CF Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PC].n, SamplePoint[PF].n), 0);
            SetResult("  EF: ", 1, "EF Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PE].n, SamplePoint[PF].n), 0);
            SetResult("  FG: ", 1, "FG Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PF].n, SamplePoint[PG].n), 0);

            SetResult("  \r\n   6- Slope10_90:                ", 0, "", 0, 0, 0);
            SetResult("  CD: ", 1, "CD 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PC].n, SamplePoint[PD].n), 0);
            SetResult("  CF: ", 1, "CF 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PC].n, SamplePoint[PF].n), 0);
            SetResult("  EF: ", 1, "EF 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PE].n, SamplePoint[PF].n), 0);
            SetResult("  FG: ", 1, "FG 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PF].n, SamplePoint[PG].n), 0);

            SetResult("  \r\n   7- AreaUnderCurve(mv.ms):          ", 0, "", 0, 0, 0);
            // Areas are absolute sums from zero over each marker span.
            SetResult("  CE: ", 1, "CE Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PC].n, SamplePoint[PE].n), 0);
            SetResult("  CG: ", 1, "CG Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PC].n, SamplePoint[PG].n), 0);
            SetResult("  EG: ", 1, "EG Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PE].n, SamplePoint[PG].n), 0);
            SetResult("  GH: ", 1, "GH Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PG].n, SamplePoint[PH].n), 0);

            AnalysisSetting.ResultNumber = rn - 1;
        }

        public void DoAnalysis_PS(int[] DataBuf)
        {
            // baseline is an int here, so the mean below is truncated toward zero: a sum of 1005
            // over 100 samples gives 10.
            int a, baseline = 0;
            int Done;
            double y = 0, FmodeBaseVoltage;
            int Ft, Fa;

            AnalysisSetting.mode = 2;
            SamplePoint[PA].Volt = (DataBuf[SamplePoint[PA].n] * VScale[0]);
            SamplePoint[PB].Volt = (DataBuf[SamplePoint[PB].n] * VScale[0]);
            SamplePoint[PE].Volt = (DataBuf[SamplePoint[PE].n] * VScale[0]);
            SamplePoint[PH].Volt = (DataBuf[SamplePoint[PH].n] * VScale[0]);
            SamplePoint[PM].Volt = (DataBuf[SamplePoint[PM].n] * VScale[0]);


            for (a = 0; a < BaseLineSamplePoint; a++)
                baseline = baseline + DataBuf[a];

            if (BaseLineSamplePoint != 0)
                baseline = baseline / BaseLineSamplePoint;
            else
                baseline = DataBuf[0];

            Done = 0;
            for (a = SamplePoint[PB].n; ((a <= SamplePoint[PE].n) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PC].n = (a);
                SamplePoint[PC].Error = (0);
            }
            else
            {
                SamplePoint[PC].n = (SamplePoint[PB].n);
                SamplePoint[PC].Error = (1);
            }
            SamplePoint[PC].Volt = Math.Abs(DataBuf[SamplePoint[PC].n]) * VScale[0];
            SamplePoint[PC].Null = (0);

            analysisPoint[7] = SamplePoint[PC].n;
            analysisNullPoint[5] = 0;

            // D is the highest point on [B, E], F the lowest on [E, H] and J the highest on [H,
            // M].
            Max(DataBuf, SamplePoint[PB].n, SamplePoint[PE].n, ref SamplePoint[PD].n, ref SamplePoint[PD].Volt);
            Min(DataBuf, SamplePoint[PE].n, SamplePoint[PH].n, ref SamplePoint[PF].n, ref SamplePoint[PF].Volt);
            // The E and F flags are cleared so that their rows are not shown as failed.
            SamplePoint[PE].Error = SamplePoint[PF].Error = 0;
            Max(DataBuf, SamplePoint[PH].n, SamplePoint[PM].n, ref SamplePoint[PJ].n, ref SamplePoint[PJ].Volt);

            SamplePoint[PD].Volt = (DataBuf[SamplePoint[PD].n] * VScale[0]);
            SamplePoint[PF].Volt = (DataBuf[SamplePoint[PF].n] * VScale[0]);
            SamplePoint[PJ].Volt = (DataBuf[SamplePoint[PJ].n] * VScale[0]);


            Done = 0;
            // K is the first baseline crossing from J through M, falling back to M with Error 1.
            for (a = SamplePoint[PJ].n; ((a <= SamplePoint[PM].n) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PK].n = (a);
                SamplePoint[PK].Error = (0);
            }
            else
            {
                SamplePoint[PK].n = (SamplePoint[PM].n);
                SamplePoint[PK].Error = (1);
            }
            SamplePoint[PK].Volt = Math.Abs(DataBuf[SamplePoint[PK].n]) * VScale[0];
            SamplePoint[PK].Null = (0);

            analysisPoint[13] = SamplePoint[PK].n;
            analysisNullPoint[11] = 0;


            Done = 0;
            // L is the next crossing after K, with the search stopping 5 samples before M. If the
            // search fails, L becomes M, not the point where the search stopped.
            for (a = SamplePoint[PK].n; ((a <= (SamplePoint[PM].n - 5)) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= baseline) && (DataBuf[a + 1] > baseline)) Done = 1;
                if ((DataBuf[a] >= baseline) && (DataBuf[a + 1] < baseline)) Done = 1;
            }
            if (Done == 1)
            {
                SamplePoint[PL].n = (a);
                SamplePoint[PL].Error = (0);
            }
            else
            {
                SamplePoint[PL].n = (SamplePoint[PM].n);
                SamplePoint[PL].Error = (1);
            }
            SamplePoint[PL].Volt = Math.Abs(DataBuf[SamplePoint[PL].n]) * VScale[0];
            SamplePoint[PL].Null = (0);

            analysisPoint[14] = SamplePoint[PL].n;
            analysisNullPoint[12] = 0;




            //Find G and I

            Done = 0;
            // The threshold y is 90% of J's raw count, measured from zero rather than from the
            // baseline. Example: J at 500 gives 450.
            y = DataBuf[SamplePoint[PJ].n];
            y = y * 9 / 10;
            for (a = SamplePoint[PH].n; ((a < SamplePoint[PJ].n) && (Done == 0)); a = a + 1)
            {
                if ((DataBuf[a] <= y) && (DataBuf[a + 1] > y)) Done = 1;
            }



            SamplePoint[PI].n = (a);
            SamplePoint[PI].Volt = DataBuf[SamplePoint[PI].n] * VScale[0];

            // G shares F's index; only its voltage is computed.
            SamplePoint[PG].n = (SamplePoint[PF].n);


            FmodeBaseVoltage = 0;

            if (SamplePoint[PI].Volt != SamplePoint[PD].Volt)
            {
                FmodeBaseVoltage = (double)(DataBuf[SamplePoint[PI].n] - DataBuf[SamplePoint[PD].n]) / (double)(SamplePoint[PI].n - SamplePoint[PD].n);
                SamplePoint[PG].Volt = ((FmodeBaseVoltage) * (SamplePoint[PF].n - SamplePoint[PD].n) + DataBuf[SamplePoint[PD].n]) * VScale[0];
            }
            // PGV holds the same G value in raw counts.
            PGV = SamplePoint[PG].Volt / VScale[0];



            //Find Area

            Ft = 0;
            Fa = 0;
            // Fa sums, over [D, I), the line's height truncated to an int minus the sample, so
            // dips below the line add and rises above it subtract. Example with the line above: at
            // index 120, a sample of -100 adds 400 + 100 = 500.
            for (a = SamplePoint[PD].n; a < SamplePoint[PI].n; a++)
            {
                Ft = (int)(FmodeBaseVoltage * (a - SamplePoint[PD].n) + DataBuf[SamplePoint[PD].n]);
                Fa = Fa + Ft - DataBuf[a];
            }








            // Slots 8 to 14 take D, F, G, I, J, K and L; slots 13 and 14 repeat what was stored
            // above.
            analysisPoint[8] = SamplePoint[PD].n;
            analysisPoint[9] = SamplePoint[PF].n;
            analysisPoint[10] = SamplePoint[PG].n;
            analysisPoint[11] = SamplePoint[PI].n;
            analysisPoint[12] = SamplePoint[PJ].n;
            analysisPoint[13] = SamplePoint[PK].n;
            analysisPoint[14] = SamplePoint[PL].n;



            SetResult("  \r\nPS Analysis: \r\n   1- Time(ms): ", 0, "", 0, 0, 0);
            SetResult("  \r\n   1- Time(ms):              ", 0, "", 0, 0, 0);
            SetResult("A: ", 1, "Time A(ms)", 1, SamplePoint[PA].n / 10.0, 0);
            SetResult("     B: ", 1, "Time B(ms)", 1, SamplePoint[PB].n / 10.0, 0);
            SetResult("     C: ", 1, "Time C(ms)", 1, Result[rn].Data = SamplePoint[PC].n / 10.0, SamplePoint[PC].Error);
            SetResult("     D: ", 1, "Time D(ms)", 1, SamplePoint[PD].n / 10.0, 0);
            SetResult("     E: ", 1, "Time E(ms)", 1, SamplePoint[PE].n / 10.0, SamplePoint[PE].Error);
            SetResult("     F: ", 1, "Time F(ms)", 1, SamplePoint[PF].n / 10.0, SamplePoint[PF].Error);
            SetResult("\r\n                                      G: ", 1, "Time G(ms)", 1, SamplePoint[PG].n / 10.0, 0);
            SetResult("     H: ", 1, "Time H(ms)", 1, SamplePoint[PH].n / 10.0, 0);
            SetResult("     I: ", 1, "Time I(ms)", 1, SamplePoint[PI].n / 10.0, 0);
            SetResult("     J: ", 1, "Time J(ms)", 1, SamplePoint[PJ].n / 10.0, 0);
            SetResult("     K: ", 1, "Time K(ms)", 1, SamplePoint[PK].n / 10.0, SamplePoint[PK].Error);
            SetResult("     L: ", 1, "Time L(ms)", 1, SamplePoint[PL].n / 10.0, SamplePoint[PL].Error);
            SetResult("     M: ", 1, "Time M(ms)", 1, SamplePoint[PM].n / 10.0, SamplePoint[PM].Error);

            SetResult("  \r\n   2- Volt(mv):             ", 0, "", 0, 0, 0);
            SetResult("  A: ", 1, "Amp A(mv)", 1, SamplePoint[PA].Volt, 0);
            SetResult("     B: ", 1, "Amp B(mv)", 1, SamplePoint[PB].Volt, 0);
            SetResult("     C: ", 1, "Amp C(mv)", 1, SamplePoint[PC].Volt, 0);
            SetResult("     D: ", 1, "Amp D(mv)", 1, SamplePoint[PD].Volt, 0);
            SetResult("     E: ", 1, "Amp E(mv)", 1, SamplePoint[PE].Volt, 0);
            SetResult("     F: ", 1, "Amp F(mv)", 1, SamplePoint[PF].Volt, 0);
            SetResult("\r\n                                      G: ", 1, "Amp G(mv)", 1, SamplePoint[PG].Volt, 0);
            SetResult("     H: ", 1, "Amp H(mv)", 1, SamplePoint[PH].Volt, 0);
            SetResult("     I: ", 1, "Amp I(mv)", 1, SamplePoint[PI].Volt, 0);
            SetResult("     J: ", 1, "Amp j(mv)", 1, SamplePoint[PJ].Volt, 0);
            SetResult("     K: ", 1, "Amp k(mv)", 1, SamplePoint[PK].Volt, 0);
            SetResult("     L: ", 1, "Amp L(mv)", 1, SamplePoint[PL].Volt, 0);
            SetResult("     M: ", 1, "Amp M(mv)", 1, SamplePoint[PM].Volt, 0);

            SetResult("  \r\n   3- Latency(ms):         ", 0, "", 0, 0, 0);
            // This latency uses G, which has F's index, so it equals (TF - TA).
            SetResult("PS (TG-TA): ", 1, "PS (TG-TA)", 1, (SamplePoint[PG].n - SamplePoint[PA].n) / 10.0, 0);
            SetResult("        Field EPSP (TJ-TA): ", 1, "Field EPSP (TJ-TA))", 1, (SamplePoint[PJ].n - SamplePoint[PA].n) / 10.0, 0);

            SetResult("  \r\n   4- Ampiltude(mv):     ", 0, "", 0, 0, 0);
            // How far F lies below the line at F's index. Example: G at 400 and F at -100 counts
            // give 500 * VScale[0].
            SetResult("PS (VG-VF): ", 1, "PS (VG-VF)", 1, SamplePoint[PG].Volt - SamplePoint[PF].Volt, 0);


            SetResult("  \r\n   5- Slope:                  ", 0, "", 0, 0, 0);
            // Each pair is passed earlier index first when the markers are ordered C ≤ D ≤ F ≤ I ≤
            // J. Otherwise both Slope and TenNinetySlope return 0 for that pair.
            SetResult("  CD: ", 1, "CD Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PC].n, SamplePoint[PD].n), 0);
            SetResult("  DF: ", 1, "DF Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PD].n, SamplePoint[PF].n), 0);
            SetResult("  FI: ", 1, "FI Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PF].n, SamplePoint[PI].n), 0);
            SetResult("  FJ: ", 1, "FJ Slope(v/s)", 1, Slope(DataBuf, SamplePoint[PF].n, SamplePoint[PJ].n), 0);

            SetResult("  \r\n   6- Slope10_90:        ", 0, "", 0, 0, 0);
            SetResult("  CD: ", 1, "CD 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PC].n, SamplePoint[PD].n), 0);
            SetResult("  DF: ", 1, "DF 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PD].n, SamplePoint[PF].n), 0);
            SetResult("  FI: ", 1, "FI 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PF].n, SamplePoint[PI].n), 0);
            SetResult("  FJ: ", 1, "FJ 10%-90% Slope(v/s)", 1, TenNinetySlope(DataBuf, SamplePoint[PF].n, SamplePoint[PJ].n), 0);

            SetResult("  \r\n   7- AreaUnderCurve(mv.ms):", 0, "", 0, 0, 0);
            // Fa is a raw-count sum, scaled here like the AreaUnderCurve rows.
            SetResult("  DI: ", 1, "DI Area(mv.ms)", 1, Fa * VScale[0], 0);
            // CK and KL are areas from zero, while DI above is measured against the D-to-I line.
            SetResult("      CK: ", 1, "CK Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PC].n, SamplePoint[PK].n), 0);
            SetResult("      KL: ", 1, "KL Area(mv.ms)", 1, AreaUnderCurve(DataBuf, SamplePoint[PK].n, SamplePoint[PL].n), 0);

            AnalysisSetting.ResultNumber = rn - 1;


        }

        /// <summary>
        /// Appends one row at rn and moves rn on. An Error of 1 turns the display mode into 4. A 0
        /// entry for the current mode then overrides that with display 3 and save 0, so the
        /// password check takes precedence over the error flag.
        /// </summary>
        public void SetResult(string ShowText, int ShowMode, string SaveText, int SaveMode, double Data, int Error)
        {

            if (Error == 1) ShowMode = 4;
            // Indexed by AnalysisSetting.mode, which each protocol sets before its rows.
            if (Form1.PasswordValid[AnalysisSetting.mode] == 0)
            {
                ShowMode = 3;
                SaveMode = 0;
            }

            // The fields are written in place, so a row reused from an earlier run has every one
            // of these fields replaced.
            Result[rn].Text = ShowText;
            Result[rn].Show = ShowMode;
            Result[rn].SaveText = SaveText;
            Result[rn].Save = SaveMode;
            Result[rn].Data = Data;
            rn++;


        }

        #endregion
    }
}

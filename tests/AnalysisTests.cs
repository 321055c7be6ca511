/*
 * Runs MyAnalysis and EEGAnalysis on small hand-built integer traces and checks the named result
 * rows they produce. Each test grants licence entries in the static Form1.PasswordValid, places
 * marker sample indices in SamplePoint slots, sets VScale[0] and runs DoAnalysis with a mode
 * number. It then looks rows up by SaveText among the first rn entries of Result. Expected times
 * read the traces at 10 samples a ms, and slopes come out in mV per ms, which equals V/s.
 */
using System;
using System.Linq;
using Melnevik;
using Xunit;

public class AnalysisTests : IDisposable
{
    /// <summary>
    /// PasswordValid is static, so a licence granted by one test would stay for the next. xUnit
    /// calls Dispose after every test, and this puts every entry back to 0.
    /// </summary>
    public void Dispose() { Array.Clear(Form1.PasswordValid, 0, Form1.PasswordValid.Length); }

    /// <summary>
    /// Flat 0 up to sample 4, down 10 a sample to -50 at sample 9, up to 30 at 17, then back to 0
    /// at 20.
    /// </summary>
    static readonly int[] SimpleTrace = { 0, 0, 0, 0, 0, -10, -20, -30, -40, -50, -40, -30, -20, -10, 0, 10, 20, 30, 20, 10, 0 };
    static readonly int[] SpikeTrace = { 0, 0, 0, 20, 80, 30, 5, 0, 15, 40, 20, 5, 0, 25, 60, 9, 0, 0, 0, 0, 0, 0 };

    // 0 up to 109, down 10 a sample to -100 at 119, up 10 a sample to 20 at 131, then 20.
    static int[] EpspTrace()
    {
        var b = new int[150];
        for (int i = 110; i < 150; i++) b[i] = i <= 119 ? -10 * (i - 109) : Math.Min(20, -100 + 10 * (i - 119));
        return b;
    }

    static int[] Trace(int start, params int[] values)
    {
        var b = new int[start + values.Length + 20];
        values.CopyTo(b, start);
        return b;
    }

    static readonly int[] VpEpspTrace = Trace(103, -20, -40, -20, 10, 10, 0, -30, -60, -90, -60, -30, 10, 20, 10, -10);
    static readonly int[] PsTrace = Trace(102, -10, 20, 40, 20, 0, -20, -50, -80, -40, 0, 30, 60, 80, 100, 90, 60, 20, -10, -20, -10, 5);

    /// <summary>
    /// Single fails the test when a SaveText is missing or appears twice among the first rn rows;
    /// rows past rn are ignored.
    /// </summary>
    static MyAnalysis.Results Row(MyAnalysis a, string saveText) => a.Result.Take(a.rn).Single(r => r.SaveText == saveText);
    static double Value(MyAnalysis a, string saveText) => Row(a, saveText).Data;

    // markers: pairs of SamplePoint slot and sample index.
    static MyAnalysis Place(MyAnalysis a, params int[] markers)
    {
        for (int i = 0; i < markers.Length; i += 2) a.SamplePoint[markers[i]].n = markers[i + 1];
        return a;
    }

    static MyAnalysis NewAnalysis(double scale, params int[] markers)
    {
        var a = new MyAnalysis();
        a.VScale[0] = scale;
        return Place(a, markers);
    }

    /// <summary>
    /// Slots 0, 1, 4, 7 and 12 go at samples 100, 101, 106, 112 and m. Passing m = 117 is how a
    /// test makes the K row come out with Show 4.
    /// </summary>
    static MyAnalysis Ps(MyAnalysis a, int m = 130) => Place(a, 0, 100, 1, 101, 4, 106, 7, 112, 12, m);

    [Fact]
    public void SimpleModeMeasuresBetweenAAndB()
    {
        Form1.PasswordValid[0] = 1;
        var a = NewAnalysis(0.5, 0, 2, 1, 17);
        a.DoAnalysis(SimpleTrace, 0);
        Assert.Equal(35, a.AnalysisSetting.ResultNumber);
        Assert.Equal(1, Row(a, "Channel").Show);
        // C lands on the minimum at sample 9, so 0.9 ms, and its amplitude is -50 × 0.5 = -25.
        Assert.Equal(0.9, Value(a, "Time C(ms)"));
        Assert.Equal(-25, Value(a, "Amp C(mv)"));
        // AC runs from A (sample 2, 0 mV) to C (sample 9, -25 mV): -25 / 0.7 ms = -35.71. CB runs
        // from -25 to B's 30 × 0.5 = 15 mV over 0.8 ms, giving 50.
        Assert.Equal(-35.71, Value(a, "AC Slope(v/s)"));
        Assert.Equal(50, Value(a, "CB Slope(v/s)"));
        Assert.Equal(59.99, Value(a, "AB 10%-90% Slope(v/s)"), 2);
        Assert.Equal(-49.99, Value(a, "AC 10%-90% Slope(v/s)"), 2);
        Assert.Equal(45.71, Value(a, "CB 10%-90% Slope(v/s)"), 2);
        Assert.Equal(155, Value(a, "AB Area(mv.ms)"));
    }

    [Fact]
    public void EpspModeFindsCrossingsAndSlopesKeepTheirSign()
    {
        Form1.PasswordValid[3] = 1;
        var a = NewAnalysis(0.5, 0, 105, 1, 108, 6, 140);
        a.DoAnalysis(EpspTrace(), 3);
        // At 10 samples a ms these are samples 110, 119 (the trough), 130 and 140, the last being
        // slot 6's marker.
        Assert.Equal(new[] { 11.0, 11.9, 13.0, 14.0 }, new[] { "C", "D", "E", "F" }.Select(m => Value(a, "Time " + m + "(ms)")));
        Assert.Equal(4, Row(a, "Time F(ms)").Show);
        // C at 110 is -10 × 0.5 = -5 mV and D at 119 is -50 mV: -45 / 0.9 ms = -50. D to E at 130
        // (10 × 0.5 = 5 mV) is 55 / 1.1 ms = 50, so a falling edge keeps its minus sign.
        Assert.Equal(-50, Value(a, "CD Slope(v/s)"));
        Assert.Equal(-44.99, Value(a, "10%-90% CD Slope(v/s)"), 2);
        Assert.Equal(50, Value(a, "DE Slope(v/s)"));
        Assert.Equal(54.99, Value(a, "10%-90% DE Slope(v/s)"), 2);
    }

    [Fact]
    public void VpEpspModeFindsVolleyAndEpsp()
    {
        Form1.PasswordValid[1] = 1;
        var a = NewAnalysis(1, 0, 100, 1, 102, 4, 108, 8, 125);
        a.DoAnalysis(VpEpspTrace, 1);
        Assert.Equal(new[] { 10.3, 10.4, 11.1, 11.4, 11.7 }, new[] { "C", "D", "F", "G", "H" }.Select(m => Value(a, "Time " + m + "(ms)")));
        Assert.Equal(-60, Value(a, "Volley Potential (VD-VC)"));
        Assert.Equal(-110, Value(a, "Field EPSP (VF-VC)"));
        Assert.Equal(-100, Value(a, "Field EPSP (VF-VG)"));
    }

    [Fact]
    public void PsModeMeasuresPopulationSpike()
    {
        Form1.PasswordValid[2] = 1;
        var a = Ps(NewAnalysis(1));
        a.DoAnalysis(PsTrace, 2);
        Assert.Equal(new[] { 10.2, 10.4, 10.9, 11.5, 11.5, 11.9, 12.2 }, new[] { "C", "D", "F", "I", "J", "K", "L" }.Select(m => Value(a, "Time " + m + "(ms)")));
        Assert.Equal(0.9, Value(a, "PS (TG-TA)"));
        Assert.Equal(40 + 60.0 / 11 * 5 + 80, Value(a, "PS (VG-VF)"), 6);
        Assert.True(a.Result.Take(a.rn).All(r => r.Show != 3 && r.Show != 4));
    }

    [Fact]
    public void PsSlopesAndAreasKeepTheirFractionAndTheDIAreaIsScaled()
    {
        Form1.PasswordValid[2] = 1;
        var a = Ps(NewAnalysis(0.01));
        a.DoAnalysis(PsTrace, 2);
        Assert.Equal(new[] { 2.5, -2.4, 3 }, new[] { "CD", "DF", "FI" }.Select(m => Value(a, m + " Slope(v/s)")));
        Assert.Equal(6.95, Value(a, "DI Area(mv.ms)"), 6);
        Assert.Equal(7.3, Value(a, "CK Area(mv.ms)"));
    }

    [Fact]
    public void UnlicensedRunsShowBangAndSaveNothing()
    {
        var a = NewAnalysis(0.5, 0, 2, 1, 17);
        a.DoAnalysis(SimpleTrace, 0);
        var e = new EEGAnalysis { TA = 2, TB = 20, VC = 10, VD = 50 };
        e.DoAnalysis_SpikeCount(SpikeTrace);
        Assert.Equal(36, a.rn);
        Assert.All(a.Result.Take(a.rn), r => Assert.Equal((3, 0), (r.Show, r.Save)));
        Assert.Equal(14, e.rn);
        Assert.All(e.Result.Take(e.rn), r => Assert.Equal((3, 0), (r.Show, r.Save)));
    }

    [Fact]
    public void EachRunIsCheckedUnderItsOwnModesLicence()
    {
        // Only modes 0 and 2 are licensed. The mode 3 run in between writes unlicensed rows, and
        // the PS run after it must not keep their Show 3.
        Form1.PasswordValid[0] = Form1.PasswordValid[2] = 1;
        var a = Ps(NewAnalysis(1));
        a.DoAnalysis(EpspTrace(), 3);
        Ps(a).DoAnalysis(PsTrace, 2);
        Assert.DoesNotContain(a.Result.Take(a.rn), r => r.Show == 3);
        a.DoAnalysis_EPSP(EpspTrace());
        // The mode method is called directly here, and rn is set back to 0 by hand so the rows
        // checked are those of the next run alone.
        a.rn = 0;
        Ps(a).DoAnalysis_PS(PsTrace);
        Assert.DoesNotContain(a.Result.Take(a.rn), r => r.Show == 3);
        a.DoAnalysis_EPSP(EpspTrace());
        a.rn = 0;
        Place(a, 0, 2, 1, 17).DoAnalysis_Simple(SimpleTrace);
        Assert.DoesNotContain(a.Result.Take(a.rn), r => r.Show == 3);
    }

    [Fact]
    public void ErrorFlagsOfAnEarlierRunDoNotMarkTheNext()
    {
        Form1.PasswordValid[0] = Form1.PasswordValid[2] = Form1.PasswordValid[3] = 1;
        // Slot 12 at 117 makes the first PS run flag the K row with Show 4; the repeat with the
        // default 130 must clear that flag.
        var a = Ps(NewAnalysis(1), 117);
        a.DoAnalysis(PsTrace, 2);
        Assert.Equal(4, Row(a, "Time K(ms)").Show);
        Ps(a).DoAnalysis(PsTrace, 2);
        Assert.Equal(1, Row(a, "Time K(ms)").Show);

        // Slot 1 at 111 makes the EPSP run flag the C row, and a Simple run after it must show C
        // normally. Likewise, an EPSP flag on F must not survive a PS run.
        var b = NewAnalysis(0.5, 0, 105, 1, 111, 6, 140);
        b.DoAnalysis(EpspTrace(), 3);
        Assert.Equal(4, Row(b, "Time C(ms)").Show);
        Place(b, 0, 2, 1, 17).DoAnalysis(SimpleTrace, 0);
        Assert.Equal(1, Row(b, "Time C(ms)").Show);
        b.DoAnalysis(EpspTrace(), 3);
        Assert.Equal(4, Row(b, "Time F(ms)").Show);
        Ps(b).DoAnalysis(PsTrace, 2);
        Assert.Equal(1, Row(b, "Time F(ms)").Show);
    }

    [Fact]
    public void SpikeCountCountsSpikesAboveThePeakLevel()
    {
        Form1.PasswordValid[9] = 1;
        var e = new EEGAnalysis { TA = 2, TB = 20, VC = 10, VD = 50 };
        e.VScale[0] = 0.5;
        e.DoAnalysis_SpikeCount(SpikeTrace);
        Assert.Equal(13, e.AnalysisSetting.ResultNumber);
        Assert.Equal(new double[] { 2, 20, 5, 25, 2, 35, 3570.25 }, new[] { 2, 3, 6, 7, 9, 11, 13 }.Select(i => e.Result[i].Data));
    }

    [Fact]
    public void FftFindsTheSineAmplitude()
    {
        Form1.PasswordValid[9] = 1;
        var e = new EEGAnalysis { TA = 0, TB = 1000, FFT_F1 = 8, FFT_F2 = 12 };
        e.VScale[0] = 1;
        // 10 Hz at 10000 samples a second: 1001 samples span 0.1 s, one whole cycle, at amplitude
        // 100.
        var sine = Enumerable.Range(0, 1001).Select(i => (int)Math.Round(100 * Math.Sin(2 * Math.PI * 10 * i / 10000.0))).ToArray();
        e.DoAnalysis_FFT(sine);
        Assert.Equal(14, e.rn);
        var power = e.Result.Take(e.rn).Single(r => r.SaveText == "Power 10Hz");
        Assert.Equal(100, power.Data);
        Assert.Equal(1, power.Show);
    }

    [Fact]
    public void FftPhaseIsInDegreesAndARepeatAbove50HzGivesTheSame()
    {
        Form1.PasswordValid[9] = 1;
        var e = new EEGAnalysis { TA = 0, TB = 1000, FFT_F1 = 8, FFT_F2 = 62 };
        e.VScale[0] = 1;
        // 10 Hz and 60 Hz, each of amplitude 100 and 45 degrees ahead of a sine.
        var signal = Enumerable.Range(0, 1001).Select(i => (int)Math.Round(100 * (Math.Sin(2 * Math.PI * 10 * i / 10000.0 + Math.PI / 4) + Math.Sin(2 * Math.PI * 60 * i / 10000.0 + Math.PI / 4)))).ToArray();
        // Run twice on the same object: the second pass must give the same power and phase, so
        // nothing from the first FFT may carry into the next.
        for (int run = 0; run < 2; run++)
        {
            e.rn = 0;
            e.DoAnalysis_FFT(signal);
            Assert.Equal(new double[] { 100, 100, 45, 45 }, new[] { "Power 10Hz", "Power 60Hz", "Phase 10Hz", "Phase 60Hz" }.Select(t => e.Result.Take(e.rn).Single(r => r.SaveText == t).Data));
        }
    }

    [Fact]
    public void SpectrogramWindowsFollowTheSignalAndARepeatGivesTheSame()
    {
        // 20 Hz up to sample 5000, then 30 Hz (10 kS/s); four windows of 2500 samples.
        var signal = Enumerable.Range(0, 10000).Select(i => (int)Math.Round(10000 * Math.Sin(2 * Math.PI * (i < 5000 ? 20 : 30) * i / 10000.0))).ToArray();
        // Windows of 2500 samples give four over 10000: the first two are all 20 Hz and the last
        // two all 30 Hz. SpectoFFTPower is read by window and by whole Hz from 0 to 40.
        var e = new EEGAnalysis { TA = 0, TB = 10000, SpectrogrammF1 = 10, SpectrogrammF2 = 40 };
        Func<double[][]> run = () =>
        {
            e.Spectogramm(signal, 2500);
            return Enumerable.Range(0, 4).Select(j => Enumerable.Range(0, 41).Select(f => e.SpectoFFTPower[j, f]).ToArray()).ToArray();
        };
        var first = run();
        for (int j = 0; j < 4; j++)
        {
            Assert.Equal(10000, first[j].Max());
            Assert.Equal(j < 2 ? 20 : 30, Array.IndexOf(first[j], 10000.0));
        }
        Assert.Equal(first, run());
    }
}

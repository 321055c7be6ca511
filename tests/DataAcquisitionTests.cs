/*
 * Drives a live NewExperiment window end to end on a generated 16-bit recording. The constructor
 * writes 100000 samples into a fresh temp folder, points Form1.working_path at it, shows the
 * window and runs its Activated handler. It then sets the spike threshold and the two plot
 * features. The tests call private handlers through reflection and pump the message loop until the
 * static SBscope.RunningStatus returns to 0. Expected counts rely on even spikes being the small
 * shape and odd ones the large.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Melnevik;
using Xunit;

/// <summary>
/// The NewExperiment engine on a 2 s recording with 66 spikes, 1500 samples apart: small ones
/// (8 mV peak) and large ones (14 mV) in turn.
/// </summary>
public class DataAcquisitionTests : IDisposable
{
    const int Spikes = 66;
    const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string dir = Path.Combine(Path.GetTempPath(), "ne" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Field initializers run before the constructor body, so this keeps the folder in use before
    /// the constructor replaces it.
    /// </summary>
    readonly string oldPath = Form1.working_path;
    readonly string recording;
    readonly NewExperiment ne;

    public DataAcquisitionTests()
    {
        Directory.CreateDirectory(dir);
        Form1.working_path = dir;
        recording = Path.Combine(dir, "rec.dat");
        using (BinaryWriter w = new BinaryWriter(File.Create(recording)))
            for (int i = 0; i < 100000; i++)
            {
                double v = 300 * Math.Sin(i * 0.7);
                // k is the spike slot and t the sample within it. Spike k starts at 1000 + 1500k,
                // so sample 2510 is t = 10 of spike 1.
                int k = (i - 1000) / 1500, t = (i - 1000) % 1500;
                // The last spike, k = 65, starts at 98500, and its 30 samples end before 100000.
                if (i >= 1000 && t < 30 && k < Spikes)
                    v += (k % 2 == 0 ? 8000 : 14000) * Math.Exp(-Math.Pow((t - 5) / 2.0, 2))
                        - (k % 2 == 0 ? 3000 : 9000) * Math.Exp(-Math.Pow((t - 14) / 4.0, 2));
                // The sine adds at most 300 and the shapes stay well inside the short range, so
                // the cast does not wrap.
                w.Write((short)v);
            }
        ne = new NewExperiment();
        ne.Show();
        Call("NewExperiment_Activated", ne, EventArgs.Empty);
        // Window[0] is static and shared with every other test in the process.
        DataAcquisition.Window[0].Threshold = 4000;
        ne.DataAq.PC1 = 0;   // Peak
        ne.DataAq.PC2 = 1;   // Vally
    }

    public void Dispose()
    {
        DataAcquisition.EndAll = 1;
        ne.Close();
        Form1.working_path = oldPath;
        // An IOException on delete is ignored, so a file still held open does not fail the test.
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    object Get(string field) { return typeof(NewExperiment).GetField(field, F).GetValue(ne); }

    void Call(string method, params object[] args) { typeof(NewExperiment).GetMethod(method, F).Invoke(ne, args); }

    void Click(string handler) { Call(handler, null, EventArgs.Empty); }

    void Mouse(string handler, int x, int y) { Call(handler, null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }

    /// <summary>Runs a handler and, if it shows the file dialog, chooses the path there.</summary>
    void OpenWith(string handler, string path)
    {
        FileDialogDriver.Answer(path, () => Click(handler));
    }

    void Wait(Func<bool> done, double seconds)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done())
        {
            // Fails after the time limit. DoEvents keeps this thread's message loop running, so
            // the window's handlers and timers can go on while waiting.
            Assert.True(sw.Elapsed.TotalSeconds < seconds, "timed out");
            Application.DoEvents();
            Thread.Sleep(5);
        }
        Application.DoEvents();
    }

    void WaitForEnd() { Wait(() => SBscope.RunningStatus == 0, 60); }

    void FastOpen()
    {
        OpenWith("FastOpenButton_Click", recording);
        WaitForEnd();
    }

    /// <summary>Draws a square outline on the cluster plot round the point of one spike.</summary>
    void DrawOutlineAround(int spike)
    {
        int x = (int)ne.DataAq.FeaturesToClustering[0][spike], y = (int)ne.DataAq.FeaturesToClustering[1][spike];
        Click("addClusterMenu_Click");
        Mouse("ClusteringPicBox_MouseDown", x - 30, y - 30);
        Mouse("ClusteringPicBox_MouseMove", x + 30, y - 30);
        Mouse("ClusteringPicBox_MouseMove", x + 30, y + 30);
        Mouse("ClusteringPicBox_MouseMove", x - 30, y + 30);
        Mouse("ClusteringPicBox_MouseUp", x - 30, y + 30);
        Mouse("ClusteringPicBox_MouseMove", x - 30, y + 30);
    }

    /// <summary>Steps the scope's Level bar to a state (1..4: window 1 level 1 ... window 2 level 2) and clicks the signal at that level.</summary>
    void SetLevel(int state, int microvolts)
    {
        SBscope s = ne.Scope[0];
        MethodInfo down = typeof(Control).GetMethod("OnMouseDown", F);
        // Each click on the ninth cell of the bottom bar (x = 8 × width/9 + 5) steps StateNumber.
        // state must be one the bar reaches, or the loop keeps clicking.
        while (s.SettingBarParameters[8].StateNumber != state)
            down.Invoke(s, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 8 * (s.Width / 9) + 5, s.Height - 5, 0) });
        // Turns microvolts into a row: volts over VerticalScale gives divisions, eight of which
        // span Height - 14 pixels, measured up from VerticalOffset.
        int y = s.Setting.VerticalOffset - (int)(microvolts * 1e-6 / s.Setting.VerticalScale * (s.Height - 14) / 8);
        down.Invoke(s, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, y, 0) });
    }

    [Fact]
    public void FastOpenShowsTheSignalAndTheClusterCounts()
    {
        FastOpen();
        Assert.Equal(Spikes, ne.DataAq.SampleNumbers);
        Assert.Equal(Spikes, ne.DataAq.Clusterinfo[0].members);
        Assert.Equal("N0:" + Spikes, ((Label[])Get("lblInfoC"))[0].Text);
        Bitmap screen = (Bitmap)typeof(SBscope).GetField("front", F).GetValue(ne.Scope[0]);
        // Looks for a pure green pixel in column 100, rows 0 to 189, of the scope's private front
        // bitmap.
        Assert.Contains(Enumerable.Range(0, 190).Select(y => screen.GetPixel(100, y).ToArgb()), c => c == Color.FromArgb(0, 255, 0).ToArgb());
        // The end of the file stops the run as the Stop button does.
        Assert.True(((Button)Get("Demobutton")).Visible);
        Assert.False(((Button)Get("Stopbutton")).Enabled);
    }

    [Fact]
    public void WindowClustersFollowTheLevelsSetOnTheScope()
    {
        ((CheckBox)Get("WincheckBox")).Checked = true;
        // Window 1 spans 6000 to 10000 and window 2 12000 to 16000. The 8 mV spikes fall in window
        // 1 and the 14 mV ones in window 2.
        SetLevel(1, 6000);
        SetLevel(2, 10000);
        SetLevel(3, 12000);
        SetLevel(4, 16000);
        // A range, not an exact value, because the level is read back from a clicked pixel row.
        Assert.InRange(DataAcquisition.Window[1].Level1, 5700, 6300);
        FastOpen();
        Assert.Equal(new[] { 0, Spikes / 2, Spikes / 2 }, ne.DataAq.Clusterinfo.Take(3).Select(c => c.members));

        // Now the 14 mV spikes fall in window 1 and the 8 mV ones in neither, so they stay in
        // cluster 0.
        SetLevel(1, 12000);
        SetLevel(2, 16000);
        SetLevel(3, 18000);
        SetLevel(4, 20000);
        FastOpen();
        Assert.Equal(new[] { Spikes / 2, Spikes / 2, 0 }, ne.DataAq.Clusterinfo.Take(3).Select(c => c.members));
    }

    [Fact]
    public void AnOutlineDrawnWhilePausedCountsItsSpikesBeforeAndAfter()
    {
        Form1.PasswordValid[6] = 1;
        try
        {
            OpenWith("Demobutton_Click", recording);
            Wait(() => ne.DataAq.SampleNumbers >= 4, 10);
            Click("Pausebutton_Click");
        }
        finally
        {
            // The finally puts the entry back even when opening fails, so the licence does not
            // leak into another test.
            Form1.PasswordValid[6] = 0;
        }
        Assert.Equal(0, SBscope.RunningStatus);
        int before = ne.DataAq.SampleNumbers;
        Assert.InRange(before, 4, Spikes - 10);   // played in real time, not to the end
        DrawOutlineAround(1);
        // The outline round spike 1 takes the large, odd-numbered spikes. Of 7 spikes seen, that
        // is 1, 3 and 5, which is 7 / 2.
        Assert.Equal(before / 2, ne.DataAq.Clusterinfo[3].members);

        Click("Demobutton_Click");   // Resume
        WaitForEnd();
        Assert.Equal(Spikes / 2, ne.DataAq.Clusterinfo[3].members);
        Assert.Equal(Spikes, ne.DataAq.SampleNumbers);
    }

    [Fact]
    public void NextAndTheProgressBarMoveThePlayback()
    {
        Form1.PasswordValid[6] = 1;
        try
        {
            OpenWith("Demobutton_Click", recording);
        }
        finally
        {
            Form1.PasswordValid[6] = 0;
        }
        Click("NextDemobutton_Click");
        Assert.Equal(1, SBscope.RunningStatus);
        Wait(() => ne.DataAq.TimeElapsed > 100, 5);
        // Spikes start at 1000 + 1500k, so those from sample 90000 on are k = 60 to 65: six of
        // them.
        ne.DemoFilePosition = 90000;
        ne.DemoFilePositionChanged = 1;
        Stopwatch sw = Stopwatch.StartNew();
        WaitForEnd();
        // Only 10000 samples are left after the seek, so the end comes well inside the limit.
        Assert.True(sw.Elapsed.TotalSeconds < 1.5);
        Assert.InRange(ne.DataAq.SampleNumbers, 6, 12);   // the 6 spikes after sample 90000 and a few before
    }

    [Fact]
    public void PsthIsiAndFrequencyPagesGetTheirHistograms()
    {
        // 1 ms (50 samples) taken out between each two spikes: they come 1450 samples = 29 ms apart.
        byte[] b = File.ReadAllBytes(recording);
        // i / 2 is the sample index of byte i, so both bytes of a sample go together. The first
        // 1000 samples stay, and every later 1500-sample slot loses its last 50 samples, leaving
        // 1000 + 66 × 1450 = 96700 samples.
        File.WriteAllBytes(recording, b.Where((x, i) => i < 2000 || (i / 2 - 1000) % 1500 < 1450).ToArray());
        FastOpen();
        DataAcquisition.ProtocolInfo p = ne.DataAq.Protocol[0];
        Assert.Equal(Spikes, p.PSTH[0].Sum());
        // The first spike is at 1000 samples = 20 ms and each next one 29 ms later, hence bin 20 +
        // 29 × 5.
        Assert.Equal(1, p.PSTH[0][20 + 29 * 5]);    // spike 5 at 8250 samples, 165 ms
        // The ISI page: 65 intervals of 29 ms drawn 65 px above the axis at x = 29 + 29.
        Bitmap isi = ((Bitmap[])Get("bISIdc"))[0];
        int axis = ((PictureBox)Get("ISIpictureBox")).Height - 17;
        Assert.Contains(Enumerable.Range(57, 4).SelectMany(x => Enumerable.Range(axis - 66, 3).Select(y => isi.GetPixel(x, y))), c => c.G > 100 && c.R < 100);
        // 34 spikes in the first second, 32 in the 0.93 s left.
        Assert.Equal(1, ne.DataAq.Clusterinfo[0].frequencyPower[34]);
        Assert.Equal(1, ne.DataAq.Clusterinfo[0].frequencyPower[32]);
        Bitmap frequency = ((Bitmap[])Get("bFreqdc"))[0];
        int bottom = ((PictureBox)Get("FrequencypictureBox")).Height - 20;
        // The count-32 bar is drawn at x = 29 + 5 × 32 = 189, five pixels above the bottom margin.
        Assert.Equal(Color.Black.ToArgb(), frequency.GetPixel(29 + 5 * 32, bottom - 5).ToArgb());
    }

    [Fact]
    public void SavePsthWritesASpikeFileThatThePsthWindowOpens()
    {
        ((CheckBox)Get("WincheckBox")).Checked = true;
        ((CheckBox)Get("SavePSTHcheck")).Checked = true;
        DataAcquisition.Window[1] = new DataAcquisition.WindowLevels { Level1 = 6000, Level2 = 10000 };
        DataAcquisition.Window[2] = new DataAcquisition.WindowLevels { Level1 = 12000, Level2 = 16000 };
        FastOpen();
        PSTHControl.SpikeFileBuffer buffer = new PSTHControl.SpikeFileBuffer { CurrentChannelNumber = 2 };
        Assert.Equal(0, new PSTHControl().OpenSpikeFile(recording + "-Spike.bin", ref buffer));
        Assert.Equal(2000, buffer.RecoringTime);    // a byte a ms
        Assert.Equal(Spikes / 2, buffer.buf.Sum());  // bit 1: window 2
        Assert.Equal(1, buffer.buf[20 + 30]);       // spike 1 at 2500 samples, 50 ms
    }

    [Fact]
    public void ExportedClustersLoadBackAndSortTheNextRun()
    {
        FastOpen();
        DrawOutlineAround(1);
        Assert.Equal(Spikes / 2, ne.DataAq.Clusterinfo[3].members);
        // Export writes ".Sort" into the current folder, so the full path is resolved against it.
        string sort = Path.GetFullPath(".Sort");
        try
        {
            // Deleted first so the file loaded below can only come from this export.
            File.Delete(sort);
            Click("ExportClusterbutton_Click");
            ((TextBox)Get("LoadClustertxtBox")).Text = sort;
            ((CheckBox)Get("clusterLoadCheck")).Checked = true;
            FastOpen();
        }
        finally
        {
            File.Delete(sort);
        }
        Assert.Equal(ne.DataAq.Clusterinfo[3].PointCurveNumber, ne.LoadSortingInfo[3].PointCeurveNumbers);
        Assert.Equal(ne.DataAq.Clusterinfo[3].Xcureve.Take(10), ne.LoadSortingInfo[3].X.Take(10));
        Assert.Equal(Spikes / 2, ne.DataAq.Clusterinfo[3].members);
        // The loaded outline sorts the new run: 33 large spikes in cluster 3 and 33 small ones
        // left in cluster 0.
        Assert.Equal(Spikes / 2, ne.DataAq.Clusterinfo[0].members);
    }

    [Fact]
    public void PlayIsRefusedWithoutItsLicence()
    {
        OpenWith("Demobutton_Click", recording);
        Assert.Equal(0, SBscope.RunningStatus);
        Assert.Equal(0, ne.DataAq.TotalTime);
        Assert.True(((Label)Get("LblRegister")).Visible);
    }
}

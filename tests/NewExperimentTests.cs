/*
 * Tests the New Experiment window's own handlers and controls in process. Covered are settings
 * saved on close and read back, protocol fields, file browsing, drawing and removing clusters,
 * feature axes, histograms, hold, playback controls and the progress bar. Each instance makes a
 * temp folder and points Form1.working_path at it, so the settings file is private to the test.
 * Dispose closes every NewExperiment still open before restoring the path. Controls and private
 * handlers are reached through reflection, file dialogs are answered by FileDialogDriver, and long
 * runs are awaited by pumping messages until SBscope.RunningStatus is 0.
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
/// The New Experiment window's own jobs, driven through its handlers and controls; the file
/// dialog is answered from a timer. Each test keeps the settings file in a folder of its own.
/// </summary>
public class NewExperimentTests : IDisposable
{
    /// <summary>
    /// Static is included so the same helpers also reach static fields and methods.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    readonly string dir = Path.Combine(Path.GetTempPath(), "ne" + Guid.NewGuid().ToString("N"));
    readonly string oldPath = Form1.working_path;

    public NewExperimentTests()
    {
        Directory.CreateDirectory(dir);
        Form1.working_path = dir;
    }

    public void Dispose()
    {
        // Copied to a list first, since closing a form removes it from OpenForms while the loop
        // would still be enumerating it.
        foreach (NewExperiment f in Application.OpenForms.OfType<NewExperiment>().ToList()) f.Close();
        Form1.working_path = oldPath;
        Directory.Delete(dir, true);
        File.Delete(dir + "\\MelnevikSetting.cfg");
    }

    static NewExperiment Open()
    {
        NewExperiment f = new NewExperiment();
        f.Show();
        // Lets the events queued by Show, such as Load and the first paint, run before the test
        // touches the window.
        Application.DoEvents();
        return f;
    }

    internal static T Get<T>(object o, string name)
    {
        // GetField returns null for an unknown name, so a misspelt field fails with a
        // NullReferenceException.
        return (T)o.GetType().GetField(name, All).GetValue(o);
    }

    internal static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, All).Invoke(o, args);
    }

    internal static void Mouse(NewExperiment f, string handler, int x, int y)
    {
        // The sender is null and the event is a single left click at (x, y).
        Call(f, handler, null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    /// <summary>
    /// A recording of 75000 samples (1.5 s): 30 spikes 2400 samples apart, of two shapes in turn
    /// (8 mV and 14 mV peaks), over a small sine; 2 or 4 bytes a sample.
    /// </summary>
    string Recording(int bytes)
    {
        string path = Path.Combine(dir, "rec" + bytes + ".dat");
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            for (int i = 0; i < 75000; i++)
            {
                // Spike k starts at 1000 + 2400k; the last, k = 29, starts at 70600, well before
                // the end.
                int k = (i - 1000) / 2400, t = (i - 1000) % 2400;
                double v = 300 * Math.Sin(i * 0.7);
                if (i >= 1000 && t < 30 && k < 30)
                    v += (k % 2 == 0 ? 8000 : 14000) * Math.Exp(-Math.Pow((t - 5) / 2.0, 2))
                        - (k % 2 == 0 ? 3000 : 9000) * Math.Exp(-Math.Pow((t - 14) / 4.0, 2));
                // A short for 2 bytes; any other value writes a 4-byte int.
                if (bytes == 2) w.Write((short)v); else w.Write((int)v);
            }
        return path;
    }

    /// <summary>Runs a handler, or clicks a button, that shows the file dialog, and chooses the path there.</summary>
    static void OpenWith(NewExperiment f, string handler, string path)
    {
        FileDialogDriver.Answer(path, () =>
        {
            // Names ending in _Click are invoked as methods. Any other name is read as a Button
            // field and clicked, which raises its Click event only when the button can be
            // selected.
            if (handler.EndsWith("_Click")) Call(f, handler, null, EventArgs.Empty);
            else Get<Button>(f, handler).PerformClick();
        });
    }

    static void Wait(Func<bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(sw.Elapsed.TotalSeconds < 60, "timed out");
            Application.DoEvents();
            Thread.Sleep(5);
        }
        Application.DoEvents();
    }

    /// <summary>Opens the window with the spike threshold at 4 mV and Peak/Vally on the plot axes.</summary>
    internal static NewExperiment OpenForPlayback()
    {
        NewExperiment f = Open();
        Call(f, "NewExperiment_Activated", f, EventArgs.Empty);
        // The threshold sits well above the 300-unit sine and below both spike peaks.
        DataAcquisition.Window[0].Threshold = 4000;
        f.DataAq.PC1 = 0;
        f.DataAq.PC2 = 1;
        return f;
    }

    internal static void FastOpen(NewExperiment f, string path)
    {
        OpenWith(f, "FastOpenButton_Click", path);
        Wait(() => SBscope.RunningStatus == 0);
    }

    /// <summary>Add Cluster, then a square outline dragged round (x, y).</summary>
    internal static void Outline(NewExperiment f, Point p)
    {
        int x = p.X, y = p.Y;
        Call(f, "addClusterMenu_Click", null, EventArgs.Empty);
        Mouse(f, "ClusteringPicBox_MouseDown", x - 30, y - 30);
        Mouse(f, "ClusteringPicBox_MouseMove", x + 30, y - 30);
        Mouse(f, "ClusteringPicBox_MouseMove", x + 30, y + 30);
        Mouse(f, "ClusteringPicBox_MouseMove", x - 30, y + 30);
        Mouse(f, "ClusteringPicBox_MouseUp", x - 30, y + 30);
        Mouse(f, "ClusteringPicBox_MouseMove", x - 30, y + 30);
    }

    /// <summary>Export Cluster, which writes ".Sort" into the current folder, here dir.</summary>
    internal static void ExportInto(NewExperiment f, string dir)
    {
        string cwd = Environment.CurrentDirectory;
        // CurrentDirectory is process-wide, so the finally puts it back even when the handler
        // throws.
        Environment.CurrentDirectory = dir;
        try { Call(f, "ExportClusterbutton_Click", null, EventArgs.Empty); }
        finally { Environment.CurrentDirectory = cwd; }
    }

    /// <summary>Puts spikes on the feature plot: n inside the box 100..150, then m outside it.</summary>
    static void Spikes(NewExperiment f, int n, int m)
    {
        DataAcquisition aq = f.DataAq;
        aq.SampleNumbers = n + m;
        aq.FeaturesToClustering[0] = new double[n + m];
        aq.FeaturesToClustering[1] = new double[n + m];
        for (int i = 0; i < n + m; i++)
        {
            // As i % 40 cycles, inside points run x 105 to 144 and y 106 to 145; the outside ones
            // all sit at (300, 30).
            aq.FeaturesToClustering[0][i] = i < n ? 105 + i % 40 : 300;
            aq.FeaturesToClustering[1][i] = i < n ? 145 - i % 40 : 30;
        }
    }

    /// <summary>Add Cluster from the plot's menu, then a square outline dragged round (90,90)-(160,160).</summary>
    static void DrawOutline(NewExperiment f)
    {
        Call(f, "addClusterMenu_Click", null, EventArgs.Empty);
        // The square from (90, 90) to (160, 160) encloses every inside point and none of those at
        // (300, 30).
        Mouse(f, "ClusteringPicBox_MouseDown", 90, 90);
        Mouse(f, "ClusteringPicBox_MouseMove", 160, 90);
        Mouse(f, "ClusteringPicBox_MouseMove", 160, 160);
        Mouse(f, "ClusteringPicBox_MouseMove", 90, 160);
        Mouse(f, "ClusteringPicBox_MouseUp", 90, 160);
        Mouse(f, "ClusteringPicBox_MouseMove", 95, 160);
    }

    [Fact]
    public void MainMenuOpensNewExperimentOnlyOnce()
    {
        using (Form1 main = new Form1())
        {
            main.Show();
            MenuItem item = main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().First(m => m.Text == "New Experiment");
            item.PerformClick();
            Application.DoEvents();
            // The second click finds the flag already set and opens nothing, so Single below finds
            // exactly one window.
            item.PerformClick();
            Application.DoEvents();
            NewExperiment opened = Application.OpenForms.OfType<NewExperiment>().Single();
            Assert.Equal(1, Form1.NewExperimentIsOpened);
            opened.Close();
            Assert.Equal(0, Form1.NewExperimentIsOpened);
        }
    }

    [Fact]
    public void SettingsWrittenOnCloseAreReadOnNextOpen()
    {
        NewExperiment f = Open();
        Get<TextBox>(f, "RFNBox").Text = "rec.bin";
        Get<NumericUpDown>(f, "Stim1NumericUpDown").Value = 12;
        // The up-down counts from 1, so protocol 2 is Protocol[1] in the checks below.
        Get<NumericUpDown>(f, "ProtocolnumericUpDown").Value = 2;
        Get<TextBox>(f, "SFNBox").Text = "stim2.txt";
        Get<TextBox>(f, "textBox_BS").Text = "25";
        Get<CheckBox>(f, "WincheckBox").Checked = true;
        Get<CheckBox>(f, "HoldcheckBox").Checked = true;
        Get<CheckBox>(f, "SavePSTHcheck").Checked = true;
        DataAcquisition.Window[1].Level2 = 345;
        f.Close();
        // Cleared after Close so the 345 read back on the next open can only come from the
        // settings file.
        DataAcquisition.Window[1].Level2 = 0;

        f = Open();
        Assert.Equal("rec.bin", Get<TextBox>(f, "RFNBox").Text);
        Assert.Equal(12, Get<NumericUpDown>(f, "Stim1NumericUpDown").Value);
        Assert.Equal("stim2.txt", f.DataAq.Protocol[1].StimulationFile);
        Assert.Equal(25, f.DataAq.Protocol[1].BinSize);
        Assert.Equal(345, DataAcquisition.Window[1].Level2);
        Assert.True(Get<CheckBox>(f, "WincheckBox").Checked);
        Assert.Equal(1, f.DataAq.WinCluster);
        Assert.Equal(1, f.DataAq.HoldCluste);
        Assert.Equal(1, f.DataAq.SelectSavePSTH);
    }

    [Fact]
    public void ProtocolSettingsGoToTheChosenProtocol()
    {
        NewExperiment f = Open();
        f.DataAq.Protocol[2].TimeFrom = 40;
        // Choosing protocol 3 loads Protocol[2]'s TimeFrom into the box before any edit.
        Get<NumericUpDown>(f, "ProtocolnumericUpDown").Value = 3;
        Assert.Equal("40", Get<TextBox>(f, "ShowFromtextBox").Text);
        Get<CheckBox>(f, "ProtocolcheckBox").Checked = true;
        Get<TextBox>(f, "ShowFromtextBox").Text = "100";
        Get<TextBox>(f, "textBox_BS").Text = "5";
        Get<TextBox>(f, "textBox_scale").Text = "2.5";
        Get<TextBox>(f, "SFNBox").Text = "stim3.txt";
        DataAcquisition.ProtocolInfo p = f.DataAq.Protocol[2];
        Assert.Equal(1, p.Enable);
        Assert.Equal(100, p.TimeFrom);
        Assert.Equal(5, p.BinSize);
        Assert.Equal(2.5, p.Scale);
        Assert.Equal("stim3.txt", p.StimulationFile);
        // Edits go only to the chosen protocol; protocol 1 keeps bin size 1.
        Assert.Equal(1, f.DataAq.Protocol[0].BinSize);
        Get<NumericUpDown>(f, "ProtocolnumericUpDown").Value = 1;
        Assert.Equal("Enabled Protocols:2", Get<Label>(f, "EnabledProtocolslabel").Text);
    }

    [Fact]
    public void BrowseButtonsFillTheStimulationAndClusterFileBoxes()
    {
        NewExperiment f = Open();
        string stim = Path.Combine(dir, "stim.txt"), sort = Path.Combine(dir, "a.Sort");
        // The files exist, though empty, so the dialog can select them.
        File.WriteAllText(stim, "");
        File.WriteAllText(sort, "");
        Get<NumericUpDown>(f, "ProtocolnumericUpDown").Value = 2;
        OpenWith(f, "BrowseProtocolbutton", stim);
        Assert.Equal(stim, Get<TextBox>(f, "SFNBox").Text);
        Assert.Equal(stim, f.DataAq.Protocol[1].StimulationFile);
        // Button.PerformClick does nothing for a button that can't be selected, so the tab holding
        // the cluster browse button is brought up first.
        Get<TabControl>(f, "tabControl1").SelectedIndex = 1;
        OpenWith(f, "LoadClusterBrowsebutton", sort);
        Assert.Equal(sort, Get<TextBox>(f, "LoadClustertxtBox").Text);
    }

    [Fact]
    public void ADrawnClusterCountsItsSpikesAndRemoveGivesThemBack()
    {
        NewExperiment f = Open();
        Spikes(f, 30, 20);
        DrawOutline(f);
        DataAcquisition aq = f.DataAq;
        // The first drawn cluster is number 3, after 0 for unsorted spikes and 1 and 2 for the
        // window clusters.
        Assert.Equal(3, aq.ClusterNumbers);
        Assert.Equal(30, aq.Clusterinfo[3].members);
        Assert.All(Enumerable.Range(0, 50), i => Assert.Equal(i < 30 ? 3 : 0, aq.NameCluster[i]));
        Assert.Equal("N3:30", Get<Label[]>(f, "lblInfoC")[3].Text);
        CheckBox row = Get<CheckBox[]>(f, "removeCheck")[3];
        // The row's check box is passed as sender, as a real tick would pass it.
        Call(f, "removeCheck_CheckedChanged", row, EventArgs.Empty);
        Get<ToolStripMenuItem>(f, "RemoveClusterMenu").PerformClick();
        Assert.Equal(2, aq.ClusterNumbers);
        Assert.Equal(0, aq.Clusterinfo[3].members);
        Assert.Equal(30, aq.Clusterinfo[0].members);
        Assert.All(Enumerable.Range(1, 29), i => Assert.Equal(0, aq.NameCluster[i]));
        Call(f, "addClusterMenu_Click", null, EventArgs.Empty);
        Assert.Equal(3, aq.PenNumColor);
    }

    [Fact]
    public void ExportWritesTheSpikeNamesThatLoadClusterReads()
    {
        NewExperiment f = Open();
        Spikes(f, 30, 20);
        DrawOutline(f);
        ExportInto(f, dir);
        // A fresh zero array, so every value checked below comes from reading the file.
        f.DataAq.LoadClusterName = new short[100];
        Get<TextBox>(f, "LoadClustertxtBox").Text = Path.Combine(dir, ".Sort");
        // LoadCluster is private and takes no arguments; the path it uses is the one just put in
        // LoadClustertxtBox.
        Call(f, "LoadCluster");
        Assert.All(Enumerable.Range(0, 50), i => Assert.Equal(i < 30 ? 3 : 0, f.DataAq.LoadClusterName[i]));
        Assert.True(f.LoadSortingInfo[3].PointCeurveNumbers > 0);
    }

    [Fact]
    public void FeatureAxesAreChosenAndSwapped()
    {
        NewExperiment f = Open();
        ListBox list = Get<ListBox>(f, "FeatureslistBox");
        list.SelectedItem = "Energy";
        Call(f, "PC1button_Click", null, EventArgs.Empty);
        Assert.Equal(4, f.DataAq.PC1);
        Assert.Equal("Energy", Get<Label>(f, "LblPC1").Text);
        // Once chosen, Energy leaves the list, so one feature can't be picked for both axes.
        Assert.DoesNotContain("Energy", list.Items.Cast<string>());
        list.SelectedItem = "Mean";
        Call(f, "PC2button_Click", null, EventArgs.Empty);
        Assert.Equal(6, f.DataAq.PC2);
        // The swap exchanges both the stored numbers and the axis labels.
        Call(f, "inversbutton_Click", null, EventArgs.Empty);
        Assert.Equal(6, f.DataAq.PC1);
        Assert.Equal(4, f.DataAq.PC2);
        Assert.Equal("Mean", Get<Label>(f, "LblPC1").Text);
        Assert.Equal("Energy", Get<Label>(f, "LblPC2").Text);
    }

    [Fact]
    public void SortingModeSwitchesBetweenPlotAndWindows()
    {
        NewExperiment f = Open();
        string[] features = Get<ListBox>(f, "FeatureslistBox").Items.Cast<string>().ToArray();
        // Counts taken before any switch, to check that going back to the plot does not add the
        // feature names or the cluster rows a second time.
        int rowControls = Get<GroupBox>(f, "groupInfo").Controls.Count;
        Get<RadioButton>(f, "Showradio2").Checked = true;
        Assert.Equal(2, f.DataAq.Sortingtype);
        Assert.False(Get<GroupBox>(f, "Clusteringgroup").Enabled);
        Assert.False(Get<RadioButton>(f, "Showradio1").Checked);
        Get<RadioButton>(f, "Showradio1").Checked = true;
        Assert.Equal(1, f.DataAq.Sortingtype);
        Assert.True(Get<GroupBox>(f, "Clusteringgroup").Enabled);
        // Back to the plot once more: the feature list and the cluster rows are there once.
        Get<RadioButton>(f, "Showradio2").Checked = true;
        Get<RadioButton>(f, "Showradio1").Checked = true;
        Assert.Equal(features, Get<ListBox>(f, "FeatureslistBox").Items.Cast<string>());
        Assert.Equal(rowControls, Get<GroupBox>(f, "groupInfo").Controls.Count);
    }

    [Fact]
    public void ClusterChoicesPickTheShownHistograms()
    {
        NewExperiment f = Open();
        Get<ComboBox>(f, "PSTHClustercombo").SelectedItem = "Cluster 5";
        // Window clusters are picked as "WinCluster n" and drawn clusters as "Cluster n";
        // "UnClusterd" below gives 0.
        Get<ComboBox>(f, "ISIClustercombo").SelectedItem = "WinCluster 2";
        Get<ComboBox>(f, "FreaClustercombo").SelectedItem = "Cluster 8";
        Assert.Equal(5, f.DataAq.ShowPSTH);
        Assert.Equal(2, f.DataAq.ShowISI);
        Assert.Equal(8, f.DataAq.ShowFrequencyPower);
        // The PSTH picture box then shows cluster 5's histogram bitmap itself, not a copy.
        Assert.Same(Get<Bitmap[]>(f, "bPSTH1dc")[5], Get<PictureBox>(f, "PSTHpictureBox").Image);
        Get<ComboBox>(f, "PSTHClustercombo").SelectedItem = "UnClusterd";
        Assert.Equal(0, f.DataAq.ShowPSTH);
    }

    [Fact]
    public void PSTHTimeLabelsAreDrawnInsideThePicture()
    {
        NewExperiment f = Open();
        f.PSTHRefresh(0);
        Bitmap b = Get<Bitmap[]>(f, "bPSTH1dc")[0];
        int bottom = Get<PictureBox>(f, "PSTHpictureBox").Height;
        bool label = false;
        // Searches the bottom nine rows, x 31 to 59, for a visible reddish pixel: red above 128
        // and green below.
        for (int y = bottom - 9; y < bottom; y++)
            for (int x = 31; x < 60; x++)
            {
                Color c = b.GetPixel(x, y);
                if (c.A > 0 && c.R > 128 && c.G < 128) label = true;
            }
        Assert.True(label);
    }

    [Fact]
    public void PSTHOfAnotherProtocolSumsItsOwnBinSize()
    {
        NewExperiment f = Open();
        Get<NumericUpDown>(f, "ProtocolnumericUpDown").Value = 2;
        Get<TextBox>(f, "textBox_BS").Text = "5";
        // One spike a ms for the first 10 ms of a 100 ms trial: 5 in each of the first two bins.
        f.DataAq.Protocol[1].TrialPeriod = 100;
        // PSTH[0] holds one count a ms. With bin size 5, the first two bins each sum to 5 and the
        // rest to 0.
        f.DataAq.Protocol[1].PSTH[0] = Enumerable.Range(0, 100).Select(ms => ms < 10 ? 1 : 0).ToArray();
        f.PSTHRefresh(1);
        Bitmap b = Get<Bitmap[]>(f, "bPSTH1dc")[0];
        int axis = Get<PictureBox>(f, "PSTHpictureBox").Height - 15;
        // A bar top between 4 and 6 px above the axis matches the summed count of 5, not protocol
        // 0's bin size of 1.
        Assert.Equal(Color.Black.ToArgb(), b.GetPixel(30, axis - 4).ToArgb());
        Assert.Equal(Color.White.ToArgb(), b.GetPixel(30, axis - 6).ToArgb());
        Assert.Equal(Color.White.ToArgb(), b.GetPixel(31, axis - 1).ToArgb());
    }

    [Fact]
    public void HoldKeepsTheDrawnClustersForTheNextRun()
    {
        NewExperiment f = OpenForPlayback();
        string rec = Recording(2);
        FastOpen(f, rec);
        // Outlining spike 1 catches the 15 large, odd-numbered spikes.
        Outline(f, new Point((int)f.DataAq.FeaturesToClustering[0][1], (int)f.DataAq.FeaturesToClustering[1][1]));
        Assert.Equal(15, f.DataAq.Clusterinfo[3].members);

        Get<CheckBox>(f, "HoldcheckBox").Checked = true;
        // With Hold on, the outline survives the new run, which sorts its spikes again: 15 in
        // cluster 3 and 15 left in 0.
        FastOpen(f, rec);
        Assert.Equal(3, f.DataAq.ClusterNumbers);
        Assert.Equal(15, f.DataAq.Clusterinfo[3].members);
        Assert.Equal(15, f.DataAq.Clusterinfo[0].members);

        Get<CheckBox>(f, "HoldcheckBox").Checked = false;
        // Hold off drops the drawn cluster, so all 30 spikes end unsorted.
        FastOpen(f, rec);
        Assert.Equal(0, f.DataAq.Clusterinfo[3].members);
        Assert.Equal(30, f.DataAq.Clusterinfo[0].members);
    }

    [Fact]
    public void ThirtyTwoBitRecordingsPlayWhenChosen()
    {
        NewExperiment f = OpenForPlayback();
        Get<RadioButton>(f, "SignalType32bit").Checked = true;
        // Read as 4-byte samples, this file gives the same 30 spikes as the 2-byte one below.
        FastOpen(f, Recording(4));
        Assert.Equal(30, f.DataAq.SampleNumbers);
        Assert.Equal(Color.Blue.ToArgb(), Get<Bitmap>(f, "b9").GetPixel(280, 7).ToArgb());   // 50000 of 75000 samples
        Get<RadioButton>(f, "SignalType16bit").Checked = true;
        FastOpen(f, Recording(2));
        Assert.Equal(30, f.DataAq.SampleNumbers);
    }

    [Fact]
    public void StopEndsAPlayedRun()
    {
        NewExperiment f = OpenForPlayback();
        Form1.PasswordValid[6] = 1;
        try
        {
            // Entry 6 is granted only while Play starts; the finally clears it even if opening
            // fails.
            OpenWith(f, "Demobutton_Click", Recording(2));
        }
        finally
        {
            Form1.PasswordValid[6] = 0;
        }
        Wait(() => f.DataAq.SampleNumbers >= 2);
        Get<Button>(f, "Stopbutton").PerformClick();
        Assert.Equal(0, SBscope.RunningStatus);
        Assert.InRange(f.DataAq.SampleNumbers, 2, 25);
        Assert.Equal(0, f.DataAq.StartDemo);
        Assert.True(Get<Button>(f, "Demobutton").Visible);
        Assert.Equal("Play", Get<Button>(f, "Demobutton").Text);
        Assert.False(Get<Button>(f, "Pausebutton").Visible);
        Assert.False(Get<Button>(f, "Stopbutton").Enabled);
        Assert.False(Get<Button>(f, "NextDemobutton").Enabled);
        Assert.False(Get<Button>(f, "BackDemobutton").Enabled);
    }

    [Fact]
    public void ProgressBarShowsThePlayedPartAndAClickSeeks()
    {
        NewExperiment f = OpenForPlayback();
        FastOpen(f, Recording(2));
        // Drawn after the first 50000 of 75000 samples: two thirds of the 430 px bar.
        Bitmap bar = Get<Bitmap>(f, "b9");
        // Two thirds of 430 px is about 287, so x 280 is inside the drawn part and x 295 outside.
        Assert.Equal(Color.Blue.ToArgb(), bar.GetPixel(280, 7).ToArgb());
        Assert.NotEqual(Color.Blue.ToArgb(), bar.GetPixel(295, 7).ToArgb());

        PictureBox box = Get<PictureBox>(f, "pictureBoxElapsedTime");
        // The handler reads the real cursor, so the cursor is put 215 px into the bar, its middle,
        // which should seek to about half of 75000.
        Cursor.Position = new Point(f.Location.X + box.Left + 10 + 215, f.PointToScreen(box.Location).Y + 7);
        Call(f, "pictureBoxElapsedTime_Click", null, EventArgs.Empty);
        Assert.Equal(1, f.DemoFilePositionChanged);
        Assert.InRange(f.DemoFilePosition, 37000, 38000);
    }

    /// <summary>Dark pixels on the screen where the control is: what X shows of it.</summary>
    static int DarkOnScreen(Control c)
    {
        using (Bitmap b = new Bitmap(c.Width, c.Height))
        {
            // CopyFromScreen reads what is really on screen, so a label that is hidden or covered
            // gives few dark pixels; columns 8 to 39 are counted.
            using (Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
            return Enumerable.Range(8, 32).Sum(x => Enumerable.Range(0, c.Height).Count(y => b.GetPixel(x, y).GetBrightness() < 0.3));
        }
    }

    [Fact]
    public void AFastOpenShowsTheAxesTheWindowPointsAndEveryCount()
    {
        NewExperiment f = OpenForPlayback();
        Get<CheckBox>(f, "WincheckBox").Checked = true;
        // With these levels the 8 mV spikes land in window 1 and the 14 mV ones in window 2, so
        // none stay in cluster 0.
        DataAcquisition.Window[1] = new DataAcquisition.WindowLevels { Level1 = 6000, Level2 = 10000 };
        DataAcquisition.Window[2] = new DataAcquisition.WindowLevels { Level1 = 12000, Level2 = 16000 };
        f.DataAq.ShowFrequencyPower = 1;
        // ShowFrequencyPower 1 selects window 1's frequency histogram.
        Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
        FastOpen(f, Recording(2));
        Bitmap plot = Get<Bitmap>(f, "bCluster");
        Assert.Equal(Color.Yellow.ToArgb(), plot.GetPixel(20, 100).ToArgb());
        Assert.Equal(Color.Yellow.ToArgb(), plot.GetPixel(500, 270).ToArgb());
        // Spike 0 is in window 1, whose points the scatter of DigitalScope leaves out.
        Assert.Equal(Color.Black.ToArgb(), plot.GetPixel((int)f.DataAq.FeaturesToClustering[0][0], (int)f.DataAq.FeaturesToClustering[1][0]).ToArgb());
        // 15 spikes in each window, 4 of window 1 in the last half second: its Frequency bar at 4.
        Label[] counts = Get<Label[]>(f, "lblInfoC");
        Assert.Equal(new[] { "N0:0", "N1:15", "N2:15" }, counts.Take(3).Select(l => l.Text));
        int bottom = Get<PictureBox>(f, "FrequencypictureBox").Height - 20;
        // Spikes from sample 50000 on are k = 21 to 29, and the small even ones among them are 22,
        // 24, 26 and 28. That makes four, hence x = 29 + 5 × 4.
        Assert.Equal(Color.Black.ToArgb(), Get<Bitmap[]>(f, "bFreqdc")[1].GetPixel(29 + 5 * 4, bottom - 5).ToArgb());
        Assert.True(DarkOnScreen(counts[1]) > 10);
        Assert.False(Get<Button>(f, "NextDemobutton").Enabled);
        Assert.False(Get<Button>(f, "BackDemobutton").Enabled);
    }

    static void Play(NewExperiment f, string path)
    {
        // The entry is set only while Play starts, and cleared even if opening throws.
        Form1.PasswordValid[6] = 1;
        try { OpenWith(f, "Demobutton_Click", path); }
        finally { Form1.PasswordValid[6] = 0; }
    }

    [Fact]
    public void PlayAfterAFastOpenWithClustersPlaysA32BitFileUnsorted()
    {
        NewExperiment f = OpenForPlayback();
        Spikes(f, 30, 20);
        DrawOutline(f);
        ExportInto(f, dir);
        Get<TextBox>(f, "LoadClustertxtBox").Text = Path.Combine(dir, ".Sort");
        // The drawn cluster is exported and set to load, yet after the fast open the played run is
        // expected to end with all 30 spikes in cluster 0.
        Get<CheckBox>(f, "clusterLoadCheck").Checked = true;
        Get<RadioButton>(f, "SignalType32bit").Checked = true;
        string rec = Recording(4);
        FastOpen(f, rec);
        Play(f, rec);
        Wait(() => SBscope.RunningStatus == 0);
        Assert.Equal("N0:30", Get<Label[]>(f, "lblInfoC")[0].Text);
        // The bar drawn after 50000 of the 75000 samples: two thirds of 430 px.
        Bitmap bar = Get<Bitmap>(f, "b9");
        Assert.Equal(Color.Blue.ToArgb(), bar.GetPixel(280, 7).ToArgb());
        Assert.NotEqual(Color.Blue.ToArgb(), bar.GetPixel(295, 7).ToArgb());
        PictureBox box = Get<PictureBox>(f, "pictureBoxElapsedTime");
        // 107 px into the bar is a quarter of 430, so the seek lands near 18750 samples.
        Cursor.Position = new Point(f.Location.X + box.Left + 10 + 107, f.PointToScreen(box.Location).Y + 7);
        Call(f, "pictureBoxElapsedTime_Click", null, EventArgs.Empty);
        Assert.InRange(f.DemoFilePosition, 18000, 19500);   // a quarter of 75000 samples
    }

    [Fact]
    public void WithHoldPauseAndResumeKeepTheCounts()
    {
        NewExperiment f = OpenForPlayback();
        Get<CheckBox>(f, "HoldcheckBox").Checked = true;
        Play(f, Recording(2));
        Wait(() => f.DataAq.SampleNumbers >= 5);
        Call(f, "Pausebutton_Click", null, EventArgs.Empty);
        // Play's handler resumes the paused run; with Hold on, the resumed run must end with all
        // 30 spikes counted once.
        Call(f, "Demobutton_Click", null, EventArgs.Empty);
        Wait(() => SBscope.RunningStatus == 0);
        Assert.Equal("N0:30", Get<Label[]>(f, "lblInfoC")[0].Text);
    }
}

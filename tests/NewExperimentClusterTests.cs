using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melnevik;
using Xunit;
using static NewExperimentTests;

/// <summary>
/// New Experiment's clusters and histograms, played from a 2.1 s recording whose spikes are
/// known: spike A (8 mV peak) at 20 + 196k ms for k = 0..9, then spike B (14 mV) at
/// 1800 + 20k ms for k = 0..7. All fall before the run's last full-second refresh at 2 s.
/// </summary>
public class NewExperimentClusterTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "nc" + Guid.NewGuid().ToString("N"));
    readonly string oldPath = Form1.working_path, rec;
    static readonly int[] A = Enumerable.Range(0, 10).Select(k => 20 + 196 * k).ToArray();
    static readonly int[] B = Enumerable.Range(0, 8).Select(k => 1800 + 20 * k).ToArray();
    static readonly int White = Color.White.ToArgb();

    /// <summary>A drawn pixel: the black or green of the histograms, not white or blank.</summary>
    static bool Ink(Color c)
    {
        return c.A == 255 && c.R < 100;
    }

    public NewExperimentClusterTests()
    {
        Directory.CreateDirectory(dir);
        Form1.working_path = dir;
        rec = Path.Combine(dir, "rec.dat");
        short[] v = Enumerable.Range(0, 105000).Select(i => (short)(300 * Math.Sin(i * 0.7))).ToArray();
        foreach (int ms in A.Concat(B))
            for (int t = 0; t < 30; t++)
                v[50 * ms + t] += (short)((ms < 1800 ? 8000 : 14000) * Math.Exp(-Math.Pow((t - 5) / 2.0, 2))
                    - (ms < 1800 ? 3000 : 9000) * Math.Exp(-Math.Pow((t - 14) / 4.0, 2)));
        using (BinaryWriter w = new BinaryWriter(File.Create(rec)))
            foreach (short s in v) w.Write(s);
    }

    public void Dispose()
    {
        foreach (NewExperiment f in Application.OpenForms.OfType<NewExperiment>().ToList()) f.Close();
        Form1.working_path = oldPath;
        Directory.Delete(dir, true);
        File.Delete(dir + "\\MelnevikSetting.cfg");
    }

    /// <summary>The plot point of spike i.</summary>
    static Point At(NewExperiment f, int i)
    {
        return new Point((int)f.DataAq.FeaturesToClustering[0][i], (int)f.DataAq.FeaturesToClustering[1][i]);
    }

    /// <summary>The plot's pixel on the right edge of the outline round spike i.</summary>
    static int OnOutline(NewExperiment f, int i)
    {
        return Get<Bitmap>(f, "bCluster").GetPixel(At(f, i).X + 30, At(f, i).Y).ToArgb();
    }

    /// <summary>Exports into dir; gives the member count written for each slot and the spike names.</summary>
    (int[], short[]) Export(NewExperiment f)
    {
        ExportInto(f, dir);
        using (BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(dir, ".Sort"))))
        {
            int n = r.ReadInt32(), spikes = r.ReadInt32(), points = 0;
            int[] members = new int[n + 1];
            for (int c = 1; c <= n; c++)
            {
                points += r.ReadInt32();
                members[c] = r.ReadInt32();
            }
            r.BaseStream.Position += 8L * points;
            return (members, Enumerable.Range(0, spikes).Select(i => r.ReadInt16()).ToArray());
        }
    }

    static short[] Names(int a, int b)
    {
        return A.Select(_ => (short)a).Concat(B.Select(_ => (short)b)).ToArray();
    }

    /// <summary>Outlines A's spikes (cluster 3) and B's (cluster 4) after a Fast Open and exports them; gives the file.</summary>
    string ExportedClusters()
    {
        NewExperiment f = OpenForPlayback();
        FastOpen(f, rec);
        Outline(f, At(f, 0));
        Outline(f, At(f, 10));
        Export(f);
        f.Close();
        return Path.Combine(dir, ".Sort");
    }

    /// <summary>A new window whose Fast Open loads the cluster file first.</summary>
    static NewExperiment LoadingClusters(string sort)
    {
        NewExperiment f = OpenForPlayback();
        Get<CheckBox>(f, "clusterLoadCheck").Checked = true;
        Get<TextBox>(f, "LoadClustertxtBox").Text = sort;
        return f;
    }

    [Fact]
    public void LoadedClustersSortShowAndCountAsDrawnOnes()
    {
        NewExperiment f = LoadingClusters(ExportedClusters());
        FastOpen(f, rec);
        Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
        Label[] counts = Get<Label[]>(f, "lblInfoC");
        Assert.Equal("N3:10", counts[3].Text);
        Assert.Equal("N4:8", counts[4].Text);
        Assert.True(counts[0].Visible && counts[3].Visible);
        Assert.Equal(f.DataAq.ArrayClusterColor[4], Get<Label[]>(f, "LblCluster")[4].BackColor);
        Assert.Equal(f.DataAq.ArrayClusterColor[3].ToArgb(), OnOutline(f, 0));
        Assert.Equal(f.DataAq.ArrayClusterColor[4].ToArgb(), OnOutline(f, 10));
    }

    [Fact]
    public void ATruncatedClusterFileIsToldAndNothingOfItIsUsed()
    {
        string sort = ExportedClusters();
        byte[] file = File.ReadAllBytes(sort);
        // Cut inside the outline of cluster 4, after two of its points.
        File.WriteAllBytes(sort, file.Take(40 + 8 * BitConverter.ToInt32(file, 24) + 16).ToArray());

        NewExperiment f = LoadingClusters(sort);
        Assert.True(FileDialogDriver.MessageShown(() => FastOpen(f, rec)));
        Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
        Label[] counts = Get<Label[]>(f, "lblInfoC");
        Assert.Equal("N0:18", counts[0].Text);
        Assert.False(counts[3].Visible || counts[4].Visible);
    }

    [Fact]
    public void RemoveThenAddHoldAndExportActOnTheClustersInUse()
    {
        NewExperiment f = OpenForPlayback();
        FastOpen(f, rec);
        Outline(f, At(f, 0));
        Outline(f, At(f, 10));
        Call(f, "removeCheck_CheckedChanged", Get<CheckBox[]>(f, "removeCheck")[3], EventArgs.Empty);
        Get<ToolStripMenuItem>(f, "RemoveClusterMenu").PerformClick();
        (int[] members, short[] names) = Export(f);
        Assert.Equal(new[] { 0, 0, 0, 0, 8 }, members);
        Assert.Equal(Names(0, 4), names);

        Get<CheckBox>(f, "HoldcheckBox").Checked = true;
        FastOpen(f, rec);
        Assert.NotEqual(f.DataAq.ArrayClusterColor[3].ToArgb(), OnOutline(f, 0));
        Assert.Equal(f.DataAq.ArrayClusterColor[4].ToArgb(), OnOutline(f, 10));

        Outline(f, At(f, 0));
        Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
        Label[] counts = Get<Label[]>(f, "lblInfoC");
        Assert.Equal("N3:10", counts[3].Text);
        Assert.Equal("N4:8", counts[4].Text);
        Assert.True(Get<CheckBox[]>(f, "removeCheck")[3].Visible);
        (members, names) = Export(f);
        Assert.Equal(new[] { 0, 0, 0, 10, 8 }, members);
        Assert.Equal(Names(3, 4), names);

        Outline(f, new Point(150, 150));
        Assert.Equal("N5:0", counts[5].Text);
        Assert.Equal("N3:10", counts[3].Text);
    }

    [Fact]
    public void ARunWithoutHoldGreysEveryDrawnCluster()
    {
        NewExperiment f = OpenForPlayback();
        FastOpen(f, rec);
        for (int i = 0; i < 6; i++) Outline(f, new Point(100 + 70 * i, 350));
        Assert.Equal(f.DataAq.ArrayClusterColor[8], Get<PictureBox[]>(f, "picBoxC")[8].BackColor);
        FastOpen(f, rec);
        Assert.All(Enumerable.Range(3, 6), c => Assert.Equal(Color.Gray, Get<PictureBox[]>(f, "picBoxC")[c].BackColor));
        Assert.All(Enumerable.Range(3, 6), c => Assert.Equal("", Get<Label[]>(f, "lblInfoC")[c].Text));
    }

    [Fact]
    public void ISIPageShowsThe196msInterval()
    {
        NewExperiment f = OpenForPlayback();
        FastOpen(f, rec);
        Assert.Equal("196:9", Get<Label>(f, "lblMaxISI").Text);
        Bitmap isi = Get<Bitmap[]>(f, "bISIdc")[0];
        int axis = Get<PictureBox>(f, "ISIpictureBox").Height - 17;
        // Nine intervals of 196 ms reach 9 px above the axis at x = 29 + 196.
        Assert.True(Ink(isi.GetPixel(225, axis - 9)));
        Assert.Equal(White, isi.GetPixel(225, axis - 12).ToArgb());
        // The axis label "100" stands under its tick at x = 29 + 100.
        Assert.True(Enumerable.Range(130, 9).Any(x => Enumerable.Range(axis + 8, 8).Any(y => isi.GetPixel(x, y).G < 100)));
    }

    [Fact]
    public void ChoosingAnotherClusterShowsItsHistograms()
    {
        NewExperiment f = OpenForPlayback();
        FastOpen(f, rec);
        Outline(f, At(f, 0));
        Get<CheckBox>(f, "HoldcheckBox").Checked = true;
        FastOpen(f, rec);
        Get<TextBox>(f, "textBox_scale").Text = "5";
        Get<ComboBox>(f, "PSTHClustercombo").SelectedItem = "Cluster 3";
        Get<ComboBox>(f, "ISIClustercombo").SelectedItem = "Cluster 3";
        Get<ComboBox>(f, "FreaClustercombo").SelectedItem = "Cluster 3";
        // PSTH, 1 ms bins at scale 5: a 5 px bar at x = 29 + ms for A's spikes up to 700 ms.
        Bitmap psth = Get<Bitmap[]>(f, "bPSTH1dc")[3];
        int axis = Get<PictureBox>(f, "PSTHpictureBox").Height - 15;
        Assert.All(A.Where(ms => ms < 700), ms => Assert.True(Ink(psth.GetPixel(29 + ms, axis - 4))));
        Assert.Equal(White, psth.GetPixel(29 + 100, axis - 4).ToArgb());
        Assert.True(Ink(Get<Bitmap[]>(f, "bISIdc")[3].GetPixel(225, Get<PictureBox>(f, "ISIpictureBox").Height - 17 - 9)));
        // Five A spikes in each of the two full seconds: bin 5 (x = 29 + 5*5) counted twice, 20 px high.
        Bitmap freq = Get<Bitmap[]>(f, "bFreqdc")[3];
        int bottom = Get<PictureBox>(f, "FrequencypictureBox").Height - 20;
        Assert.True(Ink(freq.GetPixel(54, bottom - 18)));
        Assert.Equal(White, freq.GetPixel(54, bottom - 23).ToArgb());
    }

    [Fact]
    public void PSTHBinsStartAtShowFrom()
    {
        NewExperiment f = OpenForPlayback();
        Get<TextBox>(f, "ShowFromtextBox").Text = "1700";
        Get<TextBox>(f, "textBox_scale").Text = "5";
        FastOpen(f, rec);
        Bitmap psth = Get<Bitmap[]>(f, "bPSTH1dc")[0];
        int axis = Get<PictureBox>(f, "PSTHpictureBox").Height - 15;
        // From 1700 ms: A at 1784 and B at 1800..1940 ms stand at x = 29 + ms - 1700; A at 20 ms is gone.
        Assert.All(B.Append(1784), ms => Assert.True(Ink(psth.GetPixel(29 + ms - 1700, axis - 4))));
        Assert.Equal(White, psth.GetPixel(29 + 20, axis - 4).ToArgb());
    }
}

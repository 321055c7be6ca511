using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Melnevik;
using Xunit;

public class PSTHTests
{
    // Trial 0 and trial 1 of the two-trial file: 200 ms each, 20 bins of 10 ms.
    static readonly int[][] TwoTrials = {
        new[] { 5, 25, 45, 100, 102, 104, 106, 110, 115 },
        new[] { 5, 101, 103, 105, 111, 150 } };

    /// <summary>Writes an SBC v1 file: 32-byte header, Enable flags at 100, spike bytes (channel 1) at 128.</summary>
    static string MakeFile(int trials, int period, int rt, int[][] spikes)
    {
        string path = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".psth");
        byte[] b = new byte[128 + trials * rt];
        Encoding.ASCII.GetBytes("SBC ").CopyTo(b, 0);
        uint[] head = { 1, 1, 128, (uint)trials, (uint)period, (uint)rt, 1 };
        for (int i = 0; i < head.Length; i++) BitConverter.GetBytes(head[i]).CopyTo(b, 4 + 4 * i);
        for (int t = 0; t < trials; t++) {
            b[100 + t] = 1;
            foreach (int s in spikes[t]) b[128 + t * rt + s] |= 1;
        }
        File.WriteAllBytes(path, b);
        return path;
    }

    static int[] Every(int step, int rt) => Enumerable.Range(0, rt / step).Select(i => i * step).ToArray();

    static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    static string Text(OpenPSTH f) => F<TextBox>(f, "textBox1").Text;

    /// <summary>The x of the highest red pixel of a plot, where its peak is drawn.</summary>
    static int PeakX(Bitmap b) => Enumerable.Range(0, b.Height * b.Width).First(p => b.GetPixel(p % b.Width, p / b.Width).ToArgb() == Color.Red.ToArgb()) % b.Width;

    static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "psth-" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>Shows the window; its Load asks for the file with the open dialog.</summary>
    static OpenPSTH Open(string path)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        var f = new OpenPSTH();
        FileDialogDriver.Answer(path, f.Show);
        return f;
    }

    static void WithLicence(int[] entries, Action a)
    {
        foreach (int i in entries) Form1.PasswordValid[i] = 1;
        try { a(); } finally { foreach (int i in entries) Form1.PasswordValid[i] = 0; }
    }

    [Fact]
    public void OpenAnalysesAllBinsAndTrialRange()
    {
        WithLicence(new[] { 4 }, () => {
            using (var f = Open(MakeFile(2, 1000, 200, TwoTrials))) {
                Assert.Equal(20, F<NumericUpDown>(f, "BinToNumericUpDown").Value);
                string t = Text(f);
                Assert.Contains("Trial Numbers: 2", t);
                Assert.Contains("Standard Dev.: 1.6", t);
                Assert.Contains("Total Spike: 15", t);
                Assert.Contains("Avrage Spike/Bin: 0.3", t);
                Assert.Contains("latency (Bin): 10", t);
                Assert.Contains("Maximum  Spike/Bin: 7", t);
                Assert.NotNull(F<PictureBox>(f, "PSTHpictureBox").Image);

                // A baseline of bins 0-4 (2, 0, 1, 0, 1 spikes): mean 0.8 and SD 0.75 give the threshold 0.8 + 2 SD.
                F<NumericUpDown>(f, "SpanNumericUpDown").Value = 5;
                Assert.Contains("Threshold: 2.3 ", Text(f));
                Assert.Contains("latency (Bin): 6 ", Text(f));

                // Trial 2 alone: 6 spikes over 20 bins of one trial.
                F<NumericUpDown>(f, "TrialFromNumericUpDown").Value = 2;
                Assert.Contains("Total Spike: 6", Text(f));
                Assert.Contains("Avrage Spike/Bin: 0.3", Text(f));
            }
        });
    }

    [Fact]
    public void RawSpikeFileOpensAsOneTrialOfSecondBins()
    {
        string path = Path.Combine(Dir, Guid.NewGuid().ToString("N") + "-Spike.bin");
        byte[] b = new byte[3000];
        foreach (int s in Every(100, 3000)) b[s] = 1;
        File.WriteAllBytes(path, b);
        WithLicence(new[] { 4 }, () => {
            using (var f = Open(path)) {
                Assert.Equal(3, F<NumericUpDown>(f, "BinToNumericUpDown").Value);
                Assert.Equal("1000", F<TextBox>(f, "txtBinSize").Text);
                Assert.Contains("Recording Time(ms): 3000", Text(f));
                Assert.Contains("Total Spike: 30", Text(f));
                Assert.Contains("Avrage Spike/Sec: 10 ", Text(f));
            }
        });
    }

    [Fact]
    public void ChannelScaleBinSizeAndSimpleSettings()
    {
        // Channel 1 has a spike at 5 ms, channel 2 at 7 and 9 ms. The channel change keeps the typed bin size.
        string path = MakeFile(1, 1000, 200, new[] { new[] { 5 } });
        byte[] b = File.ReadAllBytes(path);
        b[128 + 7] |= 2;
        b[128 + 9] |= 2;
        File.WriteAllBytes(path, b);
        WithLicence(new[] { 4 }, () => {
            using (var f = Open(path)) {
                F<TextBox>(f, "txtBinSize").Text = "20";
                F<TextBox>(f, "textBox_scale").Text = "2.5";
                F<ComboBox>(f, "SpikeChannelCombo").Text = "2";
                Assert.Equal(2, f.PSTHControl1.FileBuffer.CurrentChannelNumber);
                Assert.Equal(20, f.PSTHControl1.FileBuffer.BinSize);
                Assert.Equal(2.5, f.PSTHControl1.FileBuffer.BinScale);
                Assert.Equal(10, F<NumericUpDown>(f, "BinToNumericUpDown").Value);
                Assert.Contains("Total Spike: 2 ", Text(f));
                Assert.Contains("Avrage Spike/Sec: 10 ", Text(f));
                F<CheckBox>(f, "checkBox_simple").Checked = true;
                Assert.Equal(Color.White.ToArgb(), ((Bitmap)F<PictureBox>(f, "PSTHpictureBox").Image).GetPixel(900, 50).ToArgb());

                // A cleared scale box keeps the last scale while the bins change.
                F<TextBox>(f, "textBox_scale").Text = "";
                F<NumericUpDown>(f, "BinFromNumericUpDown").Value = 1;
                Assert.Equal(2.5, f.PSTHControl1.FileBuffer.BinScale);
                Assert.Equal("Bin (0.02 S)", F<Label>(f, "label8").Text);
            }
        });
    }

    [Fact]
    public void MultiEventCountsAndStartPastEnd()
    {
        // One 10 s trial with a spike every 50 ms: 20 spikes a second.
        WithLicence(new[] { 4, 5 }, () => {
            using (var f = Open(MakeFile(1, 10000, 10000, new[] { Every(50, 10000) }))) {
                F<TabControl>(f, "PSTHtabControl").SelectedIndex = 1;
                Assert.Equal(1000, f.PSTHControl1.FileBuffer.BinSize);
                Assert.Contains("Spike counts: \r\n200,", Text(f));
                F<NumericUpDown>(f, "Time1NumericUpDown").Value = 2;
                F<NumericUpDown>(f, "Time2NumericUpDown").Value = 3;
                Assert.Contains("Spike counts: \r\n40,40,40,", Text(f));
                F<NumericUpDown>(f, "Time0NumericUpDown").Value = 25;
                Assert.EndsWith("Spike counts: \r\n", Text(f));
            }
        });
    }

    [Fact]
    public void SpinalCountsPerFibreAndTrialRange()
    {
        WithLicence(new[] { 6 }, () => {
            using (var f = Open(MakeFile(2, 1000, 200, TwoTrials))) {
                F<TabControl>(f, "PSTHtabControl").SelectedIndex = 2;
                string t = Text(f);
                Assert.Contains("Total spike count(0ms - 800ms): 15", t);
                Assert.Contains("A.Beta spike count(0ms - 20ms): 2", t);
                Assert.Contains("C Fiber spike count(90ms - 300ms): 11", t);
                Assert.Contains("Input spike count: 6", t);
                Assert.Contains("Each trial spike count: \r\n6,5,", t);

                // Trial 2 alone: its own 5 C-fibre spikes are the input, so no wind up.
                F<NumericUpDown>(f, "TrialFromNumericUpDown").Value = 2;
                Assert.Contains("Input spike count: 5", Text(f));
                Assert.Contains("Wind Up: 0", Text(f));
            }
        });
    }

    [Fact]
    public void CutShortFileOpensItsWholeTrialsOrIsRefused()
    {
        // The header counts three trials of 200 ms; the timer closes the message box of a refused file, keeping its title.
        string path = MakeFile(3, 1000, 200, TwoTrials.Concat(new[] { Every(10, 200) }).ToArray()), shown = null;
        byte[] whole = File.ReadAllBytes(path);
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 }) {
            timer.Tick += (s, e) => {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                if (box != null) { shown = box.Text; box.Close(); }
            };
            timer.Start();
            // Two and a half trials: the two whole ones open, and the header's count is corrected.
            File.WriteAllBytes(path, whole.Take(128 + 500).ToArray());
            WithLicence(new[] { 4 }, () => {
                using (var f = Open(path)) {
                    Assert.Contains("Trial Numbers: 2", Text(f));
                    Assert.Contains("Total Spike: 15", Text(f));
                }
            });
            Assert.Equal(2, BitConverter.ToInt32(File.ReadAllBytes(path), 16));
            // Half a trial opens as one trial of the 100 ms there.
            File.WriteAllBytes(path, whole.Take(128 + 100).ToArray());
            using (var f = Open(path))
                Assert.Contains("Recording Time(ms): 100", Text(f));
            // Cut inside the header, or right after it: the window says the file is invalid and closes.
            foreach (int length in new[] { 100, 128 }) {
                File.WriteAllBytes(path, whole.Take(length).ToArray());
                shown = null;
                Assert.True(Open(path).IsDisposed);
                Assert.Equal("OpenPSTH", shown);
            }
        }
    }

    [Fact]
    public void SavedRowLinesUpWithHeaderAndKeepsLatencyNotFound()
    {
        // Two spikes in every bin: no bin passes the threshold, so latency is "?". Unlicensed values are "!".
        string result = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".txt");
        using (var f = Open(MakeFile(2, 1000, 200, new[] { Every(10, 200), Every(10, 200) }))) {
            Assert.Contains("latency (Bin): ?", Text(f));
            Assert.Contains("Total Spike: !", Text(f));
            F<TextBox>(f, "ResultFileNametextBox").Text = result;
            Call(f, "SaveResultbutton_Click", null, EventArgs.Empty);
            // The Power Frequency tab saves the same rows through its own code.
            F<TabControl>(f, "tabControl1").SelectedIndex = 2;
            F<TextBox>(f, "ResultFileNametextBox").Text = result + "2";
            Call(f, "SaveResultbutton_Click", null, EventArgs.Empty);
        }
        foreach (string file in new[] { result, result + "2" }) {
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("Standard PSTH Analysis Mode, Don't Remove This line.\t", lines[0]);
            string[] head = lines[1].Split('\t'), row = lines[2].Split('\t');
            Assert.Equal(head.Length, row.Length);
            Assert.Equal("1", row[Array.IndexOf(head, "Channel")]);
            Assert.Equal("?", row[Array.IndexOf(head, "latency")]);
            Assert.Equal("!", row[Array.IndexOf(head, "Total Spike")]);
        }
    }

    [Fact]
    public void IsiTabDrawsIntervalsWithinEachTrial()
    {
        using (var f = Open(MakeFile(2, 1000, 200, TwoTrials))) {
            F<TabControl>(f, "tabControl1").SelectedIndex = 1;
            F<NumericUpDown>(f, "ISIUpDown2").Value = 100;
            int[] isi = f.PSTHControl1.FileBuffer.ISI;
            // 2 ms: 3 in trial 0, 2 in trial 1. 5 ms only once (110-115), not from 0 to the first spike.
            Assert.Equal(5, isi[2]);
            Assert.Equal(1, isi[5]);
            Assert.Equal(1, isi[96]);
            Assert.Equal(13, isi.Sum());
            var bmp = (Bitmap)F<PictureBox>(f, "ISIpictureBox").Image;
            Assert.Contains(Enumerable.Range(0, bmp.Width), x => bmp.GetPixel(x, 300).ToArgb() == Color.Red.ToArgb());

            // Save Result on this tab writes the 0..1000 ms counts after file, comment and channel.
            string result = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".txt");
            F<TextBox>(f, "ResultFileNametextBox").Text = result;
            Call(f, "SaveResultbutton_Click", null, EventArgs.Empty);
            string[] lines = File.ReadAllLines(result);
            Assert.Equal(3 + 1001 + 1, lines[1].Split('\t').Length);
            Assert.Equal(lines[1].Split('\t').Length, lines[2].Split('\t').Length);
            Assert.Equal("5", lines[2].Split('\t')[3 + 2]);

            // The power frequency's Time To (s) stops at 1 s, the box minimum, for this 200 ms file.
            F<TabControl>(f, "tabControl1").SelectedIndex = 2;
            F<NumericUpDown>(f, "TimeFreqUpDown2").Value = 2;
            Assert.Equal(1, F<NumericUpDown>(f, "TimeFreqUpDown2").Value);
        }
    }

    [Fact]
    public void FrequencyAndSpectrogramTabsDraw()
    {
        // One 2 min trial: a spike every 100 ms in the first minute, every 50 ms in the second.
        int[] spikes = Every(100, 60000).Concat(Every(50, 60000).Select(s => s + 60000)).ToArray();
        using (var f = Open(MakeFile(1, 120000, 120000, new[] { spikes }))) {
            F<TabControl>(f, "tabControl1").SelectedIndex = 2;
            var freq = (Bitmap)F<PictureBox>(f, "FrequencypictureBox").Image;
            Assert.NotNull(freq);
            // 1..100 Hz over 850 px: the 10 Hz tick is the tenth, at x = 31 + 9 * 8.5.
            Assert.Equal(31 + 9 * 850 / 100, PeakX(freq));

            F<NumericUpDown>(f, "TimeFreqUpDown2").Value = 200;
            Assert.Equal(120, F<NumericUpDown>(f, "TimeFreqUpDown2").Value);

            F<TabControl>(f, "tabControl1").SelectedIndex = 3;
            var spec = (Bitmap)F<PictureBox>(f, "SpectrogrammpictureBox").Image;
            // One 5 px column a minute; frequencies 1..100 stack up 10 px each from y = 385.
            Assert.Equal(Color.FromArgb(128, 0, 0).ToArgb(), spec.GetPixel(31, 385 - 95).ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 155).ToArgb(), spec.GetPixel(36, 385 - 95).ToArgb());
            Assert.Equal(Color.FromArgb(128, 0, 0).ToArgb(), spec.GetPixel(36, 385 - 195).ToArgb());

            // Frequency From at its maximum: To stays above it, inside its own maximum, and both pictures draw.
            foreach (int tab in new[] { 2, 3 }) {
                F<TabControl>(f, "tabControl1").SelectedIndex = tab;
                var from = F<NumericUpDown>(f, "FreqUpDown1");
                from.Value = from.Maximum;
                Assert.Equal(from.Value + 1, F<NumericUpDown>(f, "FreqUpDown2").Value);
                from.Value = 1;
            }
        }
    }

    [Fact]
    public void FileOpenOfAShorterFileBringsTrialAndTimeRangesInside()
    {
        // Two 5 s trials, then one 2 s trial.
        string longer = MakeFile(2, 5000, 5000, new[] { Every(100, 5000), Every(100, 5000) });
        string shorter = MakeFile(1, 2000, 2000, new[] { Every(100, 2000) });
        foreach (int tab in new[] { 2, 3 }) // Power Frequency, Spectrogramm
            using (var f = Open(longer)) {
                F<NumericUpDown>(f, "TrialFromNumericUpDown").Value = 2;
                F<NumericUpDown>(f, "TimeFreqUpDown1").Value = 3;
                F<NumericUpDown>(f, "TimeFreqUpDown2").Value = 5;
                FileDialogDriver.Answer(shorter, F<ToolStripMenuItem>(f, "openToolStripMenuItem").PerformClick);
                Assert.Equal(1, F<NumericUpDown>(f, "TrialFromNumericUpDown").Value);
                Assert.Equal(1, F<NumericUpDown>(f, "TrialToNumericUpDown").Value);
                Assert.Contains("Recording Time(ms): 2000", Text(f));
                F<TabControl>(f, "tabControl1").SelectedIndex = tab;
                Assert.Equal(0, F<NumericUpDown>(f, "TimeFreqUpDown1").Value);
                Assert.Equal(2, F<NumericUpDown>(f, "TimeFreqUpDown2").Value);
            }
    }

    [Fact]
    public void PowerFrequencyOfTwoTrialsIsTheirMean()
    {
        // Two identical 10 Hz trials: their mean is the plot of either one, power scale included.
        using (var f = Open(MakeFile(2, 2000, 2000, new[] { Every(100, 2000), Every(100, 2000) }))) {
            F<TabControl>(f, "tabControl1").SelectedIndex = 2;
            var both = new Bitmap(F<PictureBox>(f, "FrequencypictureBox").Image);
            F<NumericUpDown>(f, "TrialToNumericUpDown").Value = 1;
            var one = (Bitmap)F<PictureBox>(f, "FrequencypictureBox").Image;
            // The left 30 px hold the power scale, which a sum of the trials would double.
            Assert.True(Enumerable.Range(0, 30 * one.Height).All(p => one.GetPixel(p % 30, p / 30) == both.GetPixel(p % 30, p / 30)), "power scale");
            Assert.Equal(31 + 9 * 850 / 100, PeakX(both));
        }
    }

    [Fact]
    public void SavedResultOpensInStatisticsWithEveryColumn()
    {
        // After File > Open the Power Frequency tab saves a row, then the PSTH tab adds its row to the file.
        string path = MakeFile(2, 1000, 200, TwoTrials), result = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".txt"), working = Form1.working_path;
        WithLicence(new[] { 4 }, () => {
            using (var f = Open(path)) {
                FileDialogDriver.Answer(path, F<ToolStripMenuItem>(f, "openToolStripMenuItem").PerformClick);
                F<TextBox>(f, "ResultFileNametextBox").Text = result;
                foreach (int tab in new[] { 2, 0 }) {
                    F<TabControl>(f, "tabControl1").SelectedIndex = tab;
                    F<Button>(f, "SaveResultbutton").PerformClick();
                }
            }
        });
        Form1.working_path = Dir;
        var s = new Statitical();
        try {
            FileDialogDriver.Answer(result, s.Show);
            Assert.Equal(new[] { "Standard Dev.", "Total Spike", "Avrage Spike/Bin", "Avrage Spike/Sec", "latency", "Threshold", "Minimum  Spike/Bin", "Maximum  Spike/Bin" },
                F<ListBox>(s, "Columnlist").Items.Cast<object>().Select(x => x.ToString()));
            Assert.Equal(new[] { "Mean", "Row1", "Row2" }, F<ListBox>(s, "Rowlist").Items.Cast<object>().Select(x => x.ToString()));
            var cells = F<Label[,]>(s, "LblData");
            foreach (int row in new[] { 1, 2 })
                Assert.Equal(new[] { "1.6", "15", "0.3", "37.5", "10", "2", "0", "7" }, Enumerable.Range(0, 8).Select(i => cells[i, row].Text));
        } finally {
            s.Close();
            Form1.working_path = working;
        }
    }
}

/*
 * Drives the Protocol form through its controls to check that a stimulation protocol survives
 * saving and reopening as a 156-byte file of 39 unsigned words, six per pattern in the order T1,
 * T2, T3, T4, N1, N2. Each test shows a form and sets controls. It routes the saving click
 * (menuItem3) and the opening click (menuItem2) through Answer, from the statically imported
 * FileDialogDriver, so the dialog gets a path inside a fresh temporary folder made by
 * NewProtocolFile. Tests then read the form's Stim patterns or the raw bytes, and delete the
 * folder once the form is disposed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melnevik;
using Xunit;
using static FileDialogDriver;

public class ProtocolTests
{
    /// <summary>
    /// Raises the named menu item's Click event, as choosing it from the menu would.
    /// </summary>
    static void Click(Protocol form, string menuItem)
    {
        Get<MenuItem>(form, menuItem).PerformClick();
    }

    /// <summary>
    /// Puts the pattern in view in Stim1to4, then sets its six values in on-screen order; N1 comes
    /// before T4 in the arguments, while Values and the file put T4 before N1.
    /// </summary>
    static void SetPattern(Protocol form, string pattern, uint t1, uint t2, uint t3, uint n1, uint t4, uint n2)
    {
        Get<ComboBox>(form, "Stim1to4").Text = pattern;
        Get<ComboBox>(form, "Stim1to4").SelectedItem = pattern;
        Get<NumericUpDown>(form, "NumericUpDown_T1").Value = t1;
        Get<NumericUpDown>(form, "NumericUpDown_T2").Value = t2;
        Get<NumericUpDown>(form, "NumericUpDown_T3").Value = t3;
        Get<NumericUpDown>(form, "NumericUpDown_N1").Value = n1;
        Get<NumericUpDown>(form, "NumericUpDown_T4").Value = t4;
        Get<NumericUpDown>(form, "NumericUpDown_N2").Value = n2;
    }

    [Fact]
    public void SavedProtocolOpensWithTheSameValues()
    {
        string file = NewProtocolFile(null);
        using (var form = new Protocol())
        {
            form.Show();
            // Pattern1 gets T1 100, T2 50, T3 500, N1 10, T4 7000, N2 3; read back through Values
            // these become 100, 50, 500, 7000, 10, 3.
            SetPattern(form, "Pattern1", 100, 50, 500, 10, 7000, 3);
            SetPattern(form, "Pattern2", 200, 20, 100, 5, 2000000, 4);
            Get<NumericUpDown>(form, "RecordingTimeNumericUpDown").Value = 1000;
            Get<NumericUpDown>(form, "TrialPeriodNumericUpDown").Value = 2000;
            Get<NumericUpDown>(form, "TrialNumbersNumericUpDown").Value = 4;
            // The lock is checked while Pattern2 is in view, so after reopening only Stim[1].key
            // is expected true.
            Get<CheckBox>(form, "t4N2_lock").Checked = true;
            Get<CheckBox>(form, "selecti1").Checked = true;
            Get<CheckBox>(form, "is11").Checked = true;
            Get<CheckBox>(form, "selectd4").Checked = true;
            Get<CheckBox>(form, "ds42").Checked = true;
            Get<CheckBox>(form, "ddi41").Checked = true;
            Get<CheckBox>(form, "FC1").Checked = true;
            Get<NumericUpDown>(form, "Current1").Value = 123;
            Answer(file, () => Click(form, "menuItem3"));

            // menuItem4 clears the form, as the next two assertions show, so every value checked
            // after opening must have come from the file.
            Click(form, "menuItem4");
            Assert.Equal(0u, form.Stim[1].T1);
            Assert.False(Get<CheckBox>(form, "is11").Checked);

            Answer(file, () => Click(form, "menuItem2"));

            Assert.Equal(new uint[] { 100, 50, 500, 7000, 10, 3 }, Values(form.Stim[0]));
            Assert.Equal(new uint[] { 200, 20, 100, 2000000, 5, 4 }, Values(form.Stim[1]));
            Assert.False(form.Stim[0].key);
            Assert.True(form.Stim[1].key);
            Assert.Equal(100m, Get<NumericUpDown>(form, "NumericUpDown_T1").Value);
            Assert.Equal(1000m, Get<NumericUpDown>(form, "RecordingTimeNumericUpDown").Value);
            Assert.Equal(2000m, Get<NumericUpDown>(form, "TrialPeriodNumericUpDown").Value);
            Assert.Equal(4m, Get<NumericUpDown>(form, "TrialNumbersNumericUpDown").Value);
            Assert.Equal(123m, Get<NumericUpDown>(form, "Current1").Value);
            foreach (string box in new[] { "selecti1", "is11", "selectd4", "ds42", "ddi41", "FC1" })
                Assert.True(Get<CheckBox>(form, box).Checked, box);
            foreach (string box in new[] { "is12", "selecti2", "ds41", "FC2" })
                Assert.False(Get<CheckBox>(form, box).Checked, box);
            // 39 words of 4 bytes each give 156 bytes.
            Assert.Equal(156, new FileInfo(file).Length);

            // A text file is refused with a message before any of it is loaded.
            string notes = Path.Combine(Path.GetDirectoryName(file), "notes.txt");
            // 34 characters repeated six times give a 204-byte file, not the 156 bytes of a
            // protocol.
            File.WriteAllText(notes, string.Concat(Enumerable.Repeat("Notes of the day, not a protocol. ", 6)));
            // MessageShown reports whether a message box appeared during the open; the assertions
            // after it check that the earlier values are still in place.
            Assert.True(MessageShown(() => Answer(notes, () => Click(form, "menuItem2"))));
            Assert.Equal(new uint[] { 100, 50, 500, 7000, 10, 3 }, Values(form.Stim[0]));
            Assert.Equal(123m, Get<NumericUpDown>(form, "Current1").Value);
        }
        // Deleted recursively, and only after the form is disposed, because the folder also holds
        // notes.txt.
        Directory.Delete(Path.GetDirectoryName(file), true);
    }

    [Fact]
    public void OpenWithPattern3SelectedKeepsPattern3()
    {
        // Words 0 to 5 are Pattern1 and words 12 to 17 are Pattern3, six per pattern; every word
        // not set stays 0.
        uint[] words = new uint[39];
        new uint[] { 1, 2, 3, 4, 5, 6 }.CopyTo(words, 0);
        new uint[] { 31, 32, 33, 34, 35, 36 }.CopyTo(words, 12);
        new uint[] { 500, 20, 3 }.CopyTo(words, 30);
        string file = NewProtocolFile(words);
        using (var form = new Protocol())
        {
            form.Show();
            // Pattern3 is the pattern in view at the moment the file is opened.
            Get<ComboBox>(form, "Stim1to4").SelectedItem = "Pattern3";
            Answer(file, () => Click(form, "menuItem2"));

            Assert.Equal(new uint[] { 31, 32, 33, 34, 35, 36 }, Values(form.Stim[2]));
            Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 6 }, Values(form.Stim[0]));
            // After opening, the form is back on channel 0 and shows Pattern1, while Stim[2] still
            // holds the file's Pattern3 words.
            Assert.Equal(0, form.ActiveChannel);
            Assert.Equal("Pattern1", Get<ComboBox>(form, "Stim1to4").Text);
        }
        Directory.Delete(Path.GetDirectoryName(file), true);
    }

    // Types into the box's text field and presses Enter (the key-press handler Enter reaches).
    static void TypeAndEnter(Protocol form, string box, string text)
    {
        var updown = Get<NumericUpDown>(form, box);
        // The up-down's typing field is its only TextBox child.
        var field = updown.Controls.OfType<TextBox>().Single();
        field.Text = text;
        // OnTextBoxKeyPress is non-public on UpDownBase, so it is called through reflection with a
        // carriage return, the character Enter produces.
        typeof(UpDownBase).GetMethod("OnTextBoxKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(updown, new object[] { field, new KeyPressEventArgs('\r') });
    }

    [Fact]
    public void ValueEndedWithEnterIsSavedAfterOpeningOrChoosingAPattern()
    {
        string file = NewProtocolFile(null);
        using (var form = new Protocol())
        {
            form.Show();
            // 250 goes into Pattern1's T1 before Pattern2 is chosen, so switching patterns must
            // keep a value ended with Enter.
            TypeAndEnter(form, "NumericUpDown_T1", "250");
            Get<ComboBox>(form, "Stim1to4").SelectedItem = "Pattern2";
            TypeAndEnter(form, "NumericUpDown_T3", "40");
            // A train of two million pulses redraws the preview at once: its pulses fall on one line.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            TypeAndEnter(form, "NumericUpDown_N1", "2000000");
            // One second is the limit for the redraw after N1 becomes 2000000.
            Assert.True(watch.ElapsedMilliseconds < 1000, watch.ElapsedMilliseconds + " ms");
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Get<PictureBox>(form, "pictureBox1").Image).GetPixel(0, 15).ToArgb());
            Answer(file, () => Click(form, "menuItem3"));
        }
        byte[] bytes = File.ReadAllBytes(file);
        // Each pattern takes 24 bytes, so offsets 32 and 40 are Pattern2's third and fifth words,
        // T3 and N1 in file order.
        Assert.Equal(156, bytes.Length);
        Assert.Equal(250u, BitConverter.ToUInt32(bytes, 0));
        Assert.Equal(40u, BitConverter.ToUInt32(bytes, 24 + 8));
        Assert.Equal(2000000u, BitConverter.ToUInt32(bytes, 24 + 16));
        Directory.Delete(Path.GetDirectoryName(file), true);
    }

    [Fact]
    public void OpenAfterASyncedPattern1KeepsTheFilesTrialPeriodAndNumbers()
    {
        uint[] words = new uint[39];
        // Pattern1 in file order: T4 7000 and N2 33 are the values the open must keep over the
        // synced ones.
        new uint[] { 100, 50, 500, 7000, 10, 33 }.CopyTo(words, 0);
        new uint[] { 1000, 2000, 14 }.CopyTo(words, 30);
        string file = NewProtocolFile(words);
        using (var form = new Protocol())
        {
            form.Show();
            Get<NumericUpDown>(form, "TrialPeriodNumericUpDown").Value = 500;
            Get<NumericUpDown>(form, "TrialNumbersNumericUpDown").Value = 3;
            // With the lock on, T4 follows the trial period times 1000, so 500 gives 500000.
            Get<CheckBox>(form, "t4N2_lock").Checked = true;
            Assert.Equal(500000m, Get<NumericUpDown>(form, "NumericUpDown_T4").Value);
            Answer(file, () => Click(form, "menuItem2"));

            // Opening replaces the synced 500000 with the file's 7000, turns the lock off and
            // leaves T4 editable.
            Assert.Equal(7000m, Get<NumericUpDown>(form, "NumericUpDown_T4").Value);
            Assert.Equal(33m, Get<NumericUpDown>(form, "NumericUpDown_N2").Value);
            Assert.True(Get<NumericUpDown>(form, "NumericUpDown_T4").Enabled);
            Assert.False(Get<CheckBox>(form, "t4N2_lock").Checked);
            Assert.Equal(new uint[] { 100, 50, 500, 7000, 10, 33 }, Values(form.Stim[0]));
        }
        Directory.Delete(Path.GetDirectoryName(file), true);
    }

    [Fact]
    public void TrialPeriodChangeReachesEverySyncedPattern()
    {
        string file = NewProtocolFile(null);
        using (var form = new Protocol())
        {
            form.Show();
            Get<NumericUpDown>(form, "TrialPeriodNumericUpDown").Value = 500;
            Get<NumericUpDown>(form, "TrialNumbersNumericUpDown").Value = 3;
            // The lock is turned on for Pattern1 here and again for Pattern2 below, so both
            // patterns are synced before the trial values change.
            Get<CheckBox>(form, "t4N2_lock").Checked = true;
            Get<ComboBox>(form, "Stim1to4").SelectedItem = "Pattern2";
            Get<CheckBox>(form, "t4N2_lock").Checked = true;
            Get<NumericUpDown>(form, "TrialPeriodNumericUpDown").Value = 800;
            Get<NumericUpDown>(form, "TrialNumbersNumericUpDown").Value = 4;
            // Back on Pattern1, the change made while Pattern2 was in view must have reached it
            // too: 800 gives T4 800000, and 4 trials give N2 4.
            Get<ComboBox>(form, "Stim1to4").SelectedItem = "Pattern1";

            Assert.Equal(800000m, Get<NumericUpDown>(form, "NumericUpDown_T4").Value);
            Assert.Equal(4m, Get<NumericUpDown>(form, "NumericUpDown_N2").Value);
            Answer(file, () => Click(form, "menuItem3"));
        }
        byte[] bytes = File.ReadAllBytes(file);
        // Offsets 12 and 20 are Pattern1's fourth and sixth words, T4 and N2.
        Assert.Equal(800000u, BitConverter.ToUInt32(bytes, 12));
        Assert.Equal(4u, BitConverter.ToUInt32(bytes, 20));
        Directory.Delete(Path.GetDirectoryName(file), true);
    }

    /// <summary>A file p.pro in a new folder; the 39 words are written into it when given.</summary>
    static string NewProtocolFile(uint[] words)
    {
        // The Guid in the folder name keeps each test's file apart; when words is null only the
        // folder exists, and the form's save creates p.pro.
        string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "protocol-" + Guid.NewGuid())).FullName, "p.pro");
        // BinaryWriter writes each uint as four little-endian bytes, so 39 words make the 156-byte
        // file.
        if (words != null)
            using (var writer = new BinaryWriter(File.Create(file)))
                foreach (uint word in words) writer.Write(word);
        return file;
    }

    static uint[] Values(Protocol.StimPattern p)
    {
        // Same order as the file's words, T4 before N1, unlike the on-screen order SetPattern
        // uses.
        return new[] { p.T1, p.T2, p.T3, p.T4, p.N1, p.N2 };
    }
}

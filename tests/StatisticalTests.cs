/*
 * Exercises the Statitical window on small tab-separated tables written into a per-test temporary
 * folder, checking its lists, label grid, statistics, baselines, saved files and drawn graphs. The
 * constructor points Form1.working_path at that folder, where the window also keeps
 * Statistical.cfg. Dispose closes any open windows, clears the two PasswordValid entries that
 * tests switch on, restores the path and deletes the folder. xUnit builds a new instance for each
 * test, so each test starts clean. Private fields and handlers are reached through reflection
 * helpers, and dialogs and message boxes are answered by timers or FileDialogDriver.Answer while
 * their modal loops run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melnevik;
using Xunit;

public class StatisticalTests : IDisposable
{
    /// <summary>
    /// Instance members of any visibility, because the window's controls and state are private
    /// fields.
    /// </summary>
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    /// <summary>
    /// The N format drops the hyphens from the Guid, giving every test instance its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "stat" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Captured at construction so that Dispose can put the shared static path back.
    /// </summary>
    readonly string savedPath = Form1.working_path;

    public StatisticalTests()
    {
        Directory.CreateDirectory(dir);
        // The window reads and writes Statistical.cfg under this path, as the settings tests
        // check.
        Form1.working_path = dir;
    }

    public void Dispose()
    {
        // Copied to a list first, because closing a form removes it from OpenForms while it is
        // being enumerated.
        foreach (Form f in Application.OpenForms.OfType<Statitical>().ToList())
            f.Close();
        // Tests set these entries to 1; clearing them keeps one test's setting out of the next.
        Form1.PasswordValid[11] = 0;
        Form1.PasswordValid[12] = 0;
        Form1.working_path = savedPath;
        Directory.Delete(dir, true);
    }

    static object Get(object o, string name) { return o.GetType().GetField(name, BF).GetValue(o); }
    static T Get<T>(object o, string name) { return (T)Get(o, name); }
    static void Set(object o, string name, object v) { o.GetType().GetField(name, BF).SetValue(o, v); }
    static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, BF).Invoke(o, args); }
    /// <summary>
    /// LblData is indexed [column, row] with row 0 as the header: for rows 10 20 30;12 18 33;14 22
    /// 27, [0,0] is "A", [0,1] is "10" and [2,3] is "27".
    /// </summary>
    static Label Data(Statitical f, int i, int j) { return Get<Label[,]>(f, "LblData")[i, j]; }
    /// <summary>
    /// Index labels are by visible row; 0 is the header row and 1 the first visible data row.
    /// </summary>
    static Label Index(Statitical f, int j) { return Get<Label[]>(f, "LblIndex")[j]; }
    /// <summary>
    /// Calls the named mouse-down handler directly, with a left press and the label as sender, as a
    /// click on that label would.
    /// </summary>
    static void Left(Statitical f, string handler, Label l) { Call(f, handler, l, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
    static string[] Items(Statitical f, string list) { return Get<ListBox>(f, list).Items.Cast<object>().Select(x => x.ToString()).ToArray(); }

    /// <summary>A table file: mode line, header with the given columns, one row per ';'-separated group of values.</summary>
    string Table(string name, string mode, string data, string cols = "A B C")
    {
        string path = Path.Combine(dir, name);
        // For "Demo Mode", cols "A B" and data "10 20;12 18" this writes "Demo Mode, Do not remove
        // this line.\tComment: t\t", then "File Name\tComment\tChannel\tA\tB\t", then
        // "f1.dat\trow1\t1\t10\t20\t" and "f2.dat\trow2\t1\t12\t18\t"; every line ends in a tab.
        string text = mode + ", Do not remove this line.\tComment: t\t\nFile Name\tComment\tChannel\t" + cols.Replace(' ', '\t') + "\t\n";
        int n = 0;
        // ++n numbers rows from 1, so they read f1.dat/row1, f2.dat/row2 and so on, all on channel
        // 1.
        foreach (string r in data.Split(';'))
            text += "f" + ++n + ".dat\trow" + n + "\t1\t" + r.Replace(' ', '\t') + "\t\n";
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>Shows the window; its Load asks for the file with the open dialog.</summary>
    static Statitical Open(string path)
    {
        var f = new Statitical();
        // Show runs Load, and the open dialog that Load brings up is answered with path.
        FileDialogDriver.Answer(path, f.Show);
        return f;
    }

    /// <summary>Clicks a File menu item and answers its open dialog with the file.</summary>
    static void Menu(Statitical f, string item, string path)
    {
        FileDialogDriver.Answer(path, Get<MenuItem>(f, item).PerformClick);
    }

    /// <summary>Runs an action that shows a message box, closing the box; returns its title.</summary>
    static string WithMessage(Action action)
    {
        string title = null;
        // A WinForms Timer ticks on the UI thread, so it still fires while the message box's modal
        // loop runs inside action.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
            // The timer keeps running, so a later box in the same action is closed too and title
            // ends up as the last one's; null means no box appeared.
            if (box != null) { title = box.Text; box.Close(); }
        };
        timer.Start();
        action();
        timer.Stop();
        return title;
    }

    /// <summary>Runs an action whose open dialog gets cancelled.</summary>
    static void Cancel(Action action)
    {
        // Stops at the first dialog found, so only one dialog is cancelled; LastOrDefault picks
        // the most recently opened one.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().Name == "DialogForm");
            if (dialog != null) { timer.Stop(); dialog.Close(); }
        };
        timer.Start();
        action();
        timer.Stop();
    }

    static bool Has(Image image, Color color)
    {
        var b = (Bitmap)image;
        // Checks every pixel of the bitmap for an exact ARGB match.
        for (int x = 0; x < b.Width; x += 1)
            for (int y = 0; y < b.Height; y += 1)
                if (b.GetPixel(x, y).ToArgb() == color.ToArgb()) return true;
        return false;
    }

    /// <summary>The y of the red curve's leftmost pixel less that of its rightmost: above 0 rising, 0 flat, below 0 falling.</summary>
    static int Rise(PictureBox box)
    {
        var red = Red(box);
        // Red lists pixels column by column, so First is the topmost red pixel of the leftmost
        // column and Last the lowest of the rightmost; screen y grows downward, so going from y
        // 150 on the left to y 50 on the right gives 100, a rising curve.
        return red.First().Y - red.Last().Y;
    }

    /// <summary>The red pixels of the box's picture, left to right and top to bottom.</summary>
    static System.Collections.Generic.List<Point> Red(PictureBox box)
    {
        var b = (Bitmap)box.Image;
        // Walks the box's Width and Height, x outer and y inner, giving the order that Rise and
        // Bend rely on.
        return Enumerable.Range(0, box.Width).SelectMany(x => Enumerable.Range(0, box.Height).Where(y => b.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()).Select(y => new Point(x, y))).ToList();
    }

    [Fact]
    public void OpenShowsTableListsAndStatistics()
    {
        string path = Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27");
        Statitical f = Open(path);
        // The window's title shows the opened path.
        Assert.Equal(path, f.Text);
        Assert.Equal(new[] { "A", "B", "C" }, Items(f, "Columnlist"));
        Assert.Equal(new[] { "Mean", "Row1", "Row2", "Row3" }, Items(f, "Rowlist"));
        // Column A is 10, 12, 14: mean 12, squared deviations 4 + 0 + 4 = 8, and 8/3 gives SD
        // 1.63, shown as 1.6; 1.63/√3 gives SEM 0.9, so SD divides by the row count.
        Assert.Equal(new[] { "Mean: 12", "SD: 1.6", "SEM: 0.9" }, Items(f, "StatisCombo"));
        Assert.Equal("A", Data(f, 0, 0).Text);
        Assert.Equal("10", Data(f, 0, 1).Text);
        Assert.Equal("27", Data(f, 2, 3).Text);
        Assert.True(Get<HScrollBar>(f, "hScrollBar1").Visible);
        // Clicking row 2's index label shows its file name in the header and colours the label
        // khaki.
        Left(f, "LblIndex_MouseDown", Index(f, 2));
        Assert.Equal("FileName: f2.dat", Get<Label[]>(f, "LblHeaderFile")[1].Text);
        Assert.Equal(Color.Khaki, Index(f, 2).BackColor);
    }

    [Fact]
    public void AddTakesSameModeAndRefusesAnother()
    {
        Form1.PasswordValid[11] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        Menu(f, "Addmenu", Table("u.txt", "Demo Mode", "20 40 60;22 42 62"));
        Assert.Equal(0, Get<int>(f, "AddFileError"));
        // Three rows from t.txt plus two from u.txt.
        Assert.Equal(5, f.RowNumbers);
        // With two files the list gains one mean per file after the overall Mean, so rows start at
        // list index 3.
        Assert.Equal(new[] { "Mean", "Mean1", "Mean2", "Row1", "Row2", "Row3", "Row4", "Row5" }, Items(f, "Rowlist"));
        // Row 4 is u.txt's first row, whose column A value is 20.
        Assert.Equal("20", Data(f, 0, 4).Text);
        Assert.True(Get<Label[]>(f, "LblIDFile")[1].Visible);
        // Column A: all rows 15.6, file 1 12, file 2 21.
        Assert.Equal(new[] { "Mean: 15.6", "Mean1: 12", "Mean2: 21" }, Items(f, "StatisCombo").Take(3));
        // The last entry is row 5, the first "Row1" is row 1.
        var rows = Get<ListBox>(f, "Rowlist");
        rows.SelectedIndex = 7;
        // SelRowGeraph is the zero-based row: list index 7 is Row5, giving 4, and index 3 is Row1,
        // giving 0.
        Assert.Equal(4, Get<int>(f, "SelRowGeraph"));
        rows.SelectedIndex = 3;
        Assert.Equal(0, Get<int>(f, "SelRowGeraph"));

        string other = Table("v.txt", "Other Mode", "1 2 3");
        // A file of another mode is refused with a message titled "Statitical Analysis".
        Assert.Equal("Statitical Analysis", WithMessage(() => Menu(f, "Addmenu", other)));
        Assert.Equal(1, Get<int>(f, "AddFileError"));
        // The refused add leaves lineRead and the row count as they were, so nothing of v.txt was
        // merged.
        Assert.Equal(7, Get<int>(f, "lineRead"));
        Assert.Equal(5, f.RowNumbers);
        // Closing while the row graph is zoomed redraws the selected row, the last one here.
        rows.SelectedIndex = 7;
        // The right press, with a null sender, comes before ZoomMenu, as when the menu is opened
        // on the graph.
        Call(f, "GeraphRowPictureBox_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        Get<ToolStripMenuItem>(f, "ZoomMenu").PerformClick();
        f.Close();
        Assert.True(f.IsDisposed);
    }

    [Fact]
    public void GraphsFollowListsChecksAndMenus()
    {
        Form1.PasswordValid[11] = 1;
        Form1.PasswordValid[12] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        Get<ListBox>(f, "Columnlist").SelectedIndex = 1;
        // Column B is 20, 18, 22, mean 20.
        Assert.Equal("Mean: 20", Items(f, "StatisCombo")[0]);
        Assert.True(Has(Get<PictureBox>(f, "GeraphColumnPictureBox").Image, Color.Red));
        Get<ListBox>(f, "Rowlist").SelectedIndex = 2;
        // With one file the list has a single Mean entry, so index 2 is Row2, zero-based row 1.
        Assert.Equal(1, Get<int>(f, "SelRowGeraph"));
        Assert.True(Has(Get<PictureBox>(f, "GeraphRowPictureBox").Image, Color.Red));

        Get<CheckBox>(f, "HoldRowcheck").Checked = true;
        // Holding rows lets several be picked at once and enables the offset option.
        Assert.Equal(SelectionMode.MultiSimple, Get<ListBox>(f, "Rowlist").SelectionMode);
        Assert.True(Get<CheckBox>(f, "Offsetcheck").Enabled);
        Get<CheckBox>(f, "Offsetcheck").Checked = true;
        Get<CheckBox>(f, "HoldRowcheck").Checked = false;
        Get<CheckBox>(f, "HoldColumncheck").Checked = true;
        Assert.Equal(1, Get<int>(f, "HoldColumnGeraph"));
        Get<TextBox>(f, "HDimRowTextBox").Text = "ms";
        Get<TextBox>(f, "VDimColumnTextBox").Text = "mV";
        Get<Button>(f, "Meanbutton").PerformClick();
        Assert.Equal(1, Get<int>(f, "GeraphMean"));

        // After a right press on the column graph, ZoomMenu toggles: the first click shows the
        // zoom picture and relabels the item "Zoom Out", the second hides it.
        Call(f, "GeraphColumnPictureBox_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
        var zoom = Get<ToolStripMenuItem>(f, "ZoomMenu");
        zoom.PerformClick();
        Assert.True(Get<PictureBox>(f, "GeraphZoomPicture").Visible);
        Assert.Equal("Zoom Out", zoom.Text);
        zoom.PerformClick();
        Assert.False(Get<PictureBox>(f, "GeraphZoomPicture").Visible);
        Get<ToolStripMenuItem>(f, "SimpelMenu").PerformClick();
        Assert.Equal(1, Get<int>(f, "ShowColumnMode"));
        Assert.True(Get<ToolStripMenuItem>(f, "SimpelMenu").Checked);
    }

    [Fact]
    public void BaselineDisableRowAndPercentRow()
    {
        Form1.PasswordValid[12] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        // Row 1, chosen by its index label, becomes the baseline; BaseLineID is zero-based, so it
        // is 0.
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Assert.Equal(0, Get<int>(f, "BaseLineID"));
        Assert.Equal("Baseline: Row1", Get<Label>(f, "lblBase").Text);
        Left(f, "LblIndex_MouseDown", Index(f, 2));
        var row = Get<Label[,]>(f, "Lblanalyis");
        Func<string[]> percent = () => new[] { row[0, 0].Text, row[1, 0].Text, row[2, 0].Text };
        // Row 0 of Lblanalyis shows the selected row 2 as a percent of baseline row 1: 12/10 =
        // 120, 18/20 = 90, 33/30 = 110.
        Assert.Equal(new[] { "120", "90", "110" }, percent());
        Get<RadioButton>(f, "group1radio2").Checked = true;
        // With group1radio2 on, the button makes the selected Row2 the baseline, so row 2 against
        // itself reads 100 in each column.
        Get<Button>(f, "SetBaseLinebutton1").PerformClick();
        Assert.Equal("Baseline: Row2", Get<Label>(f, "lblBase").Text);
        Assert.Equal(new[] { "100", "100", "100" }, percent());
        Get<ListBox>(f, "Columnlist").SelectedIndex = 1;
        // Column B against Row2's 18: 20/18 = 111.1, 18/18 = 100, 22/18 = 122.2.
        Assert.Equal(new[] { "Row1 : 111.1", "Row2 : 100", "Row3 : 122.2" }, Items(f, "Resultlist"));
        Func<string, string[]> save = name =>
        {
            Get<TextBox>(f, "FileNametext").Text = Path.Combine(dir, name);
            Get<Button>(f, "Savebutton").PerformClick();
            // Skips the mode and header lines, leaving one line per saved row.
            return File.ReadAllLines(Path.Combine(dir, name)).Skip(2).ToArray();
        };
        // Baseline row 2 is left out; f1 gives 10/12 = 83.3, 20/18 = 111.1, 30/33 = 90.9, and f3
        // gives 14/12 = 116.7, 22/18 = 122.2, 27/33 = 81.8.
        Assert.Equal(new[] { "f1.dat\trow1\t1\t83.3\t111.1\t90.9\t", "f3.dat\trow3\t1\t116.7\t122.2\t81.8\t" }, save("row.txt"));

        // Column means 12 20 30.
        var meanBase = Get<ToolStripMenuItem>(f, "MeanAsBaseMenu");
        meanBase.PerformClick();
        Assert.Equal("Baseline: Mean", Get<Label>(f, "lblBase").Text);
        // Against the means 12 20 30, row 2 gives 12/12 = 100, 18/20 = 90, 33/30 = 110, and saved
        // row 1 gives 83.3, 100, 100.
        Assert.Equal(new[] { "100", "90", "110" }, percent());
        Assert.Equal("f1.dat\trow1\t1\t83.3\t100\t100\t", save("mean.txt")[0]);
        // A row chosen again replaces the mean baseline.
        Left(f, "LblIndex_MouseDown", Index(f, 3));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Assert.False(meanBase.Checked);
        Assert.Equal(new[] { "100", "100", "100" }, percent());
        // Two clicks toggle the mean baseline on and off again, leaving no baseline at all.
        meanBase.PerformClick();
        meanBase.PerformClick();
        Assert.Equal("Baseline: Not Selected", Get<Label>(f, "lblBase").Text);

        Left(f, "LblIndex_MouseDown", Index(f, 3));
        Get<ToolStripMenuItem>(f, "DisableRowMenu").PerformClick();
        // RowEnabled is indexed by the 1-based row number, so row 3 is entry 3.
        Assert.Equal(0, Get<int[]>(f, "RowEnabled")[3]);
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        // After another row is clicked, all 18 label columns of row 3 stay gray, so the gray marks
        // the disabled row, not the selection.
        Assert.All(Enumerable.Range(0, 18), i => Assert.Equal(Color.Gray, Data(f, i, 3).BackColor));
        Left(f, "LblIndex_MouseDown", Index(f, 3));
        Get<ToolStripMenuItem>(f, "enableRowToolStripMenuItem").PerformClick();
        Assert.All(Enumerable.Range(0, 18), i => Assert.Equal(Color.White, Data(f, i, 3).BackColor));
    }

    [Fact]
    public void SaveResultLeavesOutBaselineAndDisabledRowAndSaveMeanSd()
    {
        Form1.PasswordValid[12] = 1;
        // Four rows: row 1 becomes the baseline and row 3 is disabled.
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27;5 10 15"));
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Left(f, "LblIndex_MouseDown", Index(f, 3));
        Get<ToolStripMenuItem>(f, "DisableRowMenu").PerformClick();
        Get<RadioButton>(f, "group1radio2").Checked = true;
        var save = Get<Button>(f, "Savebutton");
        Assert.Equal("Save Result", save.Text);
        string result = Path.Combine(dir, "result.txt");
        Get<TextBox>(f, "FileNametext").Text = result;
        save.PerformClick();
        string[] lines = File.ReadAllLines(result);
        Assert.StartsWith("Statitical Analysis Mode, Do not remove this line.", lines[0]);
        Assert.Equal("File Name\tComment\tChannel\tA\tB\tC\t", lines[1]);
        // Only rows 2 and 4 are saved: 12/10 = 120, 18/20 = 90, 33/30 = 110, and 5/10, 10/20 and
        // 15/30 are all 50.
        Assert.Equal(new[] { "f2.dat\trow2\t1\t120\t90\t110\t", "f4.dat\trow4\t1\t50\t50\t50\t" }, lines.Skip(2).ToArray());

        Get<RadioButton>(f, "group1radio1").Checked = true;
        // The radio buttons choose what the button saves, and its caption follows them.
        Assert.Equal("Save Mean_SD", save.Text);
        string meanSd = Path.Combine(dir, "mean.txt");
        Get<TextBox>(f, "FileNametext").Text = meanSd;
        save.PerformClick();
        lines = File.ReadAllLines(meanSd);
        Assert.StartsWith("Mean_SD_SEM Mode, Do not remove this line.", lines[0]);
        // Means over all four rows, disabled row 3 included: A (10+12+14+5)/4 = 10.25 shown as
        // 10.2, B 70/4 = 17.5, C 105/4 = 26.25 shown as 26.2.
        Assert.Equal("-\tMean\t-\t10.2\t17.5\t26.2\t", lines[2]);
        // After saving the mean file the button is left disabled.
        Assert.False(save.Enabled);
    }

    [Fact]
    public void SettingsAreKeptAcrossCloseAndOpen()
    {
        string path = Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27");
        Statitical f = Open(path);
        Get<TextBox>(f, "FileNametext").Text = "r.txt";
        Get<TextBox>(f, "CommentTextBox").Text = "note";
        Get<ComboBox>(f, "ColumnToCombo").SelectedIndex = 2;
        Get<ListBox>(f, "Columnlist").SelectedIndex = 1;
        Get<TextBox>(f, "HDimRowTextBox").Text = "ms";
        f.Close();
        // Closing writes the settings to Statistical.cfg in the working folder, one value per
        // line.
        Assert.Equal(16, File.ReadAllLines(Path.Combine(dir, "Statistical.cfg")).Length);

        // Reopening the same table reads the settings back into the controls.
        f = Open(path);
        Assert.Equal("r.txt", Get<TextBox>(f, "FileNametext").Text);
        Assert.Equal("note", Get<TextBox>(f, "CommentTextBox").Text);
        Assert.Equal(2, Get<ComboBox>(f, "ColumnToCombo").SelectedIndex);
        Assert.Equal(1, Get<ListBox>(f, "Columnlist").SelectedIndex);
        Assert.Equal("ms", Get<TextBox>(f, "HDimRowTextBox").Text);
    }

    [Fact]
    public void SavedIndexEqualToTheCountFallsBack()
    {
        // A prewritten settings file holding 2s where a two-column table has only indexes 0 and 1.
        File.WriteAllLines(Path.Combine(dir, "Statistical.cfg"), new[] { "1", "", "", "2", "2", "", "", "", "", "false", "false", "false", "false", "0", "2", "8" });
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20;12 18", "A B"));
        // Each out-of-range index falls back to a default instead of being applied.
        Assert.Equal(0, Get<ListBox>(f, "StatisCombo").SelectedIndex);
        Assert.Equal(0, Get<ComboBox>(f, "ColumnFromCombo").SelectedIndex);
        Assert.Equal(1, Get<ComboBox>(f, "ColumnToCombo").SelectedIndex);
        Assert.Equal(0, Get<ListBox>(f, "Columnlist").SelectedIndex);
    }

    [Fact]
    public void ClicksAndRowMenusAfterScrollingUseTheVisibleRow()
    {
        Statitical f = Open(Table("t.txt", "Demo Mode", string.Join(";", Enumerable.Range(1, 12).Select(i => i + " " + 2 * i + " " + 3 * i))));
        // Setting Value raises no Scroll event, so the handler is called by hand; afterwards the
        // first visible row is row 4.
        Get<VScrollBar>(f, "vScrollBar1").Value = 3;
        Call(f, "vScrollBar1_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 3));
        Assert.Equal("4", Data(f, 0, 1).Text);
        Left(f, "LblData_MouseDown", Data(f, 1, 2));
        // IDj is the real row: scroll offset 3 plus visible row 2 gives 5.
        Assert.Equal(5, Get<int>(f, "IDj"));

        Left(f, "LblIndex_MouseDown", Index(f, 2));
        Get<ToolStripMenuItem>(f, "DisableRowMenu").PerformClick();
        // Visible row 2 after the scroll is row 5, so entry 5 is cleared while the gray falls on
        // visible row 2.
        Assert.Equal(0, Get<int[]>(f, "RowEnabled")[5]);
        Assert.All(Enumerable.Range(0, 18), i => Assert.Equal(Color.Gray, Data(f, i, 2).BackColor));
        Get<ToolStripMenuItem>(f, "enableRowToolStripMenuItem").PerformClick();
        Assert.All(Enumerable.Range(0, 18), i => Assert.Equal(Color.White, Data(f, i, 2).BackColor));

        Left(f, "LblIndex_MouseDown", Index(f, 8));
        // Visible row 8 plus the offset 3 is row 11.
        Assert.Equal(11, Get<int>(f, "IDj"));
        Get<Button>(f, "SetBaseLinebutton1").PerformClick();
        // BaseLineID is zero-based, one less than IDj.
        Assert.Equal(10, Get<int>(f, "BaseLineID"));
        // The baseline marker follows visible row 8 and sits 10 pixels below the top of its
        // labels.
        Assert.Equal(Data(f, 0, 8).Top + 10, Get<Label>(f, "LblBaseLine").Top);
    }

    [Fact]
    public void HeaderClickWithBaselineLeavesThePercentRowEmpty()
    {
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33"));
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        // Index 0 is the header row; with no data row selected, the percent row stays empty even
        // though a baseline is set.
        Left(f, "LblIndex_MouseDown", Index(f, 0));
        Assert.Equal("", Get<Label[,]>(f, "Lblanalyis")[0, 0].Text);
    }

    [Fact]
    public void ReopeningASmallerFileShowsItsOwnMeans()
    {
        Form1.PasswordValid[11] = 1;
        Form1.PasswordValid[12] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27;16 20 30;18 20 30;1 1 1;2 2 2"));
        // With one Mean entry, list index 7 is Row7; it is selected in both the list and the grid
        // and made the baseline, so BaseLineID is 6.
        Get<ListBox>(f, "Rowlist").SelectedIndex = 7;
        Left(f, "LblIndex_MouseDown", Index(f, 7));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Assert.Equal(6, Get<int>(f, "BaseLineID"));
        // Column C of row 7 against itself is 100.
        Assert.Equal("100", Get<Label[,]>(f, "Lblanalyis")[2, 0].Text);
        // menuItem2 opens a two-row, two-column file in place of the first one.
        Menu(f, "menuItem2", Table("u.txt", "Demo Mode", "1 2;3 4", "A B"));
        Assert.Equal(-1, Get<int>(f, "BaseLineID"));
        // Column A is 1, 3: mean 2, SD 1, and SEM 1/√2 = 0.707 shown as 0.7.
        Assert.Equal(new[] { "Mean: 2", "SD: 1", "SEM: 0.7" }, Items(f, "StatisCombo"));
        // No baseline yet: nothing of the first file's baseline is left.
        Assert.Equal(new[] { "Row1 : 0", "Row2 : 0" }, Items(f, "Resultlist"));
        Assert.All(Enumerable.Range(0, 18), i => Assert.Equal("", Get<Label[,]>(f, "Lblanalyis")[i, 0].Text));
        Assert.Equal("Baseline: Not Selected", Get<Label>(f, "lblBase").Text);
        Assert.False(Get<Label>(f, "LblBaseLine").Visible);
    }

    [Fact]
    public void CancelledOrRefusedFirstOpenClosesTheWindowAndKeepsTheSettings()
    {
        string cfg = Path.Combine(dir, "Statistical.cfg");
        // The settings file must come through a failed first opening byte for byte.
        File.WriteAllLines(cfg, new[] { "1", "r.txt", "note", "0", "1", "", "", "", "", "false", "false", "false", "false", "0", "0", "0" });
        string before = File.ReadAllText(cfg);
        // A "?" (latency not found) or "!" (unlicensed) cell makes the file invalid.
        string bad = Table("q.txt", "Demo Mode", "10 ? 30;12 ! 33");
        using (var main = new Form1())
        {
            main.Show();
            // Finds the item by its text in the main window's first menu.
            MenuItem item = main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().First(m => m.Text == "Statistical Analysis");
            // Cancelling the new window's first open dialog must close the window.
            Cancel(item.PerformClick);
            // Lets queued close messages run before checking that no Statitical window remains.
            for (int i = 0; i < 5; i++) Application.DoEvents();
            Assert.Empty(Application.OpenForms.OfType<Statitical>());
            // A refused file shows a message and closes the window, while the main window stays
            // shown.
            Assert.Equal("Statitical Analysis", WithMessage(() => FileDialogDriver.Answer(bad, item.PerformClick)));
            for (int i = 0; i < 5; i++) Application.DoEvents();
            Assert.Empty(Application.OpenForms.OfType<Statitical>());
            Assert.True(main.Visible);
        }
        Assert.Equal(before, File.ReadAllText(cfg));

        // Refused by Open or Add of an open window: the window closes, and the next opening works.
        Form1.PasswordValid[12] = 1;
        string good = Table("t.txt", "Demo Mode", "10 20 30;12 18 33");
        // Each pass opens a good table, then refuses the bad one through the window's Open
        // (menuItem2) or Add.
        foreach (string item in new[] { "menuItem2", "Addmenu" })
        {
            Statitical f = Open(good);
            Assert.Equal("Statitical Analysis", WithMessage(() => Menu(f, item, bad)));
            Assert.True(f.IsDisposed);
        }
        // Column A is 10, 12: mean 11, SD 1, SEM 1/√2 shown as 0.7, so the refused files left
        // nothing behind.
        Assert.Equal(new[] { "Mean: 11", "SD: 1", "SEM: 0.7" }, Items(Open(good), "StatisCombo"));
    }

    [Fact]
    public void RowsListMeansAndHeldRowsDrawTheirOwnCurves()
    {
        Form1.PasswordValid[11] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;10 20 30"));
        Menu(f, "Addmenu", Table("u.txt", "Demo Mode", "30 20 10;30 20 10"));
        var rows = Get<ListBox>(f, "Rowlist");
        var box = Get<PictureBox>(f, "GeraphRowPictureBox");
        // Columns A..B: the overall mean is 20 20, file 1's 10 20, file 2's 30 20, row 1 10 20.
        rows.SelectedIndex = 0;
        // The overall mean is flat, Mean1 rises, Mean2 falls and Row1 rises.
        Assert.Equal(0, Rise(box));
        rows.SelectedIndex = 1;
        Assert.True(Rise(box) > 0);
        rows.SelectedIndex = 2;
        Assert.True(Rise(box) < 0);
        rows.SelectedIndex = 3;
        Assert.True(Rise(box) > 0);

        // Held rows are drawn in LineColor[row]: Row2 blue, Row4 brown, Row1 (red) is not held.
        rows.SelectedIndex = 4;
        Get<CheckBox>(f, "HoldRowcheck").Checked = true;
        // In MultiSimple mode SetSelected adds to the selection instead of replacing it.
        rows.SetSelected(4, true);
        rows.SetSelected(6, true);
        Assert.True(Has(box.Image, Color.Blue));
        Assert.True(Has(box.Image, Color.Brown));
        Assert.False(Has(box.Image, Color.Red));
    }

    /// <summary>The red curve's height halfway along less the mean of its ends' heights: about 0 when it is straight.</summary>
    static int Bend(PictureBox box)
    {
        var red = Red(box);
        // Integer division: ends at x 10 and x 300 give a middle of 155.
        int middle = (red.First().X + red.Last().X) / 2;
        // The first pixel with that x is the topmost red pixel of that column.
        return red.First(p => p.X == middle).Y - (red.First().Y + red.Last().Y) / 2;
    }

    [Fact]
    public void CurvesThroughZeroKeepTheirScale()
    {
        Form1.PasswordValid[11] = 1;
        Form1.PasswordValid[12] = 1;
        // Column A and row 1 are both -10 0 10: evenly spaced values make a straight curve.
        Statitical f = Open(Table("t.txt", "Demo Mode", "-10 0 10;0 5 20;10 10 30"));
        var column = Get<PictureBox>(f, "GeraphColumnPictureBox");
        Assert.InRange(Bend(column), -3, 3);
        // ColumnToCombo index 2 lets the row graph reach column C, so all three of Row1's values,
        // -10, 0, 10, are drawn.
        Get<ComboBox>(f, "ColumnToCombo").SelectedIndex = 2;
        Get<ListBox>(f, "Rowlist").SelectedIndex = 1;
        Assert.InRange(Bend(Get<PictureBox>(f, "GeraphRowPictureBox")), -3, 3);
        // Relative to row 3, column A is -100 0 100.
        Left(f, "LblIndex_MouseDown", Index(f, 3));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Get<RadioButton>(f, "group1radio2").Checked = true;
        // With row 3 as baseline, the percent values also pass through zero and must still give a
        // straight line.
        Assert.InRange(Bend(column), -3, 3);
    }

    [Fact]
    public void ColumnLabelsReachTheTopOfTheCurve()
    {
        Form1.PasswordValid[12] = 1;
        // 60 rows 1..60: the top label, 60, is drawn at the height of the last value.
        Statitical f = Open(Table("t.txt", "Demo Mode", string.Join(";", Enumerable.Range(1, 60).Select(i => i + " " + i + " " + i))));
        var box = Get<PictureBox>(f, "GeraphColumnPictureBox");
        var b = (Bitmap)box.Image;
        // The first black pixel from the top at x 20 is taken as the top label, 60.
        int topTick = Enumerable.Range(0, box.Height).First(y => b.GetPixel(20, y).ToArgb() == Color.Black.ToArgb());
        // It must sit within one pixel of the curve's highest red pixel, where 60 is drawn.
        Assert.InRange(topTick - Red(box).Min(p => p.Y), -1, 1);
    }

    [Fact]
    public void HeldColumnsTakeTheirOwnColours()
    {
        Form1.PasswordValid[12] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        Get<CheckBox>(f, "HoldColumncheck").Checked = true;
        var columns = Get<ListBox>(f, "Columnlist");
        columns.SelectedIndex = 1;
        columns.SelectedIndex = 2;
        columns.SelectedIndex = 0;
        // A was drawn first; then B, C and A again in LineColor 2, 3 and 4.
        Image image = Get<PictureBox>(f, "GeraphColumnPictureBox").Image;
        Assert.True(Has(image, Color.Green));
        Assert.True(Has(image, Color.Brown));
    }

    [Fact]
    public void MeanGraphWithAnEmptyColumnComboIsTheMeanGraphOfTheFirstTwoColumns()
    {
        Form1.PasswordValid[11] = 1;
        File.WriteAllLines(Path.Combine(dir, "Statistical.cfg"), new[] { "1", "", "", "-1", "2", "", "", "", "", "false", "false", "false", "false", "0", "0", "0" });
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        Assert.Equal(-1, Get<ComboBox>(f, "ColumnFromCombo").SelectedIndex);
        var mean = Get<Button>(f, "Meanbutton");
        var box = Get<PictureBox>(f, "GeraphRowPictureBox");
        mean.PerformClick();
        // Copied, so that the second click's drawing cannot change the image kept for comparison.
        var first = new Bitmap(box.Image);
        mean.PerformClick();
        var again = (Bitmap)box.Image;
        // After the click the empty From combo shows A and the To combo shows B.
        Assert.Equal(new[] { "A", "B" }, new[] { Get<ComboBox>(f, "ColumnFromCombo").Text, Get<ComboBox>(f, "ColumnToCombo").Text });
        // The second drawing, made with the combos now set, matches the first pixel for pixel.
        Assert.True(Enumerable.Range(0, box.Width).All(x => Enumerable.Range(0, box.Height).All(y => first.GetPixel(x, y) == again.GetPixel(x, y))));
    }

    [Fact]
    public void SaveResultAppendsToItsOwnFileAndRefusesAMeanSdFile()
    {
        Form1.PasswordValid[12] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        var save = Get<Button>(f, "Savebutton");
        string meanSd = Path.Combine(dir, "mean.txt");
        Get<TextBox>(f, "FileNametext").Text = meanSd;
        // This first save writes mean.txt before result mode is chosen.
        save.PerformClick();
        string before = File.ReadAllText(meanSd);

        Get<RadioButton>(f, "group1radio2").Checked = true;
        string result = Path.Combine(dir, "result.txt");
        Get<TextBox>(f, "FileNametext").Text = result;
        save.PerformClick();
        // Saving twice to the same result file appends the rows again under a single mode and
        // header pair.
        save.PerformClick();
        string[] rows = { "f2.dat\trow2\t1\t120\t90\t110\t", "f3.dat\trow3\t1\t140\t110\t90\t" };
        // f2 gives 120, 90, 110, and f3 gives 14/10 = 140, 22/20 = 110, 27/30 = 90; baseline row 1
        // is left out.
        Assert.Equal(rows.Concat(rows), File.ReadAllLines(result).Skip(2));
        Get<TextBox>(f, "FileNametext").Text = meanSd;
        // Saving a result into the Mean_SD file shows a message and leaves the file unchanged.
        Assert.NotNull(WithMessage(save.PerformClick));
        Assert.Equal(before, File.ReadAllText(meanSd));
    }

    [Fact]
    public void ColumnGraphOfAColumnFromZeroStaysInTheBox()
    {
        Form1.PasswordValid[12] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "0 20 30;20 18 33;40 22 27"));
        var box = Get<PictureBox>(f, "GeraphColumnPictureBox");
        // Column A, 0 to 40, rises over the box without reaching its top edge.
        Assert.True(Rise(box) > 100);
        // No red pixel in row 0 means the top value, 40, stays inside the edge.
        Assert.DoesNotContain(Enumerable.Range(0, box.Width), x => ((Bitmap)box.Image).GetPixel(x, 0).ToArgb() == Color.Red.ToArgb());
    }

    [Fact]
    public void HoldingMoreThanAHundredRows()
    {
        Form1.PasswordValid[11] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", string.Join(";", Enumerable.Range(1, 101).Select(i => i + " " + 2 * i + " " + 3 * i))));
        var rows = Get<ListBox>(f, "Rowlist");
        // With one file, list index 1 is Row1.
        rows.SelectedIndex = 1;
        Get<CheckBox>(f, "HoldRowcheck").Checked = true;
        Get<CheckBox>(f, "Offsetcheck").Checked = true;
        // Adds Row2 to Row101, list indexes 2 to 101, so 101 rows are held.
        for (int i = 2; i <= 101; i++)
            rows.SetSelected(i, true);
        Assert.Equal(101, rows.SelectedItems.Count);
        // The 101st row's entry, index 100, is marked as held.
        Assert.Equal(1, Get<int[]>(f, "HoldRow")[100]);
        // Without Offset every held row is drawn in its colour, Row31 in ForestGreen; from Row32
        // on the colours repeat.
        Get<CheckBox>(f, "Offsetcheck").Checked = false;
        Assert.True(Has(Get<PictureBox>(f, "GeraphRowPictureBox").Image, Color.ForestGreen));
    }
}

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
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    readonly string dir = Path.Combine(Path.GetTempPath(), "stat" + Guid.NewGuid().ToString("N"));
    readonly string savedPath = Form1.working_path;

    public StatisticalTests()
    {
        Directory.CreateDirectory(dir);
        Form1.working_path = dir;
    }

    public void Dispose()
    {
        foreach (Form f in Application.OpenForms.OfType<Statitical>().ToList())
            f.Close();
        Form1.PasswordValid[11] = 0;
        Form1.PasswordValid[12] = 0;
        Form1.working_path = savedPath;
        Directory.Delete(dir, true);
    }

    static object Get(object o, string name) { return o.GetType().GetField(name, BF).GetValue(o); }
    static T Get<T>(object o, string name) { return (T)Get(o, name); }
    static void Set(object o, string name, object v) { o.GetType().GetField(name, BF).SetValue(o, v); }
    static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, BF).Invoke(o, args); }
    static Label Data(Statitical f, int i, int j) { return Get<Label[,]>(f, "LblData")[i, j]; }
    static Label Index(Statitical f, int j) { return Get<Label[]>(f, "LblIndex")[j]; }
    static void Left(Statitical f, string handler, Label l) { Call(f, handler, l, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
    static string[] Items(Statitical f, string list) { return Get<ListBox>(f, list).Items.Cast<object>().Select(x => x.ToString()).ToArray(); }

    /// <summary>A table file: mode line, header with the given columns, one row per ';'-separated group of values.</summary>
    string Table(string name, string mode, string data, string cols = "A B C")
    {
        string path = Path.Combine(dir, name);
        string text = mode + ", Do not remove this line.\tComment: t\t\nFile Name\tComment\tChannel\t" + cols.Replace(' ', '\t') + "\t\n";
        int n = 0;
        foreach (string r in data.Split(';'))
            text += "f" + ++n + ".dat\trow" + n + "\t1\t" + r.Replace(' ', '\t') + "\t\n";
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>Shows the window; its Load asks for the file with the open dialog.</summary>
    static Statitical Open(string path)
    {
        var f = new Statitical();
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
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
            if (box != null) { title = box.Text; box.Close(); }
        };
        timer.Start();
        action();
        timer.Stop();
        return title;
    }

    static bool HasRed(Image image)
    {
        var b = (Bitmap)image;
        for (int x = 0; x < b.Width; x += 1)
            for (int y = 0; y < b.Height; y += 1)
                if (b.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) return true;
        return false;
    }

    [Fact]
    public void OpenShowsTableListsAndStatistics()
    {
        string path = Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27");
        Statitical f = Open(path);
        Assert.Equal(path, f.Text);
        Assert.Equal(new[] { "A", "B", "C" }, Items(f, "Columnlist"));
        Assert.Equal(new[] { "Mean", "Row1", "Row2", "Row3" }, Items(f, "Rowlist"));
        Assert.Equal(new[] { "Mean: 12", "SD: 1.6", "SEM: 0.9" }, Items(f, "StatisCombo"));
        Assert.Equal("A", Data(f, 0, 0).Text);
        Assert.Equal("10", Data(f, 0, 1).Text);
        Assert.Equal("27", Data(f, 2, 3).Text);
        Assert.True(Get<HScrollBar>(f, "hScrollBar1").Visible);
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
        Assert.Equal(5, f.RowNumbers);
        Assert.Equal(new[] { "Mean", "Mean1", "Mean2", "Row1", "Row2", "Row3", "Row4", "Row5" }, Items(f, "Rowlist"));
        Assert.Equal("20", Data(f, 0, 4).Text);
        Assert.True(Get<Label[]>(f, "LblIDFile")[1].Visible);
        // The last entry is row 5, the first "Row1" is row 1.
        var rows = Get<ListBox>(f, "Rowlist");
        rows.SelectedIndex = 7;
        Assert.Equal(4, Get<int>(f, "SelRowGeraph"));
        rows.SelectedIndex = 3;
        Assert.Equal(0, Get<int>(f, "SelRowGeraph"));

        string other = Table("v.txt", "Other Mode", "1 2 3");
        Assert.Equal("Statitical Analysis", WithMessage(() => Menu(f, "Addmenu", other)));
        Assert.Equal(1, Get<int>(f, "AddFileError"));
        Assert.Equal(7, Get<int>(f, "lineRead"));
        Assert.Equal(5, f.RowNumbers);
        // Closing while the row graph is zoomed redraws the selected row, the last one here.
        rows.SelectedIndex = 7;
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
        Assert.Equal("Mean: 20", Items(f, "StatisCombo")[0]);
        Assert.True(HasRed(Get<PictureBox>(f, "GeraphColumnPictureBox").Image));
        Get<ListBox>(f, "Rowlist").SelectedIndex = 2;
        Assert.Equal(1, Get<int>(f, "SelRowGeraph"));
        Assert.True(HasRed(Get<PictureBox>(f, "GeraphRowPictureBox").Image));

        Get<CheckBox>(f, "HoldRowcheck").Checked = true;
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
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27"));
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Assert.Equal(0, Get<int>(f, "BaseLineID"));
        Assert.Equal("Baseline: Row1", Get<Label>(f, "lblBase").Text);
        Left(f, "LblIndex_MouseDown", Index(f, 2));
        var row = Get<Label[,]>(f, "Lblanalyis");
        Assert.Equal(new[] { "120", "90", "110" }, new[] { row[0, 0].Text, row[1, 0].Text, row[2, 0].Text });
        Get<Button>(f, "SetBaseLinebutton1").PerformClick();
        Assert.Equal(1, Get<int>(f, "BaseLineID"));

        var meanBase = Get<ToolStripMenuItem>(f, "MeanAsBaseMenu");
        meanBase.PerformClick();
        Assert.Equal("Baseline: Mean", Get<Label>(f, "lblBase").Text);
        Assert.Equal(-1, Get<int>(f, "BaseLineID"));
        meanBase.PerformClick();
        Assert.Equal("Baseline: Not Selected", Get<Label>(f, "lblBase").Text);

        Left(f, "LblIndex_MouseDown", Index(f, 3));
        Get<ToolStripMenuItem>(f, "DisableRowMenu").PerformClick();
        Assert.Equal(0, Get<int[]>(f, "RowEnabled")[3]);
        // Each control of the row resets the labels before it is coloured, so the last one keeps the colour.
        Assert.Equal(Color.Gray, Data(f, 17, 3).BackColor);
        Get<ToolStripMenuItem>(f, "enableRowToolStripMenuItem").PerformClick();
        Assert.Equal(1, Get<int[]>(f, "RowEnabled")[3]);
    }

    [Fact]
    public void SaveResultLeavesOutBaselineAndDisabledRowAndSaveMeanSd()
    {
        Form1.PasswordValid[12] = 1;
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
        Assert.Equal(new[] { "f2.dat\trow2\t1\t120\t90\t110\t", "f4.dat\trow4\t1\t50\t50\t50\t" }, lines.Skip(2).ToArray());

        Get<RadioButton>(f, "group1radio1").Checked = true;
        Assert.Equal("Save Mean_SD", save.Text);
        string meanSd = Path.Combine(dir, "mean.txt");
        Get<TextBox>(f, "FileNametext").Text = meanSd;
        save.PerformClick();
        lines = File.ReadAllLines(meanSd);
        Assert.StartsWith("Mean_SD_SEM Mode, Do not remove this line.", lines[0]);
        Assert.Equal("-\tMean\t-\t10.2\t17.5\t26.2\t", lines[2]);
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
        Assert.Equal(16, File.ReadAllLines(Path.Combine(dir, "Statistical.cfg")).Length);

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
        File.WriteAllLines(Path.Combine(dir, "Statistical.cfg"), new[] { "1", "", "", "2", "2", "", "", "", "", "false", "false", "false", "false", "0", "2", "0" });
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20;12 18", "A B"));
        Assert.Equal(0, Get<ComboBox>(f, "ColumnFromCombo").SelectedIndex);
        Assert.Equal(1, Get<ComboBox>(f, "ColumnToCombo").SelectedIndex);
        Assert.Equal(0, Get<ListBox>(f, "Columnlist").SelectedIndex);
    }

    [Fact]
    public void ClicksAndRowMenusAfterScrollingUseTheVisibleRow()
    {
        Statitical f = Open(Table("t.txt", "Demo Mode", string.Join(";", Enumerable.Range(1, 12).Select(i => i + " " + 2 * i + " " + 3 * i))));
        Get<VScrollBar>(f, "vScrollBar1").Value = 3;
        Call(f, "vScrollBar1_Scroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 3));
        Assert.Equal("4", Data(f, 0, 1).Text);
        Left(f, "LblData_MouseDown", Data(f, 1, 2));
        Assert.Equal(5, Get<int>(f, "IDj"));

        Left(f, "LblIndex_MouseDown", Index(f, 2));
        Get<ToolStripMenuItem>(f, "DisableRowMenu").PerformClick();
        Assert.Equal(0, Get<int[]>(f, "RowEnabled")[5]);
        Assert.Equal(Color.Gray, Data(f, 17, 2).BackColor);
        Get<ToolStripMenuItem>(f, "enableRowToolStripMenuItem").PerformClick();
        Assert.Equal(Color.White, Data(f, 17, 2).BackColor);

        Left(f, "LblIndex_MouseDown", Index(f, 8));
        Assert.Equal(11, Get<int>(f, "IDj"));
        Get<Button>(f, "SetBaseLinebutton1").PerformClick();
        Assert.Equal(10, Get<int>(f, "BaseLineID"));
        Assert.Equal(Data(f, 0, 8).Top + 10, Get<Label>(f, "LblBaseLine").Top);
    }

    [Fact]
    public void HeaderClickWithBaselineLeavesThePercentRowEmpty()
    {
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33"));
        Left(f, "LblIndex_MouseDown", Index(f, 1));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Left(f, "LblIndex_MouseDown", Index(f, 0));
        Assert.Equal("", Get<Label[,]>(f, "Lblanalyis")[0, 0].Text);
    }

    [Fact]
    public void ReopeningASmallerFileShowsItsOwnMeans()
    {
        Form1.PasswordValid[11] = 1;
        Statitical f = Open(Table("t.txt", "Demo Mode", "10 20 30;12 18 33;14 22 27;16 20 30;18 20 30;1 1 1;2 2 2"));
        Get<ListBox>(f, "Rowlist").SelectedIndex = 7;
        Left(f, "LblIndex_MouseDown", Index(f, 7));
        Get<ToolStripMenuItem>(f, "SetBaseLineMenu").PerformClick();
        Assert.Equal(6, Get<int>(f, "BaseLineID"));
        Menu(f, "menuItem2", Table("u.txt", "Demo Mode", "1 2 3;3 4 5"));
        Assert.Equal(-1, Get<int>(f, "BaseLineID"));
        Assert.Equal(new[] { "Mean: 2", "SD: 1", "SEM: 0.7" }, Items(f, "StatisCombo"));
    }
}

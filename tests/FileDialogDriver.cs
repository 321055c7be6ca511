using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Answers the next file dialog that a window shows (Mono's managed dialog), closes message boxes, and reads private members.
/// </summary>
static class FileDialogDriver
{
    /// <summary>Runs an action; an Open/Save dialog that it shows gets the file name typed in and its Open/Save button pressed.</summary>
    public static void Answer(string fileName, Action action)
    {
        // Mono's dialog starts in the last folder it used; a crowded or deleted one stalls it, so start in the file's own.
        typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")
            .GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Invoke(null, new object[] { "FileDialog", "LastFolder", System.IO.Path.GetDirectoryName(fileName) });
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null) return;
                timer.Stop();
                All(dialog).OfType<ComboBox>().ElementAt(1).Text = fileName;
                All(dialog).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
            timer.Start();
            action();
        }
    }

    /// <summary>Runs an action, closing a message box that it shows; tells whether one was shown.</summary>
    public static bool MessageShown(Action action)
    {
        bool shown = false;
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                if (box != null) { shown = true; box.Close(); }
            };
            timer.Start();
            action();
        }
        return shown;
    }

    public static T Get<T>(object owner, string name)
    {
        FieldInfo field = owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return (T)field.GetValue(owner);
    }

    static IEnumerable<Control> All(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandChild in All(child)) yield return grandChild;
        }
    }
}

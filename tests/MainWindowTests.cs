using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melnevik;
using Xunit;

// Tests run one at a time: Mono's WinForms cannot build windows on two threads at once, and tests share Form1's statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainWindowTests
{
    [Fact]
    public void ProtocolItemOpensProtocolWindow()
    {
        using (var main = new Form1())
        {
            main.Show();
            MenuItem item = main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().First(m => m.Text == "Protocol");
            int before = Application.OpenForms.OfType<Protocol>().Count();
            item.PerformClick();
            Assert.Equal(before + 1, Application.OpenForms.OfType<Protocol>().Count());
            Form opened = Application.OpenForms.OfType<Protocol>().Last();
            Assert.True(opened.Visible);
            opened.Close();
        }
    }
}

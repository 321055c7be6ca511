using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melnevik;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void ProtocolItemOpensProtocolWindow()
    {
        using (var main = new Form1())
        {
            main.Show();
            MenuItem item = main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().First(m => m.Text == "Protocol");
            item.PerformClick();
            Form opened = Application.OpenForms.OfType<Protocol>().Single();
            Assert.True(opened.Visible);
            opened.Close();
        }
    }
}

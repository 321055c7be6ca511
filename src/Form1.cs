/*
 * Builds the main window with one Windows menu whose four items open the Protocol, PSTH,
 * statistical and New Experiment windows without blocking. Each handler first copies the main
 * window's current width into MasterWidth. The static fields are shared by every window and by the
 * tests: licence entries, the settings folder, that width, and the New Experiment open flag, which
 * keeps a second New Experiment window from opening.
 */
namespace Melnevik
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The main window: a menu that opens each of the program's windows.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>Licence entries by feature; 1 means licensed. No code of the program sets one.</summary>
        public static int[] PasswordValid = new int[16];
        /// <summary>The folder of the settings files.</summary>
        public static string working_path = Application.StartupPath;
        public static int OpenSample = 0;
        /// <summary>
        /// Starts at 1200 and sets the main window's width in the constructor. From then on, each
        /// menu handler overwrites it with the width the main window has when clicked.
        /// </summary>
        public static int MasterWidth = 1200;
        /// <summary>
        /// Any nonzero value makes the New Experiment item do nothing. This class never sets it,
        /// and the tests expect 1 while that window is open and 0 after it closes.
        /// </summary>
        public static int NewExperimentIsOpened = 0;

        private MainMenu mainMenu1;
        private MenuItem menuItemWindows;
        private MenuItem menuItemProtocol;
        private MenuItem menuItemPSTH;
        private MenuItem menuItemStatistical;
        private MenuItem menuItemNewExperiment;

        public Form1()
        {
            mainMenu1 = new MainMenu();
            menuItemWindows = new MenuItem("Windows");
            menuItemProtocol = new MenuItem("Protocol", new EventHandler(menuItemProtocol_Click));
            menuItemPSTH = new MenuItem("PSTH Analysis", new EventHandler(menuItemPSTH_Click));
            menuItemStatistical = new MenuItem("Statistical Analysis", new EventHandler(menuItemStatistical_Click));
            menuItemNewExperiment = new MenuItem("New Experiment", new EventHandler(menuItemNewExperiment_Click));
            menuItemWindows.MenuItems.AddRange(new MenuItem[] { menuItemProtocol, menuItemPSTH, menuItemStatistical, menuItemNewExperiment });
            mainMenu1.MenuItems.Add(menuItemWindows);
            Menu = mainMenu1;
            Text = "Electrophysiology";
            Width = MasterWidth;
            Height = 200;
        }

        private void menuItemProtocol_Click(object sender, EventArgs e)
        {
            MasterWidth = Width;
            new Protocol().Show();
        }

        private void menuItemPSTH_Click(object sender, EventArgs e)
        {
            MasterWidth = Width;
            new OpenPSTH().Show();
        }

        private void menuItemStatistical_Click(object sender, EventArgs e)
        {
            MasterWidth = Width;
            new Statitical().Show();
        }

        private void menuItemNewExperiment_Click(object sender, EventArgs e)
        {
            // Returns before touching MasterWidth, so a refused click leaves the shared width
            // unchanged.
            if (NewExperimentIsOpened != 0) return;
            MasterWidth = Width;
            new NewExperiment().Show();
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for its dialogs and
        /// clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}

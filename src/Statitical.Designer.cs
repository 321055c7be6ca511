using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO.Ports; 
using System.Timers;
using System.Management;  



namespace Melnevik
{
    public partial class Statitical : System.Windows.Forms.Form
    {
		
		private System.Windows.Forms.HScrollBar hScrollBar1;

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

        VScrollBar vScrollBar1;
        ToolTip toolTip1;
        Label LblBaseLine;
        private System.Windows.Forms.ContextMenuStrip RightClickmnu;
        private System.Windows.Forms.ToolStripMenuItem SetBaseLineMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisableRowMenu;
        private System.Windows.Forms.Button SetBaseLinebutton1;
        private System.Windows.Forms.Label LblAna;
        private GroupBox group3;
        private PictureBox GeraphColumnPictureBox;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuExportTemp;
        private System.Windows.Forms.MenuItem menuImportTemp;
        private System.Windows.Forms.MenuItem menuItem6;
        private GroupBox group1;
        private ListBox Columnlist;
        private Label label1;
        private ListBox Resultlist;
        private Label lblrb;
        private TextBox SaveResultTextBox;
        private Label SaveResulFileNamelabel;
        private Button SaveResultbutton;
        private Label label4;
        private TextBox FileNametext;
        private Label label3;
        private Label label5;
        private TextBox CommentTextBox;
        private Button Savebutton;
        private Button button2;
        private Button Browsebutton;
        private Label label6;
        private ContextMenuStrip GeraphicMenu;
        private ToolStripMenuItem SaveAsPicMenu;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem ZoomMenu;
        private ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem enableRowToolStripMenuItem;
        private CheckBox HoldColumncheck;
        private GroupBox group2;
        private PictureBox GeraphRowPictureBox;
        private RadioButton group1radio2;
        private GroupBox groupBox2;
        private RadioButton group1radio1;
        private Label label7;
        private ListBox Rowlist;
        private CheckBox HoldRowcheck;
        private Label label8;
        private Label label9;
        private ComboBox ColumnToCombo;
        private ComboBox ColumnFromCombo;
        private PictureBox GeraphZoomPicture;
        private Button Meanbutton;
        private System.Windows.Forms.ToolStripMenuItem SimpelMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private CheckBox Offsetcheck;
        private Label label2;
        private GroupBox groupBox1;
        private TextBox HDimColumnTextBox;
        private TextBox VDimColumnTextBox;
        private Label label11;
        private Label label10;
        private CheckBox Percentcheck;
        private GroupBox groupBox3;
        private Label label12;
        private TextBox HDimRowTextBox;
        private Label label13;
        private TextBox VDimRowTextBox;
        private System.Windows.Forms.ToolStripMenuItem MeanAsBaseMenu;
        private Label lblBase;
        private MenuItem Addmenu;
        private ListBox StatisCombo;
        

        string[] ModeFile=new string[1];
        string[][] HeaderFile=new string[256][];
        string[][] StrColumnData=new string[256][];
        double[][] Data=new double[256][];
        string[] NameColumn=new string[256];
        double[][] AnalysisData=new double[256][];
        double[][] AnalysisMeanData=new double[256][];
        int[] EnabledColumn=new int[256];
        int[] RowEnabled=new int[256];
        int[] IndexData=new int[256];
        double[] MeanData=new double[256];
        double[][] MeanAddData=new double[9][];
        double[][] SDAddData=new double[9][];
        double[][] SEMAddData=new double[9][];
        double[] SDData=new double[256];
        double[] SEMData=new double[256];
        int[] HoldRow=new int[256];
        int[] HoldColumn=new int[256];
        int HoldMean=0;
        int SelRowGeraph=0;
        int SelColumnGeraph=0;
        int Step1=0;
        int Step2=1;
        double[] VScale=new double[256];
        double[] AnalysisVScale=new double[256];
        double[] minScale=new double[256];
        double[] maxScale=new double[256];
        double[] minData=new double[256];
        double[] maxData=new double[256];
        double HScaleHold=300;
        double VScaleHold=200;
        
        
        int GeraphRowW=0;
        int GeraphRowH=0;
        int GeraphColumnW=0;
        int GeraphColumnH=0;

        string PictureBoxSelected="";


        string SaveResultFileName;
        string SaveMean_SDFileName;
        public int ColumnNumbers;
        public int RowNumbers;
        public int OldColumnNumbers;
        public int OldRowNumbers;
        int IDi=0;
        int IDj=0;
        int RowNumber=0;
        int FileVersion;
        int lineRead;

        string Combo_SettingMode="";
        int VStep1=0;
        int VStep2=1;

        StatiticalScope STScope0=new StatiticalScope();
        StatiticalScope STScope1=new StatiticalScope();
        int formwidth=0;
        int c;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.LblBaseLine = new System.Windows.Forms.Label();
            this.LblAna = new System.Windows.Forms.Label();
            this.SetBaseLinebutton1 = new System.Windows.Forms.Button();
            this.RightClickmnu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetBaseLineMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MeanAsBaseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DisableRowMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.enableRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GeraphicMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ZoomMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.SimpelMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveAsPicMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.Addmenu = new System.Windows.Forms.MenuItem();
            this.GeraphZoomPicture = new System.Windows.Forms.PictureBox();
            this.group2 = new System.Windows.Forms.GroupBox();
            this.GeraphRowPictureBox = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Rowlist = new System.Windows.Forms.ListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ColumnFromCombo = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ColumnToCombo = new System.Windows.Forms.ComboBox();
            this.HoldRowcheck = new System.Windows.Forms.CheckBox();
            this.Offsetcheck = new System.Windows.Forms.CheckBox();
            this.Meanbutton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.HDimRowTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.VDimRowTextBox = new System.Windows.Forms.TextBox();
            this.group1 = new System.Windows.Forms.GroupBox();
            this.GeraphColumnPictureBox = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.group1radio1 = new System.Windows.Forms.RadioButton();
            this.group1radio2 = new System.Windows.Forms.RadioButton();
            this.HoldColumncheck = new System.Windows.Forms.CheckBox();
            this.Percentcheck = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.HDimColumnTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.VDimColumnTextBox = new System.Windows.Forms.TextBox();
            this.lblBase = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Columnlist = new System.Windows.Forms.ListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.StatisCombo = new System.Windows.Forms.ListBox();
            this.lblrb = new System.Windows.Forms.Label();
            this.Resultlist = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.FileNametext = new System.Windows.Forms.TextBox();
            this.Browsebutton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.Savebutton = new System.Windows.Forms.Button();
            // 
            // hScrollBar1, vScrollBar1: placed and shown when a file is opened
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(40, 340);
            this.hScrollBar1.Size = new System.Drawing.Size(1028, 20);
            this.hScrollBar1.Visible = false;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            this.vScrollBar1.Location = new System.Drawing.Point(1068, 40);
            this.vScrollBar1.Size = new System.Drawing.Size(20, 300);
            this.vScrollBar1.Visible = false;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            this.openFileDialog1.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // LblBaseLine, LblAna, SetBaseLinebutton1: placed at runtime
            // 
            this.LblBaseLine.Location = new System.Drawing.Point(1, 1);
            this.LblBaseLine.Size = new System.Drawing.Size(18, 18);
            this.LblBaseLine.Text = "B";
            this.LblBaseLine.Visible = false;
            this.LblAna.Location = new System.Drawing.Point(0, 362);
            this.LblAna.Size = new System.Drawing.Size(57, 29);
            this.LblAna.Text = "Analysis";
            this.LblAna.Visible = false;
            this.SetBaseLinebutton1.Location = new System.Drawing.Point(700, 12);
            this.SetBaseLinebutton1.Size = new System.Drawing.Size(90, 23);
            this.SetBaseLinebutton1.Text = "Set BaseLine";
            this.SetBaseLinebutton1.Click += new System.EventHandler(this.SetBaseLinebutton1_Click);
            // 
            // RightClickmnu: the menu of the table's rows
            // 
            this.SetBaseLineMenu.Text = "Set as Baseline";
            this.SetBaseLineMenu.Enabled = false;
            this.SetBaseLineMenu.Click += new System.EventHandler(this.SetBaseLineMenu_Click);
            this.MeanAsBaseMenu.Text = "Mean as Baseline";
            this.MeanAsBaseMenu.Click += new System.EventHandler(this.MeanAsBaseMenu_Click);
            this.DisableRowMenu.Text = "Disable Row";
            this.DisableRowMenu.Click += new System.EventHandler(this.DisableRowMenu_Click);
            this.enableRowToolStripMenuItem.Text = "Enable Row";
            this.enableRowToolStripMenuItem.Click += new System.EventHandler(this.enableRowToolStripMenuItem_Click);
            this.RightClickmnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetBaseLineMenu, this.MeanAsBaseMenu, this.toolStripSeparator1, this.DisableRowMenu, this.enableRowToolStripMenuItem});
            this.RightClickmnu.Opening += new System.ComponentModel.CancelEventHandler(this.RightClickmnu_Opening);
            // 
            // GeraphicMenu: the menu of the graphs
            // 
            this.ZoomMenu.Text = "Zoom In";
            this.ZoomMenu.Click += new System.EventHandler(this.ZoomMenu_Click);
            this.SimpelMenu.Text = "Simple";
            this.SimpelMenu.Click += new System.EventHandler(this.SimpelMenu_Click);
            this.SaveAsPicMenu.Text = "Save as Picture...";
            this.SaveAsPicMenu.Click += new System.EventHandler(this.SaveAsPicMenu_Click);
            this.toolStripMenuItem2.Text = "Save all Columns as Pictures...";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            this.GeraphicMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomMenu, this.SimpelMenu, this.toolStripSeparator2, this.SaveAsPicMenu, this.toolStripMenuItem2});
            // 
            // mainMenu1
            // 
            this.menuItem1.Text = "File";
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItem2, this.Addmenu });
            this.menuItem2.Text = "Open...";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            this.Addmenu.Text = "Add File...";
            this.Addmenu.Enabled = false;
            this.Addmenu.Click += new System.EventHandler(this.Addmenu_Click);
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // GeraphZoomPicture: over the whole form while zoomed
            // 
            this.GeraphZoomPicture.Location = new System.Drawing.Point(0, 10);
            this.GeraphZoomPicture.Size = new System.Drawing.Size(1000, 600);
            this.GeraphZoomPicture.BackColor = System.Drawing.Color.White;
            this.GeraphZoomPicture.ContextMenuStrip = this.GeraphicMenu;
            this.GeraphZoomPicture.Visible = false;
            this.GeraphZoomPicture.Click += new System.EventHandler(this.GeraphZoomPicture_Click);
            this.GeraphZoomPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GeraphZoomPicture_MouseDown);
            // 
            // group2: row analysis
            // 
            this.group2.Location = new System.Drawing.Point(20, 402);
            this.group2.Size = new System.Drawing.Size(440, 300);
            this.group2.Text = "Row Analysis";
            this.GeraphRowPictureBox.Location = new System.Drawing.Point(8, 16);
            this.GeraphRowPictureBox.Size = new System.Drawing.Size(424, 212);
            this.GeraphRowPictureBox.ContextMenuStrip = this.GeraphicMenu;
            this.GeraphRowPictureBox.Click += new System.EventHandler(this.GeraphRowPictureBox_Click);
            this.GeraphRowPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GeraphRowPictureBox_MouseDown);
            this.label7.Location = new System.Drawing.Point(8, 232);
            this.label7.Size = new System.Drawing.Size(100, 14);
            this.label7.Text = "Rows";
            this.Rowlist.Location = new System.Drawing.Point(8, 248);
            this.Rowlist.Size = new System.Drawing.Size(100, 46);
            this.Rowlist.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.Rowlist.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.label8.Location = new System.Drawing.Point(116, 236);
            this.label8.Size = new System.Drawing.Size(34, 14);
            this.label8.Text = "From";
            this.ColumnFromCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColumnFromCombo.Location = new System.Drawing.Point(150, 233);
            this.ColumnFromCombo.Size = new System.Drawing.Size(70, 21);
            this.ColumnFromCombo.SelectedIndexChanged += new System.EventHandler(this.ColumnFromCombo_SelectedIndexChanged);
            this.label9.Location = new System.Drawing.Point(226, 236);
            this.label9.Size = new System.Drawing.Size(24, 14);
            this.label9.Text = "To";
            this.ColumnToCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColumnToCombo.Location = new System.Drawing.Point(250, 233);
            this.ColumnToCombo.Size = new System.Drawing.Size(70, 21);
            this.ColumnToCombo.SelectedIndexChanged += new System.EventHandler(this.ColumnToCombo_SelectedIndexChanged);
            this.HoldRowcheck.Location = new System.Drawing.Point(116, 264);
            this.HoldRowcheck.Size = new System.Drawing.Size(56, 20);
            this.HoldRowcheck.Text = "Hold";
            this.HoldRowcheck.Checked = true;
            this.HoldRowcheck.CheckedChanged += new System.EventHandler(this.HoldRowcheck_CheckedChanged);
            this.Offsetcheck.Location = new System.Drawing.Point(172, 264);
            this.Offsetcheck.Size = new System.Drawing.Size(60, 20);
            this.Offsetcheck.Text = "Offset";
            this.Offsetcheck.CheckedChanged += new System.EventHandler(this.Offsetcheck_CheckedChanged);
            this.Meanbutton.Location = new System.Drawing.Point(250, 262);
            this.Meanbutton.Size = new System.Drawing.Size(70, 23);
            this.Meanbutton.Text = "Mean";
            this.Meanbutton.Click += new System.EventHandler(this.Meanbutton_Click);
            this.groupBox3.Location = new System.Drawing.Point(330, 228);
            this.groupBox3.Size = new System.Drawing.Size(102, 66);
            this.groupBox3.Text = "Dimensions";
            this.label12.Location = new System.Drawing.Point(6, 19);
            this.label12.Size = new System.Drawing.Size(16, 14);
            this.label12.Text = "H";
            this.HDimRowTextBox.Location = new System.Drawing.Point(24, 16);
            this.HDimRowTextBox.Size = new System.Drawing.Size(72, 20);
            this.HDimRowTextBox.TextChanged += new System.EventHandler(this.HDimRowTextBox_TextChanged);
            this.label13.Location = new System.Drawing.Point(6, 43);
            this.label13.Size = new System.Drawing.Size(16, 14);
            this.label13.Text = "V";
            this.VDimRowTextBox.Location = new System.Drawing.Point(24, 40);
            this.VDimRowTextBox.Size = new System.Drawing.Size(72, 20);
            this.VDimRowTextBox.TextChanged += new System.EventHandler(this.VDimRowTextBox_TextChanged);
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] { this.label12, this.HDimRowTextBox, this.label13, this.VDimRowTextBox });
            this.group2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GeraphRowPictureBox, this.label7, this.Rowlist, this.label8, this.ColumnFromCombo, this.label9, this.ColumnToCombo,
            this.HoldRowcheck, this.Offsetcheck, this.Meanbutton, this.groupBox3});
            // 
            // group1: column analysis
            // 
            this.group1.Location = new System.Drawing.Point(465, 402);
            this.group1.Size = new System.Drawing.Size(600, 350);
            this.group1.Text = "Column Analysis";
            this.GeraphColumnPictureBox.Location = new System.Drawing.Point(8, 16);
            this.GeraphColumnPictureBox.Size = new System.Drawing.Size(424, 212);
            this.GeraphColumnPictureBox.ContextMenuStrip = this.GeraphicMenu;
            this.GeraphColumnPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GeraphColumnPictureBox_MouseDown);
            this.groupBox2.Location = new System.Drawing.Point(440, 10);
            this.groupBox2.Size = new System.Drawing.Size(152, 62);
            this.groupBox2.Text = "Mode";
            this.group1radio1.Location = new System.Drawing.Point(8, 16);
            this.group1radio1.Size = new System.Drawing.Size(140, 20);
            this.group1radio1.Text = "Mean_SD";
            this.group1radio1.Checked = true;
            this.group1radio1.CheckedChanged += new System.EventHandler(this.group1radio1_CheckedChanged);
            this.group1radio2.Location = new System.Drawing.Point(8, 38);
            this.group1radio2.Size = new System.Drawing.Size(140, 20);
            this.group1radio2.Text = "Relative to Baseline";
            this.group1radio2.CheckedChanged += new System.EventHandler(this.group1radio2_CheckedChanged);
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.group1radio1, this.group1radio2 });
            this.HoldColumncheck.Location = new System.Drawing.Point(448, 78);
            this.HoldColumncheck.Size = new System.Drawing.Size(56, 20);
            this.HoldColumncheck.Text = "Hold";
            this.HoldColumncheck.CheckedChanged += new System.EventHandler(this.HoldGeraph_CheckedChanged);
            this.Percentcheck.Location = new System.Drawing.Point(510, 78);
            this.Percentcheck.Size = new System.Drawing.Size(80, 20);
            this.Percentcheck.Text = "Percent";
            this.groupBox1.Location = new System.Drawing.Point(440, 102);
            this.groupBox1.Size = new System.Drawing.Size(152, 66);
            this.groupBox1.Text = "Dimensions";
            this.label11.Location = new System.Drawing.Point(6, 19);
            this.label11.Size = new System.Drawing.Size(16, 14);
            this.label11.Text = "H";
            this.HDimColumnTextBox.Location = new System.Drawing.Point(24, 16);
            this.HDimColumnTextBox.Size = new System.Drawing.Size(120, 20);
            this.HDimColumnTextBox.TextChanged += new System.EventHandler(this.HDimColumnTextBox_TextChanged);
            this.label10.Location = new System.Drawing.Point(6, 43);
            this.label10.Size = new System.Drawing.Size(16, 14);
            this.label10.Text = "V";
            this.VDimColumnTextBox.Location = new System.Drawing.Point(24, 40);
            this.VDimColumnTextBox.Size = new System.Drawing.Size(120, 20);
            this.VDimColumnTextBox.TextChanged += new System.EventHandler(this.VDimColumnTextBox_TextChanged);
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label11, this.HDimColumnTextBox, this.label10, this.VDimColumnTextBox });
            this.lblBase.Location = new System.Drawing.Point(440, 176);
            this.lblBase.Size = new System.Drawing.Size(152, 14);
            this.lblBase.Text = "Baseline: Not Selected";
            this.label1.Location = new System.Drawing.Point(8, 232);
            this.label1.Size = new System.Drawing.Size(100, 14);
            this.label1.Text = "Columns";
            this.Columnlist.Location = new System.Drawing.Point(8, 248);
            this.Columnlist.Size = new System.Drawing.Size(100, 95);
            this.Columnlist.SelectedIndexChanged += new System.EventHandler(this.Columnlist_SelectedIndexChanged);
            this.label6.Location = new System.Drawing.Point(114, 232);
            this.label6.Size = new System.Drawing.Size(110, 14);
            this.label6.Text = "Statistics";
            this.StatisCombo.Location = new System.Drawing.Point(114, 248);
            this.StatisCombo.Size = new System.Drawing.Size(110, 95);
            this.StatisCombo.SelectedIndexChanged += new System.EventHandler(this.StatisCombo_SelectedIndexChanged);
            this.lblrb.Location = new System.Drawing.Point(230, 232);
            this.lblrb.Size = new System.Drawing.Size(124, 14);
            this.lblrb.Text = "Relative to Baseline";
            this.Resultlist.Location = new System.Drawing.Point(230, 248);
            this.Resultlist.Size = new System.Drawing.Size(124, 95);
            this.label4.Location = new System.Drawing.Point(362, 232);
            this.label4.Size = new System.Drawing.Size(200, 14);
            this.label4.Text = "Result File";
            this.FileNametext.Location = new System.Drawing.Point(362, 248);
            this.FileNametext.Size = new System.Drawing.Size(196, 20);
            this.Browsebutton.Location = new System.Drawing.Point(562, 247);
            this.Browsebutton.Size = new System.Drawing.Size(30, 22);
            this.Browsebutton.Text = "...";
            this.Browsebutton.Click += new System.EventHandler(this.Browsebutton_Click);
            this.label3.Location = new System.Drawing.Point(362, 274);
            this.label3.Size = new System.Drawing.Size(200, 14);
            this.label3.Text = "Comment";
            this.CommentTextBox.Location = new System.Drawing.Point(362, 290);
            this.CommentTextBox.Size = new System.Drawing.Size(230, 20);
            this.Savebutton.Location = new System.Drawing.Point(362, 318);
            this.Savebutton.Size = new System.Drawing.Size(110, 25);
            this.Savebutton.Text = "Save Mean_SD";
            this.Savebutton.Click += new System.EventHandler(this.Savebutton_Click);
            this.group1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GeraphColumnPictureBox, this.groupBox2, this.HoldColumncheck, this.Percentcheck, this.groupBox1, this.lblBase,
            this.label1, this.Columnlist, this.label6, this.StatisCombo, this.lblrb, this.Resultlist,
            this.label4, this.FileNametext, this.Browsebutton, this.label3, this.CommentTextBox, this.Savebutton});
            // 
            // Statitical
            // 
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1190, 760);
            this.Menu = this.mainMenu1;
            this.Text = "Statistical Analysis";
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GeraphZoomPicture, this.hScrollBar1, this.vScrollBar1, this.LblBaseLine, this.LblAna, this.SetBaseLinebutton1, this.group2, this.group1});
            this.Load += new System.EventHandler(this.Statitical_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Statitical_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Statitical_FormClosed);
        }

        #endregion
    }
}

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
    }
}

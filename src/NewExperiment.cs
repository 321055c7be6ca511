/*
 * Draws an experiment's analysis plots and prepares its spike-clustering display, using
 * histograms, scales and cluster records held by DataAq. PSTHRefresh, ISIRefresh and
 * FrequencyRefresh each pick a display window from a DataAq selector. Each draws that window's
 * data onto an off-screen surface and puts the matching bitmap in its picture box only while its
 * tab is selected. ISIRefresh and FrequencyRefresh may raise a scale stored on DataAq, which later
 * calls then use. initialClustering resets DataAq's sorting and cluster state before a clustering
 * run. ShowCluster and drawFastData then draw axes once, guarded by the form's StartCluster flag,
 * and add scatter points to the shared cluster bitmap.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace Melnevik
{
    public partial class NewExperiment : System.Windows.Forms.Form
    {

        public int n500=0;
        public int SampleNumbers=0;
        public string[]  EventString;
        /// <summary>
        /// Supplies every histogram, scale and cluster record that the drawing methods read and
        /// adjust; it is dereferenced without a null check, so it must be assigned before any
        /// refresh or clustering method is called.
        /// </summary>
        public DataAcquisition DataAq;
        public SBscope[] Scope;
        public SBscope[] ClusteringScope;
        public SBscope[] BarScope;
        public int mincova1Index = 0;
        public int mincova2Index = 0;
        public int OldWritePointer=0;
        /// <summary>
        /// These are this form's own fields; initialClustering reads and writes the same-named
        /// fields on DataAq, not these.
        /// </summary>
        public int WinCluster = 1;
        public int NonCluster = 1;
        public int ShowPSTH = 0;
        public int HoldCluste = 0;
        public int ScaleConfig = 0;

        Label label19;
        TextBox textBox_scale;
        public int WScreen;
        /// <summary>
        /// Static, so every instance of this form shares one demo buffer and one reader.
        /// </summary>
        public static short[] DemoBuffer;
        public static BinaryReader DemoFileReader;
        public FileStream DemoFile;
        private VScrollBar vScrollBar1;
        private Label current_trial_number_label;
        private Label EnabledProtocolslabel;
        /// <summary>
        /// These four values are static and shared by all instances of the form.
        /// </summary>
        public static uint height;
        public static uint trial_numbers;
        public static uint trial_period;
        public static uint recording_time;
        

        private double[] Omega = new double[4];

        public StreamWriter[] EventWriter = new StreamWriter[1];
        public int[] Event = new int[10];
        public string[] EventComment = new string[10];
        public int[]  EventValue = new int[10];
        public byte HardwareEvents = 0;
        
        public byte LastHardwareEvents = 0;
        private Label label8;
        private TextBox ShowFromtextBox;
        private Label label7;
        private Label label10;
        int[] BarScopeParameter = new int[3];
        private Label CovaLbl;
        private Button button1;
        private Label lblys;
        private TextBox txtScalePC1;
        private Label lblxs;
        private TextBox txtScalePC2;
        private Label lblx;
        private Label lbly;
        private GroupBox groupBox8;
        private Label LblPC3;
        private Button PC3button;
        private Label LblallScale;
        private Label LblPC2;
        private Label LblPC1;
        private Label label17;
        private Label label16;
        private ListBox FeatureslistBox;
        private Button PC2button;
        private Button PC1button;
        private ContextMenuStrip RightClickmnu;
        private Label TimeElapsedtlabel;
        /// <summary>
        /// Per-cluster controls indexed by cluster number; initialClustering only touches entries 0
        /// to 8 of LblCluster, picBoxC and lblInfoC.
        /// </summary>
        Label[] LblCluster = new Label[10];
        Label[] LblCenter = new Label[10];
        Label[] lblInfoC = new Label[10];
        PictureBox[] picBoxC = new PictureBox[10];
        CheckBox[] removeCheck = new CheckBox[10];
        public int[] ClusterSelect = new int[10];
        public int SelectedClusterNumber = 0;
        private ToolStripMenuItem addClusterMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem ZoomMenu;
        private ToolStripMenuItem SavePictureMenu;
        private ToolStripSeparator toolStripSeparator2;
        private PictureBox pictureBoxElapsedTime;
        private ToolStripMenuItem RemoveClusterMenu;
        Label ActiveProtocollabel;
        public LoadSortingInfo_[] LoadSortingInfo = new LoadSortingInfo_[10]; //For loading clustering setting
        
        int Sortingupdate = 0;
        int endupdate = 0;
        /// <summary>
        /// irefresh is 1 only while drawFastData is plotting a point; numrefresh counts plotted
        /// calls up to 10000 before the bitmap is pushed to the screen.
        /// </summary>
        int irefresh = 0;
        int numrefresh = 0;
        /// <summary>
        /// Reset to 0 by initialClustering whenever the clusters are not being kept.
        /// </summary>
        int numremoveC=0;
        int RemoveToAdd = 0;
        int Window1Frequency = 0;
        int Window2Frequency = 0;
        int Max = 0;
        int SpikeCount0 = 0;
        int SpikeCount1 = 0;
        int SpikeError = 0;
        /// <summary>
        /// 0 until ShowCluster or drawFastData first draws the clustering axes; this is the form's
        /// own flag, separate from DataAq.StartCluster, which initialClustering sets.
        /// </summary>
        public int StartCluster = 0;
        public int NumbersSignal = 0;

        MyGraphics g1 = new MyGraphics(984, 211);

        /// <summary>
        /// Six 1-px pens, in order dark grey, pure green, yellow, pure blue, black and white.
        /// </summary>
        Pen pg = new Pen(Color.FromArgb(60, 60, 60), 1);
        Pen pr = new Pen(Color.FromArgb(0, 255, 0), 1);
        Pen py = new Pen(Color.Yellow, 1);
        Pen pb = new Pen(Color.FromArgb(0, 0, 255), 1);
        Pen pbl = new Pen(Color.Black, 1);
        Pen pw = new Pen(Color.White, 1);

        double eigen = 0;
        double eigen0 = 0;
        double eigen1 = 0;
        double[,] eigenvector = new double[2, 2];

        public int[] ControlTextPositions = new int[30];
        public int[] ControlTextLengths = new int[30];
        public string[] ControlText = new string[30];
        MyGraphics g7 = new MyGraphics(500, 140);  
        MyGraphics g12 = new MyGraphics(1050, 140);

        public int DigitalScopeOfssetMin = 70;
        public int DigitalScopeHeightMin = 280;
        public int DigitalScopeOfsset0 = 70;
        public int DigitalScopeHeight0 = 280;
        public int DigitalScopeOfsset1 = 70;
        public int DigitalScopeHeight1 = 280;
        public Color[] color1 = new Color[30];
        public Color[] DefaultColor = new Color[30];
        public int show_pointer = 0;
        public int show_pointer_limit = 10;
        public int PSTHchannel=0;
        byte channel1=1;
        byte channel2=0;
        public int AngleCounter = 0;
        public int OldAngle1 = 0;
        public int OldAngle2 = 0;
        public int GraphsOff = 1;
        public Int16 VerticalOffset = 0;
        public double[] ScopeVD = new double[10];
        public string[] ScopeVDt = new string[10];
        public double[] ScopeTD = new double[20];
        public double[] Scope2TD = new double[20];
        public double[] Scope3TD = new double[20];
        public string[] ScopeTDt = new string[20];
        public string[] Scope2TDt = new string[20];
        public string[] Scope3TDt = new string[20];
        public int[] ScopeShowLimit = new int[20];
        public int AudioSource = 1;
        public string SystemMessage = "";
        /// <summary>
        /// A dashed separator with a CR/LF pair on both sides.
        /// </summary>
        public string LineString = "\r\n-------------------------------------------------------------- \r\n";
        string[] ConfigStr = new string[1000];
        public int error = 0;   
        public int stimError = 0;
        /// <summary>
        /// The starting value -1 is the same sentinel that PSTHRefresh, ISIRefresh and
        /// FrequencyRefresh take to mean DataAq.ActiveProtocol.
        /// </summary>
        public int PSTHprotocolNumber = -1;


        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label39;
        private TextBox EventBox;
        private GroupBox groupBox3;
        private Label label2;
        private Label label40;
        private TextBox EventtextBox;
        private ComboBox Eventcombo;
        private Label label4;
        private Button Eventbutton;
        private Label MessageLabel;
        private Label label6;
        private GroupBox groupBox6;
        private Button FastOpenButton;
        private RadioButton Showradio2;
        private RadioButton Showradio1;
        private CheckBox clusterLoadCheck;
        private GroupBox Clusteringgroup;
        private Button LoadClusterBrowsebutton;
        private TextBox LoadClustertxtBox;
        private Button StopeClusterbutton;
        private TabControl tabControl1;
        private TabPage Settingtab;
        private TabPage ClusteringOptions;
        private TabPage ShowClustering;
        private Label label15;
        private GroupBox groupInfo;
        private PictureBox ClusteringPicBox;
        private GroupBox groupBox9;
        private CheckBox dimPlancheckBox;
        private Button ImportClustersbutton;
        private CheckBox WincheckBox;
        private CheckBox HoldcheckBox;
        private Button ExportClusterbutton;
        private TabPage PSTH;
        private PictureBox PSTHpictureBox;
        private GroupBox groupBox2;
        private Label label14;
        private Label label13;
        private Label label12;
        private GroupBox groupBox1;
        private Label LblStatus;
        private Label label11;
        private Label label5;
        private Button Stopbutton;
        private Button Pausebutton;
        private Label label3;
        private Button Demobutton;
        private Button NextDemobutton;
        private Button BackDemobutton;
        private RadioButton SignalType32bit;
        private RadioButton SignalType16bit;
        private Label label9;
        private GroupBox PSTHgroupBox;
        private ComboBox PSTHClustercombo;
        TextBox textBox_BS;
        private GroupBox groupBox5;
        private GroupBox groupBox4;
        private NumericUpDown StepValuenumericUpDown;
        private Button MicrodriveDownButton;
        private Button MicrodriveUpButton;
        private GroupBox ProtocolGroup;
        private Button BrowseProtocolbutton;
        private Button MakePatternButton;
        private NumericUpDown ProtocolnumericUpDown;
        private CheckBox ProtocolcheckBox;
        private TextBox RFNBox;
        private Button Browsefilebutton;
        private TextBox SFNBox;
        private CheckBox SavePSTHcheck;
        private Label LblRegister;
        private Label LblRegister2;
        private TabPage ISITab;
        private PictureBox ISIpictureBox;
        private GroupBox groupBox10;
        private CheckBox checkBox1;
        private Label label20;
        private ComboBox ISIClustercombo;
        NumericUpDown Stim2NumericUpDown;
        NumericUpDown Stim1NumericUpDown;
        private OpenFileDialog openFileDialog2;
        private Label lblMaxISI;
        private SaveFileDialog saveFileDialog2;
        private Label lblISI;


        private TabPage FrequencyPower;
        private GroupBox groupBox11;
        private CheckBox checkBox2;
        private Label label21;
        private ComboBox FreaClustercombo;
        private PictureBox FrequencypictureBox;


        private Button inversbutton;
        private CheckBox ScaleConfigeurcheckBox;



        /// <summary>
        /// Builds the form's controls; DataAq and the drawing surfaces used below must be set
        /// before any refresh method runs.
        /// </summary>
        public NewExperiment()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Redraws the PSTH of display window DataAq.ShowPSTH for the given protocol, where -1
        /// means DataAq.ActiveProtocol. It draws axes with scaled labels and sums the protocol's
        /// per-ms counts into bins of BinSize ms from TimeFrom up to TrialPeriod. Each bin is drawn
        /// as a one-px bar Scale times its count high. It may write corrected Scale and BinSize
        /// values back to the protocol.
        /// </summary>
        public void PSTHRefresh(int ProtocolNumber)
        {
            int i, t, win;
            // One row per display window and 1000 bins, so win must lie in 0..8.
            int[,] k = new int[9, 1000];
            int Vpos, Width;
            int hpos;
            int j;


            if (ProtocolNumber == -1)
                ProtocolNumber = DataAq.ActiveProtocol;


            // A lone "." in the scale box resets the protocol's Scale to 1.
            if (textBox_scale.Text == ".") DataAq.Protocol[ProtocolNumber].Scale = 1;


            // Scale divides the y-axis labels below, so a zero or negative value is replaced by 1
            // before use.
            if (DataAq.Protocol[ProtocolNumber].Scale <= 0)
                DataAq.Protocol[ProtocolNumber].Scale = 1;

            win = DataAq.ShowPSTH;
            Vpos = PSTHpictureBox.Height;
            Width = PSTHpictureBox.Width;
            PSTH1dc[win].DrawString("PSTH Win" + Convert.ToString(win), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 10, 10);
            PSTH1dc[win].Clear(System.Drawing.Color.White);
            hpos = 0;
            for (i = 1; i <= 10; i++)
            {
                // Ten y-ticks are spaced (Vpos-14)/10 px apart upward from Vpos-36; with Vpos 300,
                // tick 1 sits at y 264 and tick 10 at 264 - 2574/10 = 7. Each label is
                // (Vpos-45)*i/10 divided by Scale, so with Scale 2 tick 10 reads 255/2 = 127.5.
                hpos = Vpos - 36 - (i - 1) * (Vpos - 14) / 10;
                PSTH1dc[win].DrawString(WSI.ConverToString((Vpos - 45) * i * 0.1 / DataAq.Protocol[ProtocolNumber].Scale, 2), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 2, hpos - 5);
                PSTH1dc[win].DrawLine(new Pen(Color.Red), 29, hpos, 25, hpos);
            }

            // The x-axis runs along y = Vpos-15 and the y-axis along x = 29; bars grow upward from
            // the x-axis.
            PSTH1dc[win].DrawLine(new Pen(Color.Red), 29, Vpos - 15, 1000, Vpos - 15);
            PSTH1dc[win].DrawLine(new Pen(Color.Red), 29, 1, 29, Vpos - 12);

            // Fifteen ticks 100 px apart; each marks TimeFrom (ms shown as seconds) plus
            // BinSize*i/10, with the BinSize of the protocol being drawn.
            for (i = 0; i < 15; i++)
            {
                PSTH1dc[win].DrawLine(new Pen(Color.Red), 29 + 100 * i, Vpos - 15, 29 + 100 * i, Vpos - 10);
                if (i == 0) PSTH1dc[win].DrawString(WSI.ConverToString(DataAq.Protocol[ProtocolNumber].TimeFrom / 1000.0 + DataAq.Protocol[ProtocolNumber].BinSize * i / 10.0, 3) + "S",
                    new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 28 + i * 100, Vpos - 11);
                else PSTH1dc[win].DrawString(WSI.ConverToString(DataAq.Protocol[ProtocolNumber].TimeFrom / 1000.0 + DataAq.Protocol[ProtocolNumber].BinSize * i / 10.0, 3),
                    new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 28 + i * 100, Vpos - 11);
            }

            
            hpos=0;
            // Only row win of k is used, so only that row is cleared; the other eight rows stay
            // zero from allocation.
            for (t = 0; t < 1000; t++)
            {
                k[win, t] = 0;
            }
            // Bin 0 starts at the "Show from" time TimeFrom, which the axis labels also start at.
            t = DataAq.Protocol[ProtocolNumber].TimeFrom;
            // i counts ms from 0 while t indexes PSTH[win] from TimeFrom. With TimeFrom 100,
            // TrialPeriod 200 and BinSize 5, i runs 0..99: bin 0 sums PSTH[win][100..104] and bin
            // 19 sums [195..199]. If TimeFrom is not below TrialPeriod, no bin is filled.
            for (i = 0; t < DataAq.Protocol[ProtocolNumber].TrialPeriod; i++)
            {
               
                // BinSize is the divisor in both the / and the % below, so a zero is written back
                // to the protocol as 1.
                if (DataAq.Protocol[ProtocolNumber].BinSize == 0) DataAq.Protocol[ProtocolNumber].BinSize = 1;
                hpos = i / DataAq.Protocol[ProtocolNumber].BinSize;
                // Every later ms piles into bin 700, which keeps hpos inside k's 1000 columns; the
                // drawing loop below shows bins 0..699 only.
                if (hpos > 700) hpos = 700;
                // The bin is zeroed at each multiple of this protocol's bin size, so it starts
                // fresh.
                if (i % DataAq.Protocol[ProtocolNumber].BinSize == 0) k[win, hpos] = 0;
               
                k[win, hpos] = k[win, hpos] + DataAq.Protocol[ProtocolNumber].PSTH[win][t];
                t++;
            }

            for (i = 0; i < 700; i++)
            {
                // Bin i is a vertical line at x = i+29, rising Scale*k px from the axis; a count
                // of 12 at Scale 2 gives a 24 px bar.
                PSTH1dc[win].DrawLine(new Pen(Color.Black), i+29, Vpos-15, i + 29, Vpos-15 - (float)DataAq.Protocol[ProtocolNumber].Scale * k[win, i]);

            }
            // The window's bitmap is placed in the picture box only while the tab at index 3 is
            // selected; otherwise the drawing stays off screen.
            if (tabControl1.SelectedIndex == 3)
            {
                PSTHpictureBox.Image = bPSTH1dc[DataAq.ShowPSTH];
                PSTHpictureBox.Enabled = false;
            }
        }

        /// <summary>
        /// Redraws the interval histogram of window DataAq.ShowISI for the given protocol, where -1
        /// means the active one. It reads 1000 one-ms entries from Protocol.ISI[win] and finds
        /// their peak. It may then raise the shared DataAq.ISIScale so the peak fits about 220 px,
        /// and plots the entries divided by that scale as a green line. It also makes the picture
        /// box visible and brings it to the front.
        /// </summary>
        public void ISIRefresh(int ProtocolNumber)
        {
            ISIpictureBox.Visible = true;
            ISIpictureBox.BringToFront();
            int i, t, win;
            int[,] k = new int[9, 1000];
            int Vpos, Width;
            int hpos;
            int j,a; 
            double ISIScale;
            int y_max=0,y_index=0, y_oldValue,y_value;
            int ypos;
            int yvalue;



            if (ProtocolNumber == -1)
                ProtocolNumber = DataAq.ActiveProtocol;

            // win selects both the drawing surface ISIdc[win] and the row of Protocol.ISI that is
            // read.
            win = DataAq.ShowISI;
            Vpos = ISIpictureBox.Height;
            Width = ISIpictureBox.Width;
            ISIdc[win].DrawString("ISI Win" + Convert.ToString(win), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 10, 10);
            ISIdc[win].Clear(System.Drawing.Color.White);

            ISIdc[win].DrawLine(new Pen(Color.Red), 29, Vpos - 17, 1000, Vpos - 17);
            ISIdc[win].DrawLine(new Pen(Color.Red), 29, 1, 29, Vpos - 14);

            // Tick marks are 10 px (10 ms) apart, and every tenth carries its label in ms.
            for (i = 0; i < 100; i++)
            {
                ISIdc[win].DrawLine(new Pen(Color.Red), 29 + 10 * i, Vpos - 17, 29 + 10 * i, Vpos - 12);
                ISIdc[win].DrawString(WSI.ConverToString(i * 100, 0),
                    new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 28 + i * 100, Vpos - 11);
            }


            y_max = 0;
            y_index = 0;
            ISIScale = DataAq.ISIScale;

            // Scans the entries, one a ms, for the peak, keeping its value in y_max and its index
            // in y_index; the peak is shown in lblMaxISI.
            for (j = 0; j < 1000; j++)
            {
                y_value = DataAq.Protocol[ProtocolNumber].ISI[win][j];
                // The test is strict, so ties keep the first index; with all entries zero the
                // label reads "0:0".
                if (y_value > y_max)
                {
                    y_max = y_value;
                    y_index = j;

                }


            }
            // A candidate scale of y_max/220 is taken when the peak times the current scale
            // exceeds 220; for example, a peak of 440 with scale 1 gives 440 > 220, so the
            // candidate is 2.0.
            if ((y_max * DataAq.ISIScale) > 220) ISIScale = y_max / 220.0;
            lblMaxISI.Text = Convert.ToString(y_index) + ":" + Convert.ToString(y_max);
            // DataAq.ISIScale is only raised here, never lowered, so it keeps the largest scale
            // seen across calls and windows; in the example it becomes 2 and the 440 peak plots
            // 220 px high.
            if (DataAq.ISIScale < ISIScale)
            {

                DataAq.ISIScale = ISIScale;

            }



            ypos = 0;
            for (i = 1; i < 11; i++)
            {
                ypos = Vpos - 36 - (i - 1) * (Vpos - 14) / 10;
                // Labels are (Vpos-45)*i/10 times the stored scale, truncated to int; with Vpos
                // 300 and scale 2, tick 10 reads 510.
                yvalue = (int)((Vpos - 45) * i * 0.1f * DataAq.ISIScale);
                ISIdc[win].DrawString(WSI.ConverToString(yvalue, 0), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 2, ypos - 5);
                ISIdc[win].DrawLine(new Pen(Color.Red), 29, ypos, 25, ypos);
            }

            // The first point is taken unscaled from entry 0; each later point is entry a+1
            // divided by the scale, drawn at x = 29 + (a+1), one px a ms.
            y_oldValue = DataAq.Protocol[ProtocolNumber].ISI[win][0];
            for (a = 0; a < 999; a++)
            {
                y_value = (int)(DataAq.Protocol[ProtocolNumber].ISI[win][a + 1] / DataAq.ISIScale);

                // Each step draws a one-px black mark at the previous value, then a green segment
                // from it to the next value one px to the right.
                ISIdc[win].DrawLine(new Pen(Color.Black), (float)(a + 29), (float)(Vpos - 17 -  y_oldValue), (float)(a + 29), (float)(Vpos - 17 - y_oldValue + 1));
                ISIdc[win].DrawLine(new Pen(Color.Green), (float)(a + 29), (float)(Vpos - 17 - y_oldValue), (float)(a + 30), (float)(Vpos - 17 - y_value));
                y_oldValue = y_value;
            }
            // Tab index 4 is the one that shows this bitmap.
            if (tabControl1.SelectedIndex == 4)
            {
                ISIpictureBox.Image = bISIdc[DataAq.ShowISI];
                ISIpictureBox.Enabled = false;
            }
        }

        /// <summary>
        /// Redraws the frequency-power bars of window DataAq.ShowFrequencyPower. It draws an x-axis
        /// with 100 ticks 5 px apart, labelling every tenth with its index. It then draws a bar at
        /// x = 29 + 5*j for each positive entry j from 1 to 99 of Clusterinfo[win].frequencyPower,
        /// scaled by the shared DataAq.FreqScael.
        /// </summary>
        public void FrequencyRefresh(int ProtocolNumber)
        {
            FrequencypictureBox.Visible = true;
            FrequencypictureBox.BringToFront();
            int i, win;
            int Vpos, Width;
            int j,max,index,val;
            int ypos;
            int yvalue;
            double FreqScale;
            if (ProtocolNumber == -1)
            ProtocolNumber = DataAq.ActiveProtocol;

            // win indexes the surface Freqdc, the cluster record Clusterinfo and, at the end, the
            // bitmap bFreqdc.
            win = DataAq.ShowFrequencyPower;
            Vpos = FrequencypictureBox.Height;
            Width = FrequencypictureBox.Width;
            Freqdc[win].DrawString("Frequency Win" + Convert.ToString(win), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 10, 10);
            Freqdc[win].Clear(System.Drawing.Color.White);

            // The x-axis lies at y = Vpos-20 and ends two px short of the box width.
            Freqdc[win].DrawLine(new Pen(Color.Red), 29, Vpos - 20, Width - 2, Vpos - 20);
            Freqdc[win].DrawLine(new Pen(Color.Red), 29, 1, 29, Vpos - 10);

            for (i = 0; i < 100; i++)
            {
                // Every tenth tick is 5 px long and labelled with its index i; the others are 2 px
                // long.
                if (i % 10 == 0)
                {
                    Freqdc[win].DrawLine(new Pen(Color.Red), 29 + i * 5, Vpos - 20, 29 + i * 5, Vpos - 15);
                    Freqdc[win].DrawString(WSI.ConverToString( i,0), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 28 + i * 5, Vpos - 14);


                }
                else
                Freqdc[win].DrawLine(new Pen(Color.Red), 29 + i * 5, Vpos - 20, 29 + i * 5, Vpos - 18);
            }


            max = 0;
            index = 0;
            FreqScale = DataAq.FreqScael;

            for (j = 0; j < 500; j++)
            {
                val = 0;
                if (val > max)
                {
                    max = val;
                    index = j;

                }

            }
            // The peak scan above never raises max above zero, so this test does not change
            // FreqScale.
            if ((max * DataAq.FreqScael) > 220) FreqScale = max / 220.0;
            // As with ISIScale, the shared DataAq.FreqScael is only ever raised here.
            if (DataAq.FreqScael < FreqScale)
            {
                DataAq.FreqScael = FreqScale;

            }



            ypos = 0;
            for (i = 1; i < 11; i++)
            {
                ypos = Vpos - 36 - (i - 1) * (Vpos - 14) / 10;
                // The tick labels are the bars' heights divided by their gain of 10 / FreqScael.
                yvalue = (int)((Vpos - 45) * i * 0.1f * DataAq.FreqScael);
                Freqdc[win].DrawString(WSI.ConverToString(yvalue/10, 0), new Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Red), 2, ypos - 5);
                Freqdc[win].DrawLine(new Pen(Color.Red), 29, ypos, 25, ypos);
            }
            for (j = 1; j < 100; j++)
            {
            // Only positive entries are drawn; entry 0 and entries past 99 are never shown.
            if (DataAq.Clusterinfo[win].frequencyPower[j] > 0)
            {
                // Bar height is power*10/FreqScael; a power of 33 with FreqScael 2 gives a 165 px
                // bar.
                val = (int)(DataAq.Clusterinfo[win].frequencyPower[j] * 10 / DataAq.FreqScael);
                int x = 29 + j * 5;
                Freqdc[win].DrawLine(new Pen(Color.Black), x, Vpos-20, x, Vpos - 20 -val );
            }
            }
            
            // Tab index 5 is the one that shows this bitmap.
            if (tabControl1.SelectedIndex == 5)
            {
                FrequencypictureBox.Image = bFreqdc[DataAq.ShowFrequencyPower];
                FrequencypictureBox.Enabled = false;
            }
        }



        /// <summary>
        /// On its first call it draws the yellow clustering axes into gCluster, holding
        /// DataAq.Clusterdrawing at 1 while drawing, and sets StartCluster. From then on, including
        /// that first call, it reassigns bCluster to the picture box whenever
        /// DataAcquisition.EndAll is 0, so points drawn off screen since the last call appear.
        /// </summary>
        public void ShowCluster()
        {

            int i;
            if (StartCluster == 0)
            {
                DataAq.Clusterdrawing = 1;

                gCluster.DrawLine(new Pen(System.Drawing.Color.Yellow), 20, 270, 710, 270);
                gCluster.DrawLine(new Pen(System.Drawing.Color.Yellow), 20, 270, 20, 10);

                ClusteringPicBox.Image = bCluster;
                DataAq.Clusterdrawing = 0;
                StartCluster = 1;
            }
            if (StartCluster == 1 && DataAcquisition.EndAll == 0)
            {
                ClusteringPicBox.Image = bCluster;
            }
        }

        /// <summary>
        /// Plots one point (x, y) of the clustering scatter as a one-px vertical line into
        /// gCluster, first drawing black axes if StartCluster is still 0. irefresh is set while
        /// plotting, so a call arriving during that time draws nothing. The picture box is
        /// reassigned bCluster only once every 10000 plotted calls, so the screen lags behind the
        /// drawing.
        /// </summary>
        public void drawFastData(int x, int y)
        {
            if (StartCluster == 0)
            {
                gCluster.DrawLine(new Pen(System.Drawing.Color.Black), 20, 270, 710, 270);
                gCluster.DrawLine(new Pen(System.Drawing.Color.Black), 20, 270, 20, 10);
                ClusteringPicBox.Image = bCluster;
                StartCluster = 1;
            }
            if (irefresh == 0)
            {
                irefresh = 1;
                DataAq.Clusterdrawing = 1;
                // The point is drawn only while gCluster's RenderingOrigin is (0,0), but the call
                // still counts toward the 10000.
                if (gCluster.RenderingOrigin.IsEmpty)
                    gCluster.DrawLine(new Pen(System.Drawing.Color.Black), x, y, x, y + 1);
                DataAq.Clusterdrawing = 0;

                numrefresh++;
                // For example, on the 10000th call numrefresh resets to 0 and the bitmap is
                // pushed; calls 1 to 9999 only draw off screen.
                if (numrefresh >= 10000)
                {
                    ClusteringPicBox.Image = bCluster;
                    numrefresh = 0;
                }
                irefresh = 0;
            }
        }

        /// <summary>
        /// Prepares DataAq for a new clustering run. It sizes the feature, sorting and frequency
        /// arrays, zeroes the per-cluster statistics and redraws the nine clustering scopes.
        /// Without HoldCluste or ClusterMode it resets the plot and enables only cluster 0; with
        /// either set, it redraws the kept clusters. It then enables or disables window clusters 1
        /// and 2 according to DataAq.WinCluster. Because it calls BeginInvoke, the form's handle
        /// must already exist.
        /// </summary>
        private void initialClustering()
        {
            // Array.Resize keeps existing values up to the new length, so the first ten features
            // survive and any beyond them are dropped.
            Array.Resize<double>(ref DataAq.FeaturesToClustering[0], 10);
            Array.Resize<double>(ref DataAq.FeaturesToClustering[1], 10);
            // ClusterNumbers is reset to 2 only when clusters are neither held nor loaded;
            // otherwise the existing count is kept.
            if (DataAq.HoldCluste == 0 && DataAq.ClusterMode == 0) DataAq.ClusterNumbers = 2;
            PC1button.Enabled = false;
            PC2button.Enabled = false;
            DataAq.numxlarg = 0;
            DataAq.numylarg = 0;
            DataAq.numxsmall = 0;
            DataAq.numysmall = 0;
            // Sorting features 0 to 12 get 100000 data slots and 15 covariance slots, but only 0
            // to 8 have their statistics reset below.
            for (int i = 0; i <= 12; i++)
            {
                Array.Resize<int>(ref DataAq.SortingFeatur[i].Data, 100000);
                Array.Resize<int>(ref DataAq.SortingFeatur[i].Covariance, 15);

            }
            for (int ii = 0; ii <= 8; ii++)
            {
                // frequencyPower grows to 20000 entries but only the first 500 are cleared, which
                // covers the 1..99 range that FrequencyRefresh draws.
                Array.Resize<int>(ref DataAq.Clusterinfo[ii].frequencyPower, 20000);
                int a1;
                for (a1 = 0; a1 < 500; a1++)
                {
                    DataAq.Clusterinfo[ii].frequencyPower[a1] = 0;
                }
                DataAq.SortingFeatur[ii].Num = 0;
                DataAq.SortingFeatur[ii].Mean = 0;
                DataAq.SortingFeatur[ii].Max = 0;
                DataAq.SortingFeatur[ii].Min = (int)Math.Pow(2, 32) - 1;
                // Enable and Remove are cleared only when clusters are not being kept; members is
                // always cleared.
                if (DataAq.HoldCluste == 0 && DataAq.ClusterMode == 0) DataAq.Clusterinfo[ii].Enable = DataAq.Clusterinfo[ii].Remove = 0;
                DataAq.Clusterinfo[ii].members=0;
            } 
            // Scopes 1 and 2 use Scope[0]'s level-colour pairs 0/1 and 2/3. Both are redrawn on
            // each of their two passes, while each scope is refreshed once.
            for (int cuad = 0; cuad < 9; cuad++)
            {
                if (cuad != 1 && cuad != 2)
                    ClusteringScope[cuad].DrawDigitalScope(1, Color.White, Scope[0].LevelColor[1], 0);
                else
                {
                    ClusteringScope[1].DrawDigitalScope(0, Scope[0].LevelColor[0], Scope[0].LevelColor[1], 1);
                    ClusteringScope[2].DrawDigitalScope(0, Scope[0].LevelColor[2], Scope[0].LevelColor[3], 2);
                }
                ClusteringScope[cuad].Refresh();
            }
            // Without hold, the plot is cleared and only cluster 0 is enabled, with the others
            // greyed. With hold, or with clusters loaded from a file, the existing cluster curves
            // are redrawn onto a clear plot.
            if (DataAq.HoldCluste == 0 && DataAq.ClusterMode == 0)
            {
                gCluster.Clear(System.Drawing.Color.White);
                ClusteringPicBox.Image = bCluster;

                // Sets DataAq.StartCluster and ClusterNumbers, and restarts the removed-cluster
                // count numremoveC at 0.
                DataAq.StartCluster = 1;
                DataAq.ClusterNumbers = 2;
                numremoveC = 0;

                for (int l = 0; l <= 8; l++)
                {
                    lblInfoC[l].Text = "";

                    if (l != 0)
                    {
                        picBoxC[l].BackColor = System.Drawing.Color.Gray;
                        LblCluster[l].BackColor = System.Drawing.Color.Gray;
                        DataAq.Clusterinfo[l].Enable = 0;
                    }
                    else
                    {
                        // Shown on the window's thread: Mono does not paint a label first shown
                        // from the playback thread.
                        BeginInvoke(new MethodInvoker(lblInfoC[l].Show));
                        DataAq.Clusterinfo[l].Enable = 1;
                    }
                }

            }
            else
            {
                gCluster.Clear(System.Drawing.Color.White);
                DrawClusterCurve();
                ClusteringPicBox.Image = bCluster;
            }

            // This block runs after the reset loop, so with WinCluster 1 it re-enables clusters 1
            // and 2 and gives them their ArrayClusterColor colours, overriding the grey set above.
            if (DataAq.WinCluster == 1)
            {
                WincheckBox.Checked = true;
                DataAq.WinCluster = 1;

                DataAq.Clusterinfo[1].Enable = 1;
                DataAq.Clusterinfo[2].Enable = 1;

                picBoxC[1].BackColor = DataAq.ArrayClusterColor[1];
                picBoxC[2].BackColor = DataAq.ArrayClusterColor[2];
                LblCluster[1].BackColor = DataAq.ArrayClusterColor[1];
                LblCluster[2].BackColor = DataAq.ArrayClusterColor[2];

                BeginInvoke(new MethodInvoker(lblInfoC[1].Show));
                BeginInvoke(new MethodInvoker(lblInfoC[2].Show));
            }
            else
            {
                // Otherwise the window checkbox is disabled as well as unchecked, and clusters 1
                // and 2 stay off.
                WincheckBox.Enabled = false;

                WincheckBox.Checked = false;
                DataAq.WinCluster = 0;

                DataAq.Clusterinfo[1].Enable = 0;
                DataAq.Clusterinfo[2].Enable = 0;
            }
        }




        private GroupBox groupBox7;

        /// <summary>
        /// Static, so one value is shared by every instance of the form.
        /// </summary>
        public static int MyWidth;








	
    }
}

using System.Windows.Forms;
namespace Melnevik
{
    partial class OpenPSTH
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenPSTH));
            this.PSTHpictureBox = new System.Windows.Forms.PictureBox();
            this.RightClickmnu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SavePictureMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyPictureMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ZoomMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAaPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.checkBox_simple = new System.Windows.Forms.CheckBox();
            this.textBox_scale = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SpikeChannelCombo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ResultFileNametextBox = new System.Windows.Forms.TextBox();
            this.Browsebutton = new System.Windows.Forms.Button();
            this.SaveResultbutton = new System.Windows.Forms.Button();
            this.CommenttextBox = new System.Windows.Forms.TextBox();
            this.BinFromNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.BinToNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.Time0NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Time1NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Time2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtBinSize = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.GroupStim = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.GroupselectTrial = new System.Windows.Forms.GroupBox();
            this.TrialFromNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.TrialToNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.groupStandard = new System.Windows.Forms.GroupBox();
            this.radioButtonMean2 = new System.Windows.Forms.RadioButton();
            this.radioButtonMean1 = new System.Windows.Forms.RadioButton();
            this.SpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.GroupSpinal = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.SpinalnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.PSTH = new System.Windows.Forms.TabPage();
            this.ISI = new System.Windows.Forms.TabPage();
            this.hScrollBar2 = new System.Windows.Forms.HScrollBar();
            this.ISIpictureBox = new System.Windows.Forms.PictureBox();
            this.PoweFreq = new System.Windows.Forms.TabPage();
            this.FrequencypictureBox = new System.Windows.Forms.PictureBox();
            this.Spectrogramm = new System.Windows.Forms.TabPage();
            this.SpectrogrammpictureBox = new System.Windows.Forms.PictureBox();
            this.label29 = new System.Windows.Forms.Label();
            this.TimeFreqUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.TimeFreqUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.Trialgroup = new System.Windows.Forms.GroupBox();
            this.PSTHtabControl = new System.Windows.Forms.TabControl();
            this.StandardMode = new System.Windows.Forms.TabPage();
            this.MultiEventMode = new System.Windows.Forms.TabPage();
            this.SpinalMode = new System.Windows.Forms.TabPage();
            this.Bingroup0 = new System.Windows.Forms.GroupBox();
            this.Bingroup = new System.Windows.Forms.GroupBox();
            this.Timegroup = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.HZDomainGroup = new System.Windows.Forms.GroupBox();
            this.FreqUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.FreqUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.ISIDomainGroup = new System.Windows.Forms.GroupBox();
            this.ISIUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.ISIUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PSTHpictureBox)).BeginInit();
            this.RightClickmnu.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BinFromNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BinToNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time0NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time1NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time2NumericUpDown)).BeginInit();
            this.GroupStim.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.GroupselectTrial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrialFromNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialToNumericUpDown)).BeginInit();
            this.groupStandard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpanNumericUpDown)).BeginInit();
            this.GroupSpinal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpinalnumericUpDown)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.PSTH.SuspendLayout();
            this.ISI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ISIpictureBox)).BeginInit();
            this.PoweFreq.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FrequencypictureBox)).BeginInit();
            this.Spectrogramm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpectrogrammpictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeFreqUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeFreqUpDown2)).BeginInit();
            this.Trialgroup.SuspendLayout();
            this.PSTHtabControl.SuspendLayout();
            this.StandardMode.SuspendLayout();
            this.MultiEventMode.SuspendLayout();
            this.SpinalMode.SuspendLayout();
            this.Bingroup0.SuspendLayout();
            this.Bingroup.SuspendLayout();
            this.Timegroup.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.HZDomainGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FreqUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreqUpDown2)).BeginInit();
            this.ISIDomainGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ISIUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ISIUpDown2)).BeginInit();
            this.SuspendLayout();
            // 
            // PSTHpictureBox
            // 
            this.PSTHpictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PSTHpictureBox.ContextMenuStrip = this.RightClickmnu;
            this.PSTHpictureBox.Location = new System.Drawing.Point(3, 5);
            this.PSTHpictureBox.Name = "PSTHpictureBox";
            this.PSTHpictureBox.Size = new System.Drawing.Size(960, 400);
            this.PSTHpictureBox.TabIndex = 0;
            this.PSTHpictureBox.TabStop = false;
            this.PSTHpictureBox.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // RightClickmnu
            // 
            this.RightClickmnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.SavePictureMenu,
            this.CopyPictureMenu,
            this.ZoomMenu,
            this.toolStripSeparator2});
            this.RightClickmnu.Name = "SetBaseLineMenu";
            this.RightClickmnu.Size = new System.Drawing.Size(153, 82);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // SavePictureMenu
            // 
            this.SavePictureMenu.Name = "SavePictureMenu";
            this.SavePictureMenu.Size = new System.Drawing.Size(152, 22);
            this.SavePictureMenu.Text = "Save as Picture";
            this.SavePictureMenu.Click += new System.EventHandler(this.SavePictureMenu_Click);
            // 
            // CopyPictureMenu
            // 
            this.CopyPictureMenu.Name = "CopyPictureMenu";
            this.CopyPictureMenu.Size = new System.Drawing.Size(152, 22);
            this.CopyPictureMenu.Text = "Copy";
            // 
            // ZoomMenu
            // 
            this.ZoomMenu.Name = "ZoomMenu";
            this.ZoomMenu.Size = new System.Drawing.Size(152, 22);
            this.ZoomMenu.Text = "Zoom In";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(2, 419);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(961, 16);
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            this.hScrollBar1.MouseCaptureChanged += new System.EventHandler(this.hScrollBar1_MouseCaptureChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(993, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveAaPictureToolStripMenuItem,
            this.saveAsTextToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveAaPictureToolStripMenuItem
            // 
            this.saveAaPictureToolStripMenuItem.Name = "saveAaPictureToolStripMenuItem";
            this.saveAaPictureToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.saveAaPictureToolStripMenuItem.Text = "Save As Picture";
            this.saveAaPictureToolStripMenuItem.Click += new System.EventHandler(this.saveAaPictureToolStripMenuItem_Click);
            // 
            // saveAsTextToolStripMenuItem
            // 
            this.saveAsTextToolStripMenuItem.Name = "saveAsTextToolStripMenuItem";
            this.saveAsTextToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.saveAsTextToolStripMenuItem.Text = "Save As Text";
            this.saveAsTextToolStripMenuItem.Click += new System.EventHandler(this.saveAsTextToolStripMenuItem_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Scale";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Bin To:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "Bin From:";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // checkBox_simple
            // 
            this.checkBox_simple.AutoSize = true;
            this.checkBox_simple.Location = new System.Drawing.Point(508, 13);
            this.checkBox_simple.Name = "checkBox_simple";
            this.checkBox_simple.Size = new System.Drawing.Size(87, 17);
            this.checkBox_simple.TabIndex = 29;
            this.checkBox_simple.Text = "Show Simple";
            this.checkBox_simple.UseVisualStyleBackColor = true;
            this.checkBox_simple.CheckedChanged += new System.EventHandler(this.checkBox_simple_CheckedChanged);
            // 
            // textBox_scale
            // 
            this.textBox_scale.Location = new System.Drawing.Point(59, 16);
            this.textBox_scale.Name = "textBox_scale";
            this.textBox_scale.Size = new System.Drawing.Size(65, 20);
            this.textBox_scale.TabIndex = 32;
            this.textBox_scale.Text = "1";
            this.textBox_scale.TextChanged += new System.EventHandler(this.textBox_scale_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(125, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(22, 13);
            this.label8.TabIndex = 33;
            this.label8.Text = "Bin";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(125, 42);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(22, 13);
            this.label9.TabIndex = 34;
            this.label9.Text = "Bin";
            // 
            // SpikeChannelCombo
            // 
            this.SpikeChannelCombo.FormattingEnabled = true;
            this.SpikeChannelCombo.Location = new System.Drawing.Point(84, 21);
            this.SpikeChannelCombo.Name = "SpikeChannelCombo";
            this.SpikeChannelCombo.Size = new System.Drawing.Size(50, 21);
            this.SpikeChannelCombo.TabIndex = 35;
            this.SpikeChannelCombo.SelectedIndexChanged += new System.EventHandler(this.PSTHChannelComboBox_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Spike Channel:";
            // 
            // ResultFileNametextBox
            // 
            this.ResultFileNametextBox.Location = new System.Drawing.Point(58, 13);
            this.ResultFileNametextBox.Name = "ResultFileNametextBox";
            this.ResultFileNametextBox.Size = new System.Drawing.Size(319, 20);
            this.ResultFileNametextBox.TabIndex = 38;
            this.ResultFileNametextBox.TextChanged += new System.EventHandler(this.ResultFileNametextBox_TextChanged);
            // 
            // Browsebutton
            // 
            this.Browsebutton.Location = new System.Drawing.Point(382, 12);
            this.Browsebutton.Name = "Browsebutton";
            this.Browsebutton.Size = new System.Drawing.Size(75, 23);
            this.Browsebutton.TabIndex = 39;
            this.Browsebutton.Text = "Browse";
            this.Browsebutton.UseVisualStyleBackColor = true;
            this.Browsebutton.Click += new System.EventHandler(this.Browsebutton_Click);
            // 
            // SaveResultbutton
            // 
            this.SaveResultbutton.Enabled = false;
            this.SaveResultbutton.Location = new System.Drawing.Point(382, 38);
            this.SaveResultbutton.Name = "SaveResultbutton";
            this.SaveResultbutton.Size = new System.Drawing.Size(75, 23);
            this.SaveResultbutton.TabIndex = 40;
            this.SaveResultbutton.Text = "Save Result";
            this.SaveResultbutton.UseVisualStyleBackColor = true;
            this.SaveResultbutton.Click += new System.EventHandler(this.SaveResultbutton_Click);
            // 
            // CommenttextBox
            // 
            this.CommenttextBox.Location = new System.Drawing.Point(58, 40);
            this.CommenttextBox.Name = "CommenttextBox";
            this.CommenttextBox.Size = new System.Drawing.Size(319, 20);
            this.CommenttextBox.TabIndex = 41;
            // 
            // BinFromNumericUpDown
            // 
            this.BinFromNumericUpDown.Location = new System.Drawing.Point(59, 20);
            this.BinFromNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.BinFromNumericUpDown.Name = "BinFromNumericUpDown";
            this.BinFromNumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.BinFromNumericUpDown.TabIndex = 43;
            this.BinFromNumericUpDown.ValueChanged += new System.EventHandler(this.BinFromNumericUpDown_ValueChanged);
            // 
            // BinToNumericUpDown
            // 
            this.BinToNumericUpDown.Location = new System.Drawing.Point(59, 44);
            this.BinToNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.BinToNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BinToNumericUpDown.Name = "BinToNumericUpDown";
            this.BinToNumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.BinToNumericUpDown.TabIndex = 44;
            this.BinToNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BinToNumericUpDown.ValueChanged += new System.EventHandler(this.BinToNumericUpDown_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 41);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 13);
            this.label11.TabIndex = 45;
            this.label11.Text = "Comment";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 13);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 46;
            this.label12.Text = "Result file";
            // 
            // Time0NumericUpDown
            // 
            this.Time0NumericUpDown.Location = new System.Drawing.Point(107, 22);
            this.Time0NumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Time0NumericUpDown.Name = "Time0NumericUpDown";
            this.Time0NumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.Time0NumericUpDown.TabIndex = 48;
            this.Time0NumericUpDown.ValueChanged += new System.EventHandler(this.Time0NumericUpDown_ValueChanged);
            // 
            // Time1NumericUpDown
            // 
            this.Time1NumericUpDown.Location = new System.Drawing.Point(107, 46);
            this.Time1NumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Time1NumericUpDown.Name = "Time1NumericUpDown";
            this.Time1NumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.Time1NumericUpDown.TabIndex = 49;
            this.Time1NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Time1NumericUpDown.ValueChanged += new System.EventHandler(this.Time1NumericUpDown_ValueChanged);
            // 
            // Time2NumericUpDown
            // 
            this.Time2NumericUpDown.Location = new System.Drawing.Point(107, 71);
            this.Time2NumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Time2NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Time2NumericUpDown.Name = "Time2NumericUpDown";
            this.Time2NumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.Time2NumericUpDown.TabIndex = 50;
            this.Time2NumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Time2NumericUpDown.ValueChanged += new System.EventHandler(this.Time2NumericUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Analysis Start Point";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Stimulation Duration";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 53;
            this.label4.Text = "Stimulation Interval";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(171, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 54;
            this.label5.Text = "Bin";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(171, 49);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(22, 13);
            this.label13.TabIndex = 55;
            this.label13.Text = "Bin";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(172, 74);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(22, 13);
            this.label14.TabIndex = 56;
            this.label14.Text = "Bin";
            // 
            // txtBinSize
            // 
            this.txtBinSize.Location = new System.Drawing.Point(59, 38);
            this.txtBinSize.Name = "txtBinSize";
            this.txtBinSize.Size = new System.Drawing.Size(65, 20);
            this.txtBinSize.TabIndex = 46;
            this.txtBinSize.Text = "10";
            this.txtBinSize.TextChanged += new System.EventHandler(this.txtBinSize_TextChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(126, 40);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(20, 13);
            this.label22.TabIndex = 118;
            this.label22.Text = "ms";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 41);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(45, 13);
            this.label17.TabIndex = 45;
            this.label17.Text = "Bin Size";
            // 
            // GroupStim
            // 
            this.GroupStim.Controls.Add(this.Time2NumericUpDown);
            this.GroupStim.Controls.Add(this.Time1NumericUpDown);
            this.GroupStim.Controls.Add(this.label1);
            this.GroupStim.Controls.Add(this.label3);
            this.GroupStim.Controls.Add(this.Time0NumericUpDown);
            this.GroupStim.Controls.Add(this.label4);
            this.GroupStim.Controls.Add(this.label5);
            this.GroupStim.Controls.Add(this.label14);
            this.GroupStim.Controls.Add(this.label13);
            this.GroupStim.Enabled = false;
            this.GroupStim.Location = new System.Drawing.Point(10, 2);
            this.GroupStim.Name = "GroupStim";
            this.GroupStim.Size = new System.Drawing.Size(257, 98);
            this.GroupStim.TabIndex = 58;
            this.GroupStim.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.CommenttextBox);
            this.groupBox3.Controls.Add(this.checkBox_simple);
            this.groupBox3.Controls.Add(this.Browsebutton);
            this.groupBox3.Controls.Add(this.SaveResultbutton);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.ResultFileNametextBox);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Location = new System.Drawing.Point(6, 633);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(615, 64);
            this.groupBox3.TabIndex = 59;
            this.groupBox3.TabStop = false;
            // 
            // GroupselectTrial
            // 
            this.GroupselectTrial.Controls.Add(this.TrialFromNumericUpDown);
            this.GroupselectTrial.Controls.Add(this.label16);
            this.GroupselectTrial.Controls.Add(this.TrialToNumericUpDown);
            this.GroupselectTrial.Controls.Add(this.label15);
            this.GroupselectTrial.Location = new System.Drawing.Point(6, 49);
            this.GroupselectTrial.Name = "GroupselectTrial";
            this.GroupselectTrial.Size = new System.Drawing.Size(128, 79);
            this.GroupselectTrial.TabIndex = 111;
            this.GroupselectTrial.TabStop = false;
            // 
            // TrialFromNumericUpDown
            // 
            this.TrialFromNumericUpDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.TrialFromNumericUpDown.Location = new System.Drawing.Point(66, 15);
            this.TrialFromNumericUpDown.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.TrialFromNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialFromNumericUpDown.Name = "TrialFromNumericUpDown";
            this.TrialFromNumericUpDown.Size = new System.Drawing.Size(44, 20);
            this.TrialFromNumericUpDown.TabIndex = 108;
            this.TrialFromNumericUpDown.Tag = "";
            this.TrialFromNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialFromNumericUpDown.ValueChanged += new System.EventHandler(this.TrialFromNumericUpDown_ValueChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(9, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 18);
            this.label16.TabIndex = 107;
            this.label16.Text = "Trial From";
            // 
            // TrialToNumericUpDown
            // 
            this.TrialToNumericUpDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.TrialToNumericUpDown.Location = new System.Drawing.Point(66, 46);
            this.TrialToNumericUpDown.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.TrialToNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialToNumericUpDown.Name = "TrialToNumericUpDown";
            this.TrialToNumericUpDown.Size = new System.Drawing.Size(44, 20);
            this.TrialToNumericUpDown.TabIndex = 109;
            this.TrialToNumericUpDown.Tag = "";
            this.TrialToNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialToNumericUpDown.ValueChanged += new System.EventHandler(this.TrialToNumericUpDown_ValueChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(12, 49);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 16);
            this.label15.TabIndex = 110;
            this.label15.Text = "Trial To";
            // 
            // groupStandard
            // 
            this.groupStandard.Controls.Add(this.radioButtonMean2);
            this.groupStandard.Controls.Add(this.radioButtonMean1);
            this.groupStandard.Controls.Add(this.SpanNumericUpDown);
            this.groupStandard.Controls.Add(this.label19);
            this.groupStandard.Controls.Add(this.label20);
            this.groupStandard.Location = new System.Drawing.Point(11, 12);
            this.groupStandard.Name = "groupStandard";
            this.groupStandard.Size = new System.Drawing.Size(251, 81);
            this.groupStandard.TabIndex = 113;
            this.groupStandard.TabStop = false;
            this.groupStandard.Tag = "";
            this.groupStandard.Text = "Latency Analysis";
            // 
            // radioButtonMean2
            // 
            this.radioButtonMean2.AutoSize = true;
            this.radioButtonMean2.Location = new System.Drawing.Point(139, 50);
            this.radioButtonMean2.Name = "radioButtonMean2";
            this.radioButtonMean2.Size = new System.Drawing.Size(91, 17);
            this.radioButtonMean2.TabIndex = 48;
            this.radioButtonMean2.Text = "< Mean - 2SD";
            this.radioButtonMean2.UseVisualStyleBackColor = true;
            this.radioButtonMean2.CheckedChanged += new System.EventHandler(this.radioButtonMean2_CheckedChanged);
            // 
            // radioButtonMean1
            // 
            this.radioButtonMean1.AutoSize = true;
            this.radioButtonMean1.Checked = true;
            this.radioButtonMean1.Location = new System.Drawing.Point(139, 28);
            this.radioButtonMean1.Name = "radioButtonMean1";
            this.radioButtonMean1.Size = new System.Drawing.Size(94, 17);
            this.radioButtonMean1.TabIndex = 47;
            this.radioButtonMean1.TabStop = true;
            this.radioButtonMean1.Text = "> Mean + 2SD";
            this.radioButtonMean1.UseVisualStyleBackColor = true;
            this.radioButtonMean1.CheckedChanged += new System.EventHandler(this.radioButtonMean1_CheckedChanged);
            // 
            // SpanNumericUpDown
            // 
            this.SpanNumericUpDown.Location = new System.Drawing.Point(14, 46);
            this.SpanNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.SpanNumericUpDown.Name = "SpanNumericUpDown";
            this.SpanNumericUpDown.Size = new System.Drawing.Size(78, 20);
            this.SpanNumericUpDown.TabIndex = 46;
            this.SpanNumericUpDown.ValueChanged += new System.EventHandler(this.SpanNumericUpDown_ValueChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(13, 28);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(107, 13);
            this.label19.TabIndex = 44;
            this.label19.Text = "Spontaneous Activity";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(98, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(22, 13);
            this.label20.TabIndex = 45;
            this.label20.Text = "Bin";
            // 
            // GroupSpinal
            // 
            this.GroupSpinal.Controls.Add(this.label21);
            this.GroupSpinal.Controls.Add(this.SpinalnumericUpDown);
            this.GroupSpinal.Controls.Add(this.label18);
            this.GroupSpinal.Enabled = false;
            this.GroupSpinal.Location = new System.Drawing.Point(13, 11);
            this.GroupSpinal.Name = "GroupSpinal";
            this.GroupSpinal.Size = new System.Drawing.Size(247, 84);
            this.GroupSpinal.TabIndex = 114;
            this.GroupSpinal.TabStop = false;
            this.GroupSpinal.Text = "Spinal Setting";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(201, 32);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(20, 13);
            this.label21.TabIndex = 117;
            this.label21.Text = "ms";
            // 
            // SpinalnumericUpDown
            // 
            this.SpinalnumericUpDown.Location = new System.Drawing.Point(117, 30);
            this.SpinalnumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.SpinalnumericUpDown.Name = "SpinalnumericUpDown";
            this.SpinalnumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.SpinalnumericUpDown.TabIndex = 115;
            this.SpinalnumericUpDown.ValueChanged += new System.EventHandler(this.SpinalnumericUpDown_ValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(4, 32);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(110, 13);
            this.label18.TabIndex = 116;
            this.label18.Text = "Stimulation Start Point";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.Black;
            this.textBox1.Location = new System.Drawing.Point(627, 506);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.ShortcutsEnabled = false;
            this.textBox1.Size = new System.Drawing.Size(358, 198);
            this.textBox1.TabIndex = 62;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.PSTH);
            this.tabControl1.Controls.Add(this.ISI);
            this.tabControl1.Controls.Add(this.PoweFreq);
            this.tabControl1.Controls.Add(this.Spectrogramm);
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(977, 466);
            this.tabControl1.TabIndex = 115;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // PSTH
            // 
            this.PSTH.BackColor = System.Drawing.SystemColors.Control;
            this.PSTH.Controls.Add(this.hScrollBar1);
            this.PSTH.Controls.Add(this.PSTHpictureBox);
            this.PSTH.Location = new System.Drawing.Point(4, 22);
            this.PSTH.Name = "PSTH";
            this.PSTH.Padding = new System.Windows.Forms.Padding(3);
            this.PSTH.Size = new System.Drawing.Size(969, 440);
            this.PSTH.TabIndex = 1;
            this.PSTH.Text = "PSTH";
            // 
            // ISI
            // 
            this.ISI.BackColor = System.Drawing.SystemColors.Control;
            this.ISI.Controls.Add(this.hScrollBar2);
            this.ISI.Controls.Add(this.ISIpictureBox);
            this.ISI.Location = new System.Drawing.Point(4, 22);
            this.ISI.Name = "ISI";
            this.ISI.Padding = new System.Windows.Forms.Padding(3);
            this.ISI.Size = new System.Drawing.Size(969, 440);
            this.ISI.TabIndex = 0;
            this.ISI.Text = "Display ISI";
            // 
            // hScrollBar2
            // 
            this.hScrollBar2.Location = new System.Drawing.Point(3, 420);
            this.hScrollBar2.Name = "hScrollBar2";
            this.hScrollBar2.Size = new System.Drawing.Size(961, 16);
            this.hScrollBar2.TabIndex = 3;
            // 
            // ISIpictureBox
            // 
            this.ISIpictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ISIpictureBox.ContextMenuStrip = this.RightClickmnu;
            this.ISIpictureBox.Location = new System.Drawing.Point(3, 3);
            this.ISIpictureBox.Name = "ISIpictureBox";
            this.ISIpictureBox.Size = new System.Drawing.Size(963, 415);
            this.ISIpictureBox.TabIndex = 1;
            this.ISIpictureBox.TabStop = false;
            // 
            // PoweFreq
            // 
            this.PoweFreq.BackColor = System.Drawing.SystemColors.Control;
            this.PoweFreq.Controls.Add(this.FrequencypictureBox);
            this.PoweFreq.Location = new System.Drawing.Point(4, 22);
            this.PoweFreq.Name = "PoweFreq";
            this.PoweFreq.Padding = new System.Windows.Forms.Padding(3);
            this.PoweFreq.Size = new System.Drawing.Size(969, 440);
            this.PoweFreq.TabIndex = 2;
            this.PoweFreq.Text = "Display Power Frequency";
            // 
            // FrequencypictureBox
            // 
            this.FrequencypictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FrequencypictureBox.ContextMenuStrip = this.RightClickmnu;
            this.FrequencypictureBox.Location = new System.Drawing.Point(1, 0);
            this.FrequencypictureBox.Name = "FrequencypictureBox";
            this.FrequencypictureBox.Size = new System.Drawing.Size(962, 440);
            this.FrequencypictureBox.TabIndex = 1;
            this.FrequencypictureBox.TabStop = false;
            // 
            // Spectrogramm
            // 
            this.Spectrogramm.BackColor = System.Drawing.SystemColors.Control;
            this.Spectrogramm.Controls.Add(this.SpectrogrammpictureBox);
            this.Spectrogramm.Location = new System.Drawing.Point(4, 22);
            this.Spectrogramm.Name = "Spectrogramm";
            this.Spectrogramm.Padding = new System.Windows.Forms.Padding(3);
            this.Spectrogramm.Size = new System.Drawing.Size(969, 440);
            this.Spectrogramm.TabIndex = 3;
            this.Spectrogramm.Text = "Spectrogramm";
            // 
            // SpectrogrammpictureBox
            // 
            this.SpectrogrammpictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SpectrogrammpictureBox.ContextMenuStrip = this.RightClickmnu;
            this.SpectrogrammpictureBox.Location = new System.Drawing.Point(2, 5);
            this.SpectrogrammpictureBox.Name = "SpectrogrammpictureBox";
            this.SpectrogrammpictureBox.Size = new System.Drawing.Size(961, 429);
            this.SpectrogrammpictureBox.TabIndex = 1;
            this.SpectrogrammpictureBox.TabStop = false;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(136, 46);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(20, 13);
            this.label29.TabIndex = 117;
            this.label29.Text = "(S)";
            // 
            // TimeFreqUpDown1
            // 
            this.TimeFreqUpDown1.Location = new System.Drawing.Point(66, 20);
            this.TimeFreqUpDown1.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.TimeFreqUpDown1.Name = "TimeFreqUpDown1";
            this.TimeFreqUpDown1.Size = new System.Drawing.Size(69, 20);
            this.TimeFreqUpDown1.TabIndex = 43;
            this.TimeFreqUpDown1.ValueChanged += new System.EventHandler(this.TimeFreqUpDown1_ValueChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(136, 22);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(20, 13);
            this.label28.TabIndex = 116;
            this.label28.Text = "(S)";
            this.label28.Click += new System.EventHandler(this.label28_Click);
            // 
            // TimeFreqUpDown2
            // 
            this.TimeFreqUpDown2.Location = new System.Drawing.Point(66, 44);
            this.TimeFreqUpDown2.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.TimeFreqUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TimeFreqUpDown2.Name = "TimeFreqUpDown2";
            this.TimeFreqUpDown2.Size = new System.Drawing.Size(69, 20);
            this.TimeFreqUpDown2.TabIndex = 44;
            this.TimeFreqUpDown2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TimeFreqUpDown2.ValueChanged += new System.EventHandler(this.TimeFreqUpDown2_ValueChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(5, 44);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(49, 13);
            this.label26.TabIndex = 17;
            this.label26.Text = "Time To:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(2, 20);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(59, 13);
            this.label27.TabIndex = 18;
            this.label27.Text = "Time From:";
            // 
            // Trialgroup
            // 
            this.Trialgroup.Controls.Add(this.SpikeChannelCombo);
            this.Trialgroup.Controls.Add(this.label10);
            this.Trialgroup.Controls.Add(this.GroupselectTrial);
            this.Trialgroup.Location = new System.Drawing.Point(480, 499);
            this.Trialgroup.Name = "Trialgroup";
            this.Trialgroup.Size = new System.Drawing.Size(140, 131);
            this.Trialgroup.TabIndex = 116;
            this.Trialgroup.TabStop = false;
            // 
            // PSTHtabControl
            // 
            this.PSTHtabControl.Controls.Add(this.StandardMode);
            this.PSTHtabControl.Controls.Add(this.MultiEventMode);
            this.PSTHtabControl.Controls.Add(this.SpinalMode);
            this.PSTHtabControl.Location = new System.Drawing.Point(12, 499);
            this.PSTHtabControl.Name = "PSTHtabControl";
            this.PSTHtabControl.SelectedIndex = 0;
            this.PSTHtabControl.Size = new System.Drawing.Size(281, 132);
            this.PSTHtabControl.TabIndex = 4;
            this.PSTHtabControl.SelectedIndexChanged += new System.EventHandler(this.PSTHtabControl_SelectedIndexChanged);
            // 
            // StandardMode
            // 
            this.StandardMode.BackColor = System.Drawing.SystemColors.Control;
            this.StandardMode.Controls.Add(this.groupStandard);
            this.StandardMode.Location = new System.Drawing.Point(4, 22);
            this.StandardMode.Name = "StandardMode";
            this.StandardMode.Padding = new System.Windows.Forms.Padding(3);
            this.StandardMode.Size = new System.Drawing.Size(273, 106);
            this.StandardMode.TabIndex = 0;
            this.StandardMode.Text = "Standard Mode";
            // 
            // MultiEventMode
            // 
            this.MultiEventMode.BackColor = System.Drawing.SystemColors.Control;
            this.MultiEventMode.Controls.Add(this.GroupStim);
            this.MultiEventMode.Location = new System.Drawing.Point(4, 22);
            this.MultiEventMode.Name = "MultiEventMode";
            this.MultiEventMode.Padding = new System.Windows.Forms.Padding(3);
            this.MultiEventMode.Size = new System.Drawing.Size(273, 106);
            this.MultiEventMode.TabIndex = 1;
            this.MultiEventMode.Text = "Multi Event Mode";
            // 
            // SpinalMode
            // 
            this.SpinalMode.BackColor = System.Drawing.SystemColors.Control;
            this.SpinalMode.Controls.Add(this.GroupSpinal);
            this.SpinalMode.Location = new System.Drawing.Point(4, 22);
            this.SpinalMode.Name = "SpinalMode";
            this.SpinalMode.Size = new System.Drawing.Size(273, 106);
            this.SpinalMode.TabIndex = 2;
            this.SpinalMode.Text = "Spinal Mode";
            // 
            // Bingroup0
            // 
            this.Bingroup0.Controls.Add(this.Bingroup);
            this.Bingroup0.Controls.Add(this.txtBinSize);
            this.Bingroup0.Controls.Add(this.label2);
            this.Bingroup0.Controls.Add(this.textBox_scale);
            this.Bingroup0.Controls.Add(this.label17);
            this.Bingroup0.Controls.Add(this.label22);
            this.Bingroup0.Location = new System.Drawing.Point(295, 499);
            this.Bingroup0.Name = "Bingroup0";
            this.Bingroup0.Size = new System.Drawing.Size(179, 132);
            this.Bingroup0.TabIndex = 119;
            this.Bingroup0.TabStop = false;
            // 
            // Bingroup
            // 
            this.Bingroup.Controls.Add(this.BinFromNumericUpDown);
            this.Bingroup.Controls.Add(this.label8);
            this.Bingroup.Controls.Add(this.label9);
            this.Bingroup.Controls.Add(this.BinToNumericUpDown);
            this.Bingroup.Controls.Add(this.label6);
            this.Bingroup.Controls.Add(this.label7);
            this.Bingroup.Location = new System.Drawing.Point(0, 56);
            this.Bingroup.Name = "Bingroup";
            this.Bingroup.Size = new System.Drawing.Size(178, 76);
            this.Bingroup.TabIndex = 119;
            this.Bingroup.TabStop = false;
            // 
            // Timegroup
            // 
            this.Timegroup.Controls.Add(this.groupBox2);
            this.Timegroup.Controls.Add(this.ISIDomainGroup);
            this.Timegroup.Controls.Add(this.HZDomainGroup);
            this.Timegroup.Location = new System.Drawing.Point(6, 499);
            this.Timegroup.Name = "Timegroup";
            this.Timegroup.Size = new System.Drawing.Size(459, 131);
            this.Timegroup.TabIndex = 120;
            this.Timegroup.TabStop = false;
            this.Timegroup.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.TimeFreqUpDown1);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.TimeFreqUpDown2);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.label26);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Location = new System.Drawing.Point(12, 23);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(188, 79);
            this.groupBox2.TabIndex = 125;
            this.groupBox2.TabStop = false;
            // 
            // HZDomainGroup
            // 
            this.HZDomainGroup.Controls.Add(this.FreqUpDown1);
            this.HZDomainGroup.Controls.Add(this.label31);
            this.HZDomainGroup.Controls.Add(this.FreqUpDown2);
            this.HZDomainGroup.Controls.Add(this.label32);
            this.HZDomainGroup.Controls.Add(this.label33);
            this.HZDomainGroup.Controls.Add(this.label34);
            this.HZDomainGroup.Location = new System.Drawing.Point(206, 22);
            this.HZDomainGroup.Name = "HZDomainGroup";
            this.HZDomainGroup.Size = new System.Drawing.Size(245, 80);
            this.HZDomainGroup.TabIndex = 126;
            this.HZDomainGroup.TabStop = false;
            // 
            // FreqUpDown1
            // 
            this.FreqUpDown1.Location = new System.Drawing.Point(97, 19);
            this.FreqUpDown1.Maximum = new decimal(new int[] {
            399,
            0,
            0,
            0});
            this.FreqUpDown1.Name = "FreqUpDown1";
            this.FreqUpDown1.Size = new System.Drawing.Size(69, 20);
            this.FreqUpDown1.TabIndex = 120;
            this.FreqUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FreqUpDown1.ValueChanged += new System.EventHandler(this.FreqUpDown1_ValueChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(167, 47);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(28, 13);
            this.label31.TabIndex = 123;
            this.label31.Text = "(HZ)";
            // 
            // FreqUpDown2
            // 
            this.FreqUpDown2.Location = new System.Drawing.Point(97, 45);
            this.FreqUpDown2.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.FreqUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FreqUpDown2.Name = "FreqUpDown2";
            this.FreqUpDown2.Size = new System.Drawing.Size(69, 20);
            this.FreqUpDown2.TabIndex = 121;
            this.FreqUpDown2.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.FreqUpDown2.ValueChanged += new System.EventHandler(this.FreqUpDown2_ValueChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(13, 21);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(86, 13);
            this.label32.TabIndex = 119;
            this.label32.Text = "Frequency Form:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(17, 47);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(76, 13);
            this.label33.TabIndex = 118;
            this.label33.Text = "Frequency To:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(167, 22);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(28, 13);
            this.label34.TabIndex = 122;
            this.label34.Text = "(HZ)";
            // 
            // ISIDomainGroup
            // 
            this.ISIDomainGroup.Controls.Add(this.ISIUpDown1);
            this.ISIDomainGroup.Controls.Add(this.label23);
            this.ISIDomainGroup.Controls.Add(this.ISIUpDown2);
            this.ISIDomainGroup.Controls.Add(this.label24);
            this.ISIDomainGroup.Controls.Add(this.label25);
            this.ISIDomainGroup.Controls.Add(this.label30);
            this.ISIDomainGroup.Location = new System.Drawing.Point(262, 22);
            this.ISIDomainGroup.Name = "ISIDomainGroup";
            this.ISIDomainGroup.Size = new System.Drawing.Size(173, 76);
            this.ISIDomainGroup.TabIndex = 124;
            this.ISIDomainGroup.TabStop = false;
            // 
            // ISIUpDown1
            // 
            this.ISIUpDown1.Location = new System.Drawing.Point(61, 19);
            this.ISIUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ISIUpDown1.Name = "ISIUpDown1";
            this.ISIUpDown1.Size = new System.Drawing.Size(69, 20);
            this.ISIUpDown1.TabIndex = 120;
            this.ISIUpDown1.ValueChanged += new System.EventHandler(this.ISIUpDown1_ValueChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(131, 47);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(26, 13);
            this.label23.TabIndex = 123;
            this.label23.Text = "(ms)";
            // 
            // ISIUpDown2
            // 
            this.ISIUpDown2.Location = new System.Drawing.Point(61, 45);
            this.ISIUpDown2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.ISIUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ISIUpDown2.Name = "ISIUpDown2";
            this.ISIUpDown2.Size = new System.Drawing.Size(69, 20);
            this.ISIUpDown2.TabIndex = 121;
            this.ISIUpDown2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ISIUpDown2.ValueChanged += new System.EventHandler(this.ISIUpDown2_ValueChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(13, 21);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(49, 13);
            this.label24.TabIndex = 119;
            this.label24.Text = "ISI Form:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(17, 47);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(39, 13);
            this.label25.TabIndex = 118;
            this.label25.Text = "ISI To:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(131, 22);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(26, 13);
            this.label30.TabIndex = 122;
            this.label30.Text = "(ms)";
            // 
            // OpenPSTH
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(993, 707);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.Trialgroup);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.Timegroup);
            this.Controls.Add(this.PSTHtabControl);
            this.Controls.Add(this.Bingroup0);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "OpenPSTH";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrimeLix SingleUnit Analysis";
            this.Load += new System.EventHandler(this.OpenPSTH_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PSTHpictureBox)).EndInit();
            this.RightClickmnu.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BinFromNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BinToNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time0NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time1NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time2NumericUpDown)).EndInit();
            this.GroupStim.ResumeLayout(false);
            this.GroupStim.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.GroupselectTrial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrialFromNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialToNumericUpDown)).EndInit();
            this.groupStandard.ResumeLayout(false);
            this.groupStandard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpanNumericUpDown)).EndInit();
            this.GroupSpinal.ResumeLayout(false);
            this.GroupSpinal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpinalnumericUpDown)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.PSTH.ResumeLayout(false);
            this.ISI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ISIpictureBox)).EndInit();
            this.PoweFreq.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FrequencypictureBox)).EndInit();
            this.Spectrogramm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SpectrogrammpictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeFreqUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TimeFreqUpDown2)).EndInit();
            this.Trialgroup.ResumeLayout(false);
            this.Trialgroup.PerformLayout();
            this.PSTHtabControl.ResumeLayout(false);
            this.StandardMode.ResumeLayout(false);
            this.MultiEventMode.ResumeLayout(false);
            this.SpinalMode.ResumeLayout(false);
            this.Bingroup0.ResumeLayout(false);
            this.Bingroup0.PerformLayout();
            this.Bingroup.ResumeLayout(false);
            this.Bingroup.PerformLayout();
            this.Timegroup.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.HZDomainGroup.ResumeLayout(false);
            this.HZDomainGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FreqUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreqUpDown2)).EndInit();
            this.ISIDomainGroup.ResumeLayout(false);
            this.ISIDomainGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ISIUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ISIUpDown2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private PictureBox PSTHpictureBox;
        private HScrollBar hScrollBar1;
        private OpenFileDialog openFileDialog1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private Label label2;
        private Label label6;
        private Label label7;
        private ToolStripMenuItem saveAaPictureToolStripMenuItem;
        private ToolStripMenuItem saveAsTextToolStripMenuItem;
        private SaveFileDialog saveFileDialog1;
        private CheckBox checkBox_simple;
        private TextBox textBox_scale;
        private Label label8;
        private Label label9;
        private ComboBox SpikeChannelCombo;
        private Label label10;
        private TextBox ResultFileNametextBox;
        private Button Browsebutton;
        private Button SaveResultbutton;
        private TextBox CommenttextBox;
        private NumericUpDown BinFromNumericUpDown;
        private NumericUpDown BinToNumericUpDown;
        private Label label11;
        private Label label12;
        private NumericUpDown Time0NumericUpDown;
        private NumericUpDown Time1NumericUpDown;
        private NumericUpDown Time2NumericUpDown;
        private Label label1;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label13;
        private Label label14;
        private GroupBox GroupStim;
        private GroupBox groupBox3;
        private NumericUpDown TrialFromNumericUpDown;
        private NumericUpDown TrialToNumericUpDown;
        private Label label15;
        private Label label16;
        private Label label17;
        private TextBox txtBinSize;
        private GroupBox GroupselectTrial;
        private GroupBox groupStandard;
        private NumericUpDown SpanNumericUpDown;
        private Label label19;
        private Label label20;
        private RadioButton radioButtonMean2;
        private RadioButton radioButtonMean1;
        private GroupBox GroupSpinal;
        private Label label21;
        private NumericUpDown SpinalnumericUpDown;
        private Label label18;
        private Label label22;
        private TextBox textBox1;
        private TabControl tabControl1;
        private TabPage PSTH;
        private TabPage ISI;
        private TabPage PoweFreq;
        private TabPage Spectrogramm;
        private PictureBox ISIpictureBox;
        private PictureBox FrequencypictureBox;
        private PictureBox SpectrogrammpictureBox;
        private NumericUpDown TimeFreqUpDown1;
        private NumericUpDown TimeFreqUpDown2;
        private Label label26;
        private Label label27;
        private ContextMenuStrip RightClickmnu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem SavePictureMenu;
        private ToolStripMenuItem CopyPictureMenu;
        private ToolStripMenuItem ZoomMenu;
        private ToolStripSeparator toolStripSeparator2;
        private Label label29;
        private Label label28;
        private GroupBox Trialgroup;
        private HScrollBar hScrollBar2;
        private TabControl PSTHtabControl;
        private TabPage StandardMode;
        private TabPage MultiEventMode;
        private TabPage SpinalMode;
        private GroupBox Bingroup0;
        private GroupBox Timegroup;
        private GroupBox Bingroup;
        private NumericUpDown ISIUpDown1;
        private Label label23;
        private NumericUpDown ISIUpDown2;
        private Label label24;
        private Label label25;
        private Label label30;
        private GroupBox groupBox2;
        private GroupBox ISIDomainGroup;
        private GroupBox HZDomainGroup;
        private NumericUpDown FreqUpDown1;
        private Label label31;
        private NumericUpDown FreqUpDown2;
        private Label label32;
        private Label label33;
        private Label label34;
    }
}

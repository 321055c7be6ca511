/*
 * Edits and previews a stimulation protocol: four pulse patterns, mixer routing check boxes,
 * recording parameters and two fixed currents. These are kept in Stim, mix and Stimulator, and are
 * saved to or loaded from a 39-word binary file. The numeric boxes and Stim are kept in step in
 * both directions. Onchange copies the boxes into the active pattern, and DoUpdate writes the
 * pattern back into the boxes, raising ActiveChannelChanged before each write so the ValueChanged
 * handler it triggers does not copy half-updated boxes back. Sync ties a pattern's T4 and N2 to
 * the recording parameters through N2T4lock, StimDraw redraws the active pattern after each edit,
 * and select and the FC handlers enable or disable each mixer group's boxes.
 */
namespace Melnevik
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    ///    Summary description for Pattern.
    /// </summary>
    public class Protocol : Form
    {
        /// <summary>
        ///    Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Five words in file order: recording time, trial period, trial numbers, fixed current 1,
        /// fixed current 2. Save fills it from the boxes before writing; Open reads it from the
        /// file and then pushes it into the boxes.
        /// </summary>
        public static uint[] Stimulator = new uint[5];
        public static uint output_mode = 0;
        /// <summary>
        /// Pixels per scaled time unit in the previews. It starts at 1, StimDraw sets it to 2 on
        /// every call, and StimDraw2 uses whatever value it holds.
        /// </summary>
        public static uint ZoomScale = 1;
        /// <summary>
        /// Indices 0 to 27 are four mixer groups of seven boxes each (internal stimulator 1,
        /// internal stimulator 2, digital out 3, digital out 4), and each group holds four pattern
        /// boxes, two digital inputs, then the group's select box. Indices 28 and 29 are FC1 and
        /// FC2. Index i*7+j is bit j of group i's file word.
        /// </summary>
        public static bool[] mix=new bool[30];

        /// <summary>
        /// StimDraw copies the active pattern's T1, T2, T3 and N1 here before drawing, and reads
        /// Ch1_T4 without copying it; StimDraw0 draws from these fields as they stand.
        /// </summary>
        public static uint Ch1_T1;
        public static uint Ch1_T2;
        public static uint Ch1_T3;
        public static uint Ch1_T4;
        public static uint Ch1_N1;
        public static uint Ch1_N2;

        public static uint Ch2_T1;
        public static uint Ch2_T2;
        public static uint Ch2_T3;
        public static uint Ch2_T4;
        public static uint Ch2_N1;
        public static uint Ch2_N2;

        /// <summary>
        /// StimDraw2 scales the Ch3 and Ch4 sets by one shared factor.
        /// </summary>
        public static uint Ch3_T1;
        public static uint Ch3_T2;
        public static uint Ch3_T3;
        public static uint Ch3_T4;
        public static uint Ch3_T5;
        public static uint Ch3_N1;
        public static uint Ch3_N2;

        public static uint Ch4_T1;
        public static uint Ch4_T2;
        public static uint Ch4_T3;
        public static uint Ch4_T4;
        public static uint Ch4_T5;
        public static uint Ch4_N1;
        public static uint Ch4_N2;


        /// <summary>
        /// One pattern as the boxes label it: T1 delay, T2 pulse duration, T3 pulse cycle, N1
        /// pulses in the train, T4 trial period, N2 trial numbers; key is the pattern's Sync
        /// setting. The file stores the six numbers in the order T1, T2, T3, T4, N1, N2.
        /// </summary>
        public struct StimPattern
        {
            public uint T1;
            public uint T2;
            public uint T3;
            public uint T4;
            public uint N1;
            public uint N2;
            public bool key;
        }

        /// <summary>
        /// The four patterns; the form's boxes show only the one at ActiveChannel, which is 0 to 3.
        /// </summary>
        public StimPattern[] Stim = new StimPattern[4];
        public int ActiveChannel = 0;
        /// <summary>
        /// Nonzero makes the next Onchange skip its copy from the boxes, and Onchange clears it
        /// either way, so one set suppresses one call. A box write that leaves the value unchanged
        /// raises no event, so the flag then waits for the next call.
        /// </summary>
        public int ActiveChannelChanged = 0;
        public int SelectChannel = 0;

        public Protocol()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Draws the Ch1 fields into a 900×60 bitmap with no zoom: T1 = 2000, N1 = 5, T3 = 1000
        /// gives LR = 1 + 7000/900 = 8, so the train ends at 250 + 5·125 = 875 pixels. All N1
        /// pulses are drawn, with the baseline at y 55 and the pulse top at y 5.
        /// </summary>
        public void StimDraw0()
        {
            Bitmap DrawArea = new Bitmap(900, 60);

            Graphics g = Graphics.FromImage(DrawArea);

            uint LR = 1 + (Ch1_T1+Ch1_N1*Ch1_T3)/900;

            uint T1 = Ch1_T1 / LR;
            uint T2 = Ch1_T2 / LR;
            uint T3 = Ch1_T3 / LR;
            uint N1 = Ch1_N1 / LR;


            g.DrawLine(new Pen(Color.Red), 0, 55, Ch1_T1 / LR, 55);

            for (uint i = 0; i < Ch1_N1; i++)
            {
                g.DrawLine(new Pen(Color.Red), T1 + i * T3, 5, T1 + i * T3, 55);
                g.DrawLine(new Pen(Color.Red), T1 + i * T3, 5, T1 + T2 + i * T3, 5);
                g.DrawLine(new Pen(Color.Red), T1 + T2 + i * T3, 5, T1 + T2 + i * T3, 55);
                g.DrawLine(new Pen(Color.Red), T1 + T2 + i * T3, 55, T1 + T3 + i * T3, 55);
            }

            pictureBox1.Image = DrawArea;
        }

        public void StimDraw()
        {
            // Preview of the active pattern in a 1000×40 bitmap, with the pulse top at y 5 and the
            // baseline at y 30.
            Bitmap DrawArea = new Bitmap(1000, 40);
            Graphics g = Graphics.FromImage(DrawArea);

            Ch1_T1 = Stim[ActiveChannel].T1;
            Ch1_T2 = Stim[ActiveChannel].T2;
            Ch1_T3 = Stim[ActiveChannel].T3;
            Ch1_N1 = Stim[ActiveChannel].N1;

            ZoomScale = 2;
            // Delay plus train, times ZoomScale, always spans under 200 pixels: T1 = 100, N1 = 10,
            // T3 = 50 gives LR = 1 + 600/100 = 7, so T1 draws as 200/7 = 28 pixels and T3 as 14.
            // Integer division drops fractions, so a T2 below LR/2 draws with zero width.
            uint LR = 1 + (Ch1_T1+Ch1_N1*Ch1_T3) / 100;

            uint T1 = Ch1_T1 * ZoomScale/ LR;
            uint T2 = Ch1_T2 * ZoomScale/ LR;
            uint T3 = Ch1_T3 * ZoomScale/ LR;
            uint T4 = Ch1_T4 * ZoomScale/ LR;
            uint N1;
            // N2 stays 0, so the T4 term adds nothing and every pulse is drawn within the first
            // trial.
            uint N2 = 0;

            g.DrawLine(new Pen(Color.Yellow), 0, 30, T1, 30);    //横线

            // A pulse that starts past the preview's right edge, or repeats the first at the same
            // place, adds nothing to it, so a train of millions is not drawn pulse by pulse.
            for (N1 = 0; N1 < Ch1_N1 && T4 * N2 + T1 + N1 * T3 < DrawArea.Width && (N1 == 0 || T3 > 0); N1++)
            {
                // Each pulse is four segments from x = T1 + N1·T3: the rising edge, a top of width
                // T2, the falling edge, then the green low part up to the start of the next cycle,
                // T3 later.
                g.DrawLine(new Pen(Color.Red), T4 * N2 + T1 + N1 * T3, 5, T4 * N2 + T1 + N1 * T3, 30);
                g.DrawLine(new Pen(Color.Red), T4 * N2 + T1 + N1 * T3, 5, T4 * N2 + T1 + T2 + N1 * T3, 5);
                g.DrawLine(new Pen(Color.Red), T4 * N2 + T1 + T2 + N1 * T3, 5, T4 * N2 + T1 + T2 + N1 * T3, 30);
                g.DrawLine(new Pen(Color.Green), T4 * N2 + T1 + T2 + N1 * T3, 30, T4 * N2 + T1 + T3 + N1 * T3, 30);
            }

            pictureBox1.Image = DrawArea;
        }

        /// <summary>
        /// Draws Ch3 into one bitmap and the start of Ch4 into a second, both scaled by the same
        /// factor so their time axes line up.
        /// </summary>
        public void StimDraw2()
        {
            Bitmap DrawArea = new Bitmap(1000, 40);
            Graphics g1 = Graphics.FromImage(DrawArea);

            Bitmap DrawArea2 = new Bitmap(1000, 40);
            Graphics g2 = Graphics.FromImage(DrawArea2);


            uint LR1 = 1 + (Ch3_T1 + Ch3_N1 * Ch3_T3) / 1000;
            uint LR2 = 1 + (Ch4_T1 + Ch4_N1 * Ch4_T3) / 1000;

            // The larger factor wins unless Ch4 has no pulses, and Ch4's is used whenever Ch3 has
            // none. Example: Ch3 totals 5000 (LR1 = 6) and Ch4 totals 12000 (LR2 = 13), with
            // pulses in both, so both use 13.
            if ((LR2 > LR1 && Ch4_N1 != 0) || Ch3_N1 == 0)
                LR1 = LR2;

            // ZoomScale is not set here, so it is 1 until StimDraw has run and 2 afterwards.
            uint T1 = Ch3_T1 * ZoomScale / LR1;
            uint T2 = Ch3_T2 * ZoomScale / LR1;
            uint T3 = Ch3_T3 * ZoomScale / LR1;
            uint T4 = Ch3_T4 * ZoomScale / LR1;
            uint N1 = 0;
            uint N2 = 0;

            g1.DrawLine(new Pen(Color.Yellow), 0, 30, T1, 30);    //横线

            for (N1 = 0; N1 < Ch3_N1; N1++)
            {
                g1.DrawLine(new Pen(Color.Red), T4 * N2 + T1 + N1 * T3, 5, T4 * N2 + T1 + N1 * T3, 30);
                g1.DrawLine(new Pen(Color.Red), T4 * N2 + T1 + N1 * T3, 5, T4 * N2 + T1 + T2 + N1 * T3, 5);
                g1.DrawLine(new Pen(Color.Red), T4 * N2 + T1 + T2 + N1 * T3, 5, T4 * N2 + T1 + T2 + N1 * T3, 30);
                g1.DrawLine(new Pen(Color.Green), T4 * N2 + T1 + T2 + N1 * T3, 30, T4 * N2 + T1 + T3 + N1 * T3, 30);
            }


            uint T5 = Ch4_T1 * ZoomScale / LR1;
            uint T6 = Ch4_T2 * ZoomScale / LR1;
            uint T7 = Ch4_T3 * ZoomScale / LR1;
            uint T8 = Ch4_T4 * ZoomScale / LR1;

            g2.DrawLine(new Pen(Color.Yellow), 0, 30, T5, 30);    //横线
        }

        /// <summary>
        /// Parses one "name=value" line and returns the text between the first '=' and any second
        /// one as a base-10 int, e.g. "T1=250" gives 250. A line with no '=' throws on parts[1],
        /// and at end of stream the line is null, so Split throws.
        /// </summary>
        private int ReadPattern(StreamReader streamReader)  //把条目一个个分开
        {
            string line = streamReader.ReadLine();
            string[] parts = line.Split('=');
            return Convert.ToInt32(parts[1], 10);
        }

        /// <summary>
        /// Opens a protocol file. After the validity check it fills the four patterns and shows
        /// pattern 1 in the boxes, then decodes the mixer words into mix and the check boxes. It
        /// then loads the recording parameters, the currents and the Sync keys, and redraws. All 39
        /// little-endian uint words are read in the order Save writes them.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            FileStream fileStream;
            BinaryReader binaryReader;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)  //保证打开一个已经存在文件
            {
                fileStream = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileStream);
                // A protocol file holds 39 words, and its fixed currents (words 33 and 34) fit their
                // boxes; another file is refused before anything is loaded.
                if (fileStream.Length >= 156)
                    fileStream.Position = 132;
                // The || short-circuits, so a short file is refused without reading past its end;
                // the two reads take the words at bytes 132 and 136. The pattern and recording
                // boxes accept up to 4294967295, so any uint fits them, but the current boxes stop
                // at 4095.
                if (fileStream.Length < 156 || binaryReader.ReadUInt32() > Current1.Maximum || binaryReader.ReadUInt32() > Current2.Maximum)
                {
                    fileStream.Close();
                    MessageBox.Show("Protocol File Invalid");
                    return;
                }
                // Back to the start, since the check left the position at byte 140.
                fileStream.Position = 0;

                this.Text = openFileDialog1.FileName;
                Stim1to4.Text = "Pattern1";
                ActiveChannel = 0;

                for (int i = 0; i < 4; i++)
                {
                    Stim[i].T1 = binaryReader.ReadUInt32();
                    Stim[i].T2 = binaryReader.ReadUInt32();
                    Stim[i].T3 = binaryReader.ReadUInt32();
                    Stim[i].T4 = binaryReader.ReadUInt32();
                    Stim[i].N1 = binaryReader.ReadUInt32();
                    Stim[i].N2 = binaryReader.ReadUInt32();
                    if (i == 0)
                    {
                        // The flag goes up before each box write. Without it, setting T1 would
                        // raise Onchange, which would copy the other five boxes, still holding old
                        // values, over the words just read into Stim[0].
                        ActiveChannelChanged = 1;
                        NumericUpDown_T1.Value = Stim[i].T1;
                        ActiveChannelChanged = 1;
                        NumericUpDown_T2.Value = Stim[i].T2;
                        ActiveChannelChanged = 1;
                        NumericUpDown_T3.Value = Stim[i].T3;
                        ActiveChannelChanged = 1;
                        NumericUpDown_N1.Value = Stim[i].N1;
                        ActiveChannelChanged = 1;
                        NumericUpDown_T4.Value = Stim[i].T4;
                        ActiveChannelChanged = 1;
                        NumericUpDown_N2.Value = Stim[i].N2;
                        ActiveChannelChanged = 0;
                    }
                }

                // Four mixer words, one per group. Bit j of word i sets mix[i*7+j], and bits 7 and
                // up are ignored. Example: word 69 (bits 0, 2 and 6) for group 1 checks is21, is23
                // and selecti2.
                uint temp = 0, rep_pow = 1;
                for (int i = 0; i < 4; i++)
                {
                    temp = binaryReader.ReadUInt32();
                    for (int j = 0; j < 7; j++)
                    {
                        rep_pow = (uint)Math.Pow(2, j);
                        if ((temp & rep_pow) == rep_pow)
                            mix[i * 7 + j] = true;
                        else
                            mix[i * 7 + j] = false;
                    }
                }
                // Only the exact value 1 checks FC1 or FC2.
                temp = binaryReader.ReadUInt32();
                if (temp == 1)
                    mix[28] = true;
                else
                    mix[28] = false;
                temp = binaryReader.ReadUInt32();
                if (temp == 1)
                    mix[29] = true;
                else
                    mix[29] = false;


                // Setting the select boxes raises their handlers, so select() enables or disables
                // each group to match. The FC boxes likewise raise handlers that enable or disable
                // the current boxes.
                is11.Checked = mix[0];
                is12.Checked = mix[1];
                is13.Checked = mix[2];
                is14.Checked = mix[3];
                idi11.Checked = mix[4];
                idi12.Checked = mix[5];
                selecti1.Checked = mix[6];
                is21.Checked = mix[7];
                is22.Checked = mix[8];
                is23.Checked = mix[9];
                is24.Checked = mix[10];
                idi21.Checked = mix[11];
                idi22.Checked = mix[12];
                selecti2.Checked = mix[13];
                ds31.Checked = mix[14];
                ds32.Checked = mix[15];
                ds33.Checked = mix[16];
                ds34.Checked = mix[17];
                ddi31.Checked = mix[18];
                ddi32.Checked = mix[19];
                selectd3.Checked = mix[20];
                ds41.Checked = mix[21];
                ds42.Checked = mix[22];
                ds43.Checked = mix[23];
                ds44.Checked = mix[24];
                ddi41.Checked = mix[25];
                ddi42.Checked = mix[26];
                selectd4.Checked = mix[27];

                FC1.Checked = mix[28];
                FC2.Checked = mix[29];

                for (int i = 0; i < 5; i++)
                {
                    Stimulator[i] = binaryReader.ReadUInt32();
                }

                // Any key word other than 1 reads back as false. All four keys are read before the
                // Sync box and the Trial Period and Trial Numbers boxes are set, whose handlers apply
                // the Sync lock to every synced pattern.
                for (int i = 0; i < 4; i++)
                {
                    temp = binaryReader.ReadUInt32();
                    if (temp == 1)
                        Stim[i].key = true;
                    else
                        Stim[i].key = false;
                }
                // A change here raises the Sync handler with the flag down, so it copies the
                // boxes, which already hold pattern 1, back into Stim[0] before applying the lock.
                t4N2_lock.Checked = Stim[ActiveChannel].key;
                RecordingTimeNumericUpDown.Value = Stimulator[0];
                TrialPeriodNumericUpDown.Value = Stimulator[1];
                TrialNumbersNumericUpDown.Value = Stimulator[2];
                // The current boxes have no ValueChanged handler, so these writes only change what
                // is shown.
                Current1.Value = Stimulator[3];
                Current2.Value = Stimulator[4];

                binaryReader.Close();

                // Redraws the active pattern, which is pattern 1 after loading.
                StimDraw();
            }

        }

        /// <summary>
        /// Saves in the layout Open reads: 24 pattern words, four mixer words, FC1, FC2, five
        /// recording words and four Sync words, 156 bytes in all. The pattern words come from Stim,
        /// which Onchange keeps in step with the boxes. mix and Stimulator are refreshed from their
        /// controls first.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            FileStream fileStream;
            BinaryWriter binaryWriter;


            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                mix[0] = is11.Checked;
                mix[1] = is12.Checked;
                mix[2] = is13.Checked;
                mix[3] = is14.Checked;
                mix[4] = idi11.Checked;
                mix[5] = idi12.Checked;
                mix[6] = selecti1.Checked;
                mix[7] = is21.Checked;
                mix[8] = is22.Checked;
                mix[9] = is23.Checked;
                mix[10] = is24.Checked;
                mix[11] = idi21.Checked;
                mix[12] = idi22.Checked;
                mix[13] = selecti2.Checked;
                mix[14] = ds31.Checked;
                mix[15] = ds32.Checked;
                mix[16] = ds33.Checked;
                mix[17] = ds34.Checked;
                mix[18] = ddi31.Checked;
                mix[19] = ddi32.Checked;
                mix[20] = selectd3.Checked;
                mix[21] = ds41.Checked;
                mix[22] = ds42.Checked;
                mix[23] = ds43.Checked;
                mix[24] = ds44.Checked;
                mix[25] = ddi41.Checked;
                mix[26] = ddi42.Checked;
                mix[27] = selectd4.Checked;

                mix[28] = FC1.Checked;
                mix[29] = FC2.Checked;

                fileStream = new FileStream(saveFileDialog1.FileName, FileMode.OpenOrCreate, FileAccess.Write);
                binaryWriter = new BinaryWriter(fileStream);

                this.Text = saveFileDialog1.FileName;


                for (int i = 0; i < 4; i++)
                {
                    binaryWriter.Write(Stim[i].T1);
                    binaryWriter.Write(Stim[i].T2);
                    binaryWriter.Write(Stim[i].T3);
                    binaryWriter.Write(Stim[i].T4);
                    binaryWriter.Write(Stim[i].N1);
                    binaryWriter.Write(Stim[i].N2);
                }

                int temp = 0;
                // Each group of seven mix entries becomes a bit mask, with bit i for entry j*7+i.
                // For example, mix[14], mix[16] and mix[20] checked give 1 + 4 + 64 = 69 for group
                // 2.
                for (int j = 0; j < 4; j++)
                {
                    temp = 0;
                    for (int i = 0; i < 7; i++)
                    {
                        if (mix[j * 7 + i] == true)
                            temp = (int)(temp + Math.Pow(2, i));
                    }
                    binaryWriter.Write((uint)temp);
                }

                temp = 0;
                if (mix[28] == true)
                    temp = 1;
                binaryWriter.Write((uint)temp);

                temp = 0;
                if (mix[29] == true)
                    temp = 1;
                binaryWriter.Write((uint)temp);

                Stimulator[0] = (uint)RecordingTimeNumericUpDown.Value;
                Stimulator[1] = (uint)TrialPeriodNumericUpDown.Value;
                Stimulator[2] = (uint)TrialNumbersNumericUpDown.Value;
                Stimulator[3] = (uint)Current1.Value;
                Stimulator[4] = (uint)Current2.Value;

                for (int i = 0; i < 5; i++)
                {
                    binaryWriter.Write(Stimulator[i]);
                }

                for (int i = 0; i < 4; i++)
                {
                    if (Stim[i].key == true)
                        binaryWriter.Write((uint)1);
                    else
                        binaryWriter.Write((uint)0);
                }
                binaryWriter.Close();
            }

        }

        /// <summary>
        /// Resets the form to an empty protocol; it runs on Load and from the New Protocol menu
        /// item. select() first acts on the current select boxes, and each uncheck below that
        /// changes a box calls select() again, so every mixer group ends disabled.
        /// </summary>
        private void Pattern_Load(object sender, EventArgs e)
        {
            this.Text = "New Protocol";
            select();
            ds31.Checked = false;
            ds32.Checked = false;
            ds33.Checked = false;
            ds34.Checked = false;
            ddi31.Checked = false;
            ddi32.Checked = false;
            ds41.Checked = false;
            ds42.Checked = false;
            ds43.Checked = false;
            ds44.Checked = false;
            ddi41.Checked = false;
            ddi42.Checked = false;
            is11.Checked = false;
            is12.Checked = false;
            is13.Checked = false;
            is14.Checked = false;
            idi11.Checked = false;
            idi12.Checked = false;
            is21.Checked = false;
            is22.Checked = false;
            is23.Checked = false;
            is24.Checked = false;
            idi21.Checked = false;
            idi22.Checked = false;
            selectd3.Checked = false;
            selectd4.Checked = false;
            selecti1.Checked = false;
            selecti2.Checked = false;

            Current1.Value = 0;
            Current2.Value = 0;

            // Stim is cleared before the boxes are zeroed. Each box write then raises Onchange
            // with the flag down, copying a mix of zeroed and not-yet-zeroed boxes into the active
            // pattern. Only after the last of the six writes does that pattern hold all zeros
            // again.
            for (int i = 0; i < 4; i++)
            {
                Stim[i].T1 = 0;
                Stim[i].T2 = 0;
                Stim[i].T3 = 0;
                Stim[i].T4 = 0;
                Stim[i].N1 = 0;
                Stim[i].N2 = 0;
                Stim[i].key = false;
            }
            Stim1to4.Text = "Pattern1";

            NumericUpDown_T1.Value = 0;
            NumericUpDown_T2.Value = 0;
            NumericUpDown_T3.Value = 0;
            NumericUpDown_N1.Value = 0;
            NumericUpDown_T4.Value = 0;
            NumericUpDown_N2.Value = 0;

            // With every key now false, the trial box handlers leave every pattern's T4 and N2
            // alone.
            RecordingTimeNumericUpDown.Value = 0;
            TrialPeriodNumericUpDown.Value = 0;
            TrialNumbersNumericUpDown.Value = 0;

            pictureLockT4.Visible =false;
            pictureLockN2.Visible = false;

            ActiveChannelChanged = 1;
            DoUpdate();
        }

        private void RecordingTimeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Onchange runs first, so an edit still held in the pattern boxes is stored before
        /// N2T4lock updates the synced patterns and DoUpdate rewrites the boxes from Stim.
        /// </summary>
        private void TrialPeriodNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            Onchange();
            N2T4lock();
            DoUpdate();
        }

        /// <summary>
        /// Shows Stim[ActiveChannel] in the six boxes and the Sync box. Each write raises
        /// ValueChanged, whose Onchange would copy all six boxes back and overwrite the pattern
        /// with the boxes not yet written. The flag before each write makes that Onchange skip the
        /// copy.
        /// </summary>
        private void DoUpdate()
        {
            ActiveChannelChanged = 1;
            NumericUpDown_T1.Value = Stim[ActiveChannel].T1;
            ActiveChannelChanged = 1;
            NumericUpDown_T2.Value = Stim[ActiveChannel].T2;
            ActiveChannelChanged = 1;
            NumericUpDown_T3.Value = Stim[ActiveChannel].T3;
            ActiveChannelChanged = 1;
            NumericUpDown_N1.Value = Stim[ActiveChannel].N1;
            ActiveChannelChanged = 1;
            NumericUpDown_T4.Value = Stim[ActiveChannel].T4;
            ActiveChannelChanged = 1;
            NumericUpDown_N2.Value = Stim[ActiveChannel].N2;
            // The flag is set so that a CheckedChanged raised by the Sync box also skips the copy in
            // Onchange. It is cleared afterwards, so the user's next edit is copied.
            ActiveChannelChanged = 1;
            t4N2_lock.Checked = Stim[ActiveChannel].key;
            ActiveChannelChanged = 0;
        }

        /// <summary>
        /// Any text other than the four pattern names leaves ActiveChannel as it was; the boxes and
        /// the preview then show that pattern.
        /// </summary>
        private void Stim1to4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Stim1to4.Text == "Pattern1")
                ActiveChannel = 0;
            if (Stim1to4.Text == "Pattern2")
                ActiveChannel = 1;
            if (Stim1to4.Text == "Pattern3")
                ActiveChannel = 2;
            if (Stim1to4.Text == "Pattern4")
                ActiveChannel = 3;

            DoUpdate();
            StimDraw();
        }

        /// <summary>
        /// While a pattern's Sync is on, its T4 and N2 follow the recording parameters; the boxes are
        /// disabled while the active pattern's is on. The trial period is multiplied by 1000; for
        /// example, 20 ms gives T4 = 20000. When Sync is off, the stored T4 and N2 are left as they were.
        /// </summary>
        private void N2T4lock()
        {
            if (Stim[ActiveChannel].key)
            {
                NumericUpDown_T4.Enabled = false;
                NumericUpDown_N2.Enabled = false;
                pictureLockT4.Visible = true;
                pictureLockN2.Visible = true;
            }
            else
            {
                NumericUpDown_T4.Enabled = true;
                NumericUpDown_N2.Enabled = true;
                pictureLockT4.Visible = false;
                pictureLockN2.Visible = false;
            }
            // Every pattern with Sync on follows, not only the active one. The cast to uint happens
            // before the multiplication, so the product is uint arithmetic.
            for (int i = 0; i < 4; i++)
            {
                if (Stim[i].key)
                {
                    Stim[i].T4 = (uint)TrialPeriodNumericUpDown.Value * 1000;
                    Stim[i].N2 = (uint)TrialNumbersNumericUpDown.Value;
                }
            }
        }

        /// <summary>
        /// Each select box enables or disables its group's boxes. A disabled box keeps its checked
        /// state, and Save still writes it. For the internal stimulators the current box is enabled
        /// only when both the select box and the FC box are checked.
        /// </summary>
        private void select()
        {
            if (!selectd3.Checked)
            {
                ds31.Enabled = false;
                ds32.Enabled = false;
                ds33.Enabled = false;
                ds34.Enabled = false;
                ddi31.Enabled = false;
                ddi32.Enabled = false;
            }
            else
            {
                ds31.Enabled = true;
                ds32.Enabled = true;
                ds33.Enabled = true;
                ds34.Enabled = true;
                ddi31.Enabled = true;
                ddi32.Enabled = true;
            }

            if (!selectd4.Checked)
            {
                ds41.Enabled = false;
                ds42.Enabled = false;
                ds43.Enabled = false;
                ds44.Enabled = false;
                ddi41.Enabled = false;
                ddi42.Enabled = false;
            }
            else
            {
                ds41.Enabled = true;
                ds42.Enabled = true;
                ds43.Enabled = true;
                ds44.Enabled = true;
                ddi41.Enabled = true;
                ddi42.Enabled = true;
            }

            if (!selecti1.Checked)
            {
                is11.Enabled = false;
                is12.Enabled = false;
                is13.Enabled = false;
                is14.Enabled = false;
                idi11.Enabled = false;
                idi12.Enabled = false;
                FC1.Enabled = false;
                Current1.Enabled = false;
            }
            else
            {
                is11.Enabled = true;
                is12.Enabled = true;
                is13.Enabled = true;
                is14.Enabled = true;
                idi11.Enabled = true;
                idi12.Enabled = true;
                FC1.Enabled = true;
                if (FC1.Checked)
                    Current1.Enabled = true;
                else
                    Current1.Enabled = false;
            }

            if (!selecti2.Checked)
            {
                is21.Enabled = false;
                is22.Enabled = false;
                is23.Enabled = false;
                is24.Enabled = false;
                idi21.Enabled = false;
                idi22.Enabled = false;
                FC2.Enabled = false;
                Current2.Enabled = false;
            }
            else
            {
                is21.Enabled = true;
                is22.Enabled = true;
                is23.Enabled = true;
                is24.Enabled = true;
                idi21.Enabled = true;
                idi22.Enabled = true;
                FC2.Enabled = true;
                if (FC2.Checked)
                    Current2.Enabled = true;
                else
                    Current2.Enabled = false;
            }
        }


        /// <summary>
        /// Copies all six boxes into the active pattern, not only the one that changed. This
        /// includes T4 and N2, which under Sync show the values N2T4lock stored.
        /// </summary>
        private void Onchange()
        {
            if (ActiveChannelChanged == 0)
            {
                Stim[ActiveChannel].T1 = (uint)NumericUpDown_T1.Value;
                Stim[ActiveChannel].T2 = (uint)NumericUpDown_T2.Value;
                Stim[ActiveChannel].T3 = (uint)NumericUpDown_T3.Value;
                Stim[ActiveChannel].T4 = (uint)NumericUpDown_T4.Value;
                Stim[ActiveChannel].N1 = (uint)NumericUpDown_N1.Value;
                Stim[ActiveChannel].N2 = (uint)NumericUpDown_N2.Value;
            }
            ActiveChannelChanged = 0;
        }


        //T1..Change
        private void NumericUpDown_T1_ValueChanged(object sender, EventArgs e)
        {
            // The same handler is wired to the box's Leave event, so leaving the box also stores
            // and redraws.
            Onchange();
            StimDraw();
        }

        //T2..Change
        private void NumericUpDown_T2_ValueChanged(object sender, EventArgs e)
        {
            Onchange();
            StimDraw();
        }

        //T3..Change
        private void NumericUpDown_T3_ValueChanged(object sender, EventArgs e)
        {
            Onchange();
            StimDraw();
        }

        //T4..Change
        private void NumericUpDown_T4_ValueChanged_1(object sender, EventArgs e)
        {
            // T4 and N2 changes are stored but not redrawn, since StimDraw's picture does not
            // change with them.
            Onchange();
        }

        //N1..Change
        private void NumericUpDown_N1_ValueChanged(object sender, EventArgs e)
        {
            Onchange();
            StimDraw();
        }

        //N2..Change
        private void NumericUpDown_N2_ValueChanged_1(object sender, EventArgs e)
        {
            Onchange();
        }

        private void t4TrialPeriod_lock_CheckedChanged(object sender, EventArgs e)
        {
            // The key is stored first so N2T4lock sees the new Sync state. DoUpdate then writes
            // the same value back to this box, which raises no second event.
            Stim[ActiveChannel].key = t4N2_lock.Checked;
            Onchange();
            N2T4lock();
            DoUpdate();
        }

        private void TrialNumbersNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            Onchange();
            N2T4lock();
            DoUpdate();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void selectd3_CheckedChanged(object sender, EventArgs e)
        {
            select();
        }

        private void selectd4_CheckedChanged(object sender, EventArgs e)
        {
            select();
        }

        private void groupBoxi1_Enter(object sender, EventArgs e)
        {

        }

        private void selecti1_CheckedChanged(object sender, EventArgs e)
        {
            select();
        }

        private void selecti2_CheckedChanged(object sender, EventArgs e)
        {

            select();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            // Reuses the Load handler to reset the form to a new protocol.
            Pattern_Load(sender, e);
        }

        private void groupBox4_Enter(object sender, EventArgs e)
        {

        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }

        private void pictureLockN2_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Enables Current1 from FC1 alone; select() also requires selecti1 to be checked.
            if (FC1.Checked)
                Current1.Enabled = true;
            else
                Current1.Enabled = false;
        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (FC2.Checked)
                Current2.Enabled = true;
            else
                Current2.Enabled = false;
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        ///    Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        ///    Required method for Designer support - do not modify
        ///    the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Protocol));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Stim1to4 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.TrialPeriodNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TrialNumbersNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.NumericUpDown_T1 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.RecordingTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBoxd3 = new System.Windows.Forms.GroupBox();
            this.ddi32 = new System.Windows.Forms.CheckBox();
            this.ddi31 = new System.Windows.Forms.CheckBox();
            this.ds34 = new System.Windows.Forms.CheckBox();
            this.ds33 = new System.Windows.Forms.CheckBox();
            this.ds32 = new System.Windows.Forms.CheckBox();
            this.ds31 = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.selectd3 = new System.Windows.Forms.CheckBox();
            this.t4N2_lock = new System.Windows.Forms.CheckBox();
            this.NumericUpDown_N2 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_T4 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_T3 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_N1 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDown_T2 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxd4 = new System.Windows.Forms.GroupBox();
            this.ddi42 = new System.Windows.Forms.CheckBox();
            this.ddi41 = new System.Windows.Forms.CheckBox();
            this.ds44 = new System.Windows.Forms.CheckBox();
            this.ds43 = new System.Windows.Forms.CheckBox();
            this.ds42 = new System.Windows.Forms.CheckBox();
            this.ds41 = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.selectd4 = new System.Windows.Forms.CheckBox();
            this.groupBoxi1 = new System.Windows.Forms.GroupBox();
            this.FC1 = new System.Windows.Forms.CheckBox();
            this.Current1 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.idi12 = new System.Windows.Forms.CheckBox();
            this.idi11 = new System.Windows.Forms.CheckBox();
            this.is14 = new System.Windows.Forms.CheckBox();
            this.is13 = new System.Windows.Forms.CheckBox();
            this.is12 = new System.Windows.Forms.CheckBox();
            this.is11 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.selecti1 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureLockN2 = new System.Windows.Forms.PictureBox();
            this.pictureLockT4 = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBoxi2 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.FC2 = new System.Windows.Forms.CheckBox();
            this.Current2 = new System.Windows.Forms.NumericUpDown();
            this.idi22 = new System.Windows.Forms.CheckBox();
            this.idi21 = new System.Windows.Forms.CheckBox();
            this.is24 = new System.Windows.Forms.CheckBox();
            this.is23 = new System.Windows.Forms.CheckBox();
            this.is22 = new System.Windows.Forms.CheckBox();
            this.is21 = new System.Windows.Forms.CheckBox();
            this.selecti2 = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.TrialPeriodNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialNumbersNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordingTimeNumericUpDown)).BeginInit();
            this.groupBoxd3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T2)).BeginInit();
            this.groupBoxd4.SuspendLayout();
            this.groupBoxi1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockN2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockT4)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBoxi2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current2)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3,
            this.menuItem4});
            this.menuItem1.Text = "File";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "Open";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "Save";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "New Protocol";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(537, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 16);
            this.label6.TabIndex = 26;
            this.label6.Text = "N1 (Train)";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(393, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 25;
            this.label4.Text = "T3 (Pulse Cycle)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(249, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "T2 (Pulse Duration)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(106, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "T1 (Delay)";
            // 
            // Stim1to4
            // 
            this.Stim1to4.FormattingEnabled = true;
            this.Stim1to4.Items.AddRange(new object[] {
            "Pattern1",
            "Pattern2",
            "Pattern3",
            "Pattern4"});
            this.Stim1to4.Location = new System.Drawing.Point(6, 34);
            this.Stim1to4.Name = "Stim1to4";
            this.Stim1to4.Size = new System.Drawing.Size(80, 21);
            this.Stim1to4.TabIndex = 66;
            this.Stim1to4.Text = "Pattern1";
            this.Stim1to4.SelectedIndexChanged += new System.EventHandler(this.Stim1to4_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(3, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(83, 16);
            this.label19.TabIndex = 67;
            this.label19.Text = "Pattern (1 .. 4)";
            // 
            // TrialPeriodNumericUpDown
            // 
            this.TrialPeriodNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TrialPeriodNumericUpDown.Location = new System.Drawing.Point(170, 42);
            this.TrialPeriodNumericUpDown.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.TrialPeriodNumericUpDown.Name = "TrialPeriodNumericUpDown";
            this.TrialPeriodNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.TrialPeriodNumericUpDown.TabIndex = 75;
            this.TrialPeriodNumericUpDown.ValueChanged += new System.EventHandler(this.TrialPeriodNumericUpDown_ValueChanged);
            // 
            // TrialNumbersNumericUpDown
            // 
            this.TrialNumbersNumericUpDown.Location = new System.Drawing.Point(333, 42);
            this.TrialNumbersNumericUpDown.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.TrialNumbersNumericUpDown.Name = "TrialNumbersNumericUpDown";
            this.TrialNumbersNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.TrialNumbersNumericUpDown.TabIndex = 76;
            this.TrialNumbersNumericUpDown.ValueChanged += new System.EventHandler(this.TrialNumbersNumericUpDown_ValueChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(282, 45);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(24, 16);
            this.label16.TabIndex = 22;
            this.label16.Text = "ms";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(333, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 16);
            this.label5.TabIndex = 47;
            this.label5.Text = "Trial Numbers";
            // 
            // NumericUpDown_T1
            // 
            this.NumericUpDown_T1.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T1.Location = new System.Drawing.Point(106, 34);
            this.NumericUpDown_T1.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NumericUpDown_T1.Name = "NumericUpDown_T1";
            this.NumericUpDown_T1.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T1.TabIndex = 68;
            this.NumericUpDown_T1.ValueChanged += new System.EventHandler(this.NumericUpDown_T1_ValueChanged);
            this.NumericUpDown_T1.Leave += new System.EventHandler(this.NumericUpDown_T1_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(170, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 16);
            this.label3.TabIndex = 46;
            this.label3.Text = "Trial Period";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(32, 23);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(87, 16);
            this.label21.TabIndex = 45;
            this.label21.Text = "Recording Time";
            // 
            // RecordingTimeNumericUpDown
            // 
            this.RecordingTimeNumericUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.RecordingTimeNumericUpDown.Location = new System.Drawing.Point(31, 42);
            this.RecordingTimeNumericUpDown.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.RecordingTimeNumericUpDown.Name = "RecordingTimeNumericUpDown";
            this.RecordingTimeNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.RecordingTimeNumericUpDown.TabIndex = 74;
            this.RecordingTimeNumericUpDown.ValueChanged += new System.EventHandler(this.RecordingTimeNumericUpDown_ValueChanged);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(673, 20);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(120, 16);
            this.label31.TabIndex = 107;
            this.label31.Text = "T4 (Trial Period)";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(836, 18);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(104, 16);
            this.label17.TabIndex = 108;
            this.label17.Text = "N2 (Trial Numbers)";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(140, 46);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(28, 16);
            this.label22.TabIndex = 77;
            this.label22.Text = "ms";
            // 
            // groupBoxd3
            // 
            this.groupBoxd3.Controls.Add(this.ddi32);
            this.groupBoxd3.Controls.Add(this.ddi31);
            this.groupBoxd3.Controls.Add(this.ds34);
            this.groupBoxd3.Controls.Add(this.ds33);
            this.groupBoxd3.Controls.Add(this.ds32);
            this.groupBoxd3.Controls.Add(this.ds31);
            this.groupBoxd3.Controls.Add(this.label27);
            this.groupBoxd3.Controls.Add(this.selectd3);
            this.groupBoxd3.Location = new System.Drawing.Point(458, 25);
            this.groupBoxd3.Name = "groupBoxd3";
            this.groupBoxd3.Size = new System.Drawing.Size(135, 233);
            this.groupBoxd3.TabIndex = 134;
            this.groupBoxd3.TabStop = false;
            this.groupBoxd3.Text = "Digital Out3";
            // 
            // ddi32
            // 
            this.ddi32.AutoSize = true;
            this.ddi32.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi32.Location = new System.Drawing.Point(18, 155);
            this.ddi32.Name = "ddi32";
            this.ddi32.Size = new System.Drawing.Size(91, 17);
            this.ddi32.TabIndex = 168;
            this.ddi32.Text = "Digital Input 2";
            this.ddi32.UseVisualStyleBackColor = true;
            // 
            // ddi31
            // 
            this.ddi31.AutoSize = true;
            this.ddi31.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi31.Location = new System.Drawing.Point(18, 130);
            this.ddi31.Name = "ddi31";
            this.ddi31.Size = new System.Drawing.Size(91, 17);
            this.ddi31.TabIndex = 167;
            this.ddi31.Text = "Digital Input 1";
            this.ddi31.UseVisualStyleBackColor = true;
            // 
            // ds34
            // 
            this.ds34.AutoSize = true;
            this.ds34.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds34.Location = new System.Drawing.Point(43, 105);
            this.ds34.Name = "ds34";
            this.ds34.Size = new System.Drawing.Size(66, 17);
            this.ds34.TabIndex = 166;
            this.ds34.Text = "Pattern4";
            this.ds34.UseVisualStyleBackColor = true;
            // 
            // ds33
            // 
            this.ds33.AutoSize = true;
            this.ds33.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds33.Location = new System.Drawing.Point(43, 80);
            this.ds33.Name = "ds33";
            this.ds33.Size = new System.Drawing.Size(66, 17);
            this.ds33.TabIndex = 165;
            this.ds33.Text = "Pattern3";
            this.ds33.UseVisualStyleBackColor = true;
            // 
            // ds32
            // 
            this.ds32.AutoSize = true;
            this.ds32.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds32.Location = new System.Drawing.Point(43, 55);
            this.ds32.Name = "ds32";
            this.ds32.Size = new System.Drawing.Size(66, 17);
            this.ds32.TabIndex = 164;
            this.ds32.Text = "Pattern2";
            this.ds32.UseVisualStyleBackColor = true;
            // 
            // ds31
            // 
            this.ds31.AutoSize = true;
            this.ds31.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds31.Location = new System.Drawing.Point(43, 30);
            this.ds31.Name = "ds31";
            this.ds31.Size = new System.Drawing.Size(66, 17);
            this.ds31.TabIndex = 163;
            this.ds31.Text = "Pattern1";
            this.ds31.UseVisualStyleBackColor = true;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(27, 19);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(31, 16);
            this.label27.TabIndex = 128;
            // 
            // selectd3
            // 
            this.selectd3.AutoSize = true;
            this.selectd3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selectd3.Location = new System.Drawing.Point(108, 0);
            this.selectd3.Name = "selectd3";
            this.selectd3.Size = new System.Drawing.Size(15, 14);
            this.selectd3.TabIndex = 145;
            this.selectd3.UseVisualStyleBackColor = true;
            this.selectd3.CheckedChanged += new System.EventHandler(this.selectd3_CheckedChanged);
            // 
            // t4N2_lock
            // 
            this.t4N2_lock.AutoSize = true;
            this.t4N2_lock.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.t4N2_lock.Location = new System.Drawing.Point(393, 74);
            this.t4N2_lock.Name = "t4N2_lock";
            this.t4N2_lock.Size = new System.Drawing.Size(50, 17);
            this.t4N2_lock.TabIndex = 77;
            this.t4N2_lock.Text = "Sync";
            this.t4N2_lock.UseVisualStyleBackColor = true;
            this.t4N2_lock.CheckedChanged += new System.EventHandler(this.t4TrialPeriod_lock_CheckedChanged);
            // 
            // NumericUpDown_N2
            // 
            this.NumericUpDown_N2.Location = new System.Drawing.Point(839, 34);
            this.NumericUpDown_N2.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NumericUpDown_N2.Name = "NumericUpDown_N2";
            this.NumericUpDown_N2.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_N2.TabIndex = 73;
            this.NumericUpDown_N2.ValueChanged += new System.EventHandler(this.NumericUpDown_N2_ValueChanged_1);
            this.NumericUpDown_N2.Leave += new System.EventHandler(this.NumericUpDown_N2_ValueChanged_1);
            // 
            // NumericUpDown_T4
            // 
            this.NumericUpDown_T4.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T4.Location = new System.Drawing.Point(676, 34);
            this.NumericUpDown_T4.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NumericUpDown_T4.Name = "NumericUpDown_T4";
            this.NumericUpDown_T4.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T4.TabIndex = 72;
            this.NumericUpDown_T4.ValueChanged += new System.EventHandler(this.NumericUpDown_T4_ValueChanged_1);
            this.NumericUpDown_T4.Leave += new System.EventHandler(this.NumericUpDown_T4_ValueChanged_1);
            // 
            // NumericUpDown_T3
            // 
            this.NumericUpDown_T3.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T3.Location = new System.Drawing.Point(393, 34);
            this.NumericUpDown_T3.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NumericUpDown_T3.Name = "NumericUpDown_T3";
            this.NumericUpDown_T3.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T3.TabIndex = 70;
            this.NumericUpDown_T3.ValueChanged += new System.EventHandler(this.NumericUpDown_T3_ValueChanged);
            this.NumericUpDown_T3.Leave += new System.EventHandler(this.NumericUpDown_T3_ValueChanged);
            // 
            // NumericUpDown_N1
            // 
            this.NumericUpDown_N1.Location = new System.Drawing.Point(537, 34);
            this.NumericUpDown_N1.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NumericUpDown_N1.Name = "NumericUpDown_N1";
            this.NumericUpDown_N1.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_N1.TabIndex = 71;
            this.NumericUpDown_N1.ValueChanged += new System.EventHandler(this.NumericUpDown_N1_ValueChanged);
            this.NumericUpDown_N1.Leave += new System.EventHandler(this.NumericUpDown_N1_ValueChanged);
            // 
            // NumericUpDown_T2
            // 
            this.NumericUpDown_T2.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NumericUpDown_T2.Location = new System.Drawing.Point(248, 34);
            this.NumericUpDown_T2.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NumericUpDown_T2.Name = "NumericUpDown_T2";
            this.NumericUpDown_T2.Size = new System.Drawing.Size(110, 20);
            this.NumericUpDown_T2.TabIndex = 69;
            this.NumericUpDown_T2.ValueChanged += new System.EventHandler(this.NumericUpDown_T2_ValueChanged);
            this.NumericUpDown_T2.Leave += new System.EventHandler(this.NumericUpDown_T2_ValueChanged);
            // 
            // groupBoxd4
            // 
            this.groupBoxd4.Controls.Add(this.ddi42);
            this.groupBoxd4.Controls.Add(this.ddi41);
            this.groupBoxd4.Controls.Add(this.ds44);
            this.groupBoxd4.Controls.Add(this.ds43);
            this.groupBoxd4.Controls.Add(this.ds42);
            this.groupBoxd4.Controls.Add(this.ds41);
            this.groupBoxd4.Controls.Add(this.label7);
            this.groupBoxd4.Controls.Add(this.selectd4);
            this.groupBoxd4.Location = new System.Drawing.Point(599, 25);
            this.groupBoxd4.Name = "groupBoxd4";
            this.groupBoxd4.Size = new System.Drawing.Size(135, 233);
            this.groupBoxd4.TabIndex = 146;
            this.groupBoxd4.TabStop = false;
            this.groupBoxd4.Text = "Digital Out4";
            // 
            // ddi42
            // 
            this.ddi42.AutoSize = true;
            this.ddi42.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi42.Location = new System.Drawing.Point(21, 155);
            this.ddi42.Name = "ddi42";
            this.ddi42.Size = new System.Drawing.Size(91, 17);
            this.ddi42.TabIndex = 174;
            this.ddi42.Text = "Digital Input 2";
            this.ddi42.UseVisualStyleBackColor = true;
            // 
            // ddi41
            // 
            this.ddi41.AutoSize = true;
            this.ddi41.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ddi41.Location = new System.Drawing.Point(21, 130);
            this.ddi41.Name = "ddi41";
            this.ddi41.Size = new System.Drawing.Size(91, 17);
            this.ddi41.TabIndex = 173;
            this.ddi41.Text = "Digital Input 1";
            this.ddi41.UseVisualStyleBackColor = true;
            // 
            // ds44
            // 
            this.ds44.AutoSize = true;
            this.ds44.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds44.Location = new System.Drawing.Point(46, 105);
            this.ds44.Name = "ds44";
            this.ds44.Size = new System.Drawing.Size(66, 17);
            this.ds44.TabIndex = 172;
            this.ds44.Text = "Pattern4";
            this.ds44.UseVisualStyleBackColor = true;
            // 
            // ds43
            // 
            this.ds43.AutoSize = true;
            this.ds43.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds43.Location = new System.Drawing.Point(46, 80);
            this.ds43.Name = "ds43";
            this.ds43.Size = new System.Drawing.Size(66, 17);
            this.ds43.TabIndex = 171;
            this.ds43.Text = "Pattern3";
            this.ds43.UseVisualStyleBackColor = true;
            // 
            // ds42
            // 
            this.ds42.AutoSize = true;
            this.ds42.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds42.Location = new System.Drawing.Point(46, 55);
            this.ds42.Name = "ds42";
            this.ds42.Size = new System.Drawing.Size(66, 17);
            this.ds42.TabIndex = 170;
            this.ds42.Text = "Pattern2";
            this.ds42.UseVisualStyleBackColor = true;
            // 
            // ds41
            // 
            this.ds41.AutoSize = true;
            this.ds41.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ds41.Location = new System.Drawing.Point(46, 30);
            this.ds41.Name = "ds41";
            this.ds41.Size = new System.Drawing.Size(66, 17);
            this.ds41.TabIndex = 169;
            this.ds41.Text = "Pattern1";
            this.ds41.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(27, 19);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(31, 16);
            this.label7.TabIndex = 128;
            // 
            // selectd4
            // 
            this.selectd4.AutoSize = true;
            this.selectd4.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selectd4.Location = new System.Drawing.Point(107, 0);
            this.selectd4.Name = "selectd4";
            this.selectd4.Size = new System.Drawing.Size(15, 14);
            this.selectd4.TabIndex = 145;
            this.selectd4.UseVisualStyleBackColor = true;
            this.selectd4.CheckedChanged += new System.EventHandler(this.selectd4_CheckedChanged);
            // 
            // groupBoxi1
            // 
            this.groupBoxi1.Controls.Add(this.FC1);
            this.groupBoxi1.Controls.Add(this.Current1);
            this.groupBoxi1.Controls.Add(this.label10);
            this.groupBoxi1.Controls.Add(this.idi12);
            this.groupBoxi1.Controls.Add(this.idi11);
            this.groupBoxi1.Controls.Add(this.is14);
            this.groupBoxi1.Controls.Add(this.is13);
            this.groupBoxi1.Controls.Add(this.is12);
            this.groupBoxi1.Controls.Add(this.is11);
            this.groupBoxi1.Controls.Add(this.label8);
            this.groupBoxi1.Controls.Add(this.selecti1);
            this.groupBoxi1.Location = new System.Drawing.Point(128, 25);
            this.groupBoxi1.Name = "groupBoxi1";
            this.groupBoxi1.Size = new System.Drawing.Size(158, 233);
            this.groupBoxi1.TabIndex = 147;
            this.groupBoxi1.TabStop = false;
            this.groupBoxi1.Text = "Internal Stimulator1";
            this.groupBoxi1.Enter += new System.EventHandler(this.groupBoxi1_Enter);
            // 
            // FC1
            // 
            this.FC1.AutoSize = true;
            this.FC1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FC1.Location = new System.Drawing.Point(107, 182);
            this.FC1.Name = "FC1";
            this.FC1.Size = new System.Drawing.Size(15, 14);
            this.FC1.TabIndex = 195;
            this.FC1.UseVisualStyleBackColor = true;
            this.FC1.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // Current1
            // 
            this.Current1.Enabled = false;
            this.Current1.Location = new System.Drawing.Point(25, 201);
            this.Current1.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Current1.Name = "Current1";
            this.Current1.Size = new System.Drawing.Size(57, 20);
            this.Current1.TabIndex = 156;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 182);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(97, 20);
            this.label10.TabIndex = 191;
            this.label10.Text = "Fixed Current(uA)";
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // idi12
            // 
            this.idi12.AutoSize = true;
            this.idi12.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi12.Location = new System.Drawing.Point(31, 155);
            this.idi12.Name = "idi12";
            this.idi12.Size = new System.Drawing.Size(91, 17);
            this.idi12.TabIndex = 155;
            this.idi12.Text = "Digital Input 2";
            this.idi12.UseVisualStyleBackColor = true;
            // 
            // idi11
            // 
            this.idi11.AutoSize = true;
            this.idi11.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi11.Location = new System.Drawing.Point(31, 130);
            this.idi11.Name = "idi11";
            this.idi11.Size = new System.Drawing.Size(91, 17);
            this.idi11.TabIndex = 154;
            this.idi11.Text = "Digital Input 1";
            this.idi11.UseVisualStyleBackColor = true;
            // 
            // is14
            // 
            this.is14.AutoSize = true;
            this.is14.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is14.Location = new System.Drawing.Point(56, 105);
            this.is14.Name = "is14";
            this.is14.Size = new System.Drawing.Size(66, 17);
            this.is14.TabIndex = 153;
            this.is14.Text = "Pattern4";
            this.is14.UseVisualStyleBackColor = true;
            // 
            // is13
            // 
            this.is13.AutoSize = true;
            this.is13.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is13.Location = new System.Drawing.Point(56, 80);
            this.is13.Name = "is13";
            this.is13.Size = new System.Drawing.Size(66, 17);
            this.is13.TabIndex = 152;
            this.is13.Text = "Pattern3";
            this.is13.UseVisualStyleBackColor = true;
            // 
            // is12
            // 
            this.is12.AutoSize = true;
            this.is12.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is12.Location = new System.Drawing.Point(56, 55);
            this.is12.Name = "is12";
            this.is12.Size = new System.Drawing.Size(66, 17);
            this.is12.TabIndex = 151;
            this.is12.Text = "Pattern2";
            this.is12.UseVisualStyleBackColor = true;
            // 
            // is11
            // 
            this.is11.AutoSize = true;
            this.is11.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is11.Location = new System.Drawing.Point(56, 30);
            this.is11.Name = "is11";
            this.is11.Size = new System.Drawing.Size(66, 17);
            this.is11.TabIndex = 150;
            this.is11.Text = "Pattern1";
            this.is11.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(27, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(31, 16);
            this.label8.TabIndex = 128;
            // 
            // selecti1
            // 
            this.selecti1.AutoSize = true;
            this.selecti1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selecti1.Location = new System.Drawing.Point(136, 2);
            this.selecti1.Name = "selecti1";
            this.selecti1.Size = new System.Drawing.Size(15, 14);
            this.selecti1.TabIndex = 145;
            this.selecti1.UseVisualStyleBackColor = true;
            this.selecti1.CheckedChanged += new System.EventHandler(this.selecti1_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureLockN2);
            this.groupBox1.Controls.Add(this.pictureLockT4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Location = new System.Drawing.Point(5, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1011, 305);
            this.groupBox1.TabIndex = 104;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // pictureLockN2
            // 
            this.pictureLockN2.ErrorImage = null;
            this.pictureLockN2.Image = global::Melnevik.Properties.Resources.titled_3;
            this.pictureLockN2.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureLockN2.InitialImage")));
            this.pictureLockN2.Location = new System.Drawing.Point(959, 65);
            this.pictureLockN2.Name = "pictureLockN2";
            this.pictureLockN2.Size = new System.Drawing.Size(25, 47);
            this.pictureLockN2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureLockN2.TabIndex = 140;
            this.pictureLockN2.TabStop = false;
            this.pictureLockN2.Click += new System.EventHandler(this.pictureLockN2_Click);
            // 
            // pictureLockT4
            // 
            this.pictureLockT4.Image = global::Melnevik.Properties.Resources.titled_3;
            this.pictureLockT4.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureLockT4.InitialImage")));
            this.pictureLockT4.Location = new System.Drawing.Point(811, 67);
            this.pictureLockT4.Name = "pictureLockT4";
            this.pictureLockT4.Size = new System.Drawing.Size(25, 47);
            this.pictureLockT4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureLockT4.TabIndex = 139;
            this.pictureLockT4.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.RecordingTimeNumericUpDown);
            this.groupBox3.Controls.Add(this.TrialNumbersNumericUpDown);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.t4N2_lock);
            this.groupBox3.Controls.Add(this.TrialPeriodNumericUpDown);
            this.groupBox3.Location = new System.Drawing.Point(513, 84);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(478, 96);
            this.groupBox3.TabIndex = 154;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Recording Parameters";
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 206);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(87, 16);
            this.label18.TabIndex = 143;
            this.label18.Text = "Preview";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Location = new System.Drawing.Point(7, 225);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(994, 40);
            this.pictureBox1.TabIndex = 47;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.NumericUpDown_T4);
            this.groupBox4.Controls.Add(this.label31);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label30);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.label29);
            this.groupBox4.Controls.Add(this.Stim1to4);
            this.groupBox4.Controls.Add(this.NumericUpDown_T2);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label25);
            this.groupBox4.Controls.Add(this.NumericUpDown_T1);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.NumericUpDown_N2);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.NumericUpDown_T3);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.NumericUpDown_N1);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Location = new System.Drawing.Point(7, 10);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(984, 68);
            this.groupBox4.TabIndex = 155;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Stimulation Parameters";
            this.groupBox4.Enter += new System.EventHandler(this.groupBox4_Enter);
            // 
            // label30
            // 
            this.label30.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label30.Location = new System.Drawing.Point(786, 34);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(10, 15);
            this.label30.TabIndex = 152;
            this.label30.Text = "m";
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(794, 34);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(8, 18);
            this.label32.TabIndex = 153;
            this.label32.Text = "s";
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label28.Location = new System.Drawing.Point(216, 37);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(10, 15);
            this.label28.TabIndex = 150;
            this.label28.Text = "m";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(224, 37);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(8, 18);
            this.label29.TabIndex = 151;
            this.label29.Text = "s";
            // 
            // label25
            // 
            this.label25.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label25.Location = new System.Drawing.Point(358, 35);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(10, 15);
            this.label25.TabIndex = 148;
            this.label25.Text = "m";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(366, 35);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(8, 18);
            this.label26.TabIndex = 149;
            this.label26.Text = "s";
            // 
            // label23
            // 
            this.label23.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label23.Location = new System.Drawing.Point(503, 35);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(10, 15);
            this.label23.TabIndex = 146;
            this.label23.Text = "m";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(511, 35);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(8, 18);
            this.label24.TabIndex = 147;
            this.label24.Text = "s";
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label20.Location = new System.Drawing.Point(158, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(10, 15);
            this.label20.TabIndex = 144;
            this.label20.Text = "m";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(166, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(8, 18);
            this.label13.TabIndex = 145;
            this.label13.Text = "s";
            // 
            // groupBoxi2
            // 
            this.groupBoxi2.Controls.Add(this.label11);
            this.groupBoxi2.Controls.Add(this.FC2);
            this.groupBoxi2.Controls.Add(this.Current2);
            this.groupBoxi2.Controls.Add(this.idi22);
            this.groupBoxi2.Controls.Add(this.idi21);
            this.groupBoxi2.Controls.Add(this.is24);
            this.groupBoxi2.Controls.Add(this.is23);
            this.groupBoxi2.Controls.Add(this.is22);
            this.groupBoxi2.Controls.Add(this.is21);
            this.groupBoxi2.Controls.Add(this.selecti2);
            this.groupBoxi2.Controls.Add(this.label9);
            this.groupBoxi2.Location = new System.Drawing.Point(294, 25);
            this.groupBoxi2.Name = "groupBoxi2";
            this.groupBoxi2.Size = new System.Drawing.Size(158, 233);
            this.groupBoxi2.TabIndex = 151;
            this.groupBoxi2.TabStop = false;
            this.groupBoxi2.Text = "Internal Stimulator2";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 179);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(97, 20);
            this.label11.TabIndex = 195;
            this.label11.Text = "Fixed Current(uA)";
            // 
            // FC2
            // 
            this.FC2.AutoSize = true;
            this.FC2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FC2.Location = new System.Drawing.Point(111, 181);
            this.FC2.Name = "FC2";
            this.FC2.Size = new System.Drawing.Size(15, 14);
            this.FC2.TabIndex = 194;
            this.FC2.UseVisualStyleBackColor = true;
            this.FC2.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // Current2
            // 
            this.Current2.Location = new System.Drawing.Point(39, 202);
            this.Current2.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Current2.Name = "Current2";
            this.Current2.Size = new System.Drawing.Size(57, 20);
            this.Current2.TabIndex = 163;
            // 
            // idi22
            // 
            this.idi22.AutoSize = true;
            this.idi22.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi22.Location = new System.Drawing.Point(35, 155);
            this.idi22.Name = "idi22";
            this.idi22.Size = new System.Drawing.Size(91, 17);
            this.idi22.TabIndex = 162;
            this.idi22.Text = "Digital Input 2";
            this.idi22.UseVisualStyleBackColor = true;
            // 
            // idi21
            // 
            this.idi21.AutoSize = true;
            this.idi21.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.idi21.Location = new System.Drawing.Point(35, 130);
            this.idi21.Name = "idi21";
            this.idi21.Size = new System.Drawing.Size(91, 17);
            this.idi21.TabIndex = 161;
            this.idi21.Text = "Digital Input 1";
            this.idi21.UseVisualStyleBackColor = true;
            // 
            // is24
            // 
            this.is24.AutoSize = true;
            this.is24.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is24.Location = new System.Drawing.Point(60, 105);
            this.is24.Name = "is24";
            this.is24.Size = new System.Drawing.Size(66, 17);
            this.is24.TabIndex = 160;
            this.is24.Text = "Pattern4";
            this.is24.UseVisualStyleBackColor = true;
            // 
            // is23
            // 
            this.is23.AutoSize = true;
            this.is23.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is23.Location = new System.Drawing.Point(60, 80);
            this.is23.Name = "is23";
            this.is23.Size = new System.Drawing.Size(66, 17);
            this.is23.TabIndex = 159;
            this.is23.Text = "Pattern3";
            this.is23.UseVisualStyleBackColor = true;
            // 
            // is22
            // 
            this.is22.AutoSize = true;
            this.is22.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is22.Location = new System.Drawing.Point(60, 55);
            this.is22.Name = "is22";
            this.is22.Size = new System.Drawing.Size(66, 17);
            this.is22.TabIndex = 158;
            this.is22.Text = "Pattern2";
            this.is22.UseVisualStyleBackColor = true;
            // 
            // is21
            // 
            this.is21.AutoSize = true;
            this.is21.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.is21.Location = new System.Drawing.Point(60, 30);
            this.is21.Name = "is21";
            this.is21.Size = new System.Drawing.Size(66, 17);
            this.is21.TabIndex = 157;
            this.is21.Text = "Pattern1";
            this.is21.UseVisualStyleBackColor = true;
            // 
            // selecti2
            // 
            this.selecti2.AutoSize = true;
            this.selecti2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selecti2.Location = new System.Drawing.Point(138, 0);
            this.selecti2.Name = "selecti2";
            this.selecti2.Size = new System.Drawing.Size(15, 14);
            this.selecti2.TabIndex = 145;
            this.selecti2.UseVisualStyleBackColor = true;
            this.selecti2.CheckedChanged += new System.EventHandler(this.selecti2_CheckedChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(27, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 16);
            this.label9.TabIndex = 128;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBoxd3);
            this.groupBox2.Controls.Add(this.groupBoxi2);
            this.groupBox2.Controls.Add(this.groupBoxd4);
            this.groupBox2.Controls.Add(this.groupBoxi1);
            this.groupBox2.Location = new System.Drawing.Point(5, 313);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1011, 264);
            this.groupBox2.TabIndex = 154;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Mixers";
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // Protocol
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1028, 620);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "Protocol";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Protocol";
            this.Load += new System.EventHandler(this.Pattern_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TrialPeriodNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialNumbersNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecordingTimeNumericUpDown)).EndInit();
            this.groupBoxd3.ResumeLayout(false);
            this.groupBoxd3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_N1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown_T2)).EndInit();
            this.groupBoxd4.ResumeLayout(false);
            this.groupBoxd4.PerformLayout();
            this.groupBoxi1.ResumeLayout(false);
            this.groupBoxi1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockN2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLockT4)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBoxi2.ResumeLayout(false);
            this.groupBoxi2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        private MenuItem menuItem3;
        private MenuItem menuItem2;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;

        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private PictureBox pictureBox1;
        private Label label6;
        private Label label4;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Its text picks ActiveChannel.
        /// </summary>
        private ComboBox Stim1to4;
        private Label label19;
        private NumericUpDown TrialPeriodNumericUpDown;
        private NumericUpDown TrialNumbersNumericUpDown;
        private Label label16;
        private Label label5;
        private NumericUpDown NumericUpDown_T1;
        private Label label3;
        private Label label21;
        private NumericUpDown RecordingTimeNumericUpDown;
        private Label label31;
        private Label label17;
        private Label label22;
        private GroupBox groupBoxd3;
        private CheckBox selectd3;
        private PictureBox pictureLockT4;
        private PictureBox pictureLockN2;
        /// <summary>
        /// The Sync box; it shows and sets the active pattern's key.
        /// </summary>
        private CheckBox t4N2_lock;
        private NumericUpDown NumericUpDown_N2;
        private NumericUpDown NumericUpDown_T4;
        private NumericUpDown NumericUpDown_T3;
        private NumericUpDown NumericUpDown_N1;
        private NumericUpDown NumericUpDown_T2;
        private GroupBox groupBoxd4;
        private CheckBox selectd4;
        private GroupBox groupBoxi1;
        /// <summary>
        /// Maximum 4095; Open refuses files whose current words exceed it.
        /// </summary>
        private NumericUpDown Current1;
        private Label label10;
        private CheckBox idi12;
        private CheckBox idi11;
        private CheckBox is14;
        private CheckBox is13;
        private CheckBox is12;
        private CheckBox is11;
        private Label label8;
        private CheckBox selecti1;
        private GroupBox groupBox1;
        private GroupBox groupBoxi2;
        private CheckBox idi22;
        private NumericUpDown Current2;
        private CheckBox idi21;
        private CheckBox is24;
        private CheckBox is23;
        private CheckBox is22;
        private CheckBox is21;
        private CheckBox selecti2;
        private Label label9;
        private MenuItem menuItem4;
        private GroupBox groupBox2;
        private Label label18;
        private Label label30;
        private Label label32;
        private Label label28;
        private Label label29;
        private Label label25;
        private Label label26;
        private Label label23;
        private Label label24;
        private Label label20;
        private Label label13;
        private GroupBox groupBox4;
        private GroupBox groupBox3;
        private CheckBox ddi32;
        private CheckBox ddi31;
        private CheckBox ds34;
        private CheckBox ds33;
        private CheckBox ds32;
        private CheckBox ds31;
        private Label label27;
        private CheckBox ddi42;
        private CheckBox ddi41;
        private CheckBox ds44;
        private CheckBox ds43;
        private CheckBox ds42;
        private CheckBox ds41;
        private Label label7;
        private CheckBox FC1;
        private CheckBox FC2;
        private Label label11;
        
    }
}

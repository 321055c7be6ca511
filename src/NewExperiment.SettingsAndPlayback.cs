/*
 * Sets up the experiment window and runs playback of recorded demo files. On load it builds the
 * signal, clustering and bar scopes, restores settings from a config file with one value per line,
 * and allocates PSTH, ISI and frequency bitmaps and count arrays for nine clusters. The playback
 * buttons reach the DataAcquisition object only through shared flags. DataAcquisition.EndAll asks
 * running work to stop, SBscope.RunningStatus is polled until it reaches 0, and DataAq.StartDemo
 * records whether a demo is absent (0) or paused (1). On close the settings are written back in
 * the same slot order LoadSetting reads, so those two methods must change together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;

namespace Melnevik
{
    public partial class NewExperiment : Form
    {
        /// <summary>
        /// Builds every display and data buffer the form uses; the order matters because later
        /// steps write into objects that earlier steps create.
        /// </summary>
        void NewExpriment_Load(Object sender, EventArgs e)
        {
            // With KeyPreview on, the form sees key events before the focused control does.
            KeyPreview = true;

            // The scope arrays are sized before any element is assigned; below, index 0 of Scope
            // and BarScope and indices 0 to 8 of ClusteringScope are filled.
            Array.Resize(ref Scope, 5);
            Array.Resize(ref BarScope, 1);
            Array.Resize(ref ClusteringScope, 9);

            // DataAq must exist before LoadSetting runs, because LoadSetting writes its protocols
            // and cluster fields; the loops further down also resize its PSTH, ISI and FreqSpike
            // arrays.
            DataAq = new DataAcquisition(Scope, this, Stim1NumericUpDown, Stim2NumericUpDown, EventtextBox, MessageLabel, ActiveProtocollabel, pictureBoxElapsedTime, LblStatus, LblRegister2);
            System.Threading.Thread.Sleep(100);

            // The main signal scope spans the form width less 20 pixels.
            WScreen = this.Width - 20;

            Scope[0] = new SBscope(this, 9, 0, WScreen, 211, 0, 0);//Signal1

            // The nine clustering scopes form a 3 by 3 grid of 152 by 118 tiles, with columns at x
            // 3, 157 and 311 and rows at y 290, 410 and 530, a step of 154 pixels across and 120
            // down.
            ClusteringScope[0] = new SBscope(this, 0, 3, 152, 118, 3, 290);
            ClusteringScope[1] = new SBscope(this, 0, 3, 152, 118, 157, 290);
            ClusteringScope[2] = new SBscope(this, 0, 3, 152, 118, 311, 290);

            ClusteringScope[3] = new SBscope(this, 0, 3, 152, 118, 3, 410);
            ClusteringScope[4] = new SBscope(this, 0, 3, 152, 118, 157, 410);
            ClusteringScope[5] = new SBscope(this, 0, 3, 152, 118, 311, 410);

            ClusteringScope[6] = new SBscope(this, 0, 3, 152, 118, 3, 530);
            ClusteringScope[7] = new SBscope(this, 0, 3, 152, 118, 157, 530);
            ClusteringScope[8] = new SBscope(this, 0, 3, 152, 118, 311, 530);

            BarScope[0] = new SBscope(this, 3, 4, 460, 10, 3, 640);

            // The first three bar scope parameters take their state numbers from
            // BarScopeParameter; Convert.ToInt32 throws FormatException on non-numeric text.
            for (int a = 0; a < 3; a++)
            {
                BarScope[0].SettingBarParameters[a].StateNumber = Convert.ToInt32(BarScopeParameter[a]);
            }

            // LoadSetting needs Scope[0] and BarScope[0] to exist, since it writes their
            // setting-bar parameters; it also rewrites bar scope state numbers below
            // BarScope[0].ParamNumbers1, which can replace the values set just above.
            LoadSetting();

            Scope[0].Setting.Gain = 1;
            // Each setting-bar string gives a bar name before the colon, then alternating label
            // and value entries; Invert, for instance, pairs Off with 1 and On with -1.
            Scope[0].LoadSettingBar("V/D:5mv      ,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10", Color.Red);
            Scope[0].LoadSettingBar("T/D:1ms      ,0.005,2ms,0.010,4ms,0.020,10ms,0.050,20ms,0.100,40ms,0.200,100ms,0.500,200ms,1,400ms,2,1S,5,2S,10,10S,50", Color.Red);
            Scope[0].LoadSettingBar("Invert:Off,1,On,-1", Color.Red);
            Scope[0].LoadSettingBar("Gain:1,1,10,10,100,100,200,200,500,500,1000,1000,10000        ,10000", Color.Red);
            Scope[0].LoadSettingBar("HPF:0.1Hz,0.1,1Hz,1,10Hz,10,100Hz,100,300Hz            ,300", Color.Red);
            Scope[0].LoadSettingBar("LPF:50Hz,50,100Hz,100,1000Hz,1000,3000Hz,3000,5000Hz          ,5000", Color.Red);
            Scope[0].LoadSettingBar("Notch:Off     ,0,On,1", Color.Red);
            Scope[0].LoadSettingBar("Audio:Mute    ,0,Raw,1,Win1,2,Win2,3", Color.Red);
            // The Level choices carry values -1 to 3; the LevelColor entries 0 to 3 are colored
            // below, and entries 0 and 1 also color the clustering tiles' digital traces.
            Scope[0].LoadSettingBar("Level:Threshold    ,-1,Window1.Level1,0,Window1.Level2,1,Window2.Level1,2,Window2.Level2           ,3", Color.Red);
            Scope[0].Setting.SignalColor = Color.FromArgb(0, 255, 0);
            Scope[0].LevelColor[0] = Color.Yellow;
            Scope[0].LevelColor[1] = Color.Red;
            Scope[0].LevelColor[2] = Color.Violet;
            Scope[0].LevelColor[3] = Color.Blue;

            // The bar scope's time scale steps from 100 µs to 10 ms, finer than the main scope's
            // range of 1 ms to 10 s.
            BarScope[0].LoadSettingBar("V/D:5mv           ,0.005,10mv,0.010,20mv,0.020,50mv,0.050,100mv,0.100,200mv,0.200,500mv,0.500,1v,1,2v,2,5v,5,10v,10", Color.Red);
            BarScope[0].LoadSettingBar("T/D:100µs         ,0.0005,200µs,0.001,500µs,0.0025,1ms,0.005,2ms,0.01,10ms,0.05", Color.Red);
            BarScope[0].LoadSettingBar("Invert:Off,1,On,-1", Color.Red);
            String LabelStr="";
            // Labels each clustering tile: index 0 is "UnClustered", 1 and 2 become "CW1:Off" and
            // "CW2:Off", and 3 to 8 become "C3:Off" through "C8:Off"; the unclustered tile is
            // drawn in red and the others in gray.
            for (int cn = 0; cn <= 8; cn++)
            {
                if (cn == 0) LabelStr = "UnClustered";
                else
                {
                    if (cn < 3) LabelStr = "CW" + Convert.ToString(cn) + ":Off";
                    if (cn > 2) LabelStr = "C" + Convert.ToString(cn) + ":Off";
                }
                if (cn == 0) ClusteringScope[cn].WriteInfoString(LabelStr, "", Color.Red, 3, 1, 125, 1, 8);
                else ClusteringScope[cn].WriteInfoString(LabelStr, "", Color.Gray, 3, 0, 110, 0, 8);
                // Every tile copies the bar scope's vertical and horizontal scale, so it follows
                // whatever LoadSetting restored; its vertical offset is half of the tile's Width
                // property.
                ClusteringScope[cn].Setting.VerticalScale = BarScope[0].Setting.VerticalScale;
                ClusteringScope[cn].Setting.HorizentalScale = BarScope[0].Setting.HorizentalScale;
                ClusteringScope[cn].Setting.VerticalOffset = ClusteringScope[cn].Width/2;
                ClusteringScope[cn].DrawDigitalScope(1, Scope[0].LevelColor[0], Scope[0].LevelColor[1], 1);
                ClusteringScope[cn].Refresh();
            }
            // Form1.NewExperimentIsOpened stays 1 until NewExperiment_FormClosed sets it back to
            // 0.
            Form1.NewExperimentIsOpened = 1;
            MyWidth = Size.Width;
 
            channel2 = 0;

            // Makes one PSTH, ISI and frequency array per clustering tile; each is resized to
            // 10001 entries, and the loop zeroes entries 0 to 9999.
            System.Array.Resize(ref DataAq.PSTH, 9);
            System.Array.Resize(ref DataAq.ISI, 9);
            System.Array.Resize(ref DataAq.FreqSpike, 9);

            for (int cn = 0; cn < 9; cn++)
            {
                // Each cluster gets three 724 by 720 bitmaps, each with a Graphics bound to it,
                // kept in parallel arrays indexed by cluster; the picture boxes start on cluster
                // 0's bitmaps.
                bPSTH1dc[cn] = new Bitmap(724, 720);
                PSTH1dc[cn] = Graphics.FromImage(bPSTH1dc[cn]);

                System.Array.Resize(ref DataAq.PSTH[cn], 10001);
                for (int i = 0; i < 10000; i++) DataAq.PSTH[cn][i] = 0;

                bISIdc[cn] = new Bitmap(724, 720);
                ISIdc[cn] = Graphics.FromImage(bISIdc[cn]);

                System.Array.Resize(ref DataAq.ISI[cn], 10001);
                for (int i = 0; i < 10000; i++) DataAq.ISI[cn][i] = 0;

                bFreqdc[cn] = new Bitmap(724, 720);
                Freqdc[cn] = Graphics.FromImage(bFreqdc[cn]);

                System.Array.Resize(ref DataAq.FreqSpike[cn], 10001);
                for (int i = 0; i < 10000; i++) DataAq.FreqSpike[cn][i] = 0;
            }
            ISIpictureBox.Image = bISIdc[0];
            PSTHpictureBox.Image = bPSTH1dc[0];
            FrequencypictureBox.Image = bFreqdc[0];

            // EnabledTrials counts the protocols whose Enable is 1; right after LoadSetting that
            // is protocol 0 alone, because LoadSetting clears every Enable and then sets only
            // protocol 0.
            EnabledTrials = 0;
            
            for (int cn = 0; cn < DataAcquisition.ProtocolNumbers; cn++)
            {
                if (DataAq.Protocol[cn].Enable == 1) EnabledTrials++;
            }
            if (Form1.PasswordValid[6] == 1)
            {
                LblRegister.Visible = false;
            }
            else
            {
                LblRegister.Visible = false;
            }
            // When both registration checks fail, the second assignment wins, so the label reads
            // "PSTH Demo is not registered!".
            if (Form1.PasswordValid[7] != 1)
            {
                LblRegister2.Text = "Window Sorting and PSTH Demo is not registered!";
                LblRegister2.Visible = true;
            }
            if (Form1.PasswordValid[8] != 1)
            {
                LblRegister2.Text = "PSTH Demo is not registered!";
                LblRegister2.Visible = true;
            }
            // Sets nine cluster colors, indices 0 to 8, one for each clustering tile.
            DataAq.ArrayClusterColor[0] = Color.SkyBlue;
            DataAq.ArrayClusterColor[1] = Color.Green;
            DataAq.ArrayClusterColor[2] = Color.Red;
            DataAq.ArrayClusterColor[3] = Color.Blue;
            DataAq.ArrayClusterColor[4] = Color.Violet;
            DataAq.ArrayClusterColor[5] = Color.Yellow;
            DataAq.ArrayClusterColor[6] = Color.DeepPink;
            DataAq.ArrayClusterColor[7] = Color.Orange;
            DataAq.ArrayClusterColor[8] = Color.GreenYellow;

            UpdateInfoCluster(8);

            // Right-clicking the clustering picture box opens RightClickmnu.
            ClusteringPicBox.ContextMenuStrip = RightClickmnu;
        }

        /// <summary>
        /// GraphsOff is 1 while the form lacks focus and goes back to 0 when the form is activated
        /// again.
        /// </summary>
        void NewExperiment_Deactivate(Object sender, EventArgs e)
        {
            GraphsOff = 1;
        }

        void NewExperiment_Activated(Object sender, EventArgs e)
        {
            GraphsOff = 0;
        }

        /// <summary>
        /// Reads the config file into ConfigStr, one line per slot, then hands the slots out in the
        /// fixed order that SaveSetting writes; adding or moving a setting means changing both
        /// methods.
        /// </summary>
        void LoadSetting()
        {
            // Resets the selected protocol index to 0; the SFNBox and protocol handlers write to
            // the protocol at this index.
            ProtocolNumber = 0;

            String configfile;
            configfile = Form1.working_path;
            configfile += "\\MelnevikSetting.cfg";

            for (int i = 0; i < 1000; i++)
            {
                ConfigStr[i] = "1";
            }
            if (File.Exists(configfile))
            {
                using (StreamReader sr = File.OpenText(configfile))
                {
                    for (int i = 0; i < 1000; i++)
                    {
                        // ReadLine returns null once the file has fewer than 1000 lines, and
                        // Convert.ToInt32 and Convert.ToDecimal turn null into 0; an empty line is
                        // changed to "0" here, but non-numeric text in a numeric slot throws
                        // FormatException.
                        ConfigStr[i] = sr.ReadLine();
                        if (ConfigStr[i] == "") ConfigStr[i] = "0";
                    }
                }
            }
            else
            {
                // Without a config file every slot reads "0", so the text boxes show "0" and
                // numeric settings start at 0.
                for (int i = 0; i < 1000; i++)
                {
                    ConfigStr[i] = "0";
                }
            }
            // Slot layout: slots 0 and 1 hold the RFNBox and SFNBox text, slots 2 and 3 the two
            // stimulus values, and the protocols follow from slot 4.
            int step = 0;
            //global path
            RFNBox.Text = (ConfigStr[step]);
            step++;
            SFNBox.Text = (ConfigStr[step]);
            step++;
            // Assigning NumericUpDown.Value outside the control's Minimum and Maximum throws
            // ArgumentOutOfRangeException, so a stored value out of range stops the load.
            Stim1NumericUpDown.Value = Convert.ToDecimal(ConfigStr[step]);
            step++;
            Stim2NumericUpDown.Value = Convert.ToDecimal(ConfigStr[step]);
            step++;

            // Each protocol takes seven slots, in the order Enable, RecordingFile,
            // StimulationFile, BinSize, Scale, TimeFrom and TimeTo, starting at slot 4 + 7·i;
            // protocol 1's BinSize, for example, is slot 14.
            for (int i = 0; i < DataAcquisition.ProtocolNumbers; i++)
            {
                DataAq.Protocol[i].Enable = 0;
                // Steps past the stored Enable value without reading it; Enable stays 0 here.
                step++;
                DataAq.Protocol[i].RecordingFile = (ConfigStr[step]);
                step++;
                DataAq.Protocol[i].StimulationFile = (ConfigStr[step]);
                step++;

                DataAq.Protocol[i].BinSize = Convert.ToInt32(ConfigStr[step]);
                step++;
                DataAq.Protocol[i].Scale = Convert.ToDouble(ConfigStr[step]);
                step++;
                DataAq.Protocol[i].TimeFrom = Convert.ToInt32(ConfigStr[step]);
                step++;
                DataAq.Protocol[i].TimeTo = Convert.ToInt32(ConfigStr[step]);
                step++;
            }
            // Only protocol 0 comes back enabled, whatever was saved.
            DataAq.Protocol[0].Enable = 1;

            // Each main scope setting bar takes two slots, Scroll then StateNumber; each bar scope
            // setting takes one.
            for (int i = 0; i < Scope[0].ParamNumbers1; i++)
            {
                Scope[0].SettingBarParameters[i].Scroll = Convert.ToInt32(ConfigStr[step]);
                step++;
                Scope[0].SettingBarParameters[i].StateNumber = Convert.ToInt32(ConfigStr[step]);
                step++;
            }

            for (int i = 0; i < BarScope[0].ParamNumbers1; i++)
            {
                BarScope[0].SettingBarParameters[i].StateNumber = Convert.ToInt32(ConfigStr[step]);
                step++;
            }

            // Five window values follow: the threshold of window 0, then Level1 and Level2 of
            // windows 1 and 2.
            DataAcquisition.Window[0].Threshold = Convert.ToInt32(ConfigStr[step]); step++;
            DataAcquisition.Window[1].Level1 = Convert.ToInt32(ConfigStr[step]); step++;
            DataAcquisition.Window[1].Level2 = Convert.ToInt32(ConfigStr[step]); step++;
            DataAcquisition.Window[2].Level1 = Convert.ToInt32(ConfigStr[step]); step++;
            DataAcquisition.Window[2].Level2 = Convert.ToInt32(ConfigStr[step]); step++;

            // A stored 1 turns window clustering on and enables clusters 1 and 2, the CW1 and CW2
            // tiles; any other value turns both off.
            if (Convert.ToInt32(ConfigStr[step]) == 1)
            {
                WincheckBox.Checked = true;
                DataAq.WinCluster = 1;
                DataAq.Clusterinfo[1].Enable = 1;
                DataAq.Clusterinfo[2].Enable = 1;
            }
            else
            {
                WincheckBox.Checked = false;
                DataAq.WinCluster = 0;
                DataAq.Clusterinfo[1].Enable = 0;
                DataAq.Clusterinfo[2].Enable = 0;

            }
            step++;

            // Only a stored 1 checks Hold; the slots after it hold PC1, PC2 and the PSTH save
            // choice.
            if (Convert.ToInt32(ConfigStr[step]) == 1)
            {
                HoldcheckBox.Checked = true;
                DataAq.HoldCluste = 1;
            }
            else
            {
                HoldcheckBox.Checked = false;
                DataAq.HoldCluste = 0;
            }

            step++;
            DataAq.PC1=Convert.ToInt32(ConfigStr[step]);
            step++;
            DataAq.PC2 = Convert.ToInt32(ConfigStr[step]);
            step++;
            if (Convert.ToInt32(ConfigStr[step]) == 1)
            {
                SavePSTHcheck.Checked = true;
                DataAq.SelectSavePSTH = 1;
            }
            else
            {
                SavePSTHcheck.Checked = false;
                DataAq.SelectSavePSTH = 0;
            }
            step++;

        }
        /// <summary>
        /// Writes ConfigStr back in the slot order LoadSetting reads; all 1000 lines are written,
        /// so unused slots become empty lines that LoadSetting later reads as "0".
        /// </summary>
        void SaveSetting()
        {
            String configfile;
            configfile = Form1.working_path;
            configfile += "\\MelnevikSetting.cfg";

            int step = 0;

            //global parameters
            for (int i = 0; i < 1000; i++)
            {
                // Clearing first keeps values from an earlier save out of the slots this save
                // leaves unfilled.
                ConfigStr[i] = "";
            }
            ConfigStr[step] = RFNBox.Text;
            step++;
            ConfigStr[step] = SFNBox.Text;
            step++;

            ConfigStr[step] = System.Convert.ToString(Stim1NumericUpDown.Value);
            step++;
            ConfigStr[step] = System.Convert.ToString(Stim2NumericUpDown.Value);
            step++;

            // Protocol 0 is forced on before saving; each protocol's Enable is stored, though
            // LoadSetting steps past it.
            DataAq.Protocol[0].Enable = 1;
            for (int i=0;i<DataAcquisition.ProtocolNumbers;i++){
                ConfigStr[step] = System.Convert.ToString(DataAq.Protocol[i].Enable);
                step++;
                ConfigStr[step] = DataAq.Protocol[i].RecordingFile;
                step++;
                ConfigStr[step] = DataAq.Protocol[i].StimulationFile;
                step++;

                ConfigStr[step] = System.Convert.ToString(DataAq.Protocol[i].BinSize);
                step++;
                ConfigStr[step] = System.Convert.ToString(DataAq.Protocol[i].Scale);
                step++;
                ConfigStr[step] = System.Convert.ToString(DataAq.Protocol[i].TimeFrom);
                step++;
                ConfigStr[step] = System.Convert.ToString(DataAq.Protocol[i].TimeTo);
                step++;
            }


            for (int i = 0; i < Scope[0].ParamNumbers1; i++)
            {
                ConfigStr[step] = System.Convert.ToString(Scope[0].SettingBarParameters[i].Scroll);
                step++;
                ConfigStr[step] = System.Convert.ToString(Scope[0].SettingBarParameters[i].StateNumber);
                step++;
            }

            for (int i = 0; i < BarScope[0].ParamNumbers1; i++)
            {
                ConfigStr[step] = System.Convert.ToString(BarScope[0].SettingBarParameters[i].StateNumber);
                step++;

            }

            ConfigStr[step] = System.Convert.ToString(DataAcquisition.Window[0].Threshold);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAcquisition.Window[1].Level1);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAcquisition.Window[1].Level2);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAcquisition.Window[2].Level1);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAcquisition.Window[2].Level2);
            step++;

            ConfigStr[step] = System.Convert.ToString(DataAq.WinCluster);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAq.HoldCluste);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAq.PC1);
            step++;
            ConfigStr[step] = System.Convert.ToString(DataAq.PC2);
            step++;
  
            ConfigStr[step] = System.Convert.ToString(DataAq.SelectSavePSTH);
            step++;

            // File.CreateText replaces any existing file; a null string, such as a RecordingFile
            // that was never set, is written as an empty line.
            using (StreamWriter sw = File.CreateText(configfile))
            {
                for (int i = 0; i < 1000; i++)
                {
                    sw.WriteLine(ConfigStr[i]);
                }
            }
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // The scroll value is inverted around 205: a value of 5 gives an offset of 200, and
            // 205 gives 0.
            VerticalOffset = (short)(205 - vScrollBar1.Value);
        }

        private void textBox6_TextChanged(object sender, EventArgs e)
        {
            // Clears all 100000 MSE entries and sets ActionPotential_Write to 1;
            // pictureBox12_Click does the same two steps in the other order.
            for (int i = 0; i < 100000; i++) DataAq.MSE[i] = 0;
            DataAq.ActionPotential_Write = 1;
        }

        private void pictureBox12_Click(object sender, EventArgs e)
        {
            
            DataAq.ActionPotential_Write = 1;
            for (int i = 0; i < 100000; i++) DataAq.MSE[i] = 0;
        }

        private void PSTHcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void PSTHcomboBox_TextUpdate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event1 records which event control was used last: 1 for event1button and 2 for
        /// event2button.
        /// </summary>
        private void event1button_Click(object sender, EventArgs e)
        {
            Event1 = 1;
        }

        private void event2button_Click(object sender, EventArgs e)
        {
            Event1 = 2;
        }

        /// <summary>
        /// Text changes in textBox3 and textBox4 set Event1 to 3 and 4.
        /// </summary>
        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            Event1 = 3;
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            Event1 = 4;
        }

        private void event5button_Click(object sender, EventArgs e)
        {
            Event1 = 4;
        }

        private void pictureBoxElapsedTime_Click(object sender, EventArgs e)
        {
            // The click x position is taken relative to the bar, which is treated as 430 pixels
            // wide. That fraction is scaled to a byte offset and then divided by the bytes of a
            // sample (2 at 16 bit, 4 at 32 bit). Example: a click 215 pixels in on a 1,000,000
            // byte 16-bit file gives byte 500000, which is sample 250000.
            DemoFilePosition = System.Windows.Forms.Control.MousePosition.X - pictureBoxElapsedTime.Location.X - 10 - this.Location.X;
            DemoFilePosition = (int)(DemoFilePosition / 430.0 * DemoFileLenght);
            DemoFilePosition = DemoFilePosition / (DataAq.PlayMode == 1 ? 2 : 4);
            // DemoFilePositionChanged stays 1 as a pending seek; Open_Demo clears it to 0 when it
            // starts a new file.
            DemoFilePositionChanged = 1;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        #region FormClosed

        /// <summary>
        /// FormClosing runs before this handler, so running work has already been asked to stop;
        /// here EndAll becomes 2, the thread waits 700 ms, and only then are the settings saved.
        /// </summary>
        void NewExperiment_FormClosed(Object sender, FormClosedEventArgs e)
        {
            Form1.NewExperimentIsOpened = 0;
            DataAcquisition.EndAll = 2;

            Thread.Sleep(700);
            SaveSetting();

        }

        #endregion

        /// <summary>
        /// Plays back a raw sample file as protocol 0; DataAq.PlayMode must be set before opening,
        /// because TotalTime is computed from it here.
        /// </summary>
        private void Open_Demo()
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                DataAq.ActiveProtocol = 0;
                demo = 1;
                String filename = openFileDialog2.FileName;
                DataAq.Protocol[DataAq.ActiveProtocol].RecordingFile = filename;
                // The stream and its BinaryReader stay open in DemoFile and DemoFileReader for the
                // whole playback; FileMode.Open throws if the chosen file no longer exists.
                DemoFile = new FileStream(filename, FileMode.Open, FileAccess.Read);
                DemoFileReader = new BinaryReader(DemoFile);

                this.Text = "Play Demo   " + filename;
                // The sample count is the byte length divided by the bytes of a sample, as in
                // pictureBoxElapsedTime_Click.
                DataAq.TotalTime = DemoFile.Length / (DataAq.PlayMode == 1 ? 2 : 4);
                DemoFileLenght = DemoFile.Length;
                // RecordingTime is TotalTime divided by SampleRate and cast to uint: 1,000,000
                // samples at a SampleRate of 20000 give 50. The trial period is set equal to it,
                // with a single trial.
                DataAq.Protocol[DataAq.ActiveProtocol].RecordingTime = (uint)(DataAq.TotalTime / DataAq.SampleRate);
                DataAq.Protocol[DataAq.ActiveProtocol].TrialPeriod = DataAq.Protocol[0].RecordingTime; 
                DataAq.Protocol[DataAq.ActiveProtocol].TrialNumbers = 1;
                DataAq.Protocol[DataAq.ActiveProtocol].Enable = 1;

                // Clears the seek flag and the stop flag, so neither a seek nor a stop request
                // left from an earlier run is pending when DemoStart is called.
                DemoFilePositionChanged = 0; DataAcquisition.EndAll = 0;

                DataAq.DemoStart();
                System.Threading.Thread.Sleep(1);
                Pausebutton.Visible = true;
                Pausebutton.Enabled = true;
                Demobutton.Visible = false;
                Demobutton.Enabled = false;
                Stopbutton.Enabled = true;
                NextDemobutton.Enabled = true;
                BackDemobutton.Enabled = true;

                LblStatus.Text = "Play Demo ...";
                MessageLabel.Text = "...";
                MessageLabel.Refresh();
            }
            else
            {
                // Cancelling the dialog leaves no demo loaded: StartDemo is 0 and only the Play
                // button is enabled.
                DataAq.StartDemo = 0;
                Pausebutton.Visible = false;
                Demobutton.Visible = true;
                Demobutton.Enabled = true;
                Stopbutton.Enabled = false;
            }
        }
        /// <summary>
        /// Opens a new demo only when registration entry 6 is valid and no demo is loaded or paused
        /// (StartDemo is 0).
        /// </summary>
        private void Demobutton_Click(object sender, EventArgs e)
        {
            if (Form1.PasswordValid[6] == 1)
            {
                LblRegister.Visible = false; if (DataAq.StartDemo == 0) Open_Demo();
            }
            else
            {
                LblRegister.Visible = true;
                LblRegister2.Visible = true;
            }
            // A paused demo, with StartDemo 1 as Pausebutton_Click and NextDemobutton_Click leave
            // it, is resumed here after EndAll is cleared; this check follows the registration
            // branch whatever its result.
            if (DataAq.StartDemo == 1)
            {
                DataAcquisition.EndAll = 0;
                DataAq.Demo_Resume();
                System.Threading.Thread.Sleep(1);
                Pausebutton.Visible = true;
                Pausebutton.Enabled = true;
                Demobutton.Enabled = false;
                Demobutton.Visible = false;
                Stopbutton.Enabled = true;
                NextDemobutton.Enabled = true;
                BackDemobutton.Enabled = true;

                LblStatus.Text = "Play Demo ...";
            }
        }

        private void NewExperiment_FormClosing(object sender, FormClosingEventArgs e)
        {
            int a = 1;
            // Raises the stop flag unless RuningMode is 2, then blocks the UI thread, polling
            // every millisecond; the loop ends only when SBscope.RunningStatus is 0.
            if (DataAq.RuningMode != 2) DataAcquisition.EndAll = 1;
            while ((((SBscope.RunningStatus != 0)) & a == 1)) Thread.Sleep(1);
            // StartDemo 0 leaves no demo that can be resumed.
            DataAq.StartDemo = 0;
        }

        /// <summary>
        /// Stop, Pause and Next all open with the same stop-and-wait steps; Stop then sets
        /// StartDemo to 0, so the next Play opens a new file, and it resets the buttons.
        /// </summary>
        public void Stopbutton_Click(object sender, EventArgs e)
        {
            int a = 1;
            if (DataAq.RuningMode != 2) DataAcquisition.EndAll = 1;
            while ((((SBscope.RunningStatus != 0)) & a == 1)) Thread.Sleep(1);
            DataAq.StartDemo = 0;
            Pausebutton.Visible = false;
            Demobutton.Text = "Play";
            Demobutton.Visible = true;
            Demobutton.Enabled = true;
            Stopbutton.Enabled = false;
            NextDemobutton.Enabled = false;
            BackDemobutton.Enabled = false;
            TimeElapsedtlabel.Text = "";
            ISIRefresh(0);

        }

        /// <summary>
        /// Pause differs from Stop in setting StartDemo to 1, which makes the Play button resume
        /// the current file through Demo_Resume instead of opening a new one.
        /// </summary>
        private void Pausebutton_Click(object sender, EventArgs e)
        {
            int a = 1;
            if (DataAq.RuningMode != 2) DataAcquisition.EndAll = 1;
            while ((((SBscope.RunningStatus != 0)) & a == 1)) Thread.Sleep(1);
            DataAq.StartDemo = 1;
            Pausebutton.Visible = false;
            Demobutton.Text = "Resume";
            Demobutton.Visible = true;
            Demobutton.Enabled = true;
            Stopbutton.Enabled = true;
            NextDemobutton.Enabled = false;
            BackDemobutton.Enabled = false;

            LblStatus.Text = "";

        }

        /// <summary>
        /// PlayMode 1 means 16-bit samples (2 bytes) and 0 means 32-bit samples (4 bytes), matching
        /// the byte-to-sample divisions; both radio handlers set it, so a change to either one
        /// leaves a consistent value.
        /// </summary>
        private void SignalType16bit_CheckedChanged(object sender, EventArgs e)
        {
            if (SignalType16bit.Checked) DataAq.PlayMode = 1;
            else DataAq.PlayMode = 0;

        }

        private void SignalType32bit_CheckedChanged(object sender, EventArgs e)
        {
            if (SignalType32bit.Checked) DataAq.PlayMode = 0;
            else DataAq.PlayMode = 1;

        }
        private void BackDemobutton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Skips ahead while the demo is halted: once RunningStatus reaches 0, i_Pause, the four
        /// DecodeFIFO read pointers, TimeElapsed and current_time all advance by the same 100 so
        /// they stay in step, then EndAll is cleared and Demo_Resume restarts playback.
        /// </summary>
        private void NextDemobutton_Click(object sender, EventArgs e)
        {
             int a = 1;
            if (DataAq.RuningMode != 2) DataAcquisition.EndAll = 1;
            while ((((SBscope.RunningStatus != 0)) & a == 1)) Thread.Sleep(1);
            DataAcquisition.EndAll = 1;
            DataAq.StartDemo = 1;
            Thread.Sleep(100);
            DataAq.i_Pause += 100;

            DataAq.DecodeFIFO.ReadPointer[0] += 100;
            DataAq.DecodeFIFO.ReadPointer[1] += 100;
            DataAq.DecodeFIFO.ReadPointer[2] += 100;
            DataAq.DecodeFIFO.ReadPointer[3] += 100;
            DataAq.TimeElapsed += 100;
            current_time += 100;

            Thread.Sleep(100);
            DataAcquisition.EndAll = 0;
            DataAq.Demo_Resume();
            System.Threading.Thread.Sleep(1);
        }

        private void SaveResultbutton_Click(object sender, EventArgs e)
        {

        }

        private void SavePSTH_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A cancelled dialog keeps the current SFNBox text, which is written to the selected
        /// protocol either way.
        /// </summary>
        private void SFNBrowsebutton_Click(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
                SFNBox.Text = openFileDialog2.FileName;
            DataAq.Protocol[ProtocolNumber].StimulationFile = SFNBox.Text;
        }

        private void SFNBox_TextChanged(object sender, EventArgs e)
        {
            // Every edit of SFNBox goes into the protocol that ProtocolNumber selects.
            DataAq.Protocol[ProtocolNumber].StimulationFile = SFNBox.Text;
        }

        private void ProtocolnumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The control is 1-based and ProtocolNumber is a 0-based index, so a value of 3
            // selects DataAq.Protocol[2].
            ProtocolNumber = (int)ProtocolnumericUpDown.Value - 1;
            // The check box, stimulation file, start time, bin size and scale shown are those of
            // the selected protocol.
            if (DataAq.Protocol[ProtocolNumber].Enable == 1) ProtocolcheckBox.Checked = true;
            else ProtocolcheckBox.Checked = false;
            SFNBox.Text = DataAq.Protocol[ProtocolNumber].StimulationFile;
            ShowFromtextBox.Text = Convert.ToString(DataAq.Protocol[ProtocolNumber].TimeFrom);
            textBox_BS.Text = Convert.ToString(DataAq.Protocol[ProtocolNumber].BinSize);
            textBox_scale.Text = Convert.ToString(DataAq.Protocol[ProtocolNumber].Scale);

            // EnabledTrials is recounted over all protocols, not adjusted, so it stays correct
            // whichever protocol changed.
            EnabledTrials = 0;

            for (int i = 0; i < DataAcquisition.ProtocolNumbers; i++)
            {
                if (DataAq.Protocol[i].Enable == 1) EnabledTrials++;
            }
            EnabledProtocolslabel.Text = "Enabled Protocols:" + Convert.ToString(EnabledTrials);
        }

        /// <summary>
        /// Writes the check state to the selected protocol, recounts the enabled protocols, and
        /// replaces any BinSize of 0 with 1 in every protocol.
        /// </summary>
        private void ProtocolcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ProtocolcheckBox.Checked)
            {
                DataAq.Protocol[ProtocolNumber].Enable = 1;
            }
            else DataAq.Protocol[ProtocolNumber].Enable = 0;
            EnabledTrials = 0;

            for (int i = 0; i < DataAcquisition.ProtocolNumbers; i++)
            {
                if (DataAq.Protocol[i].Enable == 1) EnabledTrials++;
                if (DataAq.Protocol[i].BinSize == 0) DataAq.Protocol[i].BinSize = 1;
            }
        }

        private void PSTHcomboBox_SelectedIndexChanged_1(object sender, EventArgs e)
        {
        }

        private void ProtocolGroup_Enter(object sender, EventArgs e)
        {

        }

        private void textBox_BS_TextChanged_1(object sender, EventArgs e)
        {
        }

        private void PSTHcomboBox_SelectedIndexChanged_2(object sender, EventArgs e)
        {
        }

        private void ShowSignalCluster(int x, int y)
        {

        }
    }
}

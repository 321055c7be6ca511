/*
 * Loads a spike recording through PSTHControl, lets the user set bins, trials, spike channel,
 * analysis mode and display tab, re-runs the analysis after each change, lists the results in a
 * text box and appends them as rows to a tab-separated result file. A file is opened in
 * OpenPSTH_Load or from the File menu, and OpenPSTHfile fills PSTHControl1.FileBuffer.
 * update_inputs then copies the bin, scale and channel controls into that buffer, and analysis()
 * draws the picture for the selected tab and fills the PSTHResult table. RefreshAnalyis picks the
 * control groups for the display tab. On the PSTH tab it goes through AnalysisSettingMode, which
 * takes PSTHMode from PSTHtabControl. The handlers all divide by or compare against FileBuffer
 * values, such as RecoringTime and BinSize, that exist only after a successful load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Melnevik {
    public partial class OpenPSTH : Form {
        /// <summary>
        /// Holds FileBuffer, the mode and range settings and the PSTHResult table. Every handler
        /// reads or writes this one instance, so it is the form's shared analysis state.
        /// </summary>
        public PSTHControl PSTHControl1 = new PSTHControl();

        public int StepNext = 0;
        /// <summary>
        /// Set to 1 after a file is opened from the menu and back to 0 when SavePSTH writes a row.
        /// </summary>
        private byte NewFile = 0;
        /// <summary>
        /// Starts at 1. RefreshAnalyis sets it to 0 the first time a tab other than PSTH is shown.
        /// Until then the ISI boxes ignore changes, and the Time From / Time To handlers store
        /// their value without redrawing.
        /// </summary>
        private int ReadyAnalys = 1;
        /// <summary>
        /// Name of the control the context menu was opened on, set by SavePictureMenu_Click to
        /// choose which picture to save.
        /// </summary>
        public string PicObj;
        /// <summary>
        /// One reusable 960 x 405 bitmap for each display tab. PSTHControl draws into it by ref,
        /// and the tab's picture box is then pointed at it.
        /// </summary>
        private Bitmap bPSTH = new Bitmap(960, 405);
        private Bitmap bFreq = new Bitmap(960, 405);
        private Bitmap bISI = new Bitmap(960, 405);
        private Bitmap bSpectro = new Bitmap(960, 405);
        /// <summary>
        /// Full path of the loaded recording. It becomes the first column of every result row and
        /// the base of the default names in the save dialogs.
        /// </summary>
        private string opened_filename = "";
        /// <summary>
        /// Target of the result-file writers. OpenPSTH_Load sets it to "Result.txt", and afterwards
        /// it follows the Result file box and the Browse dialog.
        /// </summary>
        private string SaveResultFileName;

        /// <summary>
        /// Only builds the controls. The first file is opened by OpenPSTH_Load when the form loads.
        /// </summary>
        public OpenPSTH() {
            InitializeComponent();
        }

        /// <summary>
        /// Opens another recording into the same buffer. The channel bit mask goes back to 1 and
        /// the simple flag to 0 before the dialog is shown, so cancelling still resets them.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e) {
            PSTHControl1.FileBuffer.CurrentChannelNumber = 1;
            PSTHControl1.FileBuffer.SimplePSTH = 0;

             if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                // Trial From goes back to 1 while the old file's trials are still loaded, so its
                // analysis reads them, and Trial To, set after the load, never falls below it.
                TrialFromNumericUpDown.Value = 1;
                // OpenPSTHfile returns -1 for a file it cannot read, and then the whole form
                // closes, not only the dialog.
                if (PSTHControl1.OpenPSTHfile(openFileDialog1.FileName, ref PSTHControl1.FileBuffer) == -1) {
                    MessageBox.Show("PSTH File Inavlid");
                    Close();
                } else {
                    opened_filename = openFileDialog1.FileName;
                    this.Text = "PSTH Analysis " + opened_filename;
                    // The scroll range counts bins, by integer division: a 60000 ms recording in
                    // 10 ms bins gives a maximum of 6000.
                    hScrollBar1.Maximum = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
                    PSTHControl1.FileBuffer.BinFrom = 0;
                    // Setting the box raises TrialToNumericUpDown_ValueChanged whenever the value
                    // differs. That handler clamps the value to the new trial count and runs
                    // analysis.
                    TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;

                    // BinTo starts at the last bin, at least 1. update_inputs clamps it later if
                    // needed.
                    BinToNumericUpDown.Value =  Math.Max(1, PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize);
                    // The box shows the loader's bin size; a mode that uses another sets it below.
                    txtBinSize.Text = Convert.ToString(PSTHControl1.FileBuffer.BinSize);
                    // Marks the loaded data as ready for saving.
                    PSTHControl1.OKSave = 1;
                    // Re-applies the layout of the current display tab. On the PSTH tab this also
                    // re-applies the analysis mode and runs the analysis.
                    RefreshAnalyis();
                    NewFile = 1;
                }
            }
        }

        /// <summary>
        /// Runs when the scroll bar gains or loses mouse capture, that is, when a drag starts or
        /// ends. It copies the thumb position into Bin From and redraws.
        /// </summary>
        private void hScrollBar1_MouseCaptureChanged(object sender, EventArgs e) {
            // A changed value also raises BinFromNumericUpDown_ValueChanged, which runs
            // update_inputs and analysis itself, so the analysis can run twice for one move.
            BinFromNumericUpDown.Value = hScrollBar1.Value;
            update_inputs(Convert.ToInt32( SpikeChannelCombo.Text));
             analysis();
        }
        /// <summary>
        /// Redraws the picture for display tabs 1 to 3 first. Then, unless the multi-event settings
        /// are unusable, it rebuilds the PSTH, fills the first result rows, runs the analysis for
        /// the current mode and writes every visible result row into textBox1.
        /// </summary>
        private void analysis() {
            #region PSTHAanalys
            int i,StimMultiEve;
           
            // Tab 2 is the power-frequency page. Its picture is redrawn from the Time From / Time
            // To boxes, which are in seconds, brought inside the recording first (tab 3 too).
            if (tabControl1.SelectedIndex == 2) {
                this.Cursor = Cursors.WaitCursor;
              // The Time From / Time To boxes hold whole seconds, and the decimal values are cast
              // to int.
              PSTHControl1.Timefrom = (int)TimeFreqUpDown1.Value;
              PSTHControl1.TimeTo = (int)TimeFreqUpDown2.Value;
              // CheckTimeValu may write new values into the Time boxes. Their handlers can then
              // redraw the frequency picture as well, once ReadyAnalys is 0.
              CheckTimeValu();
              PSTHControl1.FreqFrom = (int)FreqUpDown1.Value;
              PSTHControl1.FreqTo = (int)FreqUpDown2.Value;
              // FrequencyRefresh draws into bFreq over the time and frequency ranges just stored
              // on PSTHControl1.
              PSTHControl1.FrequencyRefresh(ref  bFreq, ref PSTHControl1.FileBuffer );
              FrequencypictureBox.Image = bFreq;
              this.Cursor = Cursors.Default ;
            }
            // Tab 1 is the ISI page, drawn over the ISI From / ISI To range in ms.
            if (tabControl1.SelectedIndex == 1) {
              // ISIFrom and ISITo are re-read from the boxes on every call, so the drawn range
              // always matches what the boxes show.
              PSTHControl1.ISIFrom = (int)ISIUpDown1.Value;
              PSTHControl1.ISITo = (int)ISIUpDown2.Value;
              PSTHControl1.ISIRefresh(ref bISI, ref PSTHControl1.FileBuffer);
              ISIpictureBox.Image = bISI;
            }
            // Tab 3 is the spectrogram, one column a minute from the Time From set on tab 2, over the
            // frequency range.
            if (tabControl1.SelectedIndex == 3) {
              PSTHControl1.Timefrom = (int)TimeFreqUpDown1.Value;
              PSTHControl1.TimeTo = (int)TimeFreqUpDown2.Value;
              CheckTimeValu();
              PSTHControl1.FreqFrom = (int)FreqUpDown1.Value;
              PSTHControl1.FreqTo = (int)FreqUpDown2.Value;
              // The spectrogram bitmap is drawn from the same Timefrom, TimeTo, FreqFrom and
              // FreqTo values as the frequency tab.
              PSTHControl1.SpectrogrammRefresh(ref bSpectro, ref PSTHControl1.FileBuffer);
              SpectrogrammpictureBox.Image = bSpectro;
            }
            // StimMultiEve set to 1 skips the flag reset, the PSTH rebuild and the redraw below.
            // The text rows and the mode analysis still run.
            StimMultiEve = 0;
            // The three multi-event boxes give the start, the stimulation duration and the
            // stimulation interval.
            int MultiEvent_N = (int)Time0NumericUpDown.Value;
            int MultiEvent_S = (int)Time1NumericUpDown.Value;
            int MultiEvent_I = (int)Time2NumericUpDown.Value;
            // Recording time converted to whole seconds, so it can be compared with the start and
            // interval values.
            int MultiEventRecordingTime = PSTHControl1.FileBuffer.RecoringTime/1000;

            // Counts the intervals after the start point. A 600000 ms recording gives 600 s, so
            // with start 0 and interval 10, D = 600 / 10 = 60. With start 700 it gives (600 - 700)
            // / 10 = -10.
            int MultiEvent_D =(MultiEventRecordingTime- MultiEvent_N)/MultiEvent_I ;

             // Only mode 1 is checked: a zero interval or a negative count blocks the PSTH redraw.
             if (PSTHControl1.PSTHMode == 1 && (MultiEvent_I == 0 || MultiEvent_D < 0)) StimMultiEve = 1;

            // The spinal start value is read straight from its box here and passed to
            // SpinalAnalysis.
            int SpinalSpont = (int)SpinalnumericUpDown.Value;


            #region  ModeCheck

            if (StimMultiEve == 0) {
                // Form1.PasswordValid is read at index mode + 4, so mode 0 uses entry 4, mode 1
                // entry 5 and mode 2 entry 6. If that entry is not 1, all 60 rows get Show 3,
                // printed as "!", and Save 0, so none of them becomes a result-file column.
                if (Form1.PasswordValid[PSTHControl1.PSTHMode + 4] != 1) {
                    for (i = 0; i < 60; i++) {
                        PSTHControl1.PSTHResult[i].Show = 3;
                        PSTHControl1.PSTHResult[i].Save = 0;

                    }
                } else {
                    // With the entry valid, all 60 rows start as shown and saveable. The mode
                    // analysis called below can then overwrite individual rows.
                    for (i = 0; i < 60; i++) {
                        PSTHControl1.PSTHResult[i].Show = 1;
                        PSTHControl1.PSTHResult[i].Save = 1;

                    }
                }
                // psth rebuilds the histogram from the buffer's current bin, trial and channel
                // settings before DrawPSTH renders it into bPSTH.
                PSTHControl1.psth(ref PSTHControl1.FileBuffer);
                PSTHControl1.DrawPSTH(ref  bPSTH, ref PSTHControl1.FileBuffer);
                PSTHpictureBox.Image = bPSTH;
                PSTHControl1.OKSave = 1;
                // Saving is allowed again after each completed PSTH pass. The save methods disable
                // the button after writing a row.
                SaveResultbutton.Enabled = true;

            }

            #endregion
             #region CommonTextIndex
         
            // Rows 0 to 4 are rewritten on every call whatever the mode. Show 0 keeps a row out of
            // the text box, and Save 0 keeps it out of the result file.
            int TextIndex = 0;
            PSTHControl1.PSTHResult[TextIndex].Text = "Recorded Parameters:";
            PSTHControl1.PSTHResult[TextIndex].Show = 0;
            PSTHControl1.PSTHResult[TextIndex].Save = 0;
            TextIndex = TextIndex + 1;

           
            // Show 1 prints the label followed by Data rounded down to one decimal. Save 0 leaves
            // recording details such as this one out of the result-file columns.
            PSTHControl1.PSTHResult[TextIndex].Text = "  \r\n    Trial period(ms): ";
            PSTHControl1.PSTHResult[TextIndex].Data = PSTHControl1.FileBuffer.TrialPeriod;
            PSTHControl1.PSTHResult[TextIndex].SaveText = "Trial period(ms";
            PSTHControl1.PSTHResult[TextIndex].Show = 1;
            PSTHControl1.PSTHResult[TextIndex].Save = 0;
            TextIndex = TextIndex +1;
            PSTHControl1.PSTHResult[TextIndex].Text = "  \r\n    Recording Time(ms): ";
            PSTHControl1.PSTHResult[TextIndex].Data = PSTHControl1.FileBuffer.RecoringTime;
            PSTHControl1.PSTHResult[TextIndex].SaveText = "Recording Time(ms)";
            PSTHControl1.PSTHResult[TextIndex].Show = 1;
            PSTHControl1.PSTHResult[TextIndex].Save = 0;
            TextIndex = TextIndex + 1;
          
            PSTHControl1.PSTHResult[TextIndex].Text = "  \r\n    Trial Numbers: ";
            PSTHControl1.PSTHResult[TextIndex].Data = PSTHControl1.FileBuffer.TrialNumbers;
            PSTHControl1.PSTHResult[TextIndex].SaveText = "Trial Numbers";
            PSTHControl1.PSTHResult[TextIndex].Show = 1;
            PSTHControl1.PSTHResult[TextIndex].Save = 0;
            TextIndex = TextIndex + 1;

            // Row 4 is left with Show 0, so its line break is never added to the text box.
            PSTHControl1.PSTHResult[TextIndex].Text = "\r\n";
            PSTHControl1.PSTHResult[TextIndex].Show = 0;
            PSTHControl1.PSTHResult[TextIndex].Save = 0;
          
            #endregion
       
            #region Analys
            // The mode analyses fill the remaining result rows and PSTHResultNumbers. A PSTHMode
            // other than 0, 1 or 2 runs none of them.
            if (PSTHControl1.PSTHMode == 0)  PSTHControl1.StandardAnalysis(ref PSTHControl1.FileBuffer);
           else if (PSTHControl1.PSTHMode == 1)  PSTHControl1.MultiEventAnalysis(ref PSTHControl1.FileBuffer ,MultiEvent_N,MultiEvent_S,MultiEvent_I);
           else  if (PSTHControl1.PSTHMode == 2) PSTHControl1.SpinalAnalysis(ref PSTHControl1.FileBuffer ,SpinalSpont);
           #endregion 
            #endregion

            #region DisplayingText

            textBox1.Text = "";
             // The loop is inclusive of PSTHResultNumbers, so the row at that index is shown too.
             for (i = 0; i < PSTHControl1.PSTHResultNumbers +1; i++) {
            // Any positive Show adds the row's label. The checks below then add the value part for
            // Show 1, 4, 2 and 3. Show 0 and negative values add nothing.
            if (PSTHControl1.PSTHResult[i].Show > 0 ) textBox1.Text = textBox1.Text + PSTHControl1.PSTHResult[i].Text;
            // Data * 10 is cast to long, which truncates toward zero, and then divided by 10.0. So
            // 12.37 prints as 12.3 and -12.37 as -12.3.
            if (PSTHControl1.PSTHResult[i].Show == 1 ) textBox1.Text = textBox1.Text + Convert.ToString((long)(PSTHControl1.PSTHResult[i].Data*10)/10.0);
            if (PSTHControl1.PSTHResult[i].Show == 4) textBox1.Text = textBox1.Text + PSTHControl1.PSTHResult[i].StringData;
            if (PSTHControl1.PSTHResult[i].Show == 2) textBox1.Text = textBox1.Text + "?";
            if (PSTHControl1.PSTHResult[i].Show == 3) textBox1.Text = textBox1.Text + "!";
                 
            }
             #endregion 
        }


        /// <summary>
        /// Copies the scale, the bin range and the selected spike channel into FileBuffer. It
        /// clamps the range to the recording, keeps the scroll bar in step with Bin From and
        /// relabels both bin boxes in seconds. The argument is the 1-based channel shown in
        /// SpikeChannelCombo.
        /// </summary>
        private void update_inputs(int ChannelSelectedNumber)
        {
            // If the text does not parse, BinScale keeps its previous value. The same box also
            // drives Scale in textBox_scale_TextChanged.
            if (double.TryParse(textBox_scale.Text, out double BinScale)) PSTHControl1.FileBuffer.BinScale = BinScale;
            PSTHControl1.FileBuffer.BinFrom = (int)BinFromNumericUpDown.Value;
            PSTHControl1.FileBuffer.BinTo = (int)BinToNumericUpDown.Value;
            // The last bin is RecoringTime / BinSize. With 60000 ms and 10 ms bins, a Bin To of
            // 7000 is cut to 6000.
            if (PSTHControl1.FileBuffer.BinTo > PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize) {
                // A bin wider than the recording makes the last bin 0. The bin is then shrunk to
                // the recording length, so the limit becomes 1.
                if (PSTHControl1.FileBuffer.BinSize > PSTHControl1.FileBuffer.RecoringTime) {
                    PSTHControl1.FileBuffer.BinSize = PSTHControl1.FileBuffer.RecoringTime;
                }
                PSTHControl1.FileBuffer.BinTo = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
                // Writing the box back raises BinToNumericUpDown_ValueChanged, which runs this
                // method and analysis again before the current call continues.
                BinToNumericUpDown.Value = PSTHControl1.FileBuffer.BinTo;
            }
            // ScrollBar.Value must lie between Minimum and Maximum or the setter throws, so an
            // out-of-range Bin From parks the thumb at the minimum.
            if (BinFromNumericUpDown.Value >= hScrollBar1.Minimum && BinFromNumericUpDown.Value <= hScrollBar1.Maximum) 
                hScrollBar1.Value = (int)BinFromNumericUpDown.Value; else hScrollBar1.Value = hScrollBar1.Minimum;
            // A start bin past the last bin falls back to 0 instead of being capped.
            if (PSTHControl1.FileBuffer.BinFrom > PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize) {
                if (PSTHControl1.FileBuffer.BinSize > PSTHControl1.FileBuffer.RecoringTime) PSTHControl1.FileBuffer.BinSize = PSTHControl1.FileBuffer.RecoringTime;
                PSTHControl1.FileBuffer.BinFrom = 0;
                BinFromNumericUpDown.Value = PSTHControl1.FileBuffer.BinFrom;
            }
            // Bin To is raised to match Bin From, never the other way round. From 500 and To 300
            // become 500 and 500.
            if (PSTHControl1.FileBuffer.BinFrom > PSTHControl1.FileBuffer.BinTo) {
                PSTHControl1.FileBuffer.BinTo = PSTHControl1.FileBuffer.BinFrom;
                BinToNumericUpDown.Value = PSTHControl1.FileBuffer.BinFrom;
            }
           
            // The channel is stored as a bit mask: channel 1 gives 1, channel 3 gives 2^2 = 4 and
            // channel 8 gives 128. The result files write this mask, not the channel number.
            PSTHControl1.FileBuffer.CurrentChannelNumber = (Int32)Math.Pow(2, (ChannelSelectedNumber -1));
            // Bin index times bin size in ms, divided by 1000: bin 150 with 10 ms bins shows "Bin
            // (1.5 S)".
            label8.Text = "Bin (" + Convert.ToString((double)PSTHControl1.FileBuffer.BinFrom * (double)PSTHControl1.FileBuffer.BinSize / 1000) + " S)";
            label9.Text = "Bin (" + Convert.ToString((double)PSTHControl1.FileBuffer.BinTo * (double)PSTHControl1.FileBuffer.BinSize / 1000) + " S)";

        }

        /// <summary>
        /// Always saves the PSTH picture, whichever tab is showing. The default name is the
        /// recording's file name, with its own extension, followed by ".PNG".
        /// </summary>
        private void saveAaPictureToolStripMenuItem_Click(object sender, EventArgs e) {
            saveFileDialog1.Filter = "Bitmap files (*.PNG)|*.PNG";
            saveFileDialog1.FileName = System.IO.Path.GetFileName(opened_filename) + ".PNG";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                PSTHpictureBox.Image.Save(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Writes the current histogram as plain text, one bin value per line, with no line break
        /// after the last value.
        /// </summary>
        private void saveAsTextToolStripMenuItem_Click(object sender, EventArgs e) {
            int SaveCount;
            int BinNumbers;
            // The bin count is taken from the PSTH array as it is now, before the dialog opens.
            BinNumbers = PSTHControl1.FileBuffer.PSTH.Length;
            saveFileDialog1.Filter = "Text files (*.txt)|*.txt";
            saveFileDialog1.FileName = System.IO.Path.GetFileNameWithoutExtension(opened_filename) + ".txt";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                using (System.IO.StreamWriter sw = System.IO.File.CreateText(saveFileDialog1.FileName)) {
                    for (SaveCount = 0; SaveCount < BinNumbers; SaveCount++) {
                        sw.Write(Convert.ToString(PSTHControl1.FileBuffer.PSTH[SaveCount]));
                        if (SaveCount + 1 != BinNumbers) sw.WriteLine("");
                    }
                }
            }
        }

        /// <summary>
        /// The Show Simple box switches FileBuffer.SimplePSTH between 1 and 0. It then reapplies
        /// the inputs and the current tab, which rebuilds the PSTH.
        /// </summary>
        private void checkBox_simple_CheckedChanged(object sender, EventArgs e) {
            if (checkBox_simple.Checked) PSTHControl1.FileBuffer.SimplePSTH = 1;
            else PSTHControl1.FileBuffer.SimplePSTH = 0;
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));

            RefreshAnalyis();
        }

        /// <summary>
        /// Accepts only digits and '.', and rejects an empty box or a lone '.'. Accepted text
        /// becomes FileBuffer.Scale, and only the PSTH picture is redrawn; the result text is not
        /// refreshed.
        /// </summary>
        private void textBox_scale_TextChanged(object sender, EventArgs e) {
            char[] ScaleText = new char[100];
            int CountChar;
            int Valid = 0;



            ScaleText = textBox_scale.Text.ToCharArray();
            // Valid becomes 1 on any other character, so a value of 1 marks text that is rejected.
            for (CountChar = 0; CountChar < ScaleText.Length; CountChar++)
                if ((ScaleText[CountChar] == '0') || (ScaleText[CountChar] == '1') || (ScaleText[CountChar] == '2') || (ScaleText[CountChar] == '3') || (ScaleText[CountChar] == '4') || (ScaleText[CountChar] == '5') || (ScaleText[CountChar] == '6') || (ScaleText[CountChar] == '7') || (ScaleText[CountChar] == '8') || (ScaleText[CountChar] == '9') || (ScaleText[CountChar] == '.')) {
                } else Valid = 1;
            if ((textBox_scale.Text == "") || (textBox_scale.Text == ".")) Valid = 1;
            if (Valid == 0) {
                PSTHControl1.FileBuffer.Scale = Convert.ToDouble(textBox_scale.Text);
                PSTHControl1.psth(ref PSTHControl1.FileBuffer);
                PSTHControl1.DrawPSTH(ref bPSTH, ref PSTHControl1.FileBuffer);
                PSTHpictureBox.Image = bPSTH;
            }
        }
        /// <summary>
        /// Appends one multi-event result row to SaveResultFileName: the file details, then one
        /// cell per entry of SingleTrialSpikeCounts. A marker line and a header row are written
        /// first only when the file does not exist yet.
        /// </summary>
        public void MultiEventSaveResult() {
           
            // Byte 9 cast to char is a tab, so the cells are tab-separated.
            byte CSV = 9;
           int SaveCount;
           string Mul;
          
         
           Mul = "Standard PSTH Analysis Mode, Don't Remove This line.";
            // File.AppendText creates a missing file, so the header is written exactly once per
            // new file.
            if (System.IO.File.Exists(SaveResultFileName) == false) {
                using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                    sw.Write(Mul);
                    sw.Write((char)CSV);
                    sw.WriteLine();
                    sw.Write("File Name");
                    sw.Write((char)CSV);
                    sw.Write("Spike Channel Number");
                    sw.Write((char)CSV);
                    sw.Write("Comment");
                    sw.Write((char)CSV);
                    sw.Write("Trial Period");
                    sw.Write((char)CSV);
                    sw.Write("Recording Time");
                    sw.Write((char)CSV);
                    sw.Write("Trial Numbers");
                    sw.Write((char)CSV);

                    // One header column per entry, named Stim0, Stim1 and so on, so the header
                    // width follows the recording open when the file is created.
                    for (SaveCount = 0; SaveCount < PSTHControl1.FileBuffer.SingleTrialSpikeCounts.Length; SaveCount++) {

                        sw.Write("Stim" + Convert.ToString(SaveCount));

                        sw.Write((char)CSV);

                    }

                    sw.WriteLine();

                }
            }
            using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                sw.Write(opened_filename);
                sw.Write((char)CSV);
                // This is the channel bit mask from update_inputs, so channel 3 is written as 4.
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.CurrentChannelNumber));
                sw.Write((char)CSV);
                sw.Write(CommenttextBox.Text);
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TrialPeriod));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.RecoringTime));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TrialNumbers));
                sw.Write((char)CSV);

                for (SaveCount = 0; SaveCount < PSTHControl1.FileBuffer.SingleTrialSpikeCounts.Length; SaveCount++) {

                    sw.Write(Convert.ToString(PSTHControl1.FileBuffer.SingleTrialSpikeCounts[SaveCount]));

                    sw.Write((char)CSV);

                }

                sw.WriteLine();



            }

        }
        /// <summary>
        /// Appends one standard-mode summary row: the file details, SD, spikes per bin and per
        /// second, latency, threshold and the minimum and maximum spikes per bin. The marker line
        /// and header come first only for a new file.
        /// </summary>
        public void StandardSaveResult() 
        {
            byte CSV = 9;
            int SaveCount;
            string Std;
            Std = "Standard PSTH Analysis Mode, Don't Remove This line.";
            if (System.IO.File.Exists(SaveResultFileName) == false) {
                using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                    sw.Write(Std);
                    sw.Write((char)CSV);
                    sw.WriteLine();
                    sw.Write("File Name");
                    sw.Write((char)CSV);
                    sw.Write("Spike Channel Number");
                    sw.Write((char)CSV);
                    sw.Write("Comment");
                    sw.Write((char)CSV);
                    sw.Write("Trial Period");
                    sw.Write((char)CSV);
                    sw.Write("Recording Time");
                    sw.Write((char)CSV);
                    sw.Write("Trial Numbers");
                    sw.Write((char)CSV);
                    sw.Write("Standard Dev.:");
                    sw.Write((char)CSV);
                    sw.Write("Avrage Spike/Bin:");
                    sw.Write((char)CSV);
                    sw.Write("Avrage Spike/Sec:");
                    sw.Write((char)CSV);
                    sw.Write("latency:");
                    sw.Write((char)CSV);
                    sw.Write(" Threshold:");
                    sw.Write((char)CSV);
                    sw.Write("Minimum  Spike/Bin:");
                    sw.Write((char)CSV);
                    sw.Write("Maximum  Spike/Bin:");
                    sw.Write((char)CSV);
                  
                    sw.WriteLine();
                }
            }
            using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                sw.Write(opened_filename);
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.CurrentChannelNumber));
                sw.Write((char)CSV);
                sw.Write(CommenttextBox.Text);
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TrialPeriod));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.RecoringTime));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TrialNumbers));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.SD));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.SpikeBin));
                sw.Write((char)CSV);
                // Spikes per bin scaled to spikes per second by 1000 / BinSize. With 2 spikes per
                // bin and 10 ms bins this gives 200.
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.SpikeBin * 1000 / PSTHControl1.FileBuffer.BinSize));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.Latency));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.Threshold));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.Minimum));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.Maximum));
                sw.Write((char)CSV);
                sw.WriteLine();

            }

        }
        /// <summary>
        /// Appends one spinal-mode row: latency, the fibre-class spike counts, wind-up, and then
        /// one spike count per trial. The marker line and header are written only when the file is
        /// new.
        /// </summary>
        public void SpinalSaveResult() {
           
            byte CSV = 9;
            int SaveCount;
            string Spinal;
          
         
           Spinal = "Spinal PSTH Analysis mode, Don't Remove This line.";
            if (System.IO.File.Exists(SaveResultFileName) == false) {
                using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                    sw.Write(Spinal);
                    sw.Write((char)CSV);
                    sw.WriteLine();
                    sw.Write("File Name");
                    sw.Write((char)CSV);
                    sw.Write("Spike Channel Number");
                    sw.Write((char)CSV);
                    sw.Write("Comment");
                    sw.Write((char)CSV);
                    sw.Write("Trial Period");
                    sw.Write((char)CSV);
                    sw.Write("Recording Time");
                    sw.Write((char)CSV);
                    sw.Write("Trial Numbers");
                    sw.Write((char)CSV);
                    sw.Write("Latency");
                    sw.Write((char)CSV);
                    sw.Write("Total Spikes(200ms-1000ms)");
                    sw.Write((char)CSV);
                    sw.Write("A Beta Spikes");
                    sw.Write((char)CSV);
                    sw.Write("A Delta Spikes");
                    sw.Write((char)CSV);
                    sw.Write("C Fiber Spikes");
                    sw.Write((char)CSV);
                    sw.Write("Post-Discharge Spikes");
                    sw.Write((char)CSV);
                    sw.Write("Input Spikes");
                    sw.Write((char)CSV);
                    sw.Write("Total C Fiber Spikes(290ms-100ms");
                    sw.Write((char)CSV);
                    sw.Write("Wind Up Spikes");
                    sw.Write((char)CSV);
                    // The trial columns are named from TrialNumbers at the time the file is
                    // created. A later recording with a different trial count writes a row of a
                    // different length under the same header.
                    for (SaveCount = 0; SaveCount < PSTHControl1.FileBuffer.TrialNumbers; SaveCount++) {
                    sw.Write("Trial" +Convert.ToString( SaveCount) + "Spikes");
                    sw.Write((char)CSV);
                        
                    }
                    sw.WriteLine();

                }
            }
            using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                sw.Write(opened_filename);
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.CurrentChannelNumber));
                sw.Write((char)CSV);
                sw.Write(CommenttextBox.Text);
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TrialPeriod));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.RecoringTime));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TrialNumbers));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.ElecStimLatency));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TotalSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.ABetaSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.ADeltaSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.CFiberSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.PostDischargeSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.InputSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.TotalCFiberSpikeCount));
                sw.Write((char)CSV);
                sw.Write(Convert.ToString(PSTHControl1.FileBuffer.WindUp));
                sw.Write((char)CSV);

                // Reads SpikeCount from index 0 up to TrialNumbers - 1, whatever trial range is
                // selected.
                for (SaveCount = 0; SaveCount < PSTHControl1.FileBuffer.TrialNumbers; SaveCount++) {

                    sw.Write(Convert.ToString(PSTHControl1.FileBuffer.SpikeCount[SaveCount]));

                    sw.Write((char)CSV);

                }

                sw.WriteLine();



            }

        }

        /// <summary>
        /// Save Result writes according to the display tab: 0 saves the PSTH results, 1 the ISI and
        /// 2 the frequency results. Tab 3, the spectrogram, writes nothing.
        /// </summary>
        private void SaveResultbutton_Click(object sender, EventArgs e) {
            switch (tabControl1.SelectedIndex) {
               case 0:
                    SavePSTH();
                    break;
                case 1:
                    SaveISI();
                    break;
                case 2:
                    SaveFrequency();
                    break;
            }
        }
        /// <summary>
        /// Appends the current PSTHResult rows to the result file. error 0 lets the write go ahead,
        /// 1 means no name or a file of another PSTH mode, and 2 means a file without any PSTH mode
        /// marker.
        /// </summary>
        private void SavePSTH() {
            int error = 0;
            byte CSV = 9;
            byte Enter = 13;

            try {
                string SaveMode, ModeFiless, A, S, M;
                SaveMode = "";
                ModeFiless = "";

                // An empty box leaves SaveResultFileName at its previous value instead of clearing
                // it.
                if ((ResultFileNametextBox.Text != "")) SaveResultFileName = ResultFileNametextBox.Text;
            
                if (ResultFileNametextBox.Text == "") {
                    error = 1;
                    MessageBox.Show("Please select result file name.");
                }

                A = "Standard PSTH Analysis Mode, Don't Remove This line.";
                S = "MultiEvent PSTH Analysis Mode, Don't Remove This line.";
                M = "Spinal PSTH Analysis Mode, Don't Remove This line.";
                // An existing file is read in full to find which mode marker it starts with.
                // IndexOf == 0 counts only a marker at the very start of the file.
                if (System.IO.File.Exists(SaveResultFileName) == true) {
                    error = 0;
                    System.IO.StreamReader sr = new System.IO.StreamReader(SaveResultFileName);
                    string TexT;
                    TexT = sr.ReadToEnd();
                    int PosA = TexT.IndexOf(A);
                    int PosS = TexT.IndexOf(S);
                    int PosM = TexT.IndexOf(M);
                    sr.Close();
                    // A file begun in another mode is refused, and ModeFiless names that mode for
                    // the message. Mixing modes would put rows under the wrong header.
                    if ((PosA == 0 && PSTHControl1.PSTHMode !=0)) {
                        ModeFiless = "Standard ";
                        error = 1;

                    }
                    if ((PosS == 0 && PSTHControl1.PSTHMode != 1)){
                        ModeFiless = "MultiEvent ";
                        error = 1;

                    }
                    if ((PosM == 0 && PSTHControl1.PSTHMode != 2)){
                        ModeFiless = "Spinal ";
                        error = 1;

                    }
                    // None of the three markers at the start, for example an ISI result file,
                    // gives error 2.
                    if ((PosA != 0 && PosS != 0) && PosM != 0) error = 2;

                    if (error == 1) {
                        // Enter is byte 13, a carriage return, which puts the file name and the
                        // explanation on separate lines of the message.
                        MessageBox.Show(" ''" + saveFileDialog1.FileName + "''" + (char)Enter + " is exist as " + ModeFiless + "PSTH Analysis Mode., Please change result file names.");
                        ResultFileNametextBox.Text = "";
                    }
                    if (error == 2) {
                        MessageBox.Show(" ''" + saveFileDialog1.FileName + "''" + (char)Enter + " is exist as diffrent Mode., Please change result file names.");
                        ResultFileNametextBox.Text = "";
                    }
                }

                // Picks the marker for the current mode. It becomes the first line of a new file
                // and is what later saves check.
                if (PSTHControl1.PSTHMode == 0) SaveMode = A;
                if (PSTHControl1.PSTHMode == 1) SaveMode = S;
                if (PSTHControl1.PSTHMode == 2) SaveMode = M;

                if (error == 0) {
                    // A new file gets the marker line, then a header of File Name, Comment and
                    // Channel followed by the SaveText of each row with Save = 1. The header line
                    // is left open, without a line break.
                    if (System.IO.File.Exists(SaveResultFileName) == false) {
                        using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                            sw.Write(SaveMode);
                            sw.Write((char)CSV);
                            sw.WriteLine();
                            sw.Write("File Name");
                            sw.Write((char)CSV);
                            sw.Write("Comment");
                            sw.Write((char)CSV);
                            sw.Write("Channel");
                            sw.Write((char)CSV);
                            for (int SaveCount = 0; SaveCount < PSTHControl1.PSTHResultNumbers + 1; SaveCount++) {

                                if (PSTHControl1.PSTHResult[SaveCount].Save == 1) {
                                    sw.Write(PSTHControl1.PSTHResult[SaveCount].SaveText);

                                    sw.Write((char)CSV);
                                }
                            }

                        }

                    }

                    // Each row starts with a line break, which also ends the header line, so the
                    // file never ends in a line break.
                    using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                        sw.WriteLine();
                        NewFile = 0;
                        sw.Write(opened_filename);
                        sw.Write((char)CSV);
                        sw.Write(CommenttextBox.Text);
                        sw.Write((char)CSV);
                        // StreamWriter.Write(int) writes the channel bit mask as a decimal number.
                        sw.Write(PSTHControl1.FileBuffer.CurrentChannelNumber);
                        sw.Write((char)CSV);

                        for (int SaveCount = 0; SaveCount < PSTHControl1.PSTHResultNumbers + 1; SaveCount++) {
                            if (PSTHControl1.PSTHResult[SaveCount].Save == 1) {

                                // Only rows with Save = 1 become columns, in table order, so the
                                // header and the rows stay aligned only while the same rows are
                                // saveable. Show 3 is written as "!", 1 and -1 as the truncated
                                // value, 4 as text and 2 (not found) as "?". Any other Show value
                                // writes no cell.
                                if (PSTHControl1.PSTHResult[SaveCount].Show == 3) {
                                    sw.Write("!");

                                    sw.Write((char)CSV);
                                }
                                else if ((PSTHControl1.PSTHResult[SaveCount].Show == 1) || (PSTHControl1.PSTHResult[SaveCount].Show == -1)) {
                                    sw.Write(Convert.ToString((long)(PSTHControl1.PSTHResult[SaveCount].Data * 10) / 10.0));

                                    sw.Write((char)CSV);
                                }
                                else if (PSTHControl1.PSTHResult[SaveCount].Show == 4) {
                                    sw.Write(PSTHControl1.PSTHResult[SaveCount].StringData);

                                    sw.Write((char)CSV);
                                }
                                else if (PSTHControl1.PSTHResult[SaveCount].Show == 2) {
                                    sw.Write("?");
                                    sw.Write((char)CSV);
                                }
                            }
                        }
                    }

                    // Only one row can be saved per analysis: analysis and a display-tab change
                    // turn the button back on.
                    SaveResultbutton.Enabled = false;
                }
            } catch {
                // Any exception during the check or the write, such as a file in use, ends here.
                // The box is cleared so a new name must be chosen.
                MessageBox.Show("Saving File is Faield! ");
                ResultFileNametextBox.Text = "";
            }
        }
        /// <summary>
        /// Appends the ISI histogram as a row of 1001 cells, from 0 ms to 1000 ms. The file must be
        /// new or start with the ISI marker.
        /// </summary>
        private void SaveISI() {
            int error = 0;
            byte CSV = 9;
            byte Enter = 13;

            try {
                string SaveMode, S;
                SaveMode = "";

                if ((ResultFileNametextBox.Text != "")) SaveResultFileName = ResultFileNametextBox.Text;
            
                if (ResultFileNametextBox.Text == "") {
                    error = 1;
                    MessageBox.Show("Please select result file name.");
                }

                S = "ISI Analysis Mode, Don't Remove This line.";
                if (System.IO.File.Exists(SaveResultFileName) == true) {
                    error = 0;
                    System.IO.StreamReader sr = new System.IO.StreamReader(SaveResultFileName);
                    string TexT;
                    TexT = sr.ReadToEnd();
                    int PosS = TexT.IndexOf(S);
                    sr.Close();
                    // PosS is -1 when the marker is missing and greater than 0 when it is not at
                    // the start. Either way the file is refused.
                    if (PosS != 0) {
                        error = 1;
                    }

                    if (error == 1) {
                        MessageBox.Show(" ''" + saveFileDialog1.FileName + "''" + (char)Enter + " is exist as diffrent Mode., Please change result file names.");
                        ResultFileNametextBox.Text = "";
                    }
                }

                if (error == 0) {
                    if (System.IO.File.Exists(SaveResultFileName) == false) {
                        using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                            sw.Write(S);
                            sw.Write((char)CSV);
                            sw.WriteLine();
                            sw.Write("File Name");
                            sw.Write((char)CSV);
                            sw.Write("Comment");
                            sw.Write((char)CSV);
                            sw.Write("Channel");
                            sw.Write((char)CSV);
                            // The header has 1001 columns, 0ms to 1000ms inclusive, matching the
                            // 1001 values written per row below.
                            for (int SaveCount = 0; SaveCount <= 1000; SaveCount++) {
                                sw.Write(Convert.ToString(SaveCount) + "ms");
                                sw.Write((char)CSV);
                            }
                        }
                    }
                    using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                        sw.WriteLine();
                        sw.Write(opened_filename);
                        sw.Write((char)CSV);
                        sw.Write(CommenttextBox.Text);
                        sw.Write((char)CSV);
                        sw.Write(PSTHControl1.FileBuffer.CurrentChannelNumber);
                        sw.Write((char)CSV);
                        for (int SaveCount = 0; SaveCount <= 1000; SaveCount++) {
                            // Reads indices 0 through 1000 of FileBuffer.ISI for every row.
                            sw.Write(Convert.ToString(PSTHControl1.FileBuffer.ISI[SaveCount]));
                            sw.Write((char)CSV);
                        }

                    }

                    SaveResultbutton.Enabled = false;
                }
            } catch {
                MessageBox.Show("Saving File is Faield! ");
                ResultFileNametextBox.Text = "";
            }
            }
        /// <summary>
        /// Frequency-tab save. It uses the PSTH mode headers and the same mode-per-file rule as
        /// SavePSTH, and writes its lines as SavePSTH does, so the two can add to one file.
        /// </summary>
        private void SaveFrequency() {
            int error = 0;
            byte CSV = 9;
            byte Enter = 13;

            try {
                string SaveMode, ModeFiless, A, S, M;
                SaveMode = "";
                ModeFiless = "";

                if ((ResultFileNametextBox.Text != "")) SaveResultFileName = ResultFileNametextBox.Text;
            
                if (ResultFileNametextBox.Text == "") {
                    error = 1;
                    MessageBox.Show("Please select result file name.");
                }

                A = "Standard PSTH Analysis Mode, Don't Remove This line.";
                S = "MultiEvent PSTH Analysis Mode, Don't Remove This line.";
                M = "Spinal PSTH Analysis Mode, Don't Remove This line.";
                if (System.IO.File.Exists(SaveResultFileName) == true) {
                    error = 0;
                    System.IO.StreamReader sr = new System.IO.StreamReader(SaveResultFileName);
                    string TexT;
                    TexT = sr.ReadToEnd();
                    int PosA = TexT.IndexOf(A);
                    int PosS = TexT.IndexOf(S);
                    int PosM = TexT.IndexOf(M);
                    sr.Close();
                    if ((PosA == 0 && PSTHControl1.PSTHMode !=0)) {
                        ModeFiless = "Standard ";
                        error = 1;

                    }
                    if ((PosS == 0 && PSTHControl1.PSTHMode != 1)){
                        ModeFiless = "MultiEvent ";
                        error = 1;

                    }
                    if ((PosM == 0 && PSTHControl1.PSTHMode != 2)){
                        ModeFiless = "Spinal ";
                        error = 1;

                    }
                    // Unlike SavePSTH there is no error 2, so an existing file that starts with
                    // none of the three markers is still appended to.
                    if (error == 1) {
                        MessageBox.Show(" ''" + saveFileDialog1.FileName + "''" + (char)Enter + " is exist as " + ModeFiless + "PSTH Analysis Mode., Please change result file names.");
                        ResultFileNametextBox.Text = "";
                    }
                }

                if (PSTHControl1.PSTHMode == 0) SaveMode = A;
                if (PSTHControl1.PSTHMode == 1) SaveMode = S;
                if (PSTHControl1.PSTHMode == 2) SaveMode = M;

                if (error == 0) {
                    if (System.IO.File.Exists(SaveResultFileName) == false) {
                        using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                            sw.Write(SaveMode);
                            sw.Write((char)CSV);
                            sw.WriteLine();
                            sw.Write("File Name");
                            sw.Write((char)CSV);
                            sw.Write("Comment");
                            sw.Write((char)CSV);
                            sw.Write("Channel");
                            sw.Write((char)CSV);
                            for (int SaveCount = 0; SaveCount < PSTHControl1.PSTHResultNumbers + 1; SaveCount++) {

                                if (PSTHControl1.PSTHResult[SaveCount].Save == 1) {
                                    sw.Write(PSTHControl1.PSTHResult[SaveCount].SaveText);

                                    sw.Write((char)CSV);
                                }
                            }
                        }
                    }

                    using (System.IO.StreamWriter sw = System.IO.File.AppendText(SaveResultFileName)) {
                        // Each row begins with a line break, as in SavePSTH, so no blank line
                        // (which the Statistics window cannot read) comes between rows of either.
                        sw.WriteLine();
                        sw.Write(opened_filename);
                        sw.Write((char)CSV);
                        sw.Write(CommenttextBox.Text);
                        sw.Write((char)CSV);
                        sw.Write(PSTHControl1.FileBuffer.CurrentChannelNumber);
                        sw.Write((char)CSV);

                        for (int SaveCount = 0; SaveCount < PSTHControl1.PSTHResultNumbers + 1; SaveCount++) {
                            if (PSTHControl1.PSTHResult[SaveCount].Save == 1) {

                                // As in SavePSTH, only rows with Save = 1 become cells, in table
                                // order.
                                if (PSTHControl1.PSTHResult[SaveCount].Show == 3) {
                                    sw.Write("!");

                                    sw.Write((char)CSV);
                                }
                                else if (PSTHControl1.PSTHResult[SaveCount].Show == 1) {
                                    sw.Write(Convert.ToString((long)(PSTHControl1.PSTHResult[SaveCount].Data * 10) / 10.0));

                                    sw.Write((char)CSV);
                                }
                                else if (PSTHControl1.PSTHResult[SaveCount].Show == 4) {
                                    sw.Write(PSTHControl1.PSTHResult[SaveCount].StringData);

                                    sw.Write((char)CSV);
                                }
                                else if (PSTHControl1.PSTHResult[SaveCount].Show == 2) {
                                    sw.Write("?");
                                    sw.Write((char)CSV);
                                }
                            }
                        }
                    }

                    SaveResultbutton.Enabled = false;
                }
            } catch {
                MessageBox.Show("Saving File is Faield! ");
                ResultFileNametextBox.Text = "";
            }
        }

        /// <summary>
        /// Bin From changes rerun the input copy and the full analysis. Other handlers that write
        /// this box trigger this same path.
        /// </summary>
        private void BinFromNumericUpDown_ValueChanged(object sender, EventArgs e) {
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            analysis();
        }

        private void BinToNumericUpDown_ValueChanged(object sender, EventArgs e) {
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            analysis();
        }

        /// <summary>
        /// Rebuilds the histogram before analysis, which rebuilds it again unless the multi-event
        /// settings block the redraw.
        /// </summary>
        private void numericUpDown_binsize_ValueChanged(object sender, EventArgs e) {
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            PSTHControl1.psth(ref PSTHControl1.FileBuffer);
            analysis();
        }

        /// <summary>
        /// Scroll fires repeatedly while the thumb moves, so the analysis runs for each step of a
        /// drag.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e) {
            BinFromNumericUpDown.Value = hScrollBar1.Value;
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            analysis();
        }

        /// <summary>
        /// Asks for a recording as soon as the form loads. Cancelling or choosing an unreadable
        /// file closes the form.
        /// </summary>
        private void OpenPSTH_Load(object sender, EventArgs e) {

            PSTHControl1.FileBuffer.CurrentChannelNumber = 1;
            PSTHControl1.FileBuffer.SimplePSTH = 0;
            // Default result file, used until the Result file box or the Browse button supplies
            // another name.
            SaveResultFileName = "Result.txt";
           
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                if (PSTHControl1.OpenPSTHfile(openFileDialog1.FileName, ref PSTHControl1.FileBuffer) == -1) {
                    MessageBox.Show("File Inavlid!", "OpenPSTH");
                    this.Close();
                } else {
                    opened_filename = openFileDialog1.FileName;
                    // The PSTH scale starts at 5, matching the "5" written into the scale box
                    // below.
                    PSTHControl1.FileBuffer.Scale = 5;
                    this.Text = opened_filename;
                    // Adds the choices 1 to 8 to the channel list as integers.
                    for (int IndexChannle = 1; IndexChannle <= 8; IndexChannle++)  SpikeChannelCombo.Items.Add(IndexChannle);
                    // Setting Text to "1" selects the matching item. This raises
                    // PSTHChannelComboBox_SelectedIndexChanged, which runs update_inputs and
                    // RefreshAnalyis before the rest of this setup.
                    SpikeChannelCombo.Text = "1";
                    hScrollBar1.Maximum = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
                    PSTHControl1.FileBuffer.BinFrom = 0;
                    // BinTo starts at the last bin, as on the menu path. The loader's BinTo was
                    // already overwritten from the box when the channel was set above.
                    BinToNumericUpDown.Value = Math.Max(1, PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize);
                    // The box shows the loader's bin size (1000 ms for a -Spike.bin file).
                    txtBinSize.Text = Convert.ToString(PSTHControl1.FileBuffer.BinSize);
                    // Setting the trial boxes raises their handlers, which clamp against the
                    // loaded trial count and run analysis.
                    TrialFromNumericUpDown.Value = 1;
                    TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
                    // This raises textBox_scale_TextChanged, which stores Scale and redraws the
                    // PSTH picture.
                    textBox_scale.Text = "5";
                    PSTHControl1.OKSave = 1;
                    // Stimulation duration and interval can be raised only up to the recording
                    // time.
                    Time1NumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
                    Time2NumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;

                    // A final histogram build and analysis pass after all the boxes have been set.
                    PSTHControl1.psth(ref PSTHControl1.FileBuffer);
                   
                    analysis();
                }

            } else Close();
        }

        /// <summary>
        /// Keeps the save target equal to whatever is typed or placed in the Result file box.
        /// </summary>
        private void ResultFileNametextBox_TextChanged(object sender, EventArgs e) {
            SaveResultFileName = ResultFileNametextBox.Text;
        }

        private void Time0NumericUpDown_ValueChanged(object sender, EventArgs e) {
            analysis();
        }

        /// <summary>
        /// Caps the stimulation duration at the recording time before the multi-event analysis runs
        /// again.
        /// </summary>
        private void Time1NumericUpDown_ValueChanged(object sender, EventArgs e) {
            if (Time1NumericUpDown.Value > PSTHControl1.FileBuffer.RecoringTime) Time1NumericUpDown.Value = PSTHControl1.FileBuffer.RecoringTime;
            analysis();
        }

        private void Time2NumericUpDown_ValueChanged(object sender, EventArgs e) {
            analysis();
        }

        private void CBPSTHMode_SelectedIndexChanged(object sender, EventArgs e) {
            AnalysisSettingMode();
        }
        /// <summary>
        /// Maps the PSTHtabControl page to PSTHMode 0, 1 or 2. It enables only that mode's settings
        /// group and resets the trial range to end at the last trial. It then re-copies the inputs
        /// and runs the analysis under a wait cursor.
        /// </summary>
        private void AnalysisSettingMode() {
            this.Cursor = Cursors.WaitCursor;
            if (PSTHtabControl.SelectedIndex == 0) {
                PSTHControl1.PSTHMode = 0; 
                groupStandard.Enabled = true;
                GroupStim.Enabled = false;
                GroupSpinal.Enabled = false;
                // Trial To is reset to the full count, but Trial From is kept. The boxes are
                // 1-based and the buffer is 0-based, so trials 1 to 20 become TrialFrom 0 and
                // TrialTo 19.
                TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
                PSTHControl1.FileBuffer.TrialFrom = (int)TrialFromNumericUpDown.Value - 1;
                PSTHControl1.FileBuffer.TrialTo = (int)TrialToNumericUpDown.Value - 1;
                Bingroup.Enabled = true;
                textBox1.Visible = true;
              

            }
            if (PSTHtabControl.SelectedIndex == 1) {
                PSTHControl1.PSTHMode = 1;
                // Multi-event mode works in 1000 ms bins. Writing the box runs
                // txtBinSize_TextChanged, which sets BinSize and runs the analysis.
                txtBinSize.Text = "1000";
                Time1NumericUpDown.Value = 10;
                Time2NumericUpDown.Value = 10;
                // Raises both bin maxima to the recording time so the values below fit.
                // update_inputs then clamps Bin To to the last bin: 60000 ms in 1000 ms bins gives
                // 60.
                BinToNumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
                BinFromNumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
                BinFromNumericUpDown.Value = 0;
                BinToNumericUpDown.Value = PSTHControl1.FileBuffer.RecoringTime;
                groupStandard.Enabled = false;
                GroupStim.Enabled = true;
                GroupSpinal.Enabled = false;
                TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
                PSTHControl1.FileBuffer.TrialFrom = (int)TrialFromNumericUpDown.Value - 1;
                PSTHControl1.FileBuffer.TrialTo = (int)TrialToNumericUpDown.Value - 1;
                // Bins are not editable in multi-event or spinal mode, since these modes set their
                // own bin size.
                Bingroup.Enabled = false;
              

            }
            if (PSTHtabControl.SelectedIndex == 2) {
                PSTHControl1.PSTHMode = 2;
                
                BinFromNumericUpDown.Value=0;
                BinToNumericUpDown.Value = PSTHControl1.FileBuffer.RecoringTime;
                // Spinal mode works in 1 ms bins. Each box written here raises its own handler and
                // an analysis pass.
                txtBinSize.Text = "1";
                groupStandard.Enabled = false;
                GroupStim.Enabled = false;
                GroupSpinal.Enabled = true;
                TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
                PSTHControl1.FileBuffer.TrialFrom = (int)TrialFromNumericUpDown.Value - 1;
                PSTHControl1.FileBuffer.TrialTo = (int)TrialToNumericUpDown.Value - 1;
                Bingroup.Enabled = false;
               
            }
            // update_inputs and analysis run last, after the mode, bin and trial settings for the
            // page are in place.
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
             analysis();

            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Reads a whole number of ms from the Bin Size box and uses it as the bin width, bounded
        /// by the recording length. It then recomputes the scroll range and reruns the analysis.
        /// </summary>
        private void txtBinSize_TextChanged(object sender, EventArgs e) {
            int BinSize;
            BinSize = ReadIntNumber(txtBinSize.Text);
            // ReadIntNumber already turns "0" into 1, but "00" converts to 0, and this line then
            // raises it to 1.
            if (BinSize==0) BinSize =1;
            // A bin at least as long as the recording becomes the recording length, which is a
            // single bin. With a 60000 ms recording, 90000 gives a BinSize of 60000.
            if (BinSize >= PSTHControl1.FileBuffer.RecoringTime) {
                txtBinSize.Text = Convert.ToString(BinSize);
                BinSize = PSTHControl1.FileBuffer.RecoringTime;
              
            }
            if (BinSize > 0) {
                PSTHControl1.FileBuffer.BinSize = BinSize;
                // The scroll range follows the new bin count, for example 60000 / 1 = 60000 bins
                // at 1 ms.
                hScrollBar1.Maximum = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
                update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
                analysis();

            }
        }

        /// <summary>
        /// Parses text made only of decimal digits. Empty text, a lone "0" or any other character
        /// returns 1: "25" gives 25, "2a" gives 1 and "" gives 1.
        /// </summary>
        private  int ReadIntNumber(string text) {
            int i;
            int Valid = 0;
            char[] ScaleText = new char[10]; ;
            ScaleText = text.ToCharArray();
            // The scan stops at the first character that is not a digit.
            for (i = 0; i < text.Length && Valid == 0; i++)
                if ((ScaleText[i] == '0') || (ScaleText[i] == '1') || (ScaleText[i] == '2') || (ScaleText[i] == '3') || (ScaleText[i] == '4') || (ScaleText[i] == '5') || (ScaleText[i] == '6') || (ScaleText[i] == '7') || (ScaleText[i] == '8') || (ScaleText[i] == '9') ) {
                } else Valid = 1;
            if ((text.Length ==0)) Valid = 1;
            else if ((ScaleText[0] == '0') && (text.Length == 1)) Valid = 1;

            if (Valid == 0) return (Convert.ToInt32(text));
            else return 1;

        }

        /// <summary>
        /// Keeps Trial From within 1 to the trial count and not above Trial To. Asking for 30 of 20
        /// trials gives 20. Writing the box back raises this handler again before the buffer is
        /// updated.
        /// </summary>
        private void TrialFromNumericUpDown_ValueChanged(object sender, EventArgs e) {
            if (TrialFromNumericUpDown.Value > PSTHControl1.FileBuffer.TrialNumbers) TrialFromNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
            if (TrialFromNumericUpDown.Value > TrialToNumericUpDown.Value) TrialFromNumericUpDown.Value = TrialToNumericUpDown.Value;
            // The buffer holds 0-based trial indices, one less than the boxes show.
            PSTHControl1.FileBuffer.TrialFrom = (int)TrialFromNumericUpDown.Value - 1;
            PSTHControl1.FileBuffer.TrialTo = (int)TrialToNumericUpDown.Value - 1;
          
            analysis();

        }

        /// <summary>
        /// Keeps Trial To within the trial count and not below Trial From, then stores both ends
        /// 0-based before analysing.
        /// </summary>
        private void TrialToNumericUpDown_ValueChanged(object sender, EventArgs e) {
            if (TrialToNumericUpDown.Value > PSTHControl1.FileBuffer.TrialNumbers) TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
            if (TrialToNumericUpDown.Value < TrialFromNumericUpDown.Value) TrialToNumericUpDown.Value = TrialFromNumericUpDown.Value;
            PSTHControl1.FileBuffer.TrialTo = (int)TrialToNumericUpDown.Value - 1;
            PSTHControl1.FileBuffer.TrialFrom = (int)TrialFromNumericUpDown.Value - 1;
        

            analysis();
        }

        /// <summary>
        /// Chooses the result file. An existing file that starts with another PSTH mode's marker is
        /// refused. A new file, or one starting with no PSTH marker, is accepted here; SavePSTH
        /// rejects the latter at save time.
        /// </summary>
        private void Browsebutton_Click(object sender, EventArgs e) {
            string ModeFiless, A, S, M;
            ModeFiless = "";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                A = "Standard PSTH Analysis Mode, Don't Remove This line.";
                S = "MultiEvent PSTH Analysis Mode, Don't Remove This line.";
                M = "Spinal PSTH Analysis Mode, Don't Remove This line.";
                if (System.IO.File.Exists(saveFileDialog1.FileName) == true) {
                    byte Enter = 13;
                    System.IO.StreamReader sr = new System.IO.StreamReader(saveFileDialog1.FileName);
                    string TexT;
                    TexT = sr.ReadToEnd();
                    int PosA = TexT.IndexOf(A);
                    int PosS = TexT.IndexOf(S);
                    int PosM = TexT.IndexOf(M);
                    sr.Close();
                    // Only a marker at the very start of the file counts, as in the save methods.
                    if ((PosA == 0 && PSTHControl1.PSTHMode !=0)) {
                        ModeFiless = "Standard ";
                        
                    }

                    if ((PosS == 0 && PSTHControl1.PSTHMode != 1)) {
                        ModeFiless = "MultiEvent ";
                      

                    }
                    if ((PosM == 0 && PSTHControl1.PSTHMode != 2)) {
                        ModeFiless = "Spinal ";
                      
                    }
                    if (ModeFiless != "") {
                        MessageBox.Show(" ''" + saveFileDialog1.FileName + "''" + (char)Enter + " is exist as " + ModeFiless + "PSTH Analysis Mode., Please select other result file name.");
                        ResultFileNametextBox.Text = "";
                    }
                }
                if (ModeFiless == "") {
                    // Setting the box text also raises ResultFileNametextBox_TextChanged, which
                    // stores the same name.
                    ResultFileNametextBox.Text = saveFileDialog1.FileName;
                    SaveResultFileName = ResultFileNametextBox.Text;
                }
            }
        }

        /// <summary>
        /// Dirction 0 selects the "&gt; Mean + 2SD" latency test and 1 selects "&lt; Mean - 2SD".
        /// Switching buttons raises both handlers, one for the uncheck and one for the check, so
        /// the analysis runs twice.
        /// </summary>
        private void radioButtonMean1_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonMean1.Checked) PSTHControl1.FileBuffer.Dirction = 0;
            if (radioButtonMean2.Checked) PSTHControl1.FileBuffer.Dirction = 1;
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            analysis();
        }

        private void radioButtonMean2_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonMean1.Checked) PSTHControl1.FileBuffer.Dirction = 0;
            if (radioButtonMean2.Checked) PSTHControl1.FileBuffer.Dirction = 1;
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            analysis();

        }

        /// <summary>
        /// A spontaneous-activity span longer than the recording resets to 0. The value is stored
        /// in FileBuffer.SpanActivity.
        /// </summary>
        private void SpanNumericUpDown_ValueChanged(object sender, EventArgs e) {
            if (SpanNumericUpDown.Value > PSTHControl1.FileBuffer.RecoringTime) SpanNumericUpDown.Value = 0;
            PSTHControl1.FileBuffer.SpanActivity = (int)SpanNumericUpDown.Value;
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            analysis();

        }


        private void pictureBox1_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Switching the display tab reapplies its layout and analysis and allows a new save.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {

            RefreshAnalyis();
            SaveResultbutton.Enabled = true; 
        }

        /// <summary>
        /// The time limits are in seconds. A start past the end or after Time To resets to 0, and
        /// Time To is capped at the recording length, but not below the box's minimum of 1 s.
        /// </summary>
        private void CheckTimeValu() {
            // Writing 0 into the box raises TimeFreqUpDown1_ValueChanged, which stores the new
            // start. Once ReadyAnalys is 0, that handler also checks the values again and redraws.
            if (PSTHControl1.Timefrom > PSTHControl1.FileBuffer.RecoringTime / 1000) TimeFreqUpDown1.Value = 0;
            if (PSTHControl1.Timefrom > PSTHControl1.TimeTo) TimeFreqUpDown1.Value = 0;
            // An end past the recording is cut to its length in seconds: 600000 ms gives 600.
            if (PSTHControl1.TimeTo > PSTHControl1.FileBuffer.RecoringTime / 1000) {
                TimeFreqUpDown2.Value = Math.Max(1, PSTHControl1.FileBuffer.RecoringTime / 1000);
                PSTHControl1.TimeTo = Math.Max(1, PSTHControl1.FileBuffer.RecoringTime / 1000);
            }
        }

        /// <summary>
        /// Stores the end time at once, but redraws the frequency picture only after a non-PSTH tab
        /// has been shown. It redraws that picture even while the spectrogram tab is showing.
        /// </summary>
        private void TimeFreqUpDown2_ValueChanged(object sender, EventArgs e) {
            PSTHControl1.TimeTo = (int)TimeFreqUpDown2.Value;
            if (ReadyAnalys == 0) {
            CheckTimeValu();
            this.Cursor = Cursors.WaitCursor;
            PSTHControl1.FrequencyRefresh(ref bFreq, ref PSTHControl1.FileBuffer);
            FrequencypictureBox.Image = bFreq;
            this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stores the start time, and once ReadyAnalys is 0 it checks it against the end and the
        /// recording before redrawing the frequency picture.
        /// </summary>
        private void TimeFreqUpDown1_ValueChanged(object sender, EventArgs e) {
            PSTHControl1.Timefrom = (int)TimeFreqUpDown1.Value;
            if (ReadyAnalys == 0) {
                CheckTimeValu();
                this.Cursor = Cursors.WaitCursor;
                PSTHControl1.FrequencyRefresh(ref bFreq, ref  PSTHControl1.FileBuffer);
                FrequencypictureBox.Image = bFreq;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the file again into FileBuffer. update_inputs is repeated after the reload so the
        /// form's bin, scale and channel settings apply again before the frequency picture is
        /// drawn.
        /// </summary>
        private void FreqChannelcomboBox_SelectedIndexChanged(object sender, EventArgs e) {
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));

            PSTHControl1.OpenPSTHfile(openFileDialog1.FileName, ref PSTHControl1.FileBuffer );
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            this.Cursor = Cursors.WaitCursor;
            PSTHControl1.FrequencyRefresh(ref bFreq, ref PSTHControl1.FileBuffer);
            FrequencypictureBox.Image = bFreq;
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// A new spike channel changes the bit mask in update_inputs, and the current tab is then
        /// re-analysed.
        /// </summary>
        private void PSTHChannelComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            update_inputs(Convert.ToInt32(SpikeChannelCombo.Text));
            RefreshAnalyis();
           
        }
        /// <summary>
        /// Only the PSTH tab re-runs AnalysisSettingMode. The other tabs swap the mode and bin
        /// settings for their ISI or time and frequency settings, then redraw through analysis.
        /// </summary>
        private void RefreshAnalyis() {
            if (tabControl1.SelectedIndex == 0) {
                PSTHtabControl.Visible = true;
                Bingroup0.Visible = true; 
                    groupStandard.Enabled = true;
                Timegroup.Visible = false;
                // AnalysisSettingMode takes the mode from the lower tab and runs the analysis, and
                // the cached bPSTH is then shown.
                AnalysisSettingMode();
                PSTHpictureBox.Image = bPSTH;
            }
            else { groupStandard.Enabled = false;
                PSTHtabControl.Visible = false;
                Bingroup0.Visible = false;
                Timegroup.Visible = true;
                // Tab 1 shows the ISI range, tabs 2 and 3 show the frequency range, and only tab 2
                // shows the time range.
                ISIDomainGroup.Visible = tabControl1.SelectedIndex == 1;
                HZDomainGroup.Visible = tabControl1.SelectedIndex != 1;
                groupBox2.Visible = tabControl1.SelectedIndex == 2;
                // Turns on the ISI and time handlers from now on.
                ReadyAnalys = 0;
                analysis();
            }

        }

        private void SavePictureMenu_Click(object sender, EventArgs e) {
            // SourceControl is the control the context menu was opened over, so the saved picture
            // is the one that was right-clicked.
            PicObj = RightClickmnu.SourceControl.Name;
            saveFileDialog1.Filter = "Bitmap files (*.PNG)|*.PNG";
           
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                if (PicObj== "PSTHpictureBox") PSTHpictureBox.Image.Save(saveFileDialog1.FileName);
                if (PicObj == "ISIpictureBox") ISIpictureBox.Image.Save(saveFileDialog1.FileName);
                if (PicObj == "FrequencypictureBox") FrequencypictureBox.Image.Save(saveFileDialog1.FileName);
                if (PicObj == "SpectrogrammpictureBox") SpectrogrammpictureBox.Image.Save(saveFileDialog1.FileName);
             
                
            }
        }

        private void label2_Click(object sender, EventArgs e) {

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {

        }

        private void label28_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// A start point past the recording resets to 0. analysis reads the box itself again and
        /// passes it to SpinalAnalysis.
        /// </summary>
        private void SpinalnumericUpDown_ValueChanged(object sender, EventArgs e) {
            if (SpinalnumericUpDown.Value > PSTHControl1.FileBuffer.RecoringTime) SpinalnumericUpDown.Value = 0;
            PSTHControl1.SpinalSpontanuse = (int)SpinalnumericUpDown.Value;
            analysis();
        }

        /// <summary>
        /// Changing the analysis-mode page reapplies that mode and reruns the analysis.
        /// </summary>
        private void PSTHtabControl_SelectedIndexChanged(object sender, EventArgs e) {
            AnalysisSettingMode();
        }

        /// <summary>
        /// Keeps ISI To strictly above ISI From: From 50 with To 50 makes To 51. Writing To raises
        /// its own handler, which redraws as well.
        /// </summary>
        private void ISIUpDown1_ValueChanged(object sender, EventArgs e) {
            if (ReadyAnalys == 0) {

                if (ISIUpDown1.Value >= ISIUpDown2.Value) ISIUpDown2.Value = ISIUpDown1.Value + 1;
                PSTHControl1.ISIFrom = (int)ISIUpDown1.Value;
                PSTHControl1.ISITo = (int)ISIUpDown2.Value;
                RefreshAnalyis();
            }
        }

        private void ISIUpDown2_ValueChanged(object sender, EventArgs e) {
            if (ReadyAnalys == 0) {
                if (ISIUpDown1.Value >= ISIUpDown2.Value) ISIUpDown2.Value = ISIUpDown1.Value + 1;
                // Only ISITo is stored here, but analysis re-reads both ISI boxes before drawing.
                PSTHControl1.ISITo = (int)ISIUpDown2.Value;
                RefreshAnalyis();
            }
        }

        private void FreqUpDown1_ValueChanged(object sender, EventArgs e) {
            // Keeps Frequency To strictly above Frequency From. From stops at 399 Hz, so From + 1
            // stays within FreqUpDown2's 400 Hz Maximum.
            if (FreqUpDown1.Value >= FreqUpDown2.Value) FreqUpDown2.Value = FreqUpDown1.Value + 1;
            PSTHControl1.FreqFrom = (int)FreqUpDown1.Value;
            PSTHControl1.FreqTo= (int)FreqUpDown2.Value;
            RefreshAnalyis();
        }

        /// <summary>
        /// Frequency To lowered to or below Frequency From is pushed back to From + 1: From 100
        /// with To set to 80 gives 101, and the write raises this handler again.
        /// </summary>
        private void FreqUpDown2_ValueChanged(object sender, EventArgs e) {
            if (FreqUpDown1.Value >= FreqUpDown2.Value) FreqUpDown2.Value = FreqUpDown1.Value + 1;
            PSTHControl1.FreqFrom = (int)FreqUpDown1.Value;
            PSTHControl1.FreqTo = (int)FreqUpDown2.Value;
            RefreshAnalyis();
        }


    }
}

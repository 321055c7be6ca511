/*
 * Runs a statistics window. On load it sets up the column names and line colours and asks the user
 * for a file. If no file is opened the window closes; otherwise the saved settings are loaded into
 * the controls. Settings live in a 16-line text file in the working path: LoadConfig checks its
 * version line, DefultConfig writes defaults, SaveConfig writes the current state, and OpenConfig
 * reads each line back in the same order, checking indexes against the current column and row
 * counts. DrawTable builds the label grid, scroll bars and analysis row, then calls EditTable.
 * EditTable fills the visible part of the data from the two offsets and then calls DoAnalysis,
 * which relies on the Step1/Step2 range that EditTable has just set.
 */
namespace Melnevik
{
    partial class Statitical
    {
        #region event methode

        private void Statitical_Load(object sender, System.EventArgs e)
        {
            this.Menu = mainMenu1;
            formwidth = this.Width;
            // The scroll bar starts 90 pixels narrower than the form; DrawTable later resizes it
            // to match the grid.
            hScrollBar1.Width = formwidth - 90;

            ColumnNumbers = 10;
            lineRead = 6;

            // NameColumn gets 100 slots, and StrColumnData gets lineRead + 1 rows of ColumnNumbers
            // + 1 entries, which is 7 rows of 11 with the values above.
            System.Array.Resize(ref NameColumn, 100);
            System.Array.Resize(ref StrColumnData, lineRead + 1);
            for (int i = 0; i < lineRead + 1; i++)
            {
                System.Array.Resize(ref StrColumnData[i], ColumnNumbers + 1);
            }

            // Names are set only at indexes 3 to 22. DrawTable and EditTable read NameColumn[i]
            // from column 0, so the first three columns show whatever slots 0 to 2 hold.
            NameColumn[3] = "Column A    ";
            NameColumn[4] = "Column B    ";
            NameColumn[5] = "Column C   ";
            NameColumn[6] = "Column D   ";
            NameColumn[7] = "Column E   ";
            NameColumn[8] = "Column F    ";
            NameColumn[9] = "Column G    ";
            NameColumn[10] = "Column H    ";
            NameColumn[11] = "Column I   ";
            NameColumn[12] = "Column J   ";
            NameColumn[13] = "Column K";
            NameColumn[14] = "Column L";
            NameColumn[15] = "Column M";
            NameColumn[16] = "Column N";
            NameColumn[17] = "Column O";
            NameColumn[18] = "Column P";
            NameColumn[19] = "Column Q";
            NameColumn[20] = "Column R";
            NameColumn[21] = "Column S";
            NameColumn[22] = "Column T";

            // LineColor is filled by index and not resized here, so it must already hold at least
            // 32 entries.
            LineColor[0] = System.Drawing.Color.Black;
            LineColor[1] = System.Drawing.Color.FromArgb(255, 0, 0);
            LineColor[2] = System.Drawing.Color.FromArgb(0, 0, 255);
            LineColor[3] = System.Drawing.Color.Green;
            LineColor[4] = System.Drawing.Color.Brown;
            LineColor[5] = System.Drawing.Color.Orange;
            LineColor[6] = System.Drawing.Color.Violet;
            LineColor[7] = System.Drawing.Color.Pink;
            LineColor[8] = System.Drawing.Color.YellowGreen;
            LineColor[9] = System.Drawing.Color.BlueViolet;
            LineColor[10] = System.Drawing.Color.Tomato;
            LineColor[11] = System.Drawing.Color.Yellow;
            LineColor[12] = System.Drawing.Color.SkyBlue;
            LineColor[13] = System.Drawing.Color.DarkOliveGreen;
            LineColor[14] = System.Drawing.Color.Bisque;
            LineColor[15] = System.Drawing.Color.LightCyan;
            LineColor[16] = System.Drawing.Color.LightSalmon;
            LineColor[17] = System.Drawing.Color.DarkGoldenrod;
            LineColor[18] = System.Drawing.Color.DarkMagenta;
            LineColor[19] = System.Drawing.Color.DarkRed;
            LineColor[20] = System.Drawing.Color.DarkOrchid;
            LineColor[21] = System.Drawing.Color.DarkOrange;
            LineColor[22] = System.Drawing.Color.DarkSeaGreen;
            LineColor[23] = System.Drawing.Color.LightPink;
            LineColor[24] = System.Drawing.Color.LightYellow;
            LineColor[25] = System.Drawing.Color.LimeGreen;
            LineColor[26] = System.Drawing.Color.Maroon;
            LineColor[27] = System.Drawing.Color.PaleGreen;
            LineColor[28] = System.Drawing.Color.RosyBrown;
            LineColor[29] = System.Drawing.Color.Brown;
            LineColor[30] = System.Drawing.Color.SeaShell;
            LineColor[31] = System.Drawing.Color.ForestGreen;

            // With lineRead 6, j runs from 2 to 5 and blanks the first ColumnNumbers entries of
            // rows 0 to 3; the last entry of each row and rows 4 to 6 keep their contents.
            for (int j = 2; j < lineRead; j++)
            {
                for (int i = 0; i < ColumnNumbers; i++)
                {
                    StrColumnData[j - 2][i] = "";
                }
            }

            // RowNumbers starts at lineRead, so OldRowNumbers and OldColumnNumbers below record 6
            // and 10 before file_open runs.
            RowNumbers = lineRead;
            // The file dialog runs inside Load, so the user picks the file before the form is
            // first shown.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Form1.OpenSample = 0;
                OldRowNumbers = RowNumbers;
                OldColumnNumbers = ColumnNumbers;
                file_open();

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
                FileOpenError = 1;
            // A failed or cancelled open closes the window once Load has returned; the settings
            // are left as they were.
            if (FileOpenError == 1)
            {
                BeginInvoke(new System.Windows.Forms.MethodInvoker(Close));
                return;
            }

            GeraphColumnPictureBox.ContextMenuStrip = GeraphicMenu;

            // LoadConfig runs last, so its range checks compare the saved indexes with whatever
            // ColumnNumbers and RowNumbers hold after file_open.
            LoadConfig();
        }

        #endregion

        #region Configration

        /// <summary>
        /// Writes the layout OpenConfig reads back line by line: version 1, file name, comment,
        /// from and to column indexes, four dimension texts, four check states, then the row,
        /// column and statistic indexes. CreateText replaces any earlier file.
        /// </summary>
        public void SaveConfig()
        {
            string ConfigPath = Form1.working_path;
            ConfigPath += "\\Statistical.cfg";

            using (System.IO.StreamWriter ConfigWriter = System.IO.File.CreateText(ConfigPath))
            {
                ConfigWriter.WriteLine("1");
                ConfigWriter.WriteLine(FileNametext.Text);
                ConfigWriter.WriteLine(CommentTextBox.Text);
                ConfigWriter.WriteLine(ColumnFromCombo.SelectedIndex);
                ConfigWriter.WriteLine(ColumnToCombo.SelectedIndex);
                ConfigWriter.WriteLine(HDimColumnTextBox.Text);
                ConfigWriter.WriteLine(VDimColumnTextBox.Text);
                ConfigWriter.WriteLine(HDimRowTextBox.Text);
                ConfigWriter.WriteLine(VDimRowTextBox.Text);
                // Check states are written as True or False, and OpenConfig compares them with
                // false ignoring case.
                ConfigWriter.WriteLine(HoldRowcheck.Checked);
                ConfigWriter.WriteLine(HoldColumncheck.Checked);
                ConfigWriter.WriteLine(Offsetcheck.Checked);
                ConfigWriter.WriteLine(Percentcheck.Checked);
                ConfigWriter.WriteLine(Rowlist.SelectedIndex);
                ConfigWriter.WriteLine(Columnlist.SelectedIndex);
                ConfigWriter.WriteLine(StatisCombo.SelectedIndex);
            }
        }

        /// <summary>
        /// Reads only the version line. A missing file or any version other than 1 has defaults
        /// written and then loaded; version 1 is loaded as saved.
        /// </summary>
        public void LoadConfig()
        {
            string ConfigPath = Form1.working_path;
            ConfigPath += "\\Statistical.cfg";
            if (!System.IO.File.Exists(ConfigPath))
                DefultConfig();
            else
            {
                using (System.IO.StreamReader configreader = System.IO.File.OpenText(ConfigPath))
                {
                    ConfigStr[0] = configreader.ReadLine();
                }

                // An empty file yields a null first line, which Convert.ToInt32 reads as 0, so it
                // takes the default path.
                int Version = System.Convert.ToInt32(ConfigStr[0]);
                if (Version != 1)
                    DefultConfig();
                if (Version == 1)
                    OpenConfig();
            }
        }

        /// <summary>
        /// Overwrites the settings file with defaults in SaveConfig's layout, then loads it through
        /// OpenConfig so the controls are set by one path. The default to-column is ColumnNumbers /
        /// 2 - 1, which is 4 with 10 columns.
        /// </summary>
        public void DefultConfig()
        {
            string ConfigPath = Form1.working_path;
            ConfigPath += "\\Statistical.cfg";
            using (System.IO.StreamWriter ConfigWriter = System.IO.File.CreateText(ConfigPath))
            {
                ConfigWriter.WriteLine("1");
                ConfigWriter.WriteLine("");
                ConfigWriter.WriteLine("");
                ConfigWriter.WriteLine(0);
                ConfigWriter.WriteLine(System.Convert.ToString(ColumnNumbers / 2 - 1));
                ConfigWriter.WriteLine("");
                ConfigWriter.WriteLine("");
                ConfigWriter.WriteLine("");
                ConfigWriter.WriteLine("");
                ConfigWriter.WriteLine("false");
                ConfigWriter.WriteLine("false");
                ConfigWriter.WriteLine("false");
                ConfigWriter.WriteLine("false");
                ConfigWriter.WriteLine("0");
                ConfigWriter.WriteLine("0");
                ConfigWriter.WriteLine("0");
            }

            OpenConfig();
        }

        public void OpenConfig()
        {
            string ConfigPath = Form1.working_path;
            ConfigPath += "\\Statistical.cfg";

            // ConfigStr needs at least 20 slots. Each slot is reset to empty first, but ReadLine
            // returns null past the end of a short file, so slots after its last line end up null
            // rather than empty.
            for (int i = 0; i < 20; i++)
            {
                ConfigStr[i] = "";
            }
            if (System.IO.File.Exists(ConfigPath))
            {
                using (System.IO.StreamReader ConfigReader = System.IO.File.OpenText(ConfigPath))
                {
                    for (int i = 0; i < 16; i++)
                    {
                        ConfigStr[i] = ConfigReader.ReadLine();
                    }
                }
            }

            // j walks the lines in SaveConfig's order; every branch advances it by exactly one so
            // that later fields stay aligned.
            int j = 0;

            int Version = System.Convert.ToInt32(ConfigStr[j]); j++;
            FileNametext.Text = ConfigStr[j]; j++;
            CommentTextBox.Text = ConfigStr[j]; j++;
            // A blank index is taken as 0; a null one also converts to 0.
            if (ConfigStr[j] == "")
                ConfigStr[j] = "0";
            // An index at or above the current column count falls back to the first entry instead
            // of being applied.
            if (System.Convert.ToInt32(ConfigStr[j]) < ColumnNumbers)
            {
                ColumnFromCombo.SelectedIndex = System.Convert.ToInt32(ConfigStr[j]);
                j++;
            }
            else
            {
                ColumnFromCombo.SelectedIndex = 0;
                j++;
            }
            if (ConfigStr[j] == "")
                ConfigStr[j] = "0";
            if (System.Convert.ToInt32(ConfigStr[j]) < ColumnNumbers)
            {
                ColumnToCombo.SelectedIndex = System.Convert.ToInt32(ConfigStr[j]);
                j++;
            }
            else
            {
                // The fallback "to" column is ColumnNumbers / 2 + 1, at most the last. With 10 columns this is 6.
                ColumnToCombo.SelectedIndex = System.Math.Min(ColumnNumbers / 2 + 1, ColumnNumbers - 1);
                j++;
            }
            HDimColumnTextBox.Text = ConfigStr[j]; j++;
            VDimColumnTextBox.Text = ConfigStr[j]; j++;
            HDimRowTextBox.Text = ConfigStr[j]; j++;
            VDimRowTextBox.Text = ConfigStr[j]; j++;
            // Any value other than false, including a blank or missing line, checks the box.
            if (string.Equals(ConfigStr[j], "false", System.StringComparison.OrdinalIgnoreCase)) HoldRowcheck.Checked = false; else HoldRowcheck.Checked = true; j++;
            // The saved hold-column value is not used here: the box is always cleared, while j
            // still steps past its line.
            HoldColumncheck.Checked = false; j++;
            if (string.Equals(ConfigStr[j], "false", System.StringComparison.OrdinalIgnoreCase)) Offsetcheck.Checked = false; else Offsetcheck.Checked = true; j++;
            if (string.Equals(ConfigStr[j], "false", System.StringComparison.OrdinalIgnoreCase)) Percentcheck.Checked = false; else Percentcheck.Checked = true; j++;
            if (ConfigStr[j] == "")
                ConfigStr[j] = "0";
            // Row indexes up to and including RowNumbers are accepted; larger ones select the
            // first row.
            if (System.Convert.ToInt32(ConfigStr[j]) <= RowNumbers)
            {
                Rowlist.SelectedIndex = System.Convert.ToInt32(ConfigStr[j]);
                j++;
            }
            else
            {
                Rowlist.SelectedIndex = 0;
                j++;
            }
            if (ConfigStr[j] == "")
                ConfigStr[j] = "0";
            // No column (-1, saved when a refused open had cleared the lists) also falls back to the first.
            if (System.Convert.ToInt32(ConfigStr[j]) < ColumnNumbers && System.Convert.ToInt32(ConfigStr[j]) > -1)
            {
                Columnlist.SelectedIndex = System.Convert.ToInt32(ConfigStr[j]);
                j++;
            }
            else
            {
                Columnlist.SelectedIndex = 0;
                j++;
            }
            if (ConfigStr[j] == "")
                ConfigStr[j] = "0";
            // A statistic index past the current list (a per-file one) falls back to the first entry.
            StatisCombo.SelectedIndex = System.Convert.ToInt32(ConfigStr[j]) < StatisCombo.Items.Count ? System.Convert.ToInt32(ConfigStr[j]) : 0;
        }

        #endregion

        /// <summary>
        /// Creates new label controls for the three header fields, an NRow by NColumn grid and the
        /// analysis row, places both scroll bars and the group boxes, then calls EditTable to fill
        /// the grid. Positions come from running x and y totals, so everything below or beside the
        /// grid follows its size.
        /// </summary>
        private void DrawTable()
        {
            int i;
            int j = 0;
            int x = 0;
            int y = 0;

            j = 0;

            string[] strmod = new string[3];

            // HeaderFile[0][0], HeaderFile[1][0] and HeaderFile[1][1] must be set before drawing.
            strmod[0] = "Analysis Mode: " + HeaderFile[0][0];
            strmod[1] = "FileName: " + HeaderFile[1][0];
            strmod[2] = "Comment: " + HeaderFile[1][1];

            j = 0;

            for (i = 0; i < 3; i++)
            {
                // Each header label is its text width plus 50 pixels, placed left to right from x
                // = 40 with a 1-pixel gap. x ends as their total width, which places the base line
                // button.
                WidthColumn = (int)StringSize(strmod[i]).Width + 50;
                LblHeaderFile[i] = new System.Windows.Forms.Label();
                LblHeaderFile[i].Size = new System.Drawing.Size(WidthColumn, 20);
                LblHeaderFile[i].Location = new System.Drawing.Point(40 + x, 15);
                LblHeaderFile[i].BackColor = System.Drawing.Color.White;
                LblHeaderFile[i].ForeColor = System.Drawing.Color.Black;
                LblHeaderFile[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                LblHeaderFile[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                LblHeaderFile[i].Text = strmod[i];
                this.Controls.Add(LblHeaderFile[i]);
                x += WidthColumn + 1;
            }

            SetBaseLinebutton1.Location = new System.Drawing.Point(x + 100, 12);
            // These Step values do not last: Step2 is reset below from NColumn, and EditTable sets
            // both again from HorizentalOffset.
            Step1 = HorizentalOffset;
            Step2 = Step1 + 1;

            int TColumn = NColumn;
            if (Step1 > ColumnNumbers)
                Step1 = ColumnNumbers;
            if (Step2 > ColumnNumbers)
                Step2 = ColumnNumbers;

            for (i = 0; i < ColumnNumbers; i++)
            {
                // ColumnPropertie needs at least ColumnNumbers entries; each entry gets its name's
                // text width plus 10 pixels.
                ColumnPropertie[i].Widht = (int)StringSize(System.Convert.ToString(NameColumn[i])).Width + 10;
            }

            // All grid cells share one width: the master width less 200, split over NColumn. For
            // example, 1200 wide with 10 columns gives 100 pixels each. NColumn must not be 0, or
            // the division throws.
            WidthColumn = (Form1.MasterWidth - 200) / TColumn;
            Step2 = Step1 + TColumn;
            x = 0;
            y = 0;

            // Screen row 0 is the header row. Rows are 29 pixels high with a 1-pixel gap from y =
            // 40; index labels sit at x = 40, file-ID labels at x = 19, and data cells start at x
            // = 60.
            for (j = 0; j < NRow; j++)
            {
                x = 0;
                LblIndex[j] = new System.Windows.Forms.Label();
                if (j > 0)
                    LblIndex[j].Text = System.Convert.ToString(j);

                LblIndex[j].Size = new System.Drawing.Size(20, 29);
                LblIndex[j].Location = new System.Drawing.Point(40, 40 + y);
                LblIndex[j].BackColor = System.Drawing.Color.Gray;
                LblIndex[j].ForeColor = System.Drawing.Color.White;
                LblIndex[j].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                LblIndex[j].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                LblIDFile[j] = new System.Windows.Forms.Label();
                // File-ID labels show 1 on every data row, but all of them are hidden after the
                // grid is built.
                if (j > 0)
                    LblIDFile[j].Text = System.Convert.ToString(1);
                LblIDFile[j].Size = new System.Drawing.Size(20, 29);
                LblIDFile[j].Location = new System.Drawing.Point(19, 40 + y);
                LblIDFile[j].BackColor = System.Drawing.Color.Gray;
                LblIDFile[j].ForeColor = System.Drawing.Color.White;
                LblIDFile[j].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                LblIDFile[j].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                this.Controls.Add(LblIndex[j]);

                LblIndex[j].MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblIndex_MouseDown);
                LblIndex[j].ContextMenuStrip = RightClickmnu;

                this.Controls.Add(LblIDFile[j]);
                LblIDFile[j].MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblIDFile_MouseDown);

                // LblData is indexed [column, row] and must hold at least NColumn by NRow labels.
                for (i = 0; i < NColumn; i++)
                {
                    LblData[i, j] = new System.Windows.Forms.Label();
                    LblData[i, j].Size = new System.Drawing.Size(WidthColumn, 29);
                    LblData[i, j].Location = new System.Drawing.Point(60 + x, 40 + y);
                    LblData[i, j].BackColor = System.Drawing.Color.White;
                    LblData[i, j].ForeColor = System.Drawing.Color.Black;
                    LblData[i, j].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    LblData[i, j].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                    // Header cells start with a blue-grey background and red text; EditTable later
                    // turns their text blue.
                    if (j == 0)
                    {
                        LblData[i, j].BackColor = System.Drawing.Color.FromArgb(208, 215, 229);
                        LblData[i, j].ForeColor = System.Drawing.Color.Red;
                    }
                    LblData[i, j].Text = "";

                    this.Controls.Add(LblData[i, j]);
                    LblData[i, j].MouseDown += new System.Windows.Forms.MouseEventHandler(this.LblData_MouseDown);
                    LblData[i, j].MouseMove += new System.Windows.Forms.MouseEventHandler(this.LblData_MouseMove);
                    LblData[i, j].ContextMenuStrip = RightClickmnu;

                    x += WidthColumn + 1;
                }
                y += 30;
            }

            // The horizontal bar sits under the grid and is x + 20 wide, where x is one full row's
            // width. The vertical bar sits right of the last cell and is as tall as all rows.
            hScrollBar1.Location = new System.Drawing.Point(40, y + 40);
            hScrollBar1.Size = new System.Drawing.Size(x + 20, 20);
            // A WinForms scroll bar can reach at most Maximum - LargeChange + 1. So with 10
            // columns (Maximum 11) and LargeChange 10, Value stops at 2.
            hScrollBar1.Maximum = ColumnNumbers + 1;
            hScrollBar1.SmallChange = 1;
            hScrollBar1.LargeChange = 10;
            hScrollBar1.Enabled = true;

            vScrollBar1.Location = new System.Drawing.Point(60 + x, 40);
            vScrollBar1.Size = new System.Drawing.Size(20, y);
            vScrollBar1.Maximum = RowNumbers + 1;
            vScrollBar1.SmallChange = 1;
            vScrollBar1.LargeChange = 10;

            x = 0;
            // The analysis row starts 62 pixels below the grid top offset: the horizontal bar
            // fills y + 40 to y + 60, leaving a 2-pixel gap.
            y = y + 62;
            i = 0;
            j = 0;
            for (j = 0; j < NColumn; j++)
            {
                Lblanalyis[j, i] = new System.Windows.Forms.Label();
                Lblanalyis[j, i].Text = "";
                Lblanalyis[j, i].Size = new System.Drawing.Size(WidthColumn, 29);
                Lblanalyis[j, i].Location = new System.Drawing.Point(60 + x, y);
                Lblanalyis[j, i].BackColor = System.Drawing.Color.FromArgb(208, 215, 229);
                Lblanalyis[j, i].ForeColor = System.Drawing.Color.Blue;
                Lblanalyis[j, i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                Lblanalyis[j, i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                this.Controls.Add(Lblanalyis[j, i]);

                x += WidthColumn + 1;
            }
            LblAna.Size = new System.Drawing.Size(57, 29);
            LblAna.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            LblAna.Location = new System.Drawing.Point(0, y);
            LblAna.Visible = true;

            // Both group boxes go 40 pixels below the analysis row, side by side.
            group2.Location = new System.Drawing.Point(20, y + 40);
            group1.Location = new System.Drawing.Point(465, y + 40);
            FirstDraw = 1;

            // Every file-ID label is hidden, the header one included.
            for (i = 0; i < NRow; i++)
            {
                LblIDFile[i].Visible = false;
            }

            EditTable();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Puts a single space in every grid cell, header row included. EditTable then overwrites
        /// only the cells it reaches, so cells past the last data column keep the space.
        /// </summary>
        private void ClearTable()
        {
            int i;
            int j = 0;
            for (j = 0; j < NRow; j++)
            {
                for (i = 0; i < NColumn; i++)
                {
                    LblData[i, j].Text = " ";
                }
            }
        }

        /// <summary>
        /// Fills the grid from the current offsets: column i shows in cell i - HorizentalOffset and
        /// row j in screen row j - VerticalOffset, with screen row 0 always holding column names.
        /// The Step1 and Step2 left here are the column range DoAnalysis reads afterwards.
        /// </summary>
        private void EditTable()
        {
            ClearTable();
            DefultAllLabel();
            int i, j, iy, ib;
            Step1 = HorizentalOffset;
            Step2 = Step1 + NColumn;
            VStep1 = VerticalOffset;
            VStep2 = VerticalOffset + NRow - 1;

            j = 0;

            // Ranges are clamped to the data. With ColumnNumbers 10, NColumn 10 and offset 2,
            // Step1 is 2 and Step2 is 12, clamped to 10. Columns 2 to 9 fill cells 0 to 7, and
            // cells 8 and 9 keep ClearTable's space. The row range is inclusive, so VStep2 may
            // equal RowNumbers.
            if (Step1 > ColumnNumbers)
                Step1 = ColumnNumbers - 1;
            if (Step2 > ColumnNumbers)
                Step2 = ColumnNumbers;
            if (VStep1 > RowNumbers)
                VStep1 = RowNumbers - 1;
            if (VStep2 > RowNumbers)
                VStep2 = RowNumbers;

            i = 0;
            iy = 0;

            for (j = 0; j < NRow; j++)
            {
                LblIndex[j].Text = "";
            }

            // At iy 0 only column names are written, so row VStep1 itself never shows data. With
            // VerticalOffset 2, screen row 1 shows row 3.
            for (j = VStep1; j <= VStep2; j++)
            {
                iy = j - VStep1;
                if (iy != 0)
                    LblIndex[iy].Text = System.Convert.ToString(j);
                for (i = Step1; i < Step2; i++)
                {
                    ib = i - Step1;
                    // A column whose EnabledColumn entry is not 1 is drawn one cell right of its
                    // place; for example, with Step1 0, column 3 goes to cell 4.
                    if (EnabledColumn[i] != 1)
                        ib = ib + 1;

                    LblData[ib, iy].BackColor = System.Drawing.Color.White;
                    LblData[ib, iy].ForeColor = System.Drawing.Color.Black;

                    // Row j reads Data[j - 1], so row 1 is the first record. Rows past lineRead -
                    // 2 stay empty, which means past row 4 when lineRead is 6.
                    if (j <= (lineRead - 2) && (iy != 0))
                    {
                        LblData[ib, iy].Text = System.Convert.ToString(Data[j - 1][i]);
                    }
                    if (j > (lineRead - 2))
                        LblData[ib, iy].Text = "";
                    // BaseLineID counts from 0, so the base line is row BaseLineID + 1, and -1
                    // means none. Its index label is found through VerticalOffset.
                    if ((j == BaseLineID + 1 && BaseLineID > -1) && iy != 0)
                    {
                        LblData[ib, iy].BackColor = System.Drawing.Color.YellowGreen;
                        LblData[ib, iy].ForeColor = System.Drawing.Color.FromArgb(220, 0, 0);
                        LblIndex[BaseLineID + 1 - VerticalOffset].BackColor = System.Drawing.Color.Gray;
                        LblIndex[BaseLineID + 1 - VerticalOffset].ForeColor = System.Drawing.Color.YellowGreen;
                    }
                    if (iy == 0)
                    {
                        // The bound is tested on the cell index ib, not on the column i.
                        if (ib < ColumnNumbers)
                            LblData[ib, iy].Text = System.Convert.ToString(NameColumn[i]);
                        else
                            LblData[ib, iy].Text = "";
                        LblData[ib, iy].BackColor = System.Drawing.Color.FromArgb(208, 215, 229);
                        LblData[ib, iy].ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
                    }
                }
            }
            // DoAnalysis must follow the fill loop because it reads the Step1 and Step2 just set;
            // ID is taken from IDj.
            DoAnalysis(IDj, 1);
            FirstDraw = 1;
            DefultAllLabel();
        }

        private void ClearAnalysisRow()
        {
            // Every cell of the row is cleared, also those past the column count of a newly opened file.
            for (int i = 0; i < NColumn; i++)
                Lblanalyis[i, 0].Text = "";
        }

        /// <summary>
        /// ID is a row number counted from 1. The values shown come from index ID - 1 of
        /// AnalysisMeanData when MeanBaseLine is 1, otherwise of AnalysisData. AllAnalysis is run
        /// before each display, and the row is always cleared first.
        /// </summary>
        private void DoAnalysis(int ID, int R)
        {
            int i, o;
            ClearAnalysisRow();
            // Statistics are shown only when the row index is within range and a baseline row or
            // the mean baseline has been chosen.
            if ((ID <= RowNumbers && ID > 0) && (BaseLineID != -1 || MeanBaseLine == 1))
            {
                AllAnalysis();

                for (i = Step1; i < Step2; i++)
                {
                    o = i - Step1;
                    // Cell o shows column i - Step1; for example, with Step1 2, column 5 goes to
                    // cell 3. Cells for columns at or past ColumnNumbers are emptied.
                    if (i < ColumnNumbers)
                        Lblanalyis[o, 0].Text = System.Convert.ToString(MeanBaseLine == 1 ? AnalysisMeanData[ID - 1][i] : AnalysisData[ID - 1][i]);
                    else
                        Lblanalyis[o, 0].Text = "";
                }
            }
        }
    }
}

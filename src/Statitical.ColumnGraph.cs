/*
 * Draws one data column as a line graph across the rows into an off-screen bitmap, and handles the
 * table clicks, baseline choice and file opening that feed it. Clicking a header label picks a
 * column and clicking a row's index label picks row IDj. Set Baseline checks that row for zeros
 * and stores it in BaseLineID. AllAnalysis, DoAnalysis and DrawColumnGeraph then recompute and
 * redraw. The methods share BaseLineID (0-based data row, -1 for none), MeanBaseLine, IDj (1-based
 * table row), the scroll offsets, RowEnabled and the HoldColumnGeraph overlay state.
 * DefultAllLabel repaints every visible label, so it runs before any highlight is applied.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Management;

namespace Melnevik
{
    /// <summary>
    /// Summary description for Statitical.
    /// </summary>
    public partial class Statitical : System.Windows.Forms.Form
    {
        // The colour of the last column line drawn; each held column takes the next one.
        int colorIndex;

        /// <summary>
        /// Drawing follows a fixed order: size the canvas, draw the axes and row ticks, draw the
        /// data line for column IDi, draw the value ticks and unit labels, then show the bitmap.
        /// The data comes from Data, or from AnalysisData or AnalysisMeanData in analysis mode. In
        /// ShowMode 0 the tick labels are drawn on the axes; in ShowMode 1 a small scale marker is
        /// drawn at the top right instead.
        /// </summary>
        private void DrawColumnGeraph(int IDi, int ShowMode)
        {
            Graphics g = Graphics.FromImage(b1);
            double scale = 0, step, vScale = 1, minValue = 0, maxValue = 1, lineV, lineH;
            int X, h = 1, w = 1, StepH, StepV, l, x, textW;

            // Normal mode draws into b1 at the size of GeraphRowPictureBox. Zoom mode draws into
            // b4 at a fixed 1000 x 600.
            if (ZoomMode == 0)
            {
                GeraphColumnW = GeraphRowPictureBox.Width;
                GeraphColumnH = GeraphRowPictureBox.Height;
            }
            else
            {
                GeraphColumnW = 1000;
                GeraphColumnH = 600;
                g = Graphics.FromImage(b4);
            }

            // Without hold the bitmap is wiped first; with hold the new line is drawn over
            // whatever earlier calls left on it.
            if (HoldColumnGeraph == 0)
                g.Clear(Color.FromArgb(255, 255, 255));

            scale = 0; vScale = 1; minValue = 0; maxValue = 1; h = 1; w = 1;

            // w starts at 1 and gains one for each enabled row, so it is the enabled count plus
            // one slot of margin.
            for (h = 1; h <= RowNumbers; h++)
            {
                if (RowEnabled[h] == 1)
                    w++;
            }
            // Horizontal pixels per row, by integer division: a 550 px wide canvas with 9 enabled
            // rows gives (550 - 50) / 10 = 50.
            StepH = (GeraphColumnW - 50) / w;
            StepV = (GeraphColumnH - 10) / 10;
            // l is the y of the horizontal axis, 20 px above the bottom, for example 280 on a 300
            // px canvas.
            l = GeraphColumnH - 20;
            x = 15;
            scale = (l - 20) / RowNumbers;

            // Analysis mode with neither a row baseline nor the mean baseline has nothing to
            // compare against, so a red prompt is drawn and AllAnalysis is skipped.
            if (AnalysisMode == 1 && BaseLineID == -1 && MeanBaseLine == 0)
            {
                g.DrawString("Select Baseline!.... ",
new Font("Microsoft Sans Serif", 10), new SolidBrush(Color.FromArgb(255, 0, 0)), 50, l / 2 - 50);
            }
            else
                AllAnalysis();

            g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), x, l, StepH * (RowNumbers + 1), l);
            g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), x, l, x, 3);

            if (HoldColumnGeraph == 0)
            {
                if (AnalysisMode == 0)
                    g.DrawString(Convert.ToString(NameColumn[IDi]),
                     new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 255)), 50, 2);
                else
                {
                    if (AnalysisMode == 1)
                    {

                        // BaseLineID is 0-based, so the title shows it plus one, and HeaderFile is
                        // indexed the same way: BaseLineID 2 gives "Row 3(" followed by the
                        // comment from HeaderFile[3][1] and ")".
                        string ss = ""; if (MeanBaseLine == 1)
                            ss = "Mean";
                        else
                            if (BaseLineID>-1) ss = "Row " + (BaseLineID + 1) + "(" + HeaderFile[BaseLineID + 1][1] +")";

                        g.DrawString(Convert.ToString(NameColumn[IDi])+ " to " + ss,
                           new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 255)), 50, 2);
                    }

                }

                if (ShowMode == 0)
                {
                    // Row labels are thinned to about eight: 20 rows give X = 2, so labels N1, N3,
                    // N5 and so on get long ticks and the rest get short ones. Fewer than 8 rows
                    // give X = 0, which is raised to 1.
                    X = (RowNumbers / 8);
                    if (X == 0)
                        X = 1;
                    // x only advances for enabled rows, so disabled rows get no tick and leave no
                    // gap.
                    for (w = 0; w < RowNumbers; w++)
                    {
                        if (RowEnabled[w + 1] == 1)
                        {
                            x += StepH;
                            if (w % X == 0)
                            {
                                g.DrawString("N" + Convert.ToString(w + 1), new Font("Microsoft Sans Serif", 7),
                            new SolidBrush(Color.FromArgb(0, 0, 0)), x - 5, l);
                                g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), x, l, x, l - 6);
                            }
                            else
                                g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), x, l, x, l - 3);
                        }
                    }
                }
            }

            // The colour index runs on while columns are held, so each overlay gets its own colour
            // and legend line. It wraps after 25, so LineColor needs at least 26 entries.
            if (HoldColumnGeraph == 0)
                colorIndex = 0;
            colorIndex++;
            if (colorIndex > 25)
                colorIndex = 0;
            // l and x are reset because the tick loop above moved x along the axis.
            lineH = l; x = 15; lineV = 1; l = GeraphColumnH - 20;

            // The data line and legend are drawn only when the flag at index 12 of
            // Form1.PasswordValid is 1; otherwise the result list is cleared and a message is
            // drawn in place of the line.
            if (Form1.PasswordValid[12] == 1)
            {
                // Analysis branch: lineV is pixels per unit of the analysed value and lineH is the
                // y where the plot's zero or minimum sits. With l = 280 and a canvas 300 high,
                // lineH starts at 260.
                if ((BaseLineID > -1 || MeanBaseLine == 1) && AnalysisMode == 1)
                {
                    lineV = (GeraphColumnH - 50) / AnalysisVScale[IDi];
                    lineH = l - 20;
                    // A negative minimum lifts the zero line by its magnitude. With minScale -2
                    // and lineV 10, lineH = 260 - 20 = 240, so the value -2 lands back on 260.
                    if (minScale[IDi] < 0)
                        lineH = (l - 20) - Math.Abs(minScale[IDi]) * lineV;

                    double d1 = 0, d2 = 0;
                    // Each pass draws the segment from row w to row w + 1, so RowNumbers rows give
                    // RowNumbers - 1 segments, and a single row draws nothing.
                    for (w = 0; w < RowNumbers - 1; w++)
                    {
                        if (MeanBaseLine == 1)
                        {
                            d1 = AnalysisMeanData[w][IDi];
                            d2 = AnalysisMeanData[w + 1][IDi];
                        }
                        else
                        {
                            d1 = AnalysisData[w][IDi];
                            d2 = AnalysisData[w + 1][IDi];
                        }

                        // Negative values plot below lineH by their magnitude. Non-negative values
                        // are measured from a non-negative minimum, which then sits on the axis.
                        // This mirrors the column-data branch below.
                        if (d1 < 0)
                            scale = lineH + (Math.Abs(d1)) * lineV;
                        else
                            scale = lineH - (d1 - Math.Max(minScale[IDi], 0)) * lineV;

                        // Worked case: lineH 240, lineV 10, minScale -2. The value 3 maps to 240 -
                        // 3 * 10 = 210 and -1 maps to 250. With minScale 5 instead, lineH stays
                        // 260 and the value 7 maps to 260 - (7 - 5) * 10 = 240.
                        if (d2 < 0)
                            step = lineH + (Math.Abs(d2)) * lineV;
                        else
                            step = lineH - (d2 - Math.Max(minScale[IDi], 0)) * lineV;

                        // Row w sits on its tick N(w+1), as in the column-data branch below.
                        if (HoldColumnGeraph == 0)
                            g.DrawLine(new Pen(Color.Red), x + StepH * (w + 1), (int)scale, x + StepH * (w + 2), (int)step);
                        else
                        {
                            g.DrawLine(new Pen(LineColor[colorIndex]),
                   x + StepH * (w + 1), (int)scale, x + StepH * (w + 2), (int)step);

                        }
                    }
                }
                else if (AnalysisMode == 0)
                {
                    // Plain-data branch: it scales by VScale and minData in the same way the
                    // analysis branch uses AnalysisVScale and minScale.
                    x = 15;

                    lineV = (GeraphColumnH - 50) / VScale[IDi];
                    lineH = l - 20;
                    if (minData[IDi] < 0)
                        lineH = (l - 20) - Math.Abs(minData[IDi]) * lineV;

                    // Segments start at x + StepH for row 0, matching the first tick position, and
                    // each segment spans one StepH.
                    for (w = 0; w < RowNumbers - 1; w++)
                    {
                        if (Data[w][IDi] < 0)
                            scale = lineH + (Math.Abs(Data[w][IDi])) * lineV;
                        else
                            scale = lineH - (Data[w][IDi] - Math.Max(minData[IDi], 0)) * lineV;

                        if (Data[w + 1][IDi] < 0)
                            step = lineH + (Math.Abs(Data[w + 1][IDi])) * lineV;
                        else
                            step = lineH - (Data[w + 1][IDi] - Math.Max(minData[IDi], 0)) * lineV;

                        // A single graph is drawn in red; overlaid graphs use LineColor at the
                        // current colorIndex, so each held column keeps a distinct colour.
                        if (HoldColumnGeraph == 0)
                            g.DrawLine(new Pen(Color.Red), x + StepH * (w + 1), (int)scale, x + StepH * (w + 2), (int)step);
                        else
                        {
                            g.DrawLine(new Pen(LineColor[colorIndex]),
                   x + StepH * (w + 1), (int)scale, x + StepH * (w + 2), (int)step);

                        }
                    }
                }

                // In overlay mode a small legend entry is drawn at the right edge, one 9 px line
                // per colour index.
                if (HoldColumnGeraph == 1)
                {
                    g.DrawString(Convert.ToString(NameColumn[IDi]),
    new Font("Microsoft Sans Serif", 7), new SolidBrush(LineColor[colorIndex]), GeraphColumnW - 50, 1 + (9 * colorIndex));

                    g.DrawLine(new Pen(LineColor[colorIndex]),

                           GeraphColumnW - 25, 3 + (9 * colorIndex), GeraphColumnW - 10, 3 + (9 * colorIndex));
                }
            }
            else
            {
                // The result list is emptied along with the message.
                Resultlist.Items.Clear(); 
                g.DrawString("Column Mode Statistical Analysis is not registered!",
      new Font("Microsoft Sans Serif", 8), new SolidBrush(Color.FromArgb(255, 0, 0)), 10, l / 3);
            }


            // The axis range comes from the raw column range in plain mode, or from the analysis
            // scale once a baseline exists. Otherwise it stays at 0 to 1.
            if (AnalysisMode == 0)
            {
                minValue = minData[IDi]; maxValue = maxData[IDi];
            }
            if (AnalysisMode == 1)
            {
                if (BaseLineID>-1 || MeanBaseLine ==1)
                {
                    minValue = minScale[IDi]; maxValue = maxScale[IDi];
                }
            }

            // A flat column would give a zero range and every tick the same value. With more than
            // one row, the range is widened to RowNumbers - 1 units above the minimum.
            if (maxValue == minValue)
                maxValue = minValue + RowNumbers-1;

            // Value per tick: min 0, max 50 and 10 rows give vScale 5, so the ticks read 0, 5, ...
            // 50.
            vScale = (maxValue
                - minValue) / RowNumbers;
            l = GeraphColumnH - 20;

            // Pixels per tick, now in floating point. With l = 280 and 10 rows, scale = 25 and
            // tick w sits at y = 280 - 25w - 20, so tick 0 lands on the data line's baseline of
            // 260.
            scale = (l - 30) / (double)RowNumbers;
            step = minValue;
            // Value labels are thinned to about ten, and the top tick is always labelled.
            X = RowNumbers / 10;
            if (X == 0)
                X = 1;

            x = 15;

            if (Form1.PasswordValid[12] == 1 && (ShowMode == 0))
            {
                for (w = 0; w <= RowNumbers; w++)
                {
                    lineH = l - (w * scale) - 20;
                    step = minValue + w * vScale;
                    // The rounding depends on tick size. Steps of 1 or more round to whole
                    // numbers, 0.1 or more to one decimal, down to three decimals for 0.001.
                    // Smaller steps are printed unrounded.
                    if (vScale > 10)
                        step = Math.Round(step, 0);
                    else if (vScale >= 1)
                        step = Math.Round(step, 0);
                    else if (vScale >= 0.1)
                        step = Math.Round(step, 1);
                    else if (vScale >= 0.01)
                        step = Math.Round(step, 2);
                    else if (vScale >= 0.001)
                        step = Math.Round(step, 3);
                    if ((w % X == 0) || (w == RowNumbers))
                    {
                        g.DrawString(Convert.ToString(step), new Font("Microsoft Sans Serif", 7),
                            new SolidBrush(Color.FromArgb(0, 0, 0)), x - 15, (int)lineH - 5);
                        g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), x, (int)lineH, x + 6, (int)lineH);
                    }
                    else
                        g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), x, (int)lineH, x + 3, (int)lineH);

                }
            }

            // l and X are reused here as the row spacing in pixels and the tick spacing in pixels
            // for the ShowMode 1 marker below.
            l = StepH; String dd = "", ee = ""; X = (int)scale;
            // The unit texts are wrapped in parentheses and measured so the horizontal one can be
            // placed left of centre by its own width.
            dd = dd + "(" + HDimColumnTextBox.Text + ")";
            textW = (int)StringSize(dd).Width;
            ee = ee + "(" + VDimColumnTextBox.Text + ")";
            w = (int)StringSize(ee).Width;
            StringFormat sfv = new StringFormat(StringFormatFlags.DirectionVertical);

            if (HDimColumnTextBox.Text != "")
                g.DrawString(dd, new Font("Microsoft Sans Serif", 7),
            new SolidBrush(Color.FromArgb(0, 0, 0)), GeraphColumnW / 2 - textW, GeraphColumnH - 10);

            if (VDimColumnTextBox.Text != "")
                g.DrawString(ee, new Font("Microsoft Sans Serif", 7),
        new SolidBrush(Color.FromArgb(0, 0, 0)), 15, 1);

            // ShowMode 1 draws an L-shaped marker at the top right with 20 px arms and labels its
            // two arms. Each label starts as 1. When the row or tick spacing is under 20 px, the
            // spacing is raised to 20 and the label is replaced with a number computed from it.
            if (ShowMode == 1)
            {
                ee = "1"; dd = "1";
                if (l < 20) { l = 20; ee = Convert.ToString(l - StepH); }
                ee = ee + "(" + HDimColumnTextBox.Text + ")";
                textW = (int)StringSize(ee).Width;

                if (X < 20) { X = 20; dd = Convert.ToString(X - (int)scale); }
                dd = dd + "(" + VDimColumnTextBox.Text + ")";
                w = (int)StringSize(dd).Width;
                g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), GeraphColumnW - 80, 32, GeraphColumnW - 60, 32);
                g.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), GeraphColumnW - 80, 12, GeraphColumnW - 80, 32);


                g.DrawString(ee, new Font("Microsoft Sans Serif", 7),
                       new SolidBrush(Color.FromArgb(0, 0, 0)), GeraphColumnW - textW - 60, 33);
                g.DrawString(dd,

                 new Font("Microsoft Sans Serif", 7),
                       new SolidBrush(Color.FromArgb(0, 0, 0)), GeraphColumnW - w - 70, 1);


            }

            // The finished bitmap is handed to the zoom picture or the column picture, matching
            // the bitmap chosen at the top.
            if (ZoomMode == 1)
            {
                GeraphZoomPicture.Image = b4;
                GeraphZoomPicture.Refresh();
            }
            else
            {
                GeraphColumnPictureBox.Image = b1;
                GeraphColumnPictureBox.Refresh();
            }
        }

        private void mnuSetBaseLine_Click()
        {
            int kk = 0;
        }

        /// <summary>
        /// A left click on a data label finds the clicked row by matching the label's Y against
        /// each visible row's labels. A click in the header row then highlights that whole column
        /// and redraws the graph for it.
        /// </summary>
        public void LblData_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int counter, ColumnIndex, i = 0;
            Label grid = (Label)sender;
            int colorMode = 0;

            if (sender is Label)
            {
                grid = (Label)sender;
            }
            if (e.Button == MouseButtons.Left)
            {
                ColumnIndex = 0; IDj = 0;
                DefultAllLabel();
                // The visible window runs from VerticalOffset over NRow rows. Each bound is pulled
                // back inside the data when scrolling passes the end.
                VStep1 = VerticalOffset; VStep2 = VerticalOffset + NRow - 1; int LblY;

                if (Step1 > ColumnNumbers) Step1 = ColumnNumbers - 1;
                if (Step2 > ColumnNumbers) Step2 = ColumnNumbers;
                if (VStep1 > RowNumbers) VStep1 = RowNumbers - 1;
                if (VStep2 > RowNumbers) VStep2 = RowNumbers;

                // colorMode stops the inner search at the first match; IDj becomes the absolute
                // row number LblY and i is its place in the window.
                for (LblY = VStep1; LblY <= VStep2; LblY++)
                {
                    i = LblY - VStep1;
                    for (counter = 0; (counter < NColumn) && (colorMode == 0); counter++)
                    {
                        if ((grid.Location.Y == LblData[counter, i].Location.Y))
                        {
                            ColumnIndex = counter;
                            IDj = LblY;
                            colorMode = 1;
                        }
                    }
                }

                // Clicks on the baseline row leave its colouring alone.
                if (IDj != BaseLineID + 1)
                {
                    grid.BackColor = System.Drawing.Color.Khaki;
                    grid.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0);
                    // Only a header-row click selects a column. Every control at the same X is
                    // highlighted except the one at the analysis row's Y.
                    if (grid.Location.Y == LblData[0, 0].Location.Y)
                    {
                        foreach (System.Windows.Forms.Control item in this.Controls)
                        {
                            if (item.Location.X == (grid.Location.X) && (item.Location.Y
                                != (Lblanalyis[0, 0].Location.Y)))
                            {
                                item.BackColor = System.Drawing.Color.Khaki;
                                item.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0);
                            }
                        }
                        colorMode = 0;
                        // The clicked label's slot is offset by Step1, the horizontal scroll
                        // position, to give the actual data column.
                        for (counter = 0; (counter < NColumn) && (colorMode == 0); counter++)
                        {
                            if ((grid.Location.X == LblData[counter, 0].Location.X))
                            {
                                ColumnIndex = counter + Step1;
                                colorMode = 1;
                            }
                        }

                        // A redraw happens only with a row baseline, because AllAnalysis needs one
                        // to compare against.
                        if (BaseLineID > -1)
                        {
                            ClearAnalysisRow();
                            AllAnalysis();
                            DrawColumnGeraph(ColumnIndex, ShowColumnMode);
                        }
                    }
                }
            }
        }

        public void LblData_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        public void LblIDFile_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }
        /// <summary>
        /// A left click on a row index label selects that row as IDj and highlights it. It shows
        /// the row's file name and comment and enables the Set Baseline menu, then runs DoAnalysis
        /// on the row, baseline row included.
        /// </summary>
        public void LblIndex_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int counter, pp, i = 0;
            Label grid = (Label)sender;
            int colorMode = 0;
            string[] Miscs = new string[3];

            if (sender is Label)
            {
                grid = (Label)sender;
            }

            if (e.Button == MouseButtons.Left)
            {
                DefultAllLabel();
                VStep1 = VerticalOffset; VStep2 = VerticalOffset + NRow - 1; int LblY;

                if (Step1 > ColumnNumbers) Step1 = ColumnNumbers - 1;
                if (Step2 > ColumnNumbers) Step2 = ColumnNumbers;
                if (VStep1 > RowNumbers) VStep1 = RowNumbers - 1;
                if (VStep2 > RowNumbers) VStep2 = RowNumbers;

                for (LblY = VStep1; LblY <= VStep2; LblY++)
                {
                    i = LblY - VStep1;
                    for (counter = 0; (counter < NColumn) && (colorMode == 0); counter++)
                    {
                        if ((grid.Location.Y == LblData[counter, i].Location.Y))
                        {
                            IDi = counter;
                            IDj = LblY;
                            colorMode = 1;
                        }
                    }
                }
                // IDj must not be the baseline row and must lie within the data for the row to be
                // highlighted.
                if (IDj != BaseLineID + 1 && IDj <= RowNumbers)
                {
                    grid.BackColor = System.Drawing.Color.Khaki;
                    grid.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0);
                    // IDj - VStep1 + VerticalOffset equals IDj unless VStep1 was clamped above.
                    // Column 0 of HeaderFile holds the file name and column 1 the comment.
                    LblHeaderFile[1].Text = "FileName: " + HeaderFile[IDj - VStep1 + VerticalOffset][0] + "";
                    LblHeaderFile[2].Text = "Comment: " + HeaderFile[IDj - VStep1 + VerticalOffset][1] + "";

                    foreach (System.Windows.Forms.Control item in this.Controls)
                    {
                        // Every control on the clicked row's Y is highlighted, unless that Y is
                        // the top index label's.
                        if (item.Location.Y == (grid.Location.Y) && (grid.Location.Y != LblIndex[0].Location.Y))
                        {
                            item.BackColor = System.Drawing.Color.Khaki;
                            item.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0);
                        }
                    }
                    SetBaseLineMenu.Enabled = true;
                }
                DoAnalysis(IDj, 1);
            }
        }

        /// <summary>
        /// Puts every visible table label back to its resting colours. Later code applies new
        /// highlights after this reset. Row 0 is the header; data rows are coloured by their group
        /// number in IndexData, the baseline row and the enabled flag.
        /// </summary>
        public void DefultAllLabel()
        {
            int x, y, i;
            int mm = 0;
            // Group numbers map to letters through Miscs. Only indexes 1 to 14 are filled, so a
            // group number from 15 to 29 yields null and shows as blank text.
            string[] Miscs = new string[30];
            Miscs[1] = "A"; Miscs[2] = "B"; Miscs[3] = "C"; Miscs[4] = "D"; Miscs[5] = "E";
            Miscs[6] = "F"; Miscs[7] = "G"; Miscs[8] = "H"; Miscs[9] = "I"; Miscs[10] = "J";
            Miscs[11] = "K"; Miscs[12] = "L"; Miscs[13] = "M"; Miscs[14] = "N";

            string w;
            Step1 = HorizentalOffset; Step2 = Step1 + NColumn; int LblY;
            VStep1 = VerticalOffset; VStep2 = VerticalOffset + NRow - 1;
            if (Step1 > ColumnNumbers) Step1 = ColumnNumbers - 1;
            if (Step2 > ColumnNumbers) Step2 = ColumnNumbers;
            if (VStep1 > RowNumbers) VStep1 = RowNumbers - 1;
            if (VStep2 > RowNumbers) VStep2 = RowNumbers;

            // The first pass paints the whole grid plain, with the header row in light blue and
            // blue text.
            for (LblY = 0; LblY < NRow; LblY++)
            {
                LblIndex[LblY].BackColor = System.Drawing.Color.Gray;
                LblIndex[LblY].ForeColor = System.Drawing.Color.White;
                LblIDFile[LblY].ForeColor = System.Drawing.Color.White;
                for (x = 0; x < NColumn; x++)
                {
                    if (LblY == 0)
                    {
                        LblData[x, LblY].BackColor = System.Drawing.Color.FromArgb(208, 215, 229);
                        LblData[x, LblY].ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
                    }
                    else
                    {
                        LblData[x, LblY].BackColor = System.Drawing.Color.White;
                        LblData[x, LblY].ForeColor = System.Drawing.Color.Black;
                    }
                }
            }

            w = "";

            // The second pass walks the data rows in the scroll window. ai is the on-screen row
            // and LblY the absolute row, so IndexData[LblY - 1] is that row's group.
            for (LblY = VStep1; LblY <= VStep2; LblY++)
            {
                int ai = LblY - VStep1;

                if (LblY < NRow)
                {
                    LblIndex[LblY].BackColor = System.Drawing.Color.Gray;
                    LblIndex[LblY].ForeColor = System.Drawing.Color.White;
                }
                for (x = 0; x < NColumn; x++)
                {
                    if (LblY != (BaseLineID + 1))
                    {
                        // Only rows up to lineRead - 2 take group colouring. Further rows are
                        // painted white and their group letter is cleared.
                        if (ai <= (lineRead - 2) && ai > 0)
                        {
                            // Even group numbers are painted pink and odd ones white, so adjacent
                            // groups alternate. A group of 0 keeps w from the previous row, and
                            // the row shows that row's letter.
                            if (ai <= (lineRead - 2) && (IndexData[LblY - 1] % 2 == 0) && IndexData[LblY - 1] != 0)
                            {
                                LblData[x, ai].BackColor = System.Drawing.Color.LightPink;
                                LblIDFile[ai].ForeColor = System.Drawing.Color.LightPink;
                                LblIndex[ai].ForeColor = System.Drawing.Color.LightPink;
                                w = Miscs[IndexData[LblY - 1]];
                            }

                            if ((ai <= (lineRead - 2)) && (IndexData[LblY - 1] % 2 != 0) && IndexData[LblY - 1] != 0)
                            {
                                LblData[x, ai].BackColor = System.Drawing.Color.White;
                                LblIDFile[ai].ForeColor = System.Drawing.Color.White;
                                LblIndex[ai].ForeColor = System.Drawing.Color.White;
                                w = Miscs[IndexData[LblY - 1]];
                            }
                            if (ai <= (lineRead - 2))
                            {
                                LblIDFile[ai].Text = w;
                            }
                            else
                                LblIDFile[ai].Text = "";
                        }
                        else
                        {
                            if ((ai > 0) && (ai < NRow))
                            {
                                LblData[x, ai].BackColor = System.Drawing.Color.White;
                                LblIDFile[ai].Text = "";
                            }
                        }
                    }
                    else
                    {
                        // Base Line
                        if ((BaseLineID > -1) && (LblY == BaseLineID + 1))
                        {
                            if (ai < NRow)
                            {
                                LblData[x, ai].BackColor = System.Drawing.Color.YellowGreen;
                                LblData[x, ai].ForeColor = System.Drawing.Color.FromArgb(220, 0, 0);
                                LblIndex[ai].BackColor = System.Drawing.Color.Gray;
                                LblIndex[ai].ForeColor = System.Drawing.Color.YellowGreen;
                            }
                        }
                    }
                    // A disabled row stays grey.
                    if (ai > 0 && RowEnabled[LblY] == 0)
                        LblData[x, ai].BackColor = System.Drawing.Color.Gray;
                    if (ai == 0)
                    {
                        LblData[x, ai].BackColor = System.Drawing.Color.FromArgb(208, 215, 229);
                        LblData[x, ai].ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
                    }
                }
            }
        }

        /// <summary>
        /// The horizontal scroll position becomes the column offset, and EditTable redraws the
        /// table from it.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            HorizentalOffset = hScrollBar1.Value;
            EditTable();
        }

        /// <summary>
        /// The current row and column counts are kept in OldRowNumbers and OldColumnNumbers before
        /// file_open replaces the data.
        /// </summary>
        private void Openmenu_Click(object sender, System.EventArgs e)
        {

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                Form1.OpenSample = 0;
                OldRowNumbers = RowNumbers;
                OldColumnNumbers = ColumnNumbers;
                file_open();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Makes the selected row IDj the baseline, provided it is enabled and none of its columns
        /// is zero. On success the analysis runs and the graph is redrawn for column 1.
        /// </summary>
        private void SetBaseLineMenu_Click(object sender, System.EventArgs e)
        {
            // IDj is the 1-based absolute row, so ii is its slot in the visible window, and its
            // data row is IDj - 1.
            int ii = IDj - VerticalOffset, HasZero = 0;
            if (RowEnabled[IDj] == 1)
            {
                // The old baseline is dropped first, so a rejected row leaves no baseline at all.
                BaseLineID = -1;
                foreach (System.Windows.Forms.Control item in this.Controls)
                {
                    // Each control on the row's Y triggers the check. DefultAllLabel runs inside
                    // the loop, so every match repaints the grid before colouring that control.
                    if (item.Location.Y == (LblData[0, ii].Location.Y))
                    {
                        DefultAllLabel();
                        if (IDj > 0)
                        {
                            HasZero = 0;
                            // The scan stops at the first zero. For example, data 4, 0, 7 sets
                            // HasZero at column 1 and rejects the row.
                            for (int kk = 0; (kk < ColumnNumbers) && (HasZero == 0); kk++)
                            {
                                if (Data[IDj - 1][kk] == 0)
                                    HasZero = 1;
                            }
                            if (HasZero != 1)
                            {
                                item.BackColor = System.Drawing.Color.YellowGreen;
                                item.ForeColor = System.Drawing.Color.FromArgb(220, 0, 0);
                                LblIndex[ii].BackColor = System.Drawing.Color.Gray;
                                LblIndex[ii].ForeColor = System.Drawing.Color.YellowGreen;
                                LblBaseLine.Location = new System.Drawing.Point(1, LblData[0, ii].Location.Y+10);
                                LblBaseLine.Visible = true;
                                // BaseLineID stores the 0-based data row; choosing a row clears
                                // the mean baseline, as the two are exclusive.
                                BaseLineID = IDj - 1;
                                MeanBaseLine = 0; MeanAsBaseMenu.Checked = false;
                                if (AnalysisMode == 1)
                                    Savebutton.Enabled = true;
                                lblBase.Text = "Baseline: Row" + IDj;
                            }
                        }
                    }
                }

                // FindeAnalysisScale is reset after any baseline attempt on an enabled row.
                FindeAnalysisScale = 0;

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("you can't select Disabled Row for Baseline", "Statitical Analysis");
            }
            // HasZero stays 0 when the row is disabled or no control matched, so those cases fall
            // through to the BaseLineID check, which is -1 after the reset.
            if (HasZero==1)
            {
                System.Windows.Forms.MessageBox.Show("This row has some Columns by Zero Value, So it is not suitable baseline!");
            }
            else
            if (BaseLineID>-1)
            {
                AllAnalysis();
                DoAnalysis(IDj, 1);
                DrawColumnGeraph(1, ShowColumnMode);
            }
        }

        /// <summary>
        /// Sets the selected row IDj as the baseline, as the row menu's Set as Baseline does.
        /// </summary>
        private void SetBaseLinebutton1_Click(object sender, System.EventArgs e)
        {
            SetBaseLineMenu_Click(sender, e);
        }

        public int ColumnData
        {
            get { return c; }
            set { c = value; }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens a file, and if loading reports no error, clears the baseline and the group letters
        /// and restores the column range combos.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                Form1.OpenSample = 0;
                OldRowNumbers = RowNumbers;
                OldColumnNumbers = ColumnNumbers;
                int ColFrom = ColumnTo;
                int ColTo = ColumnFrom;
                // FileOpenError is reset before loading, so only a failure in this load skips the
                // reset below.
                FileOpenError = 0;
                file_open();
                if (FileOpenError == 0)
                {
                    // New data invalidates the old baseline, so BaseLineID goes back to -1. The
                    // label shows "Not Selected" unless the mean is the baseline.
                    Savebutton.Enabled = true; BaseLineID = -1; DefultAllLabel();
                    LblBaseLine.Visible = false; if (MeanBaseLine == 0) lblBase.Text = "Baseline: Not Selected";
                    ApplyAnalysis = 0;
                    for (int i = 0; i < NRow; i++)
                        LblIDFile[i].Visible = false;
                    if (ColFrom < ColumnNumbers)
                        ColumnToCombo.SelectedIndex = ColFrom - 1;
                    if (ColTo < ColumnNumbers)
                        ColumnFromCombo.SelectedIndex = ColTo - 1;
                }
                Cursor = Cursors.Default;
            }
        }

        private void Analysisbutton_Click(object sender, EventArgs e)
        {

        }
    }
}

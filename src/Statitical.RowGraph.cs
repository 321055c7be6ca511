/*
 * Draws the row graph of the statistics form and handles the controls that choose what the row and
 * column graphs show. DrawRowGeraph reads the column range from ColumnFromCombo and ColumnToCombo
 * and scales one data row or mean curve to the bitmap height. It then draws the axes, ticks and
 * labels. When HoldRowGeraph is 1 it overlays the held rows and means on one shared range, which
 * FindRowHoldScale puts into MinHold, MaxHold and HScaleHold. The event handlers set shared fields
 * such as HoldRow, ZoomMode, AnalysisMode and PictureBoxSelected before they redraw, so each
 * redraw depends on those fields being set first. The normal view paints into b2 and
 * GeraphRowPictureBox, the zoom view into b3 and GeraphZoomPicture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Runtime;
using System.Security.Cryptography;

namespace Melnevik
{
    public partial class Statitical : Form
    {
        /// <summary>
        /// Draws one row (or, when MeanGeraph is above 0, the curve of MeanAddData[MeanGeraph - 1],
        /// the "Mean", "Mean1", ... entry of the Rows list) across ColumnFrom..ColumnTo
        /// into b2, or into b3 at a fixed 1000x600 when ZoomMode is 1. ShowMode 1 drops the
        /// per-column axis labels and draws a small scale key in the top right corner instead.
        /// </summary>
        private void DrawRowGeraph(Int32 IDj,Int32 ShowMode)
        {
            Int32 n, a, m, ua;
	        Int32 Columniz;
            Int32 zscore, LabelStride;
            Double tickz = 0, tick = 1;
            Double Max = 0, Min = 1;
	        Int32 Height ;
	        Int32 Width ;
	        Int32 X_start ;
            Double t,tt;
            Double c, cc;
            Double InitY = 0;
	        Int32 Gwidth;
	        Double Px;
            Double MaxRange = 1;
            Double MinRange = 0;
            Int32 Fsize = 7;
            Font PrintFont = new Font("Microsoft Sans Serif", 7);
            // Every drawing call below goes through G, which the zoom branch replaces with a
            // Graphics on b3, so b2 is left as it was while zoomed.
            Graphics G = Graphics.FromImage(b2);
           

            if (ZoomMode == 0)
            {
                // GeraphRowW and GeraphRowH are fields, so the hold section further down reads the
                // same size and, in offset mode, changes it.
                GeraphRowW = GeraphRowPictureBox.Width;
                GeraphRowH = GeraphRowPictureBox.Height; 
                PrintFont = new Font("Microsoft Sans Serif", 7);
                Fsize = 40;
            }
            else
            {
                GeraphRowW = 1000;
                GeraphRowH = 600;
                G = Graphics.FromImage(b3);
                PrintFont = new Font("Microsoft Sans Serif", 10);
                Fsize = 100;
            }
                     
            G.Clear(Color.FromArgb(255, 255, 255));
               
            n = 1;
            
            // The combos are 0-based while ColumnFrom and ColumnTo are 1-based. An out-of-range
            // selection resets From to the first column and To to half of ColumnNumbers.
            if (ColumnFromCombo.SelectedIndex > ColumnNumbers) ColumnFromCombo.SelectedIndex = 0;
            if (ColumnToCombo.SelectedIndex > ColumnNumbers) ColumnToCombo.SelectedIndex = ColumnNumbers / 2;

            ColumnFrom = ColumnFromCombo.SelectedIndex + 1;
            ColumnTo = ColumnToCombo.SelectedIndex + 1;

            if (ColumnFrom <= 0) ColumnFrom = 1;
            if (ColumnTo <= 0) ColumnTo = 3;

            // An empty or reversed range is widened to at least two columns, which keeps Columniz
            // - 1 above zero for the label step later. Example: From index 4 and To index 2 give
            // ColumnFrom 5 and ColumnTo 3, so ColumnTo becomes 6 and Columniz 2.
            if (ColumnTo == ColumnFrom || ColumnTo < ColumnFrom) ColumnTo = ColumnFrom + 1;
            Columniz = ColumnTo - ColumnFrom + 1;
           
            Gwidth = Columniz;

            // Px is the horizontal pixels per column after a 40 pixel margin. Example: width 1000
            // and 20 columns give 960 / 20 + 1 = 49.
            Px = (GeraphRowW - 40) / Gwidth + 1;
            a = (GeraphRowH - 10) / 10;

            // zscore is the y of the x axis and X_start the x of the y axis; InitY is a default
            // baseline 20 pixels above the axis. With height 600 the axis sits at 580.
            zscore = GeraphRowH - 20;
            X_start = 15;
            InitY = zscore - 20;
            
            // These are start extremes, and for data inside these bounds the scan below replaces
            // them with the range's own minimum and maximum.
            Max = -4294967296;
            Min = 4294967296;
            Double Scaled = 1;
            
            if (MeanGeraph > 0)
            {
                for (m = ColumnFrom - 1; m < ColumnTo; m++)
                {
                    if (MeanAddData[MeanGeraph - 1][m] < Min) Min = MeanAddData[MeanGeraph - 1][m];
                    if (MeanAddData[MeanGeraph - 1][m] > Max) Max = MeanAddData[MeanGeraph - 1][m];
                }

                // Scaled becomes pixels per data unit. A range that crosses zero uses |Min| +
                // |Max|, a range of one sign uses the gap between the magnitudes, and a zero span
                // falls back to 1. Example at height 600: Min -2 and Max 8 give 540 / 10 = 54; Min
                // -8 and Max -3 give |3 - 8| = 5 and so 108.
                Scaled = 1;
                if (Min <= 0 && Max >= 0) Scaled = Math.Abs(Min) + Math.Abs(Max);
                if (Max * Min > 0 && Math.Abs(Max) - Math.Abs(Min) != 0) Scaled = Math.Abs(Max) - Math.Abs(Min);
                if (Scaled != 0) Scaled = Math.Abs(Scaled); else Scaled = 1;
                Scaled = (GeraphRowH - 60) / Scaled;
            }
            else
            {
                for (m = ColumnFrom - 1; m < ColumnTo; m++)
                {
                    if (Data[IDj][m] < Min) Min = Data[IDj][m];
                    if (Data[IDj][m] > Max) Max = Data[IDj][m];
                }

                // This branch scales the same way as the mean branch, but keeps the result per row
                // in HScale[IDj], which the drawing loop reads back as Scaled.
                HScale[IDj] = 1;
                if (Min <= 0 && Max >= 0) HScale[IDj] = Math.Abs(Min) + Math.Abs(Max);
                if (Max * Min > 0 && Math.Abs(Max) - Math.Abs(Min) != 0) HScale[IDj] = Math.Abs(Max) - Math.Abs(Min);
                if (HScale[IDj] != 0) HScale[IDj] = Math.Abs(HScale[IDj]); else HScale[IDj] = 1;
                HScale[IDj] = (GeraphRowH - 60) / HScale[IDj];
            }
             // Without the registration flag only this notice appears in the plot area; the curve
             // and the y labels below check the same flag.
             if (Form1.PasswordValid[11] !=1)  G.DrawString("Row Mode Statistical Analysis is not registered!", new Font("Microsoft Sans Serif", 8), new SolidBrush( Color.FromArgb(255,0,0)), 30, zscore/3);

            StringFormat FormatString = new StringFormat(StringFormatFlags.DirectionVertical);
            // The title is left out in hold mode, where the legend names each curve instead.
            if (HoldRowGeraph == 0)
            {
                G.DrawString(MeanGeraph > 1 ? "Mean" + (MeanGeraph - 1) : MeanGeraph == 1 ? "Mean" : HeaderFile[IDj + 1][1], PrintFont, new SolidBrush(Color.FromArgb(0, 0, 255)), 30, 2);

            }

            tickz = 0;
            tick = 0;
            LabelStride = 1;
               
            // LabelStride labels about every tenth column, with at least 1 so the modulo
            // never divides by zero.
            LabelStride = Columniz / 10;
            if (LabelStride == 0) LabelStride = 1;
            // m is the 0-based data index and runs from ColumnFrom - 1 through ColumnTo, giving
            // Columniz + 1 tick positions. X_start moves right only after the tick is drawn, so
            // the point for index m lands under the tick labelled m + 1. Each label thus shows the
            // 1-based column number of the point above it, and the first tick, labelled ColumnFrom
            // - 1, carries no point.
            for (m = ColumnFrom - 1; m <= ColumnTo; m++)
            {
                if (ShowMode == 0)
                {
                    // In zoom every column gets a number, with a longer tick on each LabelStride;
                    // otherwise only every LabelStride-th column and the last one are numbered.
                    // Example: 25 columns give a stride of 2.
                    if (ZoomMode == 1)
                    {
                        G.DrawString(Convert.ToString(m), new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), X_start - 3, zscore);
                        if (m % LabelStride == 0) G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), X_start, zscore, X_start, zscore - 8);
                        else G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), X_start, zscore, X_start, zscore - 3);
                    }
                    else
                    {
                        if (m % LabelStride == 0 || m == ColumnTo)
                        {
                            G.DrawString(Convert.ToString(m), new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), X_start - 3, zscore);
                            G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), X_start, zscore, X_start, zscore - 6);
                        }
                        else G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), X_start, zscore, X_start, zscore - 3);
                    }
                }
                X_start = X_start + (Int32)Px;
                Double ColumnData = 0, ColumnDataa = 0;

                // tickz, MinRange and MaxRange take the scanned range. The casts truncate toward
                // zero, so a Min of -2.7 starts the labels at -2.
                if (MeanGeraph == 0)
                {
                    ColumnData = Data[IDj][m];
                    ColumnDataa = Data[IDj][m+1];
                    Scaled = HScale[IDj];
                    tickz = Min;
                    MinRange = (Int32)Min;
                    MaxRange = (Int32)Max;
                }
                if (MeanGeraph > 0)
                {
                    ColumnData = MeanAddData[MeanGeraph - 1][m];
                    ColumnDataa = MeanAddData[MeanGeraph - 1][m+1];
                    tickz = Min;
                    MinRange = (Int32)Min;
                    MaxRange = (Int32)Max;
                }
                // Each pass draws the segment from index m to m + 1. Stopping before ColumnTo - 1
                // keeps m + 1 at the last index in range, which gives Columniz - 1 segments.
                if (m < ColumnTo - 1 && Form1.PasswordValid[11] == 1)
                {
                    // For a non-negative Min, the value Min sits 15 pixels above the axis. For a
                    // negative Min the zero line rises by |Min| * Scaled, so that Min lands 20
                    // pixels above the axis. Example: axis 580, Min -2, Max 8 and Scaled 54 give
                    // InitY 452, with Max at 20 and Min at 560.
                    InitY = zscore - 15.0;
                    if (tickz < 0) InitY = (Double)zscore - 20 - Math.Abs(tickz) * Scaled;
                    if (HoldRowGeraph == 0)
                    {
                        // Negative values are measured down from InitY and positive values up from
                        // it, less a non-negative tickz, which then sits at InitY. This matches the
                        // hold overlay formula below, so the curves line up.
                        if (ColumnData < 0) c = InitY + Math.Abs(ColumnData) * Scaled;
                        else c = InitY - (ColumnData - Math.Max(tickz, 0)) * Scaled;

                        if (ColumnDataa < 0) cc = InitY + Math.Abs(ColumnDataa) * Scaled;
                        else cc = InitY - (ColumnDataa - Math.Max(tickz, 0)) * Scaled;
                        G.DrawLine(new Pen(Color.Red), X_start, (Int32)c, X_start + (Int32)Px, (Int32)cc);
                    }
                }

            }

            
            // The x axis runs to one column past the last tick, and the y axis goes up to y 3.
            G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), 15, zscore, X_start + (Int32)Px, zscore);
            G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), 15, zscore, 15, 3);

           //geragh hold columndata***************
            Int32 abortnumber = 0;
            // In hold mode the y labels follow the combined range of the held rows and means.
            // FindRowHoldScale has to run here because the hold section below turns HScaleHold
            // into pixels per unit in place, so it needs a fresh data span on each draw. If the
            // range truncates to a single integer, the y labels are left out.
            if (HoldRowGeraph == 1)
            {
                FindRowHoldScale();
                MinRange = (Int32)MinHold;
                MaxRange = (Int32)MaxHold;
                if (MinRange == MaxRange) abortnumber = 1;
            }
            // A flat range is stretched so that the label step tt comes out as 1. Columniz is at
            // least 2, so the divisor is never zero. Example: MinRange -2, MaxRange 8 and 20
            // columns give tt = 10 / 19, about 0.53.
            if (MaxRange == MinRange) MaxRange = MinRange + Columniz - 1;
            tt = (MaxRange - MinRange) / (Columniz - 1);
            // The y axis gets one tick per column, spaced a pixels apart and starting 20 pixels
            // above the x axis; with the axis at 580 and 20 columns, a is 28.
            a = (zscore - 20) / Columniz;     //Norm the column    

            t = MinRange;

            LabelStride = Columniz / 10;
            if (LabelStride == 0) LabelStride = 1;
            X_start = 15;

            if (Form1.PasswordValid[11] == 1 && ShowMode == 0 && OffsetHoldRow == 0 && abortnumber == 0   )
            {
                for (m = 0; m < Columniz; m++)
                {
                    // Labels are rounded to whole numbers for steps of 1 or more and to 1, 2 or 3
                    // decimals for smaller steps; steps below 0.001 leave them unrounded. Example:
                    // a step of 0.53 gives one decimal.
                    tick = zscore - m * a - 20;
                    t = MinRange + m * tt;
                    if (tt > 10) t = Math.Round(t, 0);
                    else if (tt >= 1) t = Math.Round(t, 0);
                    else if (tt >= 0.1) t = Math.Round(t, 1);
                    else if (tt >= 0.01) t = Math.Round(t, 2);
                    else if (tt >= 0.001) t = Math.Round(t, 3);

                    if (m % LabelStride == 0 || m == Columniz - 1)
                    {
                        G.DrawString(Convert.ToString(t), new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), X_start - 15, (Int32)tick - 5);
                        G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), X_start, (Int32)tick, X_start + 6, (Int32)tick);

                    }
                    else G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), X_start, (Int32)tick, X_start + 3, (Int32)tick);

                }
            }
            // The unit texts from HDimRowTextBox and VDimRowTextBox are shown in parentheses. The
            // horizontal one ends at the middle of the bottom edge, and the vertical one sits at
            // the top left.
            Int32 OffsetXx = (int)Px;
            String Note = "";
            if (HDimRowTextBox.Text != "")  Note = Note + "(" + HDimRowTextBox.Text + ")";
            int noteH = (int)StringSize(Note).Width;
            
            Int32 OffsetYy = a ;
            String Note1 = "";
            if (VDimRowTextBox.Text != "") Note1 = Note1 + "(" + VDimRowTextBox.Text + ")";
            int noteV = (int)StringSize(Note1).Width;
            
            G.DrawString(Note, new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), GeraphRowW / 2 - noteH, GeraphRowH-15);
            G.DrawString(Note1, new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), 15, 1);

            // The simple view adds a 20 by 20 pixel key in the top right corner. Each side is
            // labelled 1 unless its step (Px across, a up) is under 20 pixels; that side's label
            // then shows 20 minus the step, so Px 12 gives 8.
            if (ShowMode == 1)
            {
                Note = "1";
                if (OffsetXx < 20) 
                {
                    OffsetXx = 20;
                    Note = Convert.ToString(OffsetXx - (Int32)Px);
                }
                if (HDimRowTextBox.Text != "")  Note = Note + "(" + HDimRowTextBox.Text + ")";
                noteH = (int)StringSize(Note).Width;
                
                Note1 = "1";
                if (OffsetYy < 20) 
                {
                    OffsetYy = 20;
                    Note1 = Convert.ToString(OffsetYy - a);
                }
                if (VDimRowTextBox.Text != "") Note1 = Note1 + "(" + VDimRowTextBox.Text + ")";
                noteV = (int)StringSize(Note1).Width;
                
                G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), GeraphRowW - 30, 23, GeraphRowW - 10, 23);
                G.DrawLine(new Pen(Color.FromArgb(0, 0, 0)), GeraphRowW - 30, 3, GeraphRowW - 30, 23);
                G.DrawString(Note, new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), GeraphRowW - noteH, 22);
                G.DrawString(Note1, new Font("Microsoft Sans Serif", 7), new SolidBrush(Color.FromArgb(0, 0, 0)), GeraphRowW - noteV - 24, 1);

            }
            Color MeanColor = Color.Black;

            X_start = 15;

            //hold geraph***************
            if (HoldRowGeraph == 1 && Form1.PasswordValid[11] ==1)
            {
             
                // noteSize is the y offset of the next legend entry and noteX the length of its
                // colour sample; both are larger in zoom.
                Int32 noteSize = 8;
                Int32 noteX = 6;
                if (ZoomMode == 1) noteX = 10;
                // Offset mode sets the shared GeraphRowH to half the width, which changes the
                // scale below. Otherwise zscore is moved to 25 pixels above the bottom before the
                // baseline is set.
                if (OffsetHoldRow == 1) 
                {
                    GeraphRowH = GeraphRowW / 2; 
                    InitY = zscore - 10;
                }
                else
                {
                    zscore = GeraphRowH - 25;
                    InitY = zscore - 10;
                }
                // HScaleHold arrives as the data span from FindRowHoldScale and is turned into
                // pixels per unit here. In either offset setting, a non-positive MinHold lifts the
                // zero line so that MinHold sits 20 pixels above zscore. Example in zoom offset
                // mode: width 1000 makes the height 500, MinHold -1 and MaxHold 4 give 440 / 5 =
                // 88, and with zscore 580 InitY becomes 472.
                if (HScaleHold == 0) HScaleHold = 1;
                HScaleHold = (GeraphRowH - 60) / HScaleHold;
                if (MinHold <= 0 && OffsetHoldRow == 1) InitY = zscore - 20 - Math.Abs(MinHold) * HScaleHold;
                if (MinHold <= 0 && OffsetHoldRow == 0) InitY = zscore - 20 - Math.Abs(MinHold) * HScaleHold;

               
                // Held means are drawn first. Each uses the same columns and the same
                // value-to-pixel rule as the main curve, with MinHold in place of Min.
                for (n = 0; n < Filenumber; n++)
                {
                    X_start = 15;
                    //draw mean
                    if (HoldAddMean[n] == 1)
                    {
                        X_start = 15;
                        MeanColor = LineColor[0];
                        for (m = ColumnFrom - 1; m < ColumnTo - 1; m++)
                        {
                            X_start = X_start + (Int32)Px;
                            
                            if (MeanAddData[n][m ] < 0) tick = InitY + Math.Abs(MeanAddData[n][m ]) * HScaleHold;
                            else tick = InitY -  (MeanAddData[n][m ] - Math.Max(MinHold, 0)) * HScaleHold;

                            if (MeanAddData[n][m + 1] < 0) tt = InitY + Math.Abs(MeanAddData[n][m + 1]) * HScaleHold;
                            else tt = InitY -  (MeanAddData[n][m + 1] - Math.Max(MinHold, 0)) * HScaleHold;
                            G.DrawLine(new Pen(MeanColor), X_start, (Int32)tick, X_start + (Int32)Px, (Int32)tt);
                        }


                        // The legend entry goes near the right end, since X_start now holds the
                        // start of the last segment. Outside offset mode, a short line in the
                        // curve's colour comes before the name.
                        String MeanName = "Mean";
                        if (n != 0) MeanName = MeanName + n;
                            if (OffsetHoldRow == 1) G.DrawString(MeanName, PrintFont, new SolidBrush(MeanColor), X_start + (Int32)Px + noteX-50, noteSize+25);
                        else
                        {
                            G.DrawLine(new Pen(MeanColor), X_start + (Int32)Px - 52, noteSize + 30, X_start + (Int32)Px + noteX - 52, noteSize + 30);
                            G.DrawString(MeanName, PrintFont, new SolidBrush(MeanColor), X_start + (Int32)Px + noteX-50, noteSize+25);
                        }
                        // Each drawn curve moves the next legend entry down 9 pixels, or 15 in
                        // zoom. In offset mode it also raises the next curve's zero line by 40
                        // pixels, or 100 in zoom, so the curves stack upward; from the 472 above,
                        // the next curve would start at 372.
                        if (ZoomMode == 1)
                        {
                            noteSize += 15;
                            noteX = 10;
                        }
                        else noteSize += 9;
                        if (OffsetHoldRow == 1)
                        {
                            if (ZoomMode == 0) InitY = InitY - 40;
                            if (ZoomMode == 1) InitY = InitY - 100;
                        }
                    }
                }

                // Held rows come after the means and continue their legend slots and offset
                // stacking, so row entries follow the last mean entry.
                for (n = 0; n <= RowNumbers; n++)
                {
                    X_start = 15;
                    if (HoldRow[n] == 1)
                    {
                        
                        // Held rows take LineColor[n + 1], because LineColor[0] is reserved for
                        // the means; from row 32 on, the 31 row colours LineColor[1..31] repeat.
                        // In offset mode everything is black and the curves are told apart by
                        // their position and numbering.
                        if (OffsetHoldRow == 0) MeanColor = LineColor[1 + n % 31];
                        else MeanColor = Color.Black;

                        for (m = ColumnFrom - 1; m < ColumnTo-1; m++)
                        {
                            X_start = X_start + (Int32)Px;
                            
                            if (Data[n][m] < 0) tick = InitY + Math.Abs(Data[n][m ]) * HScaleHold;
                            else tick = InitY -  (Data[n][m ] - Math.Max(MinHold, 0)) * HScaleHold;

                            if (Data[n][m  + 1] < 0) tt = InitY + Math.Abs(Data[n][m  + 1]) * HScaleHold;
                            else tt = InitY -  (Data[n][m  + 1] - Math.Max(MinHold, 0)) * HScaleHold;
                            G.DrawLine(new Pen(MeanColor), X_start, (Int32)tick, X_start + (Int32)Px, (Int32)tt);
                        }

                        // In offset mode the legend numbers each row from 1, so row index 4 is
                        // written as 5) followed by its header.
                        if (OffsetHoldRow == 0)
                        {
                            MeanColor = LineColor[1 + n % 31];
                            G.DrawString(HeaderFile[n + 1][1], PrintFont, new SolidBrush(MeanColor), X_start + (Int32)Px+noteX-50, noteSize+25);
                            G.DrawLine(new Pen(MeanColor), X_start + (Int32)Px - 52, noteSize + 30, X_start + (Int32)Px + noteX - 52, noteSize + 30);
                        }
                        else
                        {
                            MeanColor = Color.Black;
                            G.DrawString((n+1)+") "+HeaderFile[n + 1][1], PrintFont, new SolidBrush(MeanColor), X_start + (Int32)Px + noteX-55, noteSize+25);
                        }

                        
                        if (ZoomMode == 1)
                        {
                            noteSize += 15;
                            noteX = 10;
                        }
                        else noteSize += 9;
                        if (OffsetHoldRow == 1)
                        {
                            if (ZoomMode == 0) InitY = InitY - 40;
                            if (ZoomMode == 1) InitY = InitY - 100;
                        }
                    }
                    
                }

            }

            // The finished bitmap is assigned to the box for the current mode and refreshed so
            // that it repaints at once.
            if (ZoomMode == 1)
            {
                GeraphZoomPicture.Image = b3;
                GeraphZoomPicture.Refresh();
            }
            else
            {
                GeraphRowPictureBox.Image = b2;
                GeraphRowPictureBox.Refresh();
            }


        }

        /// <summary>
        /// Scans each held row in Data and each held mean in MeanAddData over the current
        /// ColumnFrom..ColumnTo range to find MinHold and MaxHold. HoldNumbers ends one above the
        /// number of held curves. HScaleHold ends as a data span, using the same rule as
        /// DrawRowGeraph, and is not yet in pixels. With nothing held, both extremes keep their
        /// start values and HScaleHold ends as 1. The method reads ColumnFrom and ColumnTo as they
        /// stand, so a call before DrawRowGeraph uses the range of the last draw.
        /// </summary>
        void FindRowHoldScale ()
        {
            Int32 n, m,ua;
            
            MinHold = 4294967296;
            MaxHold = -4294967296;
             HoldNumbers = 1;

            for (n = 0; n < RowNumbers; n++)
            {
                if (HoldRow[n] == 1)
                {
                    HoldNumbers++;
                    for (m = ColumnFrom - 1; m < ColumnTo; m++)
                    {
                        if (Data[n][m] < MinHold) MinHold = Data[n][m];
                        if (Data[n][m] > MaxHold) MaxHold = Data[n][m];
                    }
                }
            }

            for (n = 0; n < Filenumber; n++)
            {
                if (HoldAddMean[n] == 1)
                {
                    HoldNumbers++;
                    for (m = ColumnFrom - 1; m < ColumnTo; m++)
                    {
                        if (MeanAddData[n][m] < MinHold) MinHold = MeanAddData[n][m];
                        if (MeanAddData[n][m] > MaxHold) MaxHold = MeanAddData[n][m];
                    }
                }
            }
            HScaleHold = 1;
            if (MinHold <= 0 && MaxHold >= 0) HScaleHold = Math.Abs(MinHold) + Math.Abs(MaxHold);
            if (MaxHold * MinHold > 0 && Math.Abs(MaxHold) - Math.Abs(MinHold) != 0) HScaleHold = Math.Abs(MaxHold) - Math.Abs(MinHold);
            if (HScaleHold != 0) HScaleHold = Math.Abs(HScaleHold); else HScaleHold = 1;

        }

        /// <summary>
        /// Recomputes and lists the results for a newly chosen column. SelColumnGeraph follows the
        /// list only when Form1.PasswordValid[12] is 1; otherwise the previous column stays
        /// selected.
        /// </summary>
        private void Columnlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearAnalysisRow();
            Resultlist.Items.Clear();
            if ( Form1.PasswordValid[ 12] ==1)
            {
                SelColumnGeraph = Columnlist.SelectedIndex;
            }

            FindeScale();
            AllAnalysis();
            Mean_SDAnalysis();
            
            int ua;
            int n;
            // In analysis mode each row's value for the column is listed, taken from AnalysisData
            // or, when MeanBaseLine is 1, from AnalysisMeanData. In mean/SD mode FillMean_SD fills
            // the list instead.
            if (AnalysisMode == 1)
            {
                for (n = 0; n < RowNumbers; n++)
                {
                    if (MeanBaseLine == 0)
                        Resultlist.Items.Add("Row" + Convert.ToString(n + 1) + " : " + AnalysisData[n][SelColumnGeraph]);
                    if (MeanBaseLine == 1)
                    Resultlist.Items.Add("Row" + Convert.ToString(n + 1) + " : " + AnalysisMeanData[n][SelColumnGeraph]);    
                }

            }
            else FillMean_SD();

            // The combo lists Mean, SD and SEM, and when there is more than one file each is
            // followed by one numbered entry per file. Filenumber 3 gives 12 entries, while
            // Filenumber 1 gives 3.
            StatisCombo.Items.Clear();
            StatisCombo.Items.Add("Mean: " + MeanData[SelColumnGeraph]);
            if (Filenumber > 1)
            {
                for (n = 1; n <= Filenumber; n++)
                {
                    StatisCombo.Items.Add("Mean" + Convert.ToString(n) + ": " + MeanAddData[n][SelColumnGeraph]);
                }
            }

            StatisCombo.Items.Add("SD: " + SDData[SelColumnGeraph]);
            if (Filenumber > 1)
            {
                for (n = 1; n <= Filenumber; n++)
                {
                    StatisCombo.Items.Add("SD" + Convert.ToString(n) + ": " + SDAddData[n][SelColumnGeraph]);
                }
            }
            StatisCombo.Items.Add("SEM: " + SEMData[SelColumnGeraph]);
            if (Filenumber > 1)
            {
                for (n = 1; n <= Filenumber; n++)
                {
                    StatisCombo.Items.Add("SEM" + Convert.ToString(n) + ": " + SEMAddData[n][SelColumnGeraph]);
                }
            }
            DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
            DefultAllLabel();
            SetBaseLineMenu.Enabled = true;
        }

        /// <summary>
        /// This handler runs on both check and uncheck. Only a check switches to mean/SD mode,
        /// while HoldColumncheck is cleared either way.
        /// </summary>
        private void group1radio1_CheckedChanged(object sender, EventArgs e)
        {    
            if (group1radio1.Checked == true)
            {
                AnalysisMode = 0;
                group1radio2.Checked = false;
                Savebutton.Text = "Save Mean_SD";
                Savebutton.Enabled = true;
                FileNametext.Text = "";
                DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
            }
            HoldColumncheck.Checked = false;
        }

        private void group1radio2_CheckedChanged(object sender, EventArgs e)
        {
            int ua;
            int n,m;
            // Switches to analysis mode. The results list and Save are enabled only when a
            // baseline is set (BaseLineID above -1); the list then shows each row's result for
            // column 0, which is also the column drawn.
            if (group1radio2.Checked == true)
            {
                AllAnalysis();
                Savebutton.Text = "Save Result";
                lblrb.Text = "Relative to BaseLine";
                FileNametext.Text = "";
                AnalysisMode = 1;
                group1radio1.Checked = false;
                Savebutton.Enabled = false;
                Percentcheck.Checked = true;
                if (BaseLineID > -1)
                {
                    Resultlist.Enabled = true;
                    lblrb.Enabled = true;
                }
                ClearAnalysisRow();
                Resultlist.Items.Clear();
                m = 0;
                FindeScale(); 
                if (BaseLineID > -1)
                {
                    Savebutton.Enabled = true;
                    for (n = 0; n < RowNumbers; n++)
                    {
                        Resultlist.Items.Add("Row" + Convert.ToString(n + 1) + " : " + AnalysisData[n][m]);
                    }
                    AllAnalysis ();
                }
                DrawColumnGeraph(0, ShowColumnMode);
                FillMean_SD();
                DefultAllLabel();
            }
            HoldColumncheck.Checked = false;
       }

        

        private void HoldRowcheck_CheckedChanged(object sender, EventArgs e)
        {
            Int32 n;
            
            // Checking holds the selected row and lets Rowlist select several rows. Unchecking
            // clears HoldRow for each row below RowNumbers and the offset flag, and returns the
            // list to single selection. Both paths redraw the row graph.
            if (HoldRowcheck.Checked == true)
            {
                HoldRowGeraph = 1;
                HoldRow[SelRowGeraph] =1;
                // This call uses the range of the last draw; DrawRowGeraph calls it again after it
                // reads the combos.
                FindRowHoldScale();
                DrawRowGeraph(SelRowGeraph, ShowRowMode);
                Offsetcheck.Enabled = true;
                Rowlist.SelectionMode = SelectionMode.MultiSimple ;

            }
            else
            {
                HoldRowGeraph = 0;
                OffsetHoldRow = 0;
                Offsetcheck.Checked  = false;
                for (n = 0; n < RowNumbers; n++) HoldRow[n] = 0;
                DrawRowGeraph(SelRowGeraph, ShowRowMode);
                Offsetcheck.Enabled = false;
                Rowlist.SelectionMode = SelectionMode.One ;
                
            }
        }

        private void ColumnFromCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While FirstDraw is 0 a change only moves the combo. DrawRowGeraph reads the combo
            // again and sets ColumnFrom to the index plus one, so the value stored here lasts only
            // until that call.
            if (FirstDraw != 0)
            {
                ColumnFrom = ColumnFromCombo.SelectedIndex;
                DrawRowGeraph(SelRowGeraph, ShowRowMode);
            }
        }

        private void ColumnToCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FirstDraw != 0)
            {
                ColumnTo = ColumnToCombo.SelectedIndex;
                DrawRowGeraph(SelRowGeraph, ShowRowMode);
            }
        }

        /// <summary>
        /// Toggles the zoom view. ZoomColumn and ZoomRow record which graph the zoom view holds, so
        /// zooming out can repaint that graph at normal size. After that, the graph last
        /// right-clicked (PictureBoxSelected) is drawn in the new mode and flagged.
        /// </summary>
        private void ZoomMenu_Click(object sender, EventArgs e)
        {
            if (ZoomMode == 0)
            {
                // The zoom box covers the form less 50 pixels each way, while the row graph itself
                // is drawn at 1000 by 600 into b3.
                GeraphZoomPicture.Size = new Size(this.Width - 50, this.Height - 50);
                GeraphZoomPicture.Location = new Point(0, 10);
                GeraphZoomPicture.Visible = true;
                ZoomMode = 1;
                ZoomMenu.Text = "Zoom Out";
            }
            else
            {
                GeraphZoomPicture.Visible = false;
                ZoomMode = 0;
                if (ZoomColumn == 1) DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
                if (ZoomRow == 1) DrawRowGeraph(SelRowGeraph, ShowRowMode);
                ZoomColumn = 0;
                ZoomRow = 0;
                ZoomMenu.Text = "Zoom In";

            }

            // A right click in the zoom view sets PictureBoxSelected to GeraphZoomPicture, which
            // matches neither name here, so zooming out from there repaints only through the
            // flags.
            if (PictureBoxSelected == "GeraphColumnPictureBox")
            {
                DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
                ZoomColumn = 1;
            }
            if (PictureBoxSelected == "GeraphRowPictureBox")
            {
                DrawRowGeraph(SelRowGeraph, ShowRowMode);
                ZoomRow = 1;
            }
        }

        private void GeraphRowPictureBox_Click(object sender, EventArgs e)
        {

        }

        private void GeraphRowPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click records which graph the context menu acts on and sets SimpelMenu to
            // match that graph's show mode.
            if (e.Button == MouseButtons.Right)
            {
                PictureBoxSelected = "GeraphRowPictureBox";
                if (ShowRowMode == 1) SimpelMenu.Checked = true;
                else SimpelMenu.Checked = false;
            }
        }

        private void GeraphColumnPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                PictureBoxSelected = "GeraphColumnPictureBox";
                if (ShowColumnMode == 1) SimpelMenu.Checked = true;
                else SimpelMenu.Checked = false;
            }
        }

        private void Statitical_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A window whose first open failed has shown no table, and leaves the settings as they were.
            if (FirstDraw != 0)
                SaveConfig();
            // Closing while zoomed turns the zoom off and repaints the selected graph at normal
            // size.
            if (ZoomMode == 1)
            {
                GeraphZoomPicture.Visible = false;
                ZoomMode = 0;
                   ZoomMenu.Text = "Zoom In";
                if (PictureBoxSelected == "GeraphColumnPictureBox") DrawColumnGeraph(IDi, ShowRowMode);
                if (PictureBoxSelected == "GeraphRowPictureBox")
                {
                    DrawRowGeraph(SelRowGeraph, ShowRowMode);
                }
            }
            
        }

        private void Statitical_FormClosing(object sender, FormClosingEventArgs e)
        {

           
        }

        private void GeraphZoomPicture_Click(object sender, EventArgs e)
        {

        }

        private void GeraphZoomPicture_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                PictureBoxSelected = "GeraphZoomPicture";
            }
        }

        private void Meanbutton_Click(object sender, EventArgs e)
        {
            GeraphMean = 1;
            // If HoldRowcheck was checked, unchecking it runs HoldRowcheck_CheckedChanged, which
            // clears the held rows and redraws the row graph before DrawMeanGeraph runs.
            HoldRowcheck.Checked = false;
            DrawMeanGeraph();
        }

    }
}

/*
 * Draws a line graph of the column means over a chosen column range onto a shared static bitmap,
 * and handles the menu, checkbox, text box and file-add events that change display flags and
 * redraw the graphs. DrawMeanGeraph reads the range from the two column combos, scales MeanData to
 * the canvas height, draws ticks, axes and a red curve, and then shows the bitmap in the row or
 * zoom picture box. The other handlers first set a state flag such as ShowRowMode, ShowColumnMode,
 * OffsetHoldRow or MeanBaseLine, and only then call the shared draw or analysis methods, which
 * read that flag. FillMean_SD lists the AnalysisData values of the selected column. Addmenu_Click
 * appends a file and restores the earlier column range if it still fits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
 
using System.Drawing.Imaging;
using System.Management;

namespace Melnevik
{
	public partial class Statitical :  Form
	{
        /// <summary>
        /// These bitmaps are static, so every instance of the form shares them. DrawMeanGeraph
        /// paints b2 in simple mode and b3 in zoom mode, clears the same bitmap on each call and
        /// hands it to a picture box again.
        /// </summary>
        private static Bitmap b1 = new Bitmap(500, 300);
        private static Bitmap b2 = new Bitmap(500, 300);
        private static Bitmap b3 = new Bitmap(1100, 800);
        private static Bitmap b4 = new Bitmap(1024, 768);
        private static Bitmap b0 = new Bitmap(1200, 550);
        /// <summary>
        /// g0 is created once, when the type is loaded, and draws onto b0 for as long as the type
        /// lives.
        /// </summary>
        private static Graphics g0 = Graphics.FromImage(b0);

        public struct FileOpenProperti
        {
            public int IndexRow;
            public int Rownumbers;   
            public int columnnumbers;
            public string namefile;
        }  
		
      
        /// <summary>
        /// MAKE Mean Graph
        /// </summary> 
        private void DrawMeanGeraph()
        {
            int i1, i2, hodim, vdim, ScaleWidth,ScaleHend;
            int y1, x1;

            int Height = this.Height;
            int Width = this.Width;

            Font myfont;
            Graphics g = Graphics.FromImage(b2);

            // With ZoomMode 0 the size comes from the row picture box and drawing goes to b2 with
            // a 7pt title. Otherwise a fixed 1000 by 600 area is drawn on b3 with a 10pt title,
            // after the b2 graphics is disposed.
            if (ZoomMode == 0)
            {
                // simple Mode
                GeraphRowW = GeraphRowPictureBox.Width;
                GeraphRowH = GeraphRowPictureBox.Height;
                myfont = new System.Drawing.Font("Microsoft Sans Serif", 7F);

            }
            else
            {
                // Zoom Mode
                GeraphRowW = 1000;
                GeraphRowH = 600;
                g.Dispose();
                g = Graphics.FromImage(b3);
                myfont = new System.Drawing.Font("Microsoft Sans Serif", 10F);

            }

            g.Clear(Color.FromArgb(255, 255, 255));
            using (SolidBrush blueBrush = new SolidBrush(Color.FromArgb(0, 0, 255))) g.DrawString("Mean From" + ColumnFromCombo.Text + "..." + ColumnToCombo.Text, myfont, blueBrush, 30, 2);
            myfont.Dispose();
            ScaleWidth = 1;

            // SelectedIndex is -1 when nothing is chosen, so a value of 0 here means the combo is
            // empty. The combos are then reset to the first two column names, whose handlers draw
            // the row graph on this bitmap, so the mean graph is drawn again from the start.
            ColumnFrom = ColumnFromCombo.SelectedIndex + 1;
            ColumnTo = ColumnToCombo.SelectedIndex + 1;

            if (ColumnFrom == 0 || ColumnTo == 0)
            {
                ColumnFromCombo.SelectedIndex = 0;
                ColumnToCombo.SelectedIndex = 1;
                ColumnFromCombo.Text = NameColumn[0];
                ColumnToCombo.Text = NameColumn[1];
                g.Dispose();
                DrawMeanGeraph();
                return;
            }

            // Forcing ColumnTo above ColumnFrom keeps the divisor in ScaleWidth at least 1. For
            // example, a range of 4 to 2 becomes 4 to 5.
            if (ColumnTo == ColumnFrom || ColumnTo < ColumnFrom)
                ColumnTo = ColumnFrom + 1;

            // find max & Min 

            double MinMean = 4294967296.0;
            double  MaxMean = -4294967296.0;

            double lineScaleSd = 1;

            // MinMean starts high and only ever moves down, so it ends as the smallest mean in the
            // range. MaxMean starts low and only ever moves up, so it ends as the largest.
            for (int r = ColumnFrom - 1; r < ColumnTo; r++)
            {
                if (MeanData[r] < MinMean)
                    MinMean = MeanData[r];
                if (MeanData[r] > MaxMean)
                    MaxMean = MeanData[r];
            }

            // Integer division spreads the width, less a 60 px margin, over the gaps between
            // columns. For example, a width of 500 with columns 1 to 11 gives 440 / 10 = 44 px per
            // step. Any remainder is left blank.
            ScaleWidth = (GeraphRowW - 60) / (ColumnTo - ColumnFrom );
            ScaleHend = (GeraphRowH - 10) / 10;  // Nums in side scale;
            vdim = GeraphRowH - 25; // Side
            hodim = 15; // Down
           
            // The height factor divides the usable height by the sum of the largest and smallest
            // means. For example, with vdim 275 and means from 2 to 8 the factor is 265 / 10 =
            // 26.5, so a mean of 8 rises 212 px above the axis. A sum of 0 uses vdim - 10 as the
            // factor, so no division by zero can occur.
            if (MaxMean +MinMean == 0)
                lineScaleSd = vdim - 10;
            else
                lineScaleSd = (vdim - 10) / (MaxMean + MinMean);


            // One font, brush and pen serve every tick and label below, and are released at the end.
            Font tickFont = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
            Pen blackPen = new Pen(Color.FromArgb(0, 0, 0));

            // When PasswordValid[11] is not 1, the red notice is drawn, and both the curve and the
            // side scale below are skipped.
            if ( Form1.PasswordValid[11] != 1)
                using (Font warnFont = new System.Drawing.Font("Microsoft Sans Serif", 8F))
                using (SolidBrush redBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 0, 0)))
                    g.DrawString("Row Mode Statistical Analysis is not registered!", warnFont, redBrush, 30, vdim / 3);


            // The loop runs ColumnTo - ColumnFrom + 2 times, and each label shows c itself. For
            // example, columns 1 to 11 give twelve ticks labelled 0 to 11, starting at x = 15.
            for (int c = ColumnFrom-1 ;c<=ColumnTo ; c++)
            {

                // Zoom mode labels every tick and marks multiples of 5 with an 8 px tick. Simple
                // mode labels only the multiples of 5, with a 6 px tick, so the labels do not
                // crowd together on the smaller canvas.
                if (ZoomMode == 1)
                {
                    g.DrawString(Convert.ToString(c), tickFont, blackBrush, hodim-3, vdim);
                    if (c % 5 == 0)
                    {
                        g.DrawLine(blackPen, hodim, vdim, hodim, vdim - 8);
                    }
                    else
                    {
                        g.DrawLine(blackPen, hodim, vdim, hodim, vdim - 3);
                    }
                }
                else
                {
                    if (c % 5 == 0)
                    {
                        g.DrawString(Convert.ToString(c), tickFont, blackBrush, hodim-3, vdim);
                        g.DrawLine(blackPen, hodim, vdim, hodim, vdim - 6);
                    }
                    else
                    {
                        g.DrawLine(blackPen, hodim, vdim, hodim, vdim - 3);
                    }
                }
                // hodim is advanced to the next tick, so the red segment runs from the tick of label
                // c to that of c + 1.
                hodim = hodim + ScaleWidth;

                // Requiring c < ColumnTo - 1 means that the last segment joins MeanData[ColumnTo -
                // 2] to MeanData[ColumnTo - 1], the last column of the range, so c + 1 never
                // passes it. HoldRowGeraph must also be 0 for the segment to be drawn.
                if (c < ColumnTo-1 && Form1.PasswordValid[11] == 1)
                   {
                    if (HoldRowGeraph == 0)
                    {
                        // The scaled means are truncated to whole pixels and then subtracted from
                        // vdim, because y grows downward on the bitmap.
                        i1 = (int)(MeanData[c] * lineScaleSd);
                        i2 = (int)(MeanData[c + 1] * lineScaleSd);

                        using (Pen redPen = new Pen(Color.Red)) g.DrawLine(redPen, hodim - ScaleWidth, vdim - i1, hodim, vdim - i2);
                    }
                }
	      }
            // After the loop, hodim sits one step past the last tick, so the x axis runs
            // ScaleWidth + 10 px beyond it. The y axis rises from the baseline to y = 3.
            g.DrawLine(blackPen, 15, vdim, hodim + 10, vdim);
            g.DrawLine(blackPen, 15, vdim, 15, 3);

            // hodim is reset to 15 so that the side ticks sit on the y axis. The labels 0 to 10
            // come from the counter x1 and are spaced ScaleHend px apart upward from vdim; they
            // are not taken from the means.
            hodim = 15;
            int updown = 0;
            y1 = 0;
            x1 = 0;

            if (HoldRowGeraph == 0 && Form1.PasswordValid[11] == 1)
            {
                for (int i = 0; i <= 10; i++)
                {
                    y1 = vdim - ScaleHend * updown;
                    g.DrawString(Convert.ToString(x1), tickFont, blackBrush, hodim - 15, y1 - 5);
                    g.DrawLine(blackPen, hodim, y1, hodim + 3, y1);
                    x1 = x1 + 1;
                    updown++;
                }
            }

            // The drawing tools and the graphics are released here. The bitmap itself is not
            // disposed, since it is static and is reused on the next call.
            tickFont.Dispose();
            blackBrush.Dispose();
            blackPen.Dispose();
            g.Dispose();
            if (ZoomMode == 1)
            {
                // The same bitmap object is assigned on each call, and Refresh then makes the box
                // repaint the new content.
                GeraphZoomPicture.Image = b3;
                GeraphZoomPicture.Refresh();
            }
            else
            {
                GeraphRowPictureBox.Image = b2;
                GeraphRowPictureBox.Refresh();

            }
        }

        // Sub  or simple Mode in Picturegeraph //

        private void SimpelMenu_Click(object sender, System.EventArgs e)
        {
            // Each block tests PictureBoxSelected on its own. Within a block the checkmark is
            // flipped, the matching mode is set to 1 when the menu ends up checked and to 0 when
            // it does not, and that graph is redrawn.
            if (PictureBoxSelected == "GeraphColumnPictureBox")
            {
                if (SimpelMenu.Checked)
                {
                    SimpelMenu.Checked = false;
                    ShowColumnMode = 0;
                }
                else
                {
                    SimpelMenu.Checked = true;
                    ShowColumnMode = 1;
                }

                DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
            }

            if (PictureBoxSelected == "GeraphRowPictureBox")
            {
                if (SimpelMenu.Checked)
                {
                    SimpelMenu.Checked = false;
                    ShowRowMode = 0;
                }
                else
                {
                    SimpelMenu.Checked = true;
                    ShowRowMode = 1;
                }

                DrawRowGeraph(SelRowGeraph, ShowRowMode);

            }

            if (PictureBoxSelected == "GeraphZoomPicture")
            {

                // Zoom on Row Number //
                if (ZoomRow == 1)
                {
                    if (SimpelMenu.Checked)
                    {
                        SimpelMenu.Checked = false;
                        ShowRowMode = 0;
                    }
                    else
                    {
                        SimpelMenu.Checked = true;
                        ShowRowMode = 1;
                    }

                    DrawRowGeraph(SelRowGeraph, ShowRowMode);
                }

                // Zoom on Column Number //
                if (ZoomColumn == 1)
                {
                    if (SimpelMenu.Checked)
                    {
                        SimpelMenu.Checked = false;
                        ShowColumnMode = 0;
                    }
                    else
                    {
                        SimpelMenu.Checked = true;
                        ShowColumnMode = 1;
                    }

                    DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
                }

            }
        }

        	
        private void Offsetcheck_CheckedChanged(object sender, System.EventArgs e)
        {
            // The checkbox is mapped to OffsetHoldRow as 1 or 0 before the redraw, so
            // DrawRowGeraph sees the new value.
            if (Offsetcheck.Checked == true)
            {
                OffsetHoldRow = 1;
            }
            else
            {
                OffsetHoldRow = 0;
            }
   
            DrawRowGeraph(SelRowGeraph, ShowRowMode);

        }

	
   	
		private	void FillMean_SD()
		{
			// The list is cleared first, so the two StatisCombo handlers that both call this
			// method do not leave duplicate entries. Rows are listed from 1, so index 0 shows as
			// "Row1".
			Resultlist.Items.Clear();
			
			if (AnalysisMode == 0)
			{
				for (int i =0 ;i< RowNumbers;i++)
				{
					Resultlist.Items.Add("Row" + Convert.ToString(i+1)+ " : "+ AnalysisData[i][SelColumnGeraph]);	
				}
			}
			else Resultlist.Items.Clear();

            lblrb.Text = "Relative to Baseline";

		}

	

        /// <summary>
        /// The dimension text boxes only trigger a redraw with the current selection and mode; this
        /// method does not read their text.
        /// </summary>
        private void VDimRowTextBox_TextChanged(object sender, System.EventArgs e)
        {
            DrawRowGeraph(SelRowGeraph, ShowRowMode);
        }

        private void HDimRowTextBox_TextChanged(object sender, System.EventArgs e)
        {
            DrawRowGeraph(SelRowGeraph, ShowRowMode);
        }

        private void HDimColumnTextBox_TextChanged(object sender, System.EventArgs e)
        {
            DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
        }

        private void VDimColumnTextBox_TextChanged(object sender, System.EventArgs e)
        {
            DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
        }


        private void MeanAsBaseMenu_Click(object sender, System.EventArgs e)
        {

            // Turning the mean baseline on clears any chosen baseline row and its marker, resets the
            // labels, and reruns the whole analysis against the mean. Turning it off only clears
            // the flags. Either way the percent row is redone for the selected row.
            if (MeanAsBaseMenu.Checked == false)
            {
                MeanAsBaseMenu.Checked = true;
                MeanBaseLine = 1;
                lblBase.Text = "Baseline: Mean";
                FindeAnalysisScale = 0;
                BaseLineID = -1;
                LblBaseLine.Visible = false;
                DefultAllLabel();
                // FindeAnalysisScale is set to 0 again after DefultAllLabel, so that AllAnalysis
                // starts with 0 whatever that call did.
                FindeAnalysisScale = 0;
                AllAnalysis();
            }
            else
            {
                MeanAsBaseMenu.Checked = false;
                MeanBaseLine = 0;
                lblBase.Text = "Baseline: Not Selected";
                FindeAnalysisScale = 0;
            }

            DoAnalysis(IDj, 1);
            DrawColumnGeraph(SelColumnGeraph, ShowColumnMode);
        }

        private void RowChklist_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void Addmenu_Click(object sender, System.EventArgs e)
        {
            int SavedColumnFrom;
            int SavedColumnTo;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Sample mode //
                this.Cursor = Cursors.WaitCursor;
                Form1.OpenSample = 0;
                // The row and column counts and the 1-based column range are saved before
                // file_Add, so the old range can be written back afterwards.
                OldRowNumbers = RowNumbers;
                OldColumnNumbers = ColumnNumbers;
                SavedColumnTo = ColumnTo;
                SavedColumnFrom = ColumnFrom;
                AddFileError = 0;
                file_Add();

                if (AddFileError == 0)
                {
                    Savebutton.Enabled = true;
                    ApplyAnalysis = 0;
                    // The scroll bar is set to stop at lineRead - 1, one less than the number of
                    // lines read.
                    vScrollBar1.Maximum = lineRead - 1;
                    DefultAllLabel();
                    // A saved index is restored only if it is still within ColumnNumbers after the
                    // add. The 1-based column becomes a 0-based combo index; for example, ColumnTo
                    // 5 selects index 4.
                    if (SavedColumnTo <= ColumnNumbers) ColumnToCombo.SelectedIndex = SavedColumnTo - 1;
                    if (SavedColumnFrom <= ColumnNumbers) ColumnFromCombo.SelectedIndex = SavedColumnFrom - 1;
                }
                else
                {
                    // When file_Add reports an error, Filenumber is decremented by 1.
                    Filenumber = Filenumber - 1;
                }
                this.Cursor = Cursors.Default;
            }
        }

        private void StatisCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FillMean_SD();
        }

        private void StatisCombo_SelectedValueChanged(object sender, System.EventArgs e)
        {
            FillMean_SD();
        }

        private struct ColumnProperties
        {
            public int Index;
            public string Text;
            public int Widht;
            public int Height;
            public int mode;
        }
    

        
        private struct InvoiceTable
        {
            public string Row;
            public string Comment;
            public string Number;
            public string Unit;
            public string Sum;
            public string[] Cell;
            public int[] ShowMode;
            public int RowWidth;
        }
        
        
        private struct CompanyProfile
        {
            public string Address;
            public string DateText;
            public string Date;
            public string NumberText;
            public string AttachmentText;
            public string Attachment;
            public string Title;
            public string PhoneText;
            public string Phone;
            public string FaxText;
            public string Fax;

        }

        public struct Results
        {
            public int type;
            public double Data;
            public string Text;
            public double index;
        }

        public struct Columns
        {
            public int Enable;
            public double Data;
            public string Text;
            public double index;
        }

     
       
	}
}

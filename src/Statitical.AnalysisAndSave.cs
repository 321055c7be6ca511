/*
 * Turns the loaded Data table into percentages of a baseline row or of the column means, finds
 * per-column value ranges, and writes the results as tab-separated text or saves graphs as PNG
 * images. AllAnalysis and FindeScale each compute their ranges once, and set FindeAnalysisScale or
 * FindeDataScale to 1 so later calls reuse the results. Savebutton_Click checks a licence flag and
 * picks SaveMean_SD or SaveRelativToBaseLine by AnalysisMode. Each result file opens with a mode
 * label line, and a later save looks for it to decide whether to append or refuse. The row and
 * column menus set RowEnabled and EnabledColumn, and the list handler picks which rows or mean
 * curves DrawRowGeraph shows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources; 
using System.Windows.Forms; 
using Microsoft.Win32;
 
namespace Melnevik
{
	public partial class Statitical : System.Windows.Forms.Form
	{
        /// <summary>
        /// Fills AnalysisData with percentages of the baseline row, or AnalysisMeanData with
        /// percentages of the column mean, plus per-column minScale, maxScale and span. It does
        /// nothing unless a baseline row is chosen or mean mode is on, and it runs only while
        /// FindeAnalysisScale is 0.
        /// </summary>
        private void AllAnalysis()
		{
			if (BaseLineID > -1 || MeanBaseLine == 1)
            {
				if (FindeAnalysisScale == 0)
				{
					// Each array gets one slot more than the column count, and the reset loop
					// below also writes index ColumnNumbers.
					Array.Resize(ref AnalysisVScale, ColumnNumbers + 1);
					Array.Resize(ref minScale, ColumnNumbers + 1);
					Array.Resize(ref maxScale, ColumnNumbers + 1);
					
					int j;
					for (j = 0; j <= ColumnNumbers; j++)
					{
						// Start values outside any expected reading, so the first real value
						// replaces both.
						minScale[j] = 4.294967295E+09;
						maxScale[j] = -4.294967295E+09;
						// Only row 0 of AnalysisMeanData is zeroed here.
						AnalysisMeanData[0][j] = 0;				
					}
					if (MeanBaseLine == 0)
					{
						for (j = 0; j < ColumnNumbers; j++)
						{
							// Rows are bounded by lineRead - 2 here, while FindeScale uses
							// RowNumbers.
							for (int i = 0; i < (lineRead - 2); i++)
							{
								// A zero baseline value leaves AnalysisData unchanged, but its
								// current value still feeds min and max. Example: baseline 50 and
								// value 75 give 75*100/50 = 150.0.
								if (Data[BaseLineID][j] != 0)
									AnalysisData[i][j] = Math.Round(((Data[i][j]*100) / Data[BaseLineID][j]), 1);
								if (AnalysisData[i][j] < minScale[j])
									minScale[j] = AnalysisData[i][j];
								if (AnalysisData[i][j] > maxScale[j])
									maxScale[j] = AnalysisData[i][j];
								// The span is recomputed after every row from the running min and
								// max, so the value left after the last row covers the whole
								// column. Example: min 80 and max 150 give 70.
								AnalysisVScale[j] = 1;
								if (minScale[j] <= 0 && maxScale[j] >= 0)
									AnalysisVScale[j] = Math.Abs(minScale[j]) + Math.Abs(maxScale[j]);
								if (minScale[j] * maxScale[j] > 0 && Math.Abs(maxScale[j]) - Math.Abs(minScale[j]) != 0)
									AnalysisVScale[j] = Math.Abs(maxScale[j]) - Math.Abs(minScale[j]);
							}
						}
					}
					else
					{
						for (j = 0; j < ColumnNumbers; j++)
						{
							for (int i = 0; i < (lineRead - 2); i++)
							{
								// A zero mean skips both the percentage and the min/max update, so
								// min and max keep their start values, and with opposite signs
								// both span rules fail and the span stays 1.
								if (MeanData[j] != 0)
								{
									// Example: value 12 with mean 8 gives 1200/8 = 150.0.
									AnalysisMeanData[i][j] = Math.Round(((double) (Data[i][j] * 100) / MeanData[j]), 1);
									if (AnalysisMeanData[i][j] < minScale[j])
										minScale[j] = AnalysisMeanData[i][j];
									if (AnalysisMeanData[i][j] > maxScale[j])
										maxScale[j] = AnalysisMeanData[i][j];
								}
								AnalysisVScale[j] = 1;
								if (minScale[j] <= 0 && maxScale[j] >= 0)
									AnalysisVScale[j] = Math.Abs(minScale[j]) + Math.Abs(maxScale[j]);
								if (minScale[j] * maxScale[j] > 0 && Math.Abs(maxScale[j]) - Math.Abs(minScale[j]) != 0)
									AnalysisVScale[j] = Math.Abs(maxScale[j]) - Math.Abs(minScale[j]);
							}
						}
					}
					if (AnalysisVScale[j] != 0)
						AnalysisVScale[j] = Math.Abs(AnalysisVScale[j]);
					else
						AnalysisVScale[j] = 1;
					// Later calls return at once and reuse these results.
					FindeAnalysisScale = 1;
				}
			}
        }

		/// <summary>
		/// Works like AllAnalysis, but on the raw Data over RowNumbers rows, filling minData,
		/// maxData and VScale while FindeDataScale is 0.
		/// </summary>
		private void FindeScale()
		{
			if (FindeDataScale == 0)
			{
				Array.Resize(ref VScale, ColumnNumbers + 1);
				Array.Resize(ref minData, ColumnNumbers + 1);
				Array.Resize(ref maxData, ColumnNumbers + 1);
				
				for (int j = 0; j <= ColumnNumbers; j++)
				{
					minData[j] = 4.294967296E+09;
					maxData[j] = -4.294967296E+09;
				}
				
				for (int j = 0; j < ColumnNumbers; j++)
				{
					for (int i = 0; i < RowNumbers; i++)
					{
						if (Data[i][j] < minData[j])
							minData[j] = Data[i][j];
						if (Data[i][j] > maxData[j])
							maxData[j] = Data[i][j];
					}
					
					VScale[j] = 1;
					// A range that spans or touches zero uses the full span, for example min 0 and
					// max 40 give 40.
					if (minData[j] <= 0 && maxData[j] >= 0)
						VScale[j] = Math.Abs(minData[j]) + Math.Abs(maxData[j]);
					// When both ends are on the same side of zero, the span is the difference of
					// magnitudes. Min 20 and max 50 give 30, and min -50 and max -20 give -30,
					// which the Abs below turns into 30. Equal ends such as 5 and 5 leave it at 1.
					if (minData[j] * maxData[j] > 0 && Math.Abs(maxData[j]) - Math.Abs(minData[j]) != 0)
						VScale[j] = Math.Abs(maxData[j]) - Math.Abs(minData[j]);
					// Only min and max both 0 reach zero here, and that becomes 1, so VScale never
					// ends up 0 or negative.
					if (VScale[j] != 0)
						VScale[j] = Math.Abs(VScale[j]);
					else
						VScale[j] = 1;
				}
				FindeDataScale = 1;
			}
		}
                
		/// <summary>
		/// Saving needs licence flag 12, and AnalysisMode 0 saves mean/SD/SEM while 1 saves
		/// baseline-relative rows.
		/// </summary>
		private void Savebutton_Click(object sender, System.EventArgs e)
		{
			if (Form1.PasswordValid[12] == 1)
			{
                if (AnalysisMode == 0)
                    SaveMean_SD();
                if (AnalysisMode == 1)
					SaveRelativToBaseLine();
			}
			else 
			{
				// With the box cleared, a later save writes nothing until a name is entered again,
				// because both save methods need a non-empty name.
				MessageBox.Show ("Column Mode Statistical Analysis is not registered!", "Statitical Analysis");
				FileNametext.Text = "";
			}
		}

		/// <summary>
		/// Appends one tab-separated line for each enabled row except the baseline, and writes the
		/// mode label, comment and column header first when the file is new.
		/// </summary>
		private void SaveRelativToBaseLine()
		{
			// Makes sure the percentages exist; after its first run AllAnalysis returns without
			// recomputing.
			AllAnalysis();
			// FirstUse set to 1 means the save is refused.
			int FirstUse = 0;
			// Stays -1 when the file does not exist yet.
			int SavedInStatitical = -1;
            
			if (FileNametext.Text != "")
			{
				SaveResultFileName = FileNametext.Text;
				
				string HeaderText = "Statitical Analysis Mode, Do not remove this line.";
				// Tab (9) separates fields, and carriage return (13) breaks the line in the
				// message box.
				byte dataOrder = 9;
                byte EndlineByte = 13;
				if (System.IO.File.Exists(SaveResultFileName))
				{	
					StreamReader file_reader = new StreamReader( SaveResultFileName);
					string tmp = file_reader.ReadToEnd();
					// A label must stand at position 0 for the file to count as written in its
					// mode; a match elsewhere is ignored.
					SavedInStatitical = tmp.IndexOf(HeaderText);
					int SavedInMeanSD = tmp.IndexOf("Mean_SD_SEM Mode, Do not remove this line.");
					file_reader.Close();
					
                    // A file starting with the Mean_SD label is refused with a message; a file of
                    // this mode gets the new rows appended.
                    if (SavedInMeanSD == 0)
                    {
						FirstUse = 1;
						MessageBox.Show (" ''" + SaveResultFileName + "''" + (char) EndlineByte + " saved as ''Mean_SD mode'', Please change result file name.");
                    }
				}

				if (FirstUse == 0)
				{
					// Existence is checked before AppendText creates the file, to decide whether
					// the header is needed.
					bool NewFile = !System.IO.File.Exists(SaveResultFileName);
					StreamWriter tw = File.AppendText (SaveResultFileName);
					
					try
					{
                        if (NewFile)
                        {
					        tw.Write (HeaderText);
					        tw.Write ((char) dataOrder);
					        tw.Write ("Comment: " + CommentTextBox.Text);
							tw.Write ((char) dataOrder);
							tw.WriteLine ();
					        tw.Write ("File Name");
				        	tw.Write ((char) dataOrder);
				        	tw.Write ("Comment");
				        	tw.Write ((char) dataOrder);
					        tw.Write ("Channel");
					        tw.Write ((char) dataOrder);
                            for (int n = 0; n < ColumnNumbers; n++)
                            {
                                tw.Write (NameColumn[n]);
                                tw.Write ((char) dataOrder);
                            }
						}
						// Each save begins on a new line, which also ends the column header row of
						// a new file; the rows of a file of this mode already end with one.
						if (SavedInStatitical != 0)
							tw.WriteLine ();
						// RowEnabled and HeaderFile are indexed m + 1 while the result arrays use
						// m, in step with the row menus, which never change index 0.
						for (int m = 0; m < RowNumbers; m++)
                        {
                            if (RowEnabled[m + 1] == 1 && m != BaseLineID)
                            {
                                // The first three header fields of the row fill the File Name,
                                // Comment and Channel columns.
                                tw.Write (Convert.ToString (HeaderFile[m + 1][0]));
                                tw.Write ((char) dataOrder);
                                tw.Write (Convert.ToString (HeaderFile[m + 1][1]));
                                tw.Write ((char) dataOrder);
                                tw.Write (Convert.ToString (HeaderFile[m + 1][2]));
                                tw.Write ((char) dataOrder);
                                for (int n = 0; n < ColumnNumbers; n++)
                                {
                                    // Reads whichever array AllAnalysis filled for the current
                                    // MeanBaseLine setting.
                                    tw.Write (Convert.ToString (MeanBaseLine == 1 ? AnalysisMeanData[m][n] : AnalysisData[m][n]));
                                    tw.Write ((char) dataOrder);
                                }
                                tw.WriteLine ();
                            }
                        }
					}
					finally
					{
						// The finally disposes the writer even if a write throws, so the file is
						// released.
						if (tw != null)
							((IDisposable) tw).Dispose();
					}
				}
			}
		}
		
		/// <summary>
		/// Appends Mean, SD and SEM rows holding MeanData, SDData and SEMData for every column, and
		/// writes no per-row values.
		/// </summary>
		private void SaveMean_SD()
		{
			int FirstUse = 0;
			string UsedAnalysisMode = "";
			if (FileNametext.Text != "")
			{
				SaveMean_SDFileName = FileNametext.Text;
				
				string SaveMeanSD_Label = "Mean_SD_SEM Mode, Do not remove this line.";
				string AnalyticalLabel = "Statitical Analysis Mode, Do not remove this line.";
				byte dataOrder = 9;		
				byte EndlineByte = 13;
				if (System.IO.File.Exists(SaveMean_SDFileName))
				{	
					StreamReader file_reader = new StreamReader( SaveMean_SDFileName);
					string tmp = file_reader.ReadToEnd();
					int SavedInMeanSD = tmp.IndexOf(SaveMeanSD_Label);					
					int SavedInAnalytical = tmp.IndexOf(AnalyticalLabel);					
					file_reader.Close();
					
					// A file whose first text is the other mode's label is refused, and
					// UsedAnalysisMode names that mode in the message.
					if (SavedInMeanSD == 0 && AnalysisMode != 0)
                    {
                        FirstUse = 1;
                        UsedAnalysisMode = "Mean_SD ";
                    }
					if (SavedInAnalytical == 0 && AnalysisMode != 1)
					{
						FirstUse = 1;
                        UsedAnalysisMode = "Statitical Analysis ";
					}

					if (FirstUse == 1)
					{
						MessageBox.Show (" ''" + SaveMean_SDFileName + "''" + (char) EndlineByte + " saved as ''" + UsedAnalysisMode + "mode'', Please change result file name.");
					}
				}

				if (FirstUse == 0)
				{
					bool NewFile = !System.IO.File.Exists(SaveMean_SDFileName);
					StreamWriter tw = File.AppendText (SaveMean_SDFileName);
					
					try
					{
                        if (NewFile)
                        {
					        tw.Write (SaveMeanSD_Label);
					        tw.Write ((char) dataOrder);
					        tw.Write ("Comment: " + CommentTextBox.Text);
							tw.Write ((char) dataOrder);
							tw.WriteLine ();
					        tw.Write ("File Name");
				        	tw.Write ((char) dataOrder);
				        	tw.Write ("Comment");
				        	tw.Write ((char) dataOrder);
					        tw.Write ("RowNumbers");
					        tw.Write ((char) dataOrder);
                            for (int n = 0; n < ColumnNumbers; n++)
                            {
                                tw.Write (NameColumn[n]);
                                tw.Write ((char) dataOrder);
                            }
						}
						// Each block starts with a line break, which ends the new header row or
						// the previous save's SEM row, since the SEM row is written without one.
						tw.WriteLine ();
						// The dash, label and dash fill the File Name, Comment and RowNumbers
						// columns of the header.
						tw.Write ("-");
						tw.Write ((char) dataOrder);
						tw.Write ("Mean");
						tw.Write ((char) dataOrder);
						tw.Write ("-");
						tw.Write ((char) dataOrder);
						for (int n = 0; n < ColumnNumbers; n++)
						{
							tw.Write (Convert.ToString (MeanData[n]));
							tw.Write ((char) dataOrder);
						}	
						tw.WriteLine ();
						tw.Write ("-");
						tw.Write ((char) dataOrder);
						tw.Write ("SD");
						tw.Write ((char) dataOrder); 
						tw.Write ("-");
						tw.Write ((char) dataOrder);
						for (int n = 0; n < ColumnNumbers; n++)
						{
							tw.Write (Convert.ToString (SDData[n]));
							tw.Write ((char) dataOrder);
						}	
						tw.WriteLine ();
						tw.Write ("-");
						tw.Write ((char) dataOrder);
						tw.Write ("SEM"); 
						tw.Write ((char) dataOrder);
						tw.Write ("-");
						tw.Write ((char) dataOrder);
						for (int n = 0; n < ColumnNumbers; n++)
						{
							tw.Write (Convert.ToString (SEMData[n]));
							tw.Write ((char) dataOrder);
						}	
					}
					finally
					{
						if (tw != null)
							((IDisposable) tw).Dispose();
					}
				}
				// Runs whenever a name was given, including when the save was refused.
				Savebutton.Enabled = false;
			}
		}
		
		/// <summary>
		/// Offers the current SaveResultFileName and clears any PNG filter left by the picture
		/// menus, then stores the chosen path in both the field and the text box.
		/// </summary>
		private void Browsebutton_Click(object sender, System.EventArgs e)
		{
			int n = 0;
			saveFileDialog1.Filter = "";
			saveFileDialog1.FileName = SaveResultFileName;
			
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if (n == 0)
				{
					SaveResultFileName = saveFileDialog1.FileName;
					FileNametext.Text = saveFileDialog1.FileName;
				}
			}
		}
		
		private void RightClickmnu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
		
		private void button1_Click_1(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Saves the image of the picture box named by PictureBoxSelected; any other value shows no
		/// dialog.
		/// </summary>
		private void SaveAsPicMenu_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.Filter = "Bitmap files (*.PNG)|*.PNG";
			// Only the file part of opened_filename is kept, so "C:\data\run1.txt" suggests
			// "run1.txt.PNG".
			saveFileDialog1.FileName = System.IO.Path.GetFileName (opened_filename) + ".PNG";
			if (PictureBoxSelected == "GeraphColumnPictureBox")
			{
				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				GeraphColumnPictureBox.Image.Save (saveFileDialog1.FileName);
			}
			if (PictureBoxSelected == "GeraphRowPictureBox")
			{
				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				GeraphRowPictureBox.Image.Save (saveFileDialog1.FileName);
			}
			if (PictureBoxSelected == "GeraphZoomPicture")
			{
				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				GeraphZoomPicture.Image.Save (saveFileDialog1.FileName);
			}
		}
		
		/// <summary>
		/// Exports one file per column, saving the column picture box image after each
		/// DrawColumnGeraph call.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.Filter = "Bitmap files (*.PNG)|*.PNG";
			saveFileDialog1.FileName = System.IO.Path.GetFileName (opened_filename) + ".PNG";
			
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				for (int j = 0; j < ColumnNumbers; j++)
				{
					string path_name = saveFileDialog1.FileName;
					
					DrawColumnGeraph (j, ShowColumnMode);
					// The column name follows the extension, e.g. "out.PNG" and column "Temp" give
					// "out.PNG_Temp".
					path_name += "_" + Convert.ToString (NameColumn[j]);

					// A failed save is ignored so the remaining columns are still written.
					try
					{
						GeraphColumnPictureBox.Image.Save (path_name);
					}
					catch
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Redraws the table from the new first visible row.
		/// </summary>
		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			VerticalOffset = vScrollBar1.Value;
			EditTable();
		}
		
		private void DisabledButton_Click(object sender, System.EventArgs e)
		{
			int ListIndex = Columnlist.SelectedIndex;
			string SelectedsItem = Columnlist.Text;
			int NameChecked = 0;
			// Only the first column whose name matches the list text is disabled.
			for (int j = 0; j < ColumnNumbers && NameChecked == 0; j++)
				if (NameColumn[j] == SelectedsItem)
				{
					EnabledColumn[j] = 0;
					NameChecked = 1;
				}
			FillDataListBox();
			// Restores the previous list position only if it still exists after the refill.
			if (ListIndex < Columnlist.Items.Count)
				Columnlist.SelectedIndex = ListIndex;
			EditTable();
		}
		
		private void FillDataListBox()
		{
			// The combos keep their chosen columns across the refill.
			int From = ColumnFromCombo.SelectedIndex, To = ColumnToCombo.SelectedIndex;
			Columnlist.Items.Clear();
			Rowlist.Items.Clear();
			ColumnFromCombo.Items.Clear();
			ColumnToCombo.Items.Clear();
			int i = 0;
			
			for (i = 0; i < ColumnNumbers; i++)
			{
				Columnlist.Items.Add(NameColumn[i]);
				ColumnFromCombo.Items.Add(NameColumn[i]);
				ColumnToCombo.Items.Add(NameColumn[i]);
			}
			// A previous -1, meaning nothing chosen, is restored as no selection.
			ColumnFromCombo.SelectedIndex = From;
			ColumnToCombo.SelectedIndex = To;
			for (i=0; i<RowNumbers; i++)
			{
				Rowlist.Items.Add ("Row" + Convert.ToString(i+1));
			}
		}
		
		private void DisableRowMenu_Click(object sender, System.EventArgs e)
		{
			DefultAllLabel();
            foreach(Control c in this.Controls)
            {
				// Matches every control on the form at the height of the on-screen label for row
				// IDj, shifted by the scroll offset, so the whole visible row is greyed.
				if(c.Location.Y == LblData[0, IDj - VerticalOffset].Location.Y)
				{
					// Index 0 is never changed.
					if (IDj > 0)
					{
                        c.BackColor = Color.Gray;
                        c.ForeColor = Color.Black;
						// A 0 here makes SaveRelativToBaseLine skip the row.
						RowEnabled[IDj] = 0;
					}
				}
            }
		}
			
		private void enableRowToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DefultAllLabel();
            foreach(Control c in this.Controls)
            {
				if(c.Location.Y == LblData[0, IDj - VerticalOffset].Location.Y)
				{
					if (IDj > 0)
					{
						// The mirror of DisableRowMenu_Click: restores white and sets the row's
						// flag back to 1.
						c.BackColor = Color.White;
						c.ForeColor = Color.Black;
						RowEnabled[IDj] = 1;
					}
				}
            }
		}
			
		private void HoldGeraph_CheckedChanged(object sender, System.EventArgs e)
		{
			       // Stores the checkbox as 1 or 0 in HoldColumnGeraph.
			       if (HoldColumncheck.Checked)
	                HoldColumnGeraph = 1;
	               else
	                HoldColumnGeraph = 0;
		}
		
		private void Combo_SettingMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    // One slot for each list entry, and enough for the "MeanN" check below.
		    string[] SelectedsItem = new string[Rowlist.Items.Count + Filenumber + 1];
			string CheckChar = "";
			int n, k = 0;
			
		    // The single & evaluates both comparisons; either way a licence flag 11 of 1 is
		    // required.
		    if (Form1.PasswordValid[11] == 1 & HoldRowGeraph == 0)
			{
				// Subtracts the leading mean entries. With "Mean", "Mean1", "Mean2" before five
				// rows, index 4 ("Row2") gives 4 - 3 = 1, and index 1 ("Mean1") gives row 0 with
				// MeanGeraph 2.
				SelRowGeraph = Math.Max(Rowlist.SelectedIndex - (Rowlist.Items.Count - RowNumbers), 0);
				// The entries before the rows ("Mean", "Mean1", ...) draw their mean curve.
				MeanGeraph = Rowlist.SelectedIndex > -1 && Rowlist.SelectedIndex < Rowlist.Items.Count - RowNumbers ? Rowlist.SelectedIndex + 1 : 0;
			}
			if (Form1.PasswordValid[11] == 1 & HoldRowGeraph == 1)
			{
		        // In hold mode the selected entries' texts are copied in order, and k counts them.
		        foreach(Object obj in Rowlist.SelectedItems)
                {
					SelectedsItem[k] = obj.ToString();
					k++;
                }
			
				n = 0;
			
				// Only the first selected entry decides HoldAddMean[0].
				if (SelectedsItem[0] == "Mean")
					HoldAddMean[0] = 1;
				else
					HoldAddMean[0] = 0;

				if (Filenumber > 1)
				{
					// The resize keeps existing flags; the loop compares the i-th selected entry
					// with "Mean" + (i + 1) and sets only the first match.
					Array.Resize(ref HoldAddMean, Filenumber);
					for (int i = 0; i <= Filenumber && n == 0; i++)
					{
						CheckChar = "Mean" + Convert.ToString (i + 1);
						if (SelectedsItem[i] == CheckChar)
						{
							HoldAddMean[i] = 1;
							n = 1;
						}
					}
				}
			
				// Marks HoldRow[i] when "Row(i+1)" is among the selected items.
				for (int i=0; i<RowNumbers; i++)
				{
					n = 0;
					for (int j=0; j<k && n == 0; j++)
					{
						CheckChar = "Row" + Convert.ToString(i+1);
						if (SelectedsItem[j] == CheckChar)
						{
							HoldRow[i] = 1;
							n = 1;
						}
					}
					if (n == 0)
						HoldRow[i] = 0;
				}					
			}
			// Redraws the row graph on every selection change, even when the licence check fails.
			DrawRowGeraph (SelRowGeraph, ShowRowMode);
		}
	}
}

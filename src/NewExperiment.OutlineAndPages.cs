/*
 * Handles drawing cluster outlines on the clustering picture and the option controls of the
 * analysis pages. A left press in pen state 1 starts an outline. Each later move in state 2 draws
 * a segment and records the point. Release sets state 3, and the next move closes the outline into
 * the Clusterinfo slot chosen by PenNumColor, then calls ClusterData. Outline points build up in
 * shared DataAq arrays and counters, which are copied into the slot and then cleared, so each
 * outline must begin with a fresh press. The other handlers store text box values in the current
 * protocol, choose which cluster's PSTH, ISI or frequency bitmap is shown, and write every cluster
 * slot and per-sample label to a binary file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melnevik
{
	public partial class NewExperiment : System.Windows.Forms.Form
	{
		/// <summary>
		/// Finishing happens here, not in MouseUp: MouseUp only sets PenSelect to 3, so the outline
		/// is saved on the first move after release. In any state other than drawing or finishing,
		/// the waveforms under the pointer are shown once a cluster exists.
		/// </summary>
		void ClusteringPicBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//畫線，就是簇定義功能
			int i;
			if ((DataAq.PenSelect==2) && ( DataAq.MouseButtonForPen == 1) && (DataAq.ClusterNumbers <= 7))
			{	//这句判断出是否已经画完了簇的界线（所有的轮廓线将被保存下来）
				// irefresh is a busy flag around the drawing, so a move that arrives while it is 1
				// is dropped.
				if (irefresh == 0 )
				{
					irefresh = 1;
					using (Pen pen = new Pen(DataAq.ArrayClusterColor[DataAq.PenNumColor])) gCluster.DrawLine(pen, DataAq.X0Pen, DataAq.Y0Pen, e.X, e.Y);
					ClusteringPicBox.Image = bCluster;
					
					//往这个数组中填值是用于计算和保存簇范围
					Array.Resize(ref DataAq.X0cureve,DataAq.PointCurveNumber0 +1);
					Array.Resize(ref DataAq.Y0cureve,DataAq.PointCurveNumber0 +1);
					DataAq.X0cureve [DataAq.PointCurveNumber0]  = e.X;
					DataAq.Y0cureve [DataAq.PointCurveNumber0]  = e.Y;
					DataAq.PointCurveNumber0 ++;
					
					MakeCeurve(DataAq.X0Pen, DataAq.Y0Pen, e.X, e.Y);
					DataAq.X0Pen = e.X;
					DataAq.Y0Pen = e.Y;
					irefresh = 0;
				}
			}
			else
				if ((DataAq.PenSelect==3) && (DataAq.MouseButtonForPen == 1))
					{	//画完了簇轮廓，然后将簇明显保存到数据
						
						int j;
						j = 0;
						
						// Clearing both pen states first makes this branch run once per outline,
						// so later moves fall through to the waveform display.
						DataAq.MouseButtonForPen = 0;
						DataAq.PenSelect = 0;
						
						ClusteringPicBox.Cursor = Cursors.Default;
						//如果簇数量太多了，就不让你用而已
						if (DataAq.ClusterNumbers<=7)
						{
							DataAq.ClusterNumbers++;
							// pc is both the slot index and the colour index, so a cluster's slot
							// and its drawing colour match.
							var pc = DataAq.PenNumColor;
							// A freed slot taken again is in use once more.
							if (DataAq.Clusterinfo[pc].Remove == 1) numremoveC--;
							DataAq.Clusterinfo[pc].Remove = 0;
							RemoveToAdd = 0;
							DataAq.Clusterinfo[pc].MaxX = DataAq.MaxXPen;
							DataAq.Clusterinfo[pc].MaxY = DataAq.MaxYPen;
							DataAq.Clusterinfo[pc].MinX = DataAq.MinXPen;
							DataAq.Clusterinfo[pc].MinY = DataAq.MinYPen;
							// RX and RY are half the width and height of the box held in MaxXPen
							// to MinYPen, which the press sets to plus and minus 100000. For
							// example, X from 40 to 100 gives RX 30.
							DataAq.Clusterinfo[pc].RX = Math.Abs((DataAq.MaxXPen - DataAq.MinXPen) / 2);
							DataAq.Clusterinfo[pc].RY = Math.Abs((DataAq.MaxYPen - DataAq.MinYPen) / 2);
							// Name takes the count after the increment, so the first cluster drawn
							// is named 1.
							DataAq.Clusterinfo[pc].Name = DataAq.ClusterNumbers;
							DataAq.Clusterinfo[pc].Color = DataAq.ArrayClusterColor[pc];
							
							DataAq.Clusterinfo[pc].members = 0;
							DataAq.Clusterinfo[pc].numdrawSignal = 0;
							
							// This closing segment from the last point back to the start is made
							// before the slot arrays are sized from PointCurveNumber.
							MakeCeurve(DataAq.X0Pen,DataAq.Y0Pen,DataAq.XStartPen,DataAq.YStartPen);
							
							// Each slot array gets one element more than the shared count, so the
							// compacted copy below always fits.
							Array.Resize(ref DataAq.Clusterinfo[pc].Xcureve, DataAq.PointCurveNumber +1);
							Array.Resize(ref DataAq.Clusterinfo[pc].Ycureve, DataAq.PointCurveNumber +1);
							Array.Resize(ref DataAq.Clusterinfo[pc].Modecurve, DataAq.PointCurveNumber +1);
							Array.Resize(ref DataAq.Clusterinfo[pc].X0cureve, DataAq.PointCurveNumber0 +1);
							Array.Resize(ref DataAq.Clusterinfo[pc].Y0cureve, DataAq.PointCurveNumber0 +1);
							DataAq.Clusterinfo[pc].PointCurveNumber = 0;
							
							// Raw points move into the slot, and the shared buffer is zeroed for
							// the next outline.
							for (i=0; i<DataAq.PointCurveNumber0; i++)
							{
								DataAq.Clusterinfo[pc].X0cureve[i] = DataAq.X0cureve[i];
								DataAq.Clusterinfo[pc].Y0cureve[i] = DataAq.Y0cureve[i];
								DataAq.X0cureve[i] = 0;
								DataAq.Y0cureve[i] = 0;
							}
							
							// Points whose X times Y is zero are skipped, and j compacts the rest.
							// For example, (5,7), (0,3), (6,8) store two points, so the slot count
							// can be below the shared count.
							for (i=0; i<DataAq.PointCurveNumber; i++)
							{
								if (DataAq.Xcureve[i] * DataAq.Ycureve[i] != 0)
								{
									DataAq.Clusterinfo[pc].Xcureve[j] = DataAq.Xcureve[i];
									DataAq.Clusterinfo[pc].Ycureve[j] = DataAq.Ycureve[i];
									DataAq.Clusterinfo[pc].Modecurve[j] = DataAq.Modecurve[i];
									DataAq.Clusterinfo[pc].PointCurveNumber++;
									j++;
								}
								DataAq.Xcureve[i] = 0;
								DataAq.Ycureve[i] = 0;
							}
							
							DataAq.Clusterinfo[pc].PointCurveNumber0 = DataAq.PointCurveNumber0;
							DataAq.PointCurveNumber = 0;
							DataAq.PointCurveNumber0 = 0;
							
							// Draws the closing line from the start point to the last point on the
							// cluster bitmap.
							if (irefresh == 0 )
							{
								irefresh = 1;
								gCluster.DrawLine(new Pen(DataAq.ArrayClusterColor[DataAq.PenNumColor]), DataAq.XStartPen, DataAq.YStartPen, DataAq.X0Pen, DataAq.Y0Pen);
								ClusteringPicBox.Image = bCluster;
								irefresh = 0;
							}
							
							// ClusterData is called only after every field of slot pc is filled.
							ClusterData(DataAq.PenNumColor);
							
							irefresh = 0;
							endupdate = 0;
						}
						else
							addClusterMenu.Enabled = false;
					}
					else
						{
							//显示落在簇范围内的波形
							if (DataAq.ClusterNumbers > 0)
							{
								ShowSignalCluster(e.X, e.Y);
							}
						}
		}
		
		/// <summary>
		/// Acts only in pen state 1. A right press records button 2 and starts nothing. A left
		/// press resets the counters and stores the start point in both buffers. The extremes go to
		/// plus and minus 100000 so that real coordinates replace them.
		/// </summary>
		void ClusteringPicBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (DataAq.PenSelect == 1)
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
					DataAq.MouseButtonForPen = 1;
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
					DataAq.MouseButtonForPen = 2;
				
				if (DataAq.MouseButtonForPen == 1)
				{
					DataAq.PointCurveNumber = 0;
					DataAq.PointCurveNumber0 = 0;
					DataAq.X0Pen = e.X;
					DataAq.Y0Pen = e.Y;
					DataAq.MaxXPen = -100000;
					DataAq.MaxYPen = -100000;
					DataAq.MinXPen = 100000;
					DataAq.MinYPen = 100000;
					DataAq.XStartPen = DataAq.X0Pen;
					DataAq.YStartPen = DataAq.Y0Pen;
					
					Array.Resize(ref DataAq.Xcureve,DataAq.PointCurveNumber +1);
					Array.Resize(ref DataAq.Ycureve,DataAq.PointCurveNumber +1);
					Array.Resize(ref DataAq.X0cureve,DataAq.PointCurveNumber0 +1);
					Array.Resize(ref DataAq.Y0cureve,DataAq.PointCurveNumber0 +1);
					DataAq.Xcureve[DataAq.PointCurveNumber] = DataAq.X0Pen;
					DataAq.Ycureve[DataAq.PointCurveNumber] = DataAq.Y0Pen;
					DataAq.X0cureve[DataAq.PointCurveNumber0] = DataAq.X0Pen;
					DataAq.Y0cureve[DataAq.PointCurveNumber0] = DataAq.Y0Pen;
					DataAq.PointCurveNumber ++;
					DataAq.PointCurveNumber0 ++;
					DataAq.PenSelect = 2;
				}
			}
		}
		
		void HoldcheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (HoldcheckBox.Checked)
               	DataAq.HoldCluste = 1;
			else
               	DataAq.HoldCluste = 0;
		}
		
		/// <summary>
		/// Writes to ".Sort" in the working directory; FileMode.Create replaces any earlier file.
		/// Slot 0 is never written.
		/// </summary>
		void ExportClusterbutton_Click(object sender, System.EventArgs e)
		{
			//保存wave clusters
			string savefilename = ".Sort";
			int i,j;
			System.IO.FileStream myFileStream = new System.IO.FileStream(savefilename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			System.IO.BinaryWriter myBinaryWriter = new System.IO.BinaryWriter(myFileStream);
			System.IO.BinaryReader myBinaryReader = new System.IO.BinaryReader(myFileStream);
			
			// File layout: cluster count, then sample count, then a points/members pair for each
			// cluster, then the X,Y pairs of every cluster in the same order, then an int16
			// cluster name for each sample.
			// Freed slots are written empty, so every slot up to the last in use is written.
			myBinaryWriter.Write(DataAq.ClusterNumbers + numremoveC);
			myBinaryWriter.Write(DataAq.SampleNumbers);
			
			for (j=1; j<=DataAq.ClusterNumbers + numremoveC; j++) // cluster 0 isn't clusterd
			{
				myBinaryWriter.Write(DataAq.Clusterinfo[j].PointCurveNumber);
				myBinaryWriter.Write(DataAq.Clusterinfo[j].members);
			}

			for (j=1; j<=DataAq.ClusterNumbers + numremoveC; j++)
			{
				for (i=0; i<DataAq.Clusterinfo[j].PointCurveNumber; i++)
				{
					myBinaryWriter.Write(DataAq.Clusterinfo[j].Xcureve[i]);
					myBinaryWriter.Write(DataAq.Clusterinfo[j].Ycureve[i]);
				}
			}
			// Each per-sample cluster label is narrowed to a 16-bit value.
			for (i=0; i<DataAq.SampleNumbers; i++) myBinaryWriter.Write((short)DataAq.NameCluster[i]);
			myFileStream.Close();
		}
		
		void MakePatternButton_Click(object sender, System.EventArgs e)
		{
		}
		
		void dimPlancheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Sets state 3 whatever the earlier state was, and records where the pointer was released.
		/// </summary>
		void ClusteringPicBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DataAq.PenSelect = 3;
			DataAq.XEndPen = e.X;
			DataAq.YEndPen = e.Y;
		}
		
		void FeatureslistBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The principal-component buttons are enabled only once EndAll is 1.
			if (DataAcquisition.EndAll == 1)
			{
				PC1button.Enabled=true;
				PC2button.Enabled=true;
			}
		}
		
		void FeatureslistBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (DataAcquisition.EndAll == 1)
			{
				PC1button.Enabled=true;
				PC2button.Enabled=true;
			}
		}
		
		/// <summary>
		/// "Auto" changes nothing, and "UnClusterd" shows bitmap 0. Otherwise the first i from 1 to
		/// 8 whose "WinCluster i" or "Cluster i" label matches is chosen, and j ends the loop.
		/// Unmatched text leaves both the image and ShowPSTH unchanged.
		/// </summary>
		void PSTHClustercombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//PSTH聚类
			int i;
			int j = 0;
			
			if (PSTHClustercombo.Text == "Auto")
			{
			}
			else
				if (PSTHClustercombo.Text == "UnClusterd")
					{
						PSTHpictureBox.Image = bPSTH1dc[0];
						DataAq.ShowPSTH = 0;
					}
					else
						for (i=1; (i<=8) && (j==0); i++)
						{
							//PSTH聚类
							if ( (PSTHClustercombo.Text == "WinCluster " + Convert.ToString(i)) || (PSTHClustercombo.Text == "Cluster " + Convert.ToString(i)) )
							{
								PSTHpictureBox.Image = bPSTH1dc[i];
								j = 1;
								DataAq.ShowPSTH = i;
							}
						}
			// The chosen cluster's histogram is drawn now, not at the next refresh of a run.
			DataAq.PSTHchange();
		}
		
		/// <summary>
		/// A lone "." or a value of zero sets the scale to 1, but only "." redraws. A positive
		/// value is stored and redrawn, and a negative one is ignored.
		/// </summary>
		void textBox_scale_TextChanged(object sender, System.EventArgs e)
		{
			double newScale;
			newScale = ReadDoubleNumber(textBox_scale.Text);
			if (textBox_scale.Text == ".")
			{
				DataAq.Protocol[ProtocolNumber].Scale = 1;
				DataAq.PSTHchange();
			}

			if (newScale>0)
			{
				DataAq.Protocol[ProtocolNumber].Scale = newScale;
				DataAq.PSTHchange();
			}
			
			// cannot accept 0 for it is the divisor
			if (newScale==0)
				DataAq.Protocol[ProtocolNumber].Scale = 1;
		}
		
		void textBox_BS_TextChanged(object sender, System.EventArgs e)
		{
			// A bin size of zero becomes 1, and a negative one is ignored, so the stored bin size
			// stays positive.
			var binSize = ReadIntNumber(textBox_BS.Text);
			if(binSize==0) binSize=1;
			if (binSize>0)
				DataAq.Protocol[ProtocolNumber].BinSize = binSize;
		}
		
		void ShowFromtextBox_TextChanged(object sender, System.EventArgs e)
		{
			var timeFrom = ReadIntNumber2(ShowFromtextBox.Text);
			// A negative start time is ignored, and the previous value is kept.
			if (timeFrom>=0) DataAq.Protocol[ProtocolNumber].TimeFrom = timeFrom;
		}
		
		void SavePSTHcheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if (SavePSTHcheck.Checked)
               	DataAq.SelectSavePSTH = 1;
			else
               	DataAq.SelectSavePSTH = 0;
		}
		
		/// <summary>
		/// Uses the same choice as the index-change handler but does not redraw at once.
		/// </summary>
		void PSTHClustercombo_SelectedValueChanged(object sender, System.EventArgs e)
		{
			//PSTH聚类
			int i;
			int j = 0;
			
			if (PSTHClustercombo.Text == "Auto")
			{
			}
			else
				if (PSTHClustercombo.Text == "UnClusterd")
					{
						PSTHpictureBox.Image = bPSTH1dc[0];
						DataAq.ShowPSTH = 0;
					}
					else
						for (i=1; (i<=8) && (j==0); i++)
						{
							//PSTH聚类
							if ( (PSTHClustercombo.Text == "WinCluster " + Convert.ToString(i)) || (PSTHClustercombo.Text == "Cluster " + Convert.ToString(i)) )
							{
								PSTHpictureBox.Image = bPSTH1dc[i];
								j = 1;
								DataAq.ShowPSTH = i;
							}
						}
		}
		
		/// <summary>
		/// Chooses the ISI bitmap in the same way as the PSTH chooser.
		/// </summary>
		void ISIClustercombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//ISI聚类
			int i;
			int j = 0;
			
			if (ISIClustercombo.Text == "Auto")
			{
			}
			else
				if (ISIClustercombo.Text == "UnClusterd")
					{
						ISIpictureBox.Image = bISIdc[0];
						DataAq.ShowISI = 0;
					}
					else
						for (i=1; (i<=8) && (j==0); i++)
						{
							//ISI聚类
							if ( (ISIClustercombo.Text == "WinCluster " + Convert.ToString(i)) || (ISIClustercombo.Text == "Cluster " + Convert.ToString(i)) )
							{
								ISIpictureBox.Image = bISIdc[i];
								j = 1;
								DataAq.ShowISI = i;
							}
						}
			// A run redraws the chosen cluster every second; otherwise it is drawn now.
			if (SBscope.RunningStatus == 0) ISIRefresh(-1);
		}
		
		void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Chooses the frequency bitmap in the same way; when no run is active, it is redrawn at
		/// once.
		/// </summary>
		void FreaClustercombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//Frequency聚类
			int i;
			int j = 0;
			
			if (FreaClustercombo.Text == "Auto")
			{
			}
			else
				if (FreaClustercombo.Text == "UnClusterd")
					{
						FrequencypictureBox.Image = bFreqdc[0];
						DataAq.ShowFrequencyPower = 0;
					}
					else
						for (i=1; (i<=8) && (j==0); i++)
						{
							//Frequency聚类
							if ( (FreaClustercombo.Text == "WinCluster " + Convert.ToString(i)) || (FreaClustercombo.Text == "Cluster " + Convert.ToString(i)) )
							{
								FrequencypictureBox.Image = bFreqdc[i];
								j = 1;
								DataAq.ShowFrequencyPower = i;
							}
						}
			if (SBscope.RunningStatus == 0) FrequencyRefresh(-1);
		}
		
		void SavePictureMenu_Click(object sender, System.EventArgs e)
		{

		}
		
		void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Frees the designer components only on an explicit dispose, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}

}

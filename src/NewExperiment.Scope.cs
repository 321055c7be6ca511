/*
 * Plays decoded samples through the form's scope panels, one sample per loop pass, until
 * DataAcquisition.EndAll becomes nonzero. Each pass calls DataAq.DecoderReadNext(1) to move
 * DecodeFIFO.ReadPointer[1], checks which channels spiked at that slot, and draws a trace from
 * AnalogChannel[0] at ReadPointer[2], which is set at the end of every pass to lag ReadPointer[1]
 * by DelayValue. DigitalScope also plots feature points on the cluster image, while DigitalScope0
 * uses the sorting byte and only two scopes. The progress bar, counts, PSTH/ISI and scope
 * backgrounds update once per 50000-sample block. Helpers draw cluster outlines and parse text-box
 * numbers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Management;

namespace Melnevik
{
	#region NewExperiment
	/// <summary>
	/// Summary description for NewExperiment.
	/// </summary>
	#endregion
	public partial class NewExperiment : Form
	{
		#region new demo algorithm
		/// <summary>
		/// Drives the cluster view: each spike on channel ch starts a sweep on ClusteringScope[ch],
		/// and the sample's first two features are plotted on gCluster; the loop returns only when
		/// EndAll is set elsewhere.
		/// </summary>
		public void DigitalScope()
		{
			double x=0,y=0;
			Color color1=Color.Black;
			// Set to 1 when channel 0 spikes, so the channel scan stops after finishing channel 0
			// and channels 1 to 8 are not handled for that sample.
			int windowActive=0;
			int channelnumber0=0;
			// Per-channel sweep state for channels 0 to 8, kept across samples: Triger 1 = just
			// fired, 2 = drawing, 0 = idle; X is the sweep position; ColorMode picks the trace
			// colour.
			SpikeSortingSetting[] ssSetting=new SpikeSortingSetting[9];
			byte mask=1;
			
			
			for(int i=0;i < 8;i++)
			{
				ssSetting[i].X=0;
				ssSetting[i].Data=0;
				ssSetting[i].LastData=0;
				ssSetting[i].ColorMode=0;
				ssSetting[i].ColorCounter=0;
				ssSetting[i].Refresh=0;
				ssSetting[i].SpikeError=0;
				ssSetting[i].SpikeCount=0;
				ssSetting[i].SpikeFrequency=0;
				ssSetting[i].Triger=0;
				ssSetting[i].Clear=1;
			}
			// Counts samples in the current 50000-sample block and is reset to 0 when it reaches
			// 50000.
			int samplesInBlock=0; 
			int countRefresh=0;
			
			
			// On the first call only, runs initialClustering and blanks the 14-row, 430-pixel
			// progress bar; StartCluster=1 keeps later calls from repeating it.
			if (DataAq.StartCluster==0)
			{ 
				initialClustering();
				DataAq.StartCluster=1;
				for(int i=0;i<14;i++)
					g9.DrawLine(new Pen(Color.White),0,i,430,i);
				pictureBoxElapsedTime.Image=b9;
			}
			// A sweep keeps its cluster colour for Max (60) samples after a spike, then turns
			// gray.
			Max=60;
			
			
			while (DataAcquisition.EndAll==0)
			{
				// Runs once per scale change: lists the 11 feature scales, names the pair in
				// mincova1Index/mincova2Index, then SetScale=2 blocks a repeat until it is set to
				// 1 again.
				if (DataAq.SetScale==1)
				{
					for (int ss=0;ss<11;ss++)
						{
							LblallScale.Text=LblallScale.Text + DataAq.SortingFeatur[ss].Text+": "+DataAq.SortingFeatur[ss].Scale + "\r\n" ;
						}		
					CovaLbl.Text=DataAq.SortingFeatur[DataAq.mincova1Index].Text+"---"+DataAq.SortingFeatur[DataAq.mincova2Index].Text;
					DataAq.SetScale=2;
				}

				
				
				
				
				DataAq.DecoderReadNext(1);
				DataAq.OldWritePointer=DataAq.DecodeFIFO.WritePointer;
				
				// x and y are features 0 and 1 of the current slot; with DimPlan 2 they are
				// divided by the scales of features PC1 and PC2 before plotting.
				x=DataAq.DecodeFIFO.Feature[0 ][ DataAq.DecodeFIFO.ReadPointer[1]];
				y=DataAq.DecodeFIFO.Feature[1 ][ DataAq.DecodeFIFO.ReadPointer[1]];

				if (DataAq.DimPlan==2)
				{
					x=x/DataAq.SortingFeatur[DataAq.PC1].Scale;
					y=y/DataAq.SortingFeatur[DataAq.PC2].Scale;
				}
				
				// Grows both arrays to SampleNumbers+10 so the write at index SampleNumbers stays
				// in range.
				Array.Resize(ref DataAq.FeaturesToClustering[0],DataAq.SampleNumbers+10);
				Array.Resize(ref DataAq.FeaturesToClustering[1],DataAq.SampleNumbers+10);
				
				DataAq.FeaturesToClustering[0][DataAq.SampleNumbers ]=x;
				DataAq.FeaturesToClustering[1][DataAq.SampleNumbers]   =y;
				
				countRefresh=0;
				windowActive=0;
				// The & condition is rechecked before each channel, so a channel-0 spike ends the
				// scan for this sample.
				for (int ch=0;ch <= 8 & windowActive==0;ch++)
				{
					mask=(byte)(Math.Pow(2,ch));
					
					
				    // A spike on this channel restarts its sweep: X back to 0, Triger 1, colour
				    // mode 1, counter 0.
				    if( DataAq.DecodeFIFO.SpikeChannel [ ch][ DataAq.DecodeFIFO.ReadPointer[1] ] == 1 )
					{
						channelnumber0=ch;
							if (ch==0)
							{
								countRefresh=1;
								color1=Color.Black;
								DataAq.Clusterinfo[0].members++;
								windowActive=1;
							}
							else color1=DataAq.ArrayClusterColor[ch];
							
						   // Clear is 1 at start and after each block end, so the scope background
						   // is redrawn before the first trace of a block. For ch 0 the else
						   // branch also runs, redrawing scopes 1 and 2 with their level colours.
						   if (ssSetting[ch].Clear==1)
						   {
								if (ch==0)ClusteringScope[ch].DrawDigitalScope(1,Color.White, Scope[0].LevelColor[1],0);
								if (ch!=0 && ch!=1 && ch!=2 )ClusteringScope[ch].DrawDigitalScope(1,Color.White, Scope[0].LevelColor[1],0);
								else
								{
									ClusteringScope[1].DrawDigitalScope(0,Scope[0].LevelColor[0],Scope[0].LevelColor[1],1);
									ClusteringScope[2].DrawDigitalScope(0,Scope[0].LevelColor[2],Scope[0].LevelColor[3],2);
								}
								ssSetting[ch].Clear=0;
						   }
						   // SpikeFrequency counts spikes since the last display step, where it is
						   // shown and reset.
						   ssSetting[ch].SpikeFrequency++;
						   ssSetting[ch].ColorCounter=0;
						   ssSetting[ch].Triger=1;
						   ssSetting[ch].ColorMode=1;
						   if (GraphsOff==0)
						   {
							  if (ssSetting[ch].Refresh==1)
							  {
								  ssSetting[ch].Refresh=0;
							  }
						   }
						   ssSetting[ch].X=0;
					}
					
					
					// Runs for every sweeping channel, not only the one that fired; after 60
					// samples the sweep goes gray, earlier a spike on another channel 1 to 8 marks
					// it white.
					if (ssSetting[ch].Triger >= 1)
					{
						int activeother=0; 
						SpikeCount0++;
					   ssSetting[ch].ColorCounter++;
					   if (ssSetting[ch].ColorCounter >= Max)
					   {
							ssSetting[ch].ColorMode=0;
					   }
					   else
					   {
						   for (int k0=1;k0 <= 8 & activeother==0;k0++)
						   {  
								if ( (DataAq.DecodeFIFO.SpikeChannel [ k0][ DataAq.DecodeFIFO.ReadPointer[1] ] == 1 ) && (channelnumber0!=k0) )
							    {
									activeother=1;
									color1=Color.Black;
								}
						   }	
					   }

					   if (activeother==1)
					   {
						   ssSetting[ch].ColorMode=2;
						   color1=Color.Black;
					   }
					}
				  
					if (ssSetting[ch].Triger >= 1 &  DataAcquisition.EndAll ==0)
					{
							// The plotted value comes from the delayed pointer ReadPointer[2], so
							// a sweep starts DelayValue samples before the spike slot.
							ssSetting[ch].Data= DataAq.DecodeFIFO.AnalogChannel[0][ DataAq.DecodeFIFO.ReadPointer[2] ];
							if (ssSetting[ch].Triger==1)
							{
								ssSetting[ch].LastData=(int)ssSetting[ch].Data;
							}
							ssSetting[ch].Triger=2;

							// Copies scales from BarScope[0] on each drawn sample, so scale
							// changes apply to sweeps in progress.
							ClusteringScope[ch].Setting.VerticalScale=BarScope[0].Setting.VerticalScale;
							
							ClusteringScope[ch].Setting.HorizentalScale=BarScope[0].Setting.HorizentalScale;

							if (ssSetting[ch].ColorMode==1)ClusteringScope[ch].DrawDigitalSignal(ssSetting[ch].Data,ssSetting[ch].X,0,DataAq.ArrayClusterColor[ch]);
						   
							if (ssSetting[ch].ColorMode==2)ClusteringScope[ch].DrawDigitalSignal(ssSetting[ch].Data,ssSetting[ch].X,0,Color.White);
										   
							if (ssSetting[ch].ColorMode==0)ClusteringScope[ch].DrawDigitalSignal(ssSetting[ch].Data,ssSetting[ch].X,0,Color.Gray);
							
						
							ssSetting[ch].X++;
							ssSetting[ch].LastData= (int)ssSetting[ch].Data;
							
							// Stops the sweep once X reaches the scope height, e.g. a 100-pixel
							// scope shows 100 samples per spike.
							if(ssSetting[ch].X >= ClusteringScope[ch].Height)
							{
									ssSetting[ch].Triger=0;
							}
						

						// While pen 2 or 3 is pressed, the point plot is skipped; continue moves
						// to the next channel.
						if ( (DataAq.PenSelect==2 & DataAq.MouseButtonForPen==1) || 
							(DataAq.PenSelect==3 & DataAq.MouseButtonForPen==1))
							continue;
						// irefresh is 1 while gCluster is drawn; the display step checks it before
						// swapping the cluster image.
						if (irefresh==0)
						{
							irefresh=1;
							{
								// Only points strictly inside 0..320 by 0..420 are plotted, as
								// two-pixel vertical marks.
								if (x>0 && y > 0 && x<320 && y < 420)
								 {	
									if (ch==0)  
									{
										using (Pen pen = new Pen(Color.Black)) gCluster.DrawLine(pen,(int)x,(int)y,(int)x,(int)y+1);
									}
									else
									{
										// A clustered point is drawn only if it lies in that
										// cluster's MinX..MaxX, MinY..MaxY box.
										if ( x >= DataAq.Clusterinfo[ch].MinX && x <= DataAq.Clusterinfo[ch].MaxX 
											&& y >= DataAq.Clusterinfo[ch].MinY && y <= DataAq.Clusterinfo[ch].MaxY )	
											using (Pen pen = new Pen(DataAq.ArrayClusterColor[ch])) gCluster.DrawLine(pen,(int)x,(int)y,(int)x,(int)y+1);
									}
								 }
					
							}
							irefresh=0;
						}
						
					}
				}

		   
			
			
				// samplesInBlock counts samples; the display work runs once every 50000 samples, one step
				// before samplesInBlock wraps at 50000, and at the last sample of the file.
				if ( GraphsOff == 0 & (samplesInBlock == 49999 | DataAq.TimeElapsed == DataAq.TotalTime) )
				{
					// The cluster image is not swapped in while pen 2 or 3 is held down.
					if ( !( (DataAq.PenSelect==2 & DataAq.MouseButtonForPen==1) || 
						(DataAq.PenSelect==3 & DataAq.MouseButtonForPen==1) ) )
					{
						if (irefresh == 0)
						{
							if ( tabControl1.SelectedIndex == 2) ClusteringPicBox.Image=bCluster;
						
						}
					}
					// Channels 1 and 2 read CW1/CW2 when WinCluster is 1, otherwise Cn; channel 0
					// is UnClustered.
					for (int ch=0;ch <=8 & DataAcquisition.EndAll==0 ;ch++)
					{
						string caption="";
						if (ch==0)caption="UnClustered:On"; 
						else
						{
							if ( (ch==1 || ch==2) &  DataAq.WinCluster==1)caption="CW"+Convert.ToString(ch)+":On";
							else caption="C"+Convert.ToString(ch)+":On";
						}
						
						
						double spikef;
						spikef=Math.Round(ssSetting[ch].SpikeFrequency*5000.0/DataAq.TimeElapsed,2);
						// Only channel 0 and enabled clusters are shown, but every channel's count
						// is reset below.
						if (DataAq.Clusterinfo[ch].Enable==1 | ch==0)
						{
							ClusteringScope[ch].WriteInfoString(caption,"f"+Convert.ToString(ch)+":" 
								+Convert.ToString(ssSetting[ch].SpikeFrequency),Color.Yellow,3,0,115,0,7);
							ClusteringScope[ch].Refresh();
							lblInfoC[ch].Text="N"+ch+":"+DataAq.Clusterinfo[ch].members;
							// frequencyPower is a histogram of spikes per block: e.g. 7 spikes
							// adds 1 at index 7, growing the array to 8 if needed.
							if (DataAq.Clusterinfo[ch].frequencyPower.Length <= ssSetting[ch].SpikeFrequency) Array.Resize(ref DataAq.Clusterinfo[ch].frequencyPower,ssSetting[ch].SpikeFrequency+1);
							DataAq.Clusterinfo[ch].frequencyPower[ssSetting[ch].SpikeFrequency]++;	
						}
						ssSetting[ch].SpikeFrequency=0;
					}

					// PSTH and ISI are refreshed every block and once more when their tab (3 or 4)
					// is visible.
					PSTHRefresh(PSTHprotocolNumber);
					ISIRefresh(PSTHprotocolNumber);
					if (tabControl1.SelectedIndex ==3) PSTHRefresh(PSTHprotocolNumber);
					if (tabControl1.SelectedIndex ==4) ISIRefresh(PSTHprotocolNumber);

					// Shows numxlarg, numylarg, numxsmall and numysmall as integer percentages of
					// channel-0 members, e.g. 30 of 120 gives 25; the zero check avoids division
					// by zero.
					if (DataAq.Clusterinfo[0].members != 0)
					{
						lblx.Text=Convert.ToString(DataAq.numxlarg*100/DataAq.Clusterinfo[0].members);
						lbly.Text=Convert.ToString(DataAq.numylarg*100/DataAq.Clusterinfo[0].members);
						lblxs.Text=Convert.ToString(DataAq.numxsmall*100/DataAq.Clusterinfo[0].members);
						lblys.Text=Convert.ToString(DataAq.numysmall*100/DataAq.Clusterinfo[0].members);
					}
				}
				
			
				// Sets the delayed pointer used by the next pass and wraps it in the ring:
				// ReadPointer[1]=5, DelayValue=20, Size=1000 gives 985.
				DataAq.DecodeFIFO.ReadPointer[2]=DataAq.DecodeFIFO.ReadPointer[1]-DataAq.DelayValue;
				
				if (DataAq.DecodeFIFO.ReadPointer[2] < 0) 
					DataAq.DecodeFIFO.ReadPointer[2]=
						(DataAq.DecodeFIFO.ReadPointer[2]+ DataAq.DecodeFIFO.Size);
				
				samplesInBlock++;
				
				
				if ( samplesInBlock == 50000 )
				{
					// Labels elapsed seconds as TimeElapsed/50000+1 over TotalTime/50000, e.g.
					// 100000 of 500000 shows "3 / 10 S".
					TimeElapsedtlabel.Text=	Convert.ToString(DataAq.TimeElapsed/50000+1)+" / "+
						Convert.ToString(DataAq.TotalTime/50000)+" S";
					
					// Progress bar width is TimeElapsed*430/TotalTime with +1 terms keeping it
					// nonzero, e.g. 250000 of 500000 fills about 215 of 430 pixels.
					if (DataAq.TotalTime >0)
					{
						for (int i=0;i<14;i++)
							g9.DrawLine(new Pen(Color.Blue),0,i,
								(int)((DataAq.TimeElapsed  * 430 +1 )/(DataAq.TotalTime+1)),i);	
					}
					
					pictureBoxElapsedTime.Image=b9;
					Window1Frequency=0;
					Window2Frequency=0;
					samplesInBlock=0;

					// Block end: scopes 1 and 2 get level-coloured backgrounds, the others plain
					// white, and every sweep is stopped and marked for clearing.
					ClusteringScope[1].DrawDigitalScope(0,Scope[0].LevelColor[0],Scope[0].LevelColor[1],1);
					ClusteringScope[2].DrawDigitalScope(0,Scope[0].LevelColor[2],Scope[0].LevelColor[3],2);
					for(int i=0;i<=8;i++)
					{
						if(i!=1 && i!=2)
							ClusteringScope[i].DrawDigitalScope(1,Color.White,Color.White,0);
						ssSetting[i].Refresh=1;
						ssSetting[i].Clear=1;
						ssSetting[i].Triger=0;
					}
					
				}
			} 
		}
   
		/// <summary>
		/// Demo playback for two channels: bit 0 and bit 1 of SortingChannel at ReadPointer[1]
		/// trigger sweeps on Scope[1] and Scope[2]; when EndAll is set, the demo buttons are reset.
		/// </summary>
		public void DigitalScope0()
		{
			SpikeSortingSetting[] ssSetting=new SpikeSortingSetting[9];
			byte mask=1;
 
			int samplesInBlock=0;

	        
			for(int i=0;i < 8;i++)
			{
				ssSetting[i].X=0;
				ssSetting[i].Data=0;
				ssSetting[i].LastData=0;
				ssSetting[i].ColorMode=0;
				ssSetting[i].ColorCounter=0;
				ssSetting[i].Refresh=0;
				ssSetting[i].SpikeError=0;
				ssSetting[i].SpikeCount=0;
				ssSetting[i].SpikeFrequency=0;
				ssSetting[i].Triger=0;			}
			
			// The progress bar is blanked only when StartDemo is 0.
			if (DataAq.StartDemo==0)
			{ 
				for(int i=0;i<14;i++)
					g9.DrawLine(new Pen(Color.White),0,i,430,i);
				pictureBoxElapsedTime.Image=b9; 	
			}
			Max=60;
	
			while (DataAcquisition.EndAll==0)
			{
				DataAq.DecoderReadNext(1);
				
				for (int i=0;i<=1;i++)
				{
					mask=(byte)(Math.Pow(2,i));
					// mask is 1 for i=0 and 2 for i=1; any sorting byte with that bit set triggers
					// the channel.
					if( (DataAq.DecodeFIFO.SortingChannel[ DataAq.DecodeFIFO.ReadPointer[1]] & mask)==mask)
					{
					   ssSetting[i].SpikeFrequency++;
					   ssSetting[i].ColorCounter=0;
					   ssSetting[i].Triger=1;
					   ssSetting[i].ColorMode=1;
					   if (GraphsOff==0)
					   {
						   if (ssSetting[i].Refresh==1)
						   {
							  ssSetting[i].Refresh=0;
						   }
					   }
					   ssSetting[i].X=0;
					}
					if (ssSetting[i].Triger>=1)
					{
					   SpikeCount0++;
					   ssSetting[i].ColorCounter++;
					   if (ssSetting[i].ColorCounter >= Max)
					   {
							ssSetting[i].ColorMode=0;
					   }
					   else
					   {
							// The sweep turns white when the sorting byte has other bits set, e.g.
							// 3 while sweeping channel 0, and stays as it is for exactly this mask
							// or 0.
							if( (DataAq.DecodeFIFO.SortingChannel[ DataAq.DecodeFIFO.ReadPointer[1]] == mask) ||
								(DataAq.DecodeFIFO.SortingChannel[ DataAq.DecodeFIFO.ReadPointer[1]]==0)	)
							  {
							  }
							else ssSetting[i].ColorMode=2;
					   }
					}
				  
					if (ssSetting[i].Triger >= 1 &  DataAcquisition.EndAll ==0)
					{
						ssSetting[i].Data= DataAq.DecodeFIFO.AnalogChannel[0][ DataAq.DecodeFIFO.ReadPointer[2] ];
						if (ssSetting[i].Triger==1)
						{
							ssSetting[i].LastData=(int)ssSetting[i].Data;
						}
						ssSetting[i].Triger=2;
						
						
						// With graphs off, the sweep state still advances but nothing is drawn.
						if (GraphsOff==0)
						{
							if (ssSetting[i].ColorMode==1)Scope[i+1].DrawDigitalSignal(ssSetting[i].Data,ssSetting[i].X,0,Color.Green);
							if (ssSetting[i].ColorMode==2)Scope[i+1].DrawDigitalSignal(ssSetting[i].Data,ssSetting[i].X,0,Color.White);
							if (ssSetting[i].ColorMode==0)Scope[i+1].DrawDigitalSignal(ssSetting[i].Data,ssSetting[i].X,0,Color.Gray);
						}
						
						
						ssSetting[i].X++;
						ssSetting[i].LastData= (int)ssSetting[i].Data;
						if(ssSetting[i].X >= 	  Scope[i+1].Height)
						{
							ssSetting[i].Triger=0;
						}
					}
				}

			
			
				// Scopes are refreshed one sample before the block wraps, matching DigitalScope's
				// display step.
				if ( GraphsOff == 0 &  samplesInBlock == 49999 )
				{
					for (int i=0;i<2;i++)
					{
						Scope[i+1].Refresh();
					}
				}
			
			
				DataAq.DecodeFIFO.ReadPointer[2]=DataAq.DecodeFIFO.ReadPointer[1]-DataAq.DelayValue;
				
				if (DataAq.DecodeFIFO.ReadPointer[2] < 0) 
					DataAq.DecodeFIFO.ReadPointer[2]=
						(DataAq.DecodeFIFO.ReadPointer[2]+ DataAq.DecodeFIFO.Size);
				
				samplesInBlock++;
				if ( samplesInBlock == 50000 )
				{
					TimeElapsedtlabel.Text=	Convert.ToString(DataAq.TimeElapsed/50000+1)+" / "+
						Convert.ToString(DataAq.TotalTime/50000)+" S";
					
					if (DataAq.TotalTime >0)
					{
						for (int i=0;i<14;i++)
							g9.DrawLine(new Pen(Color.Blue),0,i,
								(int)((DataAq.TimeElapsed  * 430 +1 )/(DataAq.TotalTime+1)),i);	
					}
					
					pictureBoxElapsedTime.Image=b9;
					Window1Frequency=0;
					Window2Frequency=0;
					samplesInBlock=0;
					for(int i=0;i<=8;i++)
					{
						ssSetting[i].Refresh=1;
					}
					
				}
			}
			// Reached after EndAll ends the loop: Play is shown and enabled again and stepping
			// buttons are disabled.
			Stopbutton.Enabled=false;
			DataAq.StartDemo=0;
			Pausebutton.Visible=false;
			Demobutton.Text="Play";
			Demobutton.Visible=true;
		    Demobutton.Enabled=true;
			NextDemobutton.Enabled=false;
			BackDemobutton.Enabled=false;
		}
		/// <summary>
		/// Draw cluster curve
		/// </summary>
		private void DrawClusterCurve()
		{
			// Outlines are drawn only for clusters 3 to 8; with PointCurveNumber0=5 the segments
			// are 1-2, 2-3, 3-4, and the loop stops at m=4 for the closing 4-1 line.
			for(int k=3 ;k <= 8;k++)
			{
				if(DataAq.Clusterinfo[k].Enable==1)
				{
					int m;
					// Curve points are used from index 1; the closing line then joins the last
					// point back to point 1.
					for(m=1 ;m < DataAq.Clusterinfo[k].PointCurveNumber0-1;m++)
					{
						gCluster.DrawLine(new Pen(DataAq.ArrayClusterColor[k]),
							DataAq.Clusterinfo[k].X0cureve[m],DataAq.Clusterinfo[k].Y0cureve[m],
							DataAq.Clusterinfo[k].X0cureve[m+1],DataAq.Clusterinfo[k].Y0cureve[m+1]);
					}
					gCluster.DrawLine(new Pen(DataAq.ArrayClusterColor[k]),
						DataAq.Clusterinfo[k].X0cureve[m],
						DataAq.Clusterinfo[k].Y0cureve[m],
						DataAq.Clusterinfo[k].X0cureve[1],
						DataAq.Clusterinfo[k].Y0cureve[1]);
				}
			}
		} 

		/// <summary>
		/// Draws a two-pixel vertical mark whose row is y divided by 1000000, e.g. y=250000000
		/// lands on row 250.
		/// </summary>
		private void MyDrawPixel(Graphics g, Color color1,int x,int y)
		{
			g.DrawLine(new Pen(color1),x,y/1000000,x,y/1000000 +1 );
		}
		#endregion

		#region newest...

		public void PSTHchange()
		{

		}
		#endregion
		#region DemoFase
		#region DemoOther
		/// <summary>
		/// ReadIntNumber from text box's
		/// </summary>
		/// <param name="text">number string</param>
		/// <returns>int number</returns>
		private int ReadIntNumber(string text)
		{
			// Returns the parsed value, or 1 for rejected text: "12" gives 12, "007" gives 7, ""
			// and "0" give 1, "-5" gives 1.
			int i;
			int invalid=0;
			char[] list=text.ToCharArray();
			
			// invalid becomes 1 at the first non-digit character and ends the scan; a sign or a space
			// therefore falls back to returning 1.
			for (i=0;i<text.Length & invalid==0;i++)
			{
				invalid=1;
				if( list[i]=='0' || list[i]=='1' || list[i]=='2' || list[i]== '3'
					|| list[i]=='4' || list[i]=='5' || list[i]=='6' || list[i]== '7' ||
					list[i]=='8' || list[i]=='9') invalid=0;
			}
			
			// Only a lone "0" is rejected here; a leading zero in longer text is accepted.
			if(text.Length==0)invalid=1;else if (list[0]=='0' & text.Length==1)invalid=1;
				
			if (invalid==0)
			{
				// A digit string beyond int range makes Convert.ToInt32 throw OverflowException.
				return Convert.ToInt32(text);
			}
			else
			{
				return 1;
			}
		}
		/// <summary>
		/// read int number base 2
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private int ReadIntNumber2(string text)
		{
			// Empty text gives 0; any other text goes to Convert.ToInt32, so "0" gives 0 and
			// non-numeric text throws FormatException.
			int i;
			int invalid=0;
			char[] list=text.ToCharArray();
			
			for (i=0;i<text.Length & invalid==0;i++)
			{
				invalid=1;
				if( list[i]=='0' || list[i]=='1' || list[i]=='2' || list[i]== '3'
					|| list[i]=='4' || list[i]=='5' || list[i]=='6' || list[i]== '7' ||
					list[i]=='8' || list[i]=='9') invalid=0;
			}
			
			if(text.Length==0)return 0;
			else return  Convert.ToInt32(text);
			
		}
		/// <summary>
		/// read number return double number
		/// </summary>
		/// <param name="text">number string</param>
		/// <returns>double number</returns>
		private double ReadDoubleNumber(string text)
		{
			// Accepts only digits and dots; ndot counts dots up to the first rejected character,
			// and two or more dots return 1.0.
			int i;
			int invalid=0;
			int ndot=0;
			char[] list=text.ToCharArray();
			
			for (i=0;i<text.Length & invalid==0;i++)
			{
				invalid=1;
				if (list[i] =='.')ndot++;
				if( list[i]=='.' || list[i]=='0' || list[i]=='1' || list[i]=='2' || list[i]== '3'
					|| list[i]=='4' || list[i]=='5' || list[i]=='6' || list[i]== '7' ||
					list[i]=='8' || list[i]=='9') invalid=0;
			}
			
			// Empty text or a lone "." is rejected and returns 1.0.
			if(text.Length==0)invalid=1;else if (list[0]=='.' & text.Length==1)invalid=1;
				
			if (invalid==0 & ndot < 2 )
			{
				// Only a positive value replaces the scale field; the field is returned in both
				// cases, so "2.5" returns 2.5 but "0" returns the previous scale.
				if(Convert.ToDouble(text) >0) scale=Convert.ToDouble(text);
				
				return scale;
			}
			else return 1.0;
		}		
		#endregion
		#endregion
	}
}

/*
 * Manages the feature-space clustering panel of the experiment form. It draws cluster outlines,
 * sorts samples into cluster slots, removes slots, loads saved outlines and starts fast demo
 * playback. Slots 0 to 8 share state in DataAq.Clusterinfo: slot 0 holds unclustered samples,
 * slots 1 and 2 follow the WC check box, and slots 3 to 8 are filled by pen or from a file.
 * ClusterData turns a slot's outline into membership, paints members on gCluster and updates that
 * slot's row of controls built by UpdateInfoCluster. ClusterNumbers counts active slots and
 * numremoveC counts removed ones, and their sum is used throughout as the highest slot index in
 * use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Management;
using Melnevik.Properties;

namespace Melnevik
{
    public partial class NewExperiment : Form {

        /// <summary>
        /// Appends the points of one pen segment from (x0, y0) to (x, y) to DataAq.Xcureve, Ycureve
        /// and Modecurve, and advances DataAq.PointCurveNumber by the segment length. Modecurve
        /// records how each point was made: 0 for a one-step segment, 1 for a vertical run, 2 for a
        /// sloped run.
        /// </summary>
        private void MakeCeurve(int x0, int y0, int x, int y) {

            int n = 0; ;
            int t1 = 0; int t2 = 0;
            int distance = 0;
            int curvestart = 0;

            // New points go right after those of earlier calls, so consecutive segments build one
            // outline.
            curvestart = DataAq.PointCurveNumber;

            // The length counts steps along x unless x is unchanged, so a sloped segment gets one
            // point per x step however steep it is. Example: (10, 20) to (14, 28) gives distance
            // 4.
            if (x - x0 != 0)
                distance = Math.Abs(x - x0);
            else
                distance = Math.Abs(y - y0);

            DataAq.PointCurveNumber += distance;
            // Arrays are sized to PointCurveNumber + 1, one element beyond the last point this
            // call writes.
            Array.Resize(ref DataAq.Xcureve, DataAq.PointCurveNumber + 1);
            Array.Resize(ref DataAq.Ycureve, DataAq.PointCurveNumber + 1);
            Array.Resize(ref DataAq.Modecurve, DataAq.PointCurveNumber + 1);

            // When either coordinate moves by exactly one, only the end point is stored, at
            // curvestart, even if distance reserved more slots; this call writes none of the other
            // reserved slots.
            if (Math.Abs(x - x0) == 1 || Math.Abs(y - y0) == 1) {
                DataAq.Xcureve[curvestart] = x;
                DataAq.Ycureve[curvestart] = y;
                DataAq.Modecurve[curvestart] = 0;
            }
            else
                if (x - x0 == 0) {
                    // A vertical run is walked from the lower y upward, so its points are stored
                    // in ascending y whichever way the pen moved. Example: y0 = 5, y = 2 stores y
                    // = 3, 4, 5 at x0.
                    t1 = y0;
                    t2 = y;
                    if (y < y0) { t1 = y; t2 = y0; }
                    for (n = 1; n <= distance; n++) {
                        DataAq.Xcureve[curvestart + n - 1] = x0;
                        DataAq.Ycureve[curvestart + n - 1] = n + t1;
                        DataAq.Modecurve[curvestart + n - 1] = 1;
                    }
                }
                else {
                    double crpc = 0;
                    // The slope is computed in floating point so a shallow segment does not
                    // collapse to slope 0 under integer division.
                    crpc = (double)(y - y0) / (double)(x - x0);
                    t1 = x0; t2 = x0;
                    // As in the vertical case, the run starts from the smaller x, so points are
                    // stored left to right; t2 is set but not read.
                    if (x < x0) { t1 = x; t2 = x0; }
                    for (n = 1; n <= distance; n++) {
                        // Each y comes from the line through (x0, y0) and is truncated toward
                        // zero. Example: (10, 20) to (14, 28) has slope 2; n = 1 gives (11, 22)
                        // and n = 4 gives (14, 28).
                        int yPoint = (int)(crpc * (n + t1 - x0) + y0);

                        DataAq.Xcureve[curvestart + n - 1] = (n + t1);
                        DataAq.Ycureve[curvestart + n - 1] = yPoint;
                        DataAq.Modecurve[curvestart + n - 1] = 2;
                    }
                }
        }

        #region "UpdateInfoCluster"
        /// <summary>
        /// This builds the cluster info panel: the feature list, the two axis labels, and nine rows
        /// for slots 0 to 8, each with a check box, colour swatch, name label and member count. It
        /// creates new controls on every call in place of the old ones, and the parameter C is not
        /// read.
        /// </summary>
        private void UpdateInfoCluster(int C) {

            uint n;
            String wcname = "";

            // Entries 0 to 12 of SortingFeatur get their display names here, and DataAq.PC1 and
            // PC2 index into this same table.
            DataAq.SortingFeatur[0].Text = "Peak";
            DataAq.SortingFeatur[1].Text = "Vally";
            DataAq.SortingFeatur[2].Text = "Peak_Vally";
            DataAq.SortingFeatur[3].Text = "Peak To Vally";
            DataAq.SortingFeatur[4].Text = "Energy";
            DataAq.SortingFeatur[5].Text = "SqrEnergy";
            DataAq.SortingFeatur[6].Text = "Mean";
            DataAq.SortingFeatur[7].Text = "Variance";
            DataAq.SortingFeatur[8].Text = "Non-Linear Energy";
            DataAq.SortingFeatur[9].Text = "Area";
            DataAq.SortingFeatur[10].Text = "PV Slope";
            DataAq.SortingFeatur[11].Text = "P Area";
            DataAq.SortingFeatur[12].Text = "N Area";

            // The list is cleared first, so a repeated call does not add the names again.
            FeatureslistBox.Items.Clear();
            for (int ui = 0; ui <= 12; ui++) {
                FeatureslistBox.Items.Add(DataAq.SortingFeatur[ui].Text);
            }

            // The two features on the axes are taken out of the list, so the list offers only
            // features that PC1button_Click or PC2button_Click can still assign.
            LblPC1.Text = DataAq.SortingFeatur[DataAq.PC1].Text;
            FeatureslistBox.Items.Remove(DataAq.SortingFeatur[DataAq.PC1].Text);

            LblPC2.Text = DataAq.SortingFeatur[DataAq.PC2].Text;
            FeatureslistBox.Items.Remove(DataAq.SortingFeatur[DataAq.PC2].Text);

            wcname = "";
            for (n = 0; n <= 8; n++) {
                // Rows start lower once clusters exist, and each row sits 17 pixels below the last
                // (16 * n + n). Example: with no clusters, row 2's box is at 20 + 32 - 3 + 2 = 51.
                int y_val = 20;
                int x_val = 2;
                if (DataAq.ClusterNumbers > 0)
                    y_val = 30;

                // The row of an earlier call leaves its group, so rows do not stack.
                removeCheck[n]?.Dispose(); picBoxC[n]?.Dispose(); LblCluster[n]?.Dispose(); lblInfoC[n]?.Dispose();
                removeCheck[n] = new System.Windows.Forms.CheckBox();
                removeCheck[n].Size = new System.Drawing.Size(20, 20);
                removeCheck[n].Location = new System.Drawing.Point(x_val, y_val + ((int)n * 16) - 3 + (int)n);
                removeCheck[n].BackColor = this.BackColor;
                removeCheck[n].ForeColor = Color.Black;
                removeCheck[n].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                groupInfo.Controls.Add(removeCheck[n]);
                // The handler is tied to MouseDown, which in Windows Forms fires before a click
                // toggles Checked, so the handler reads the state the box is leaving.
                removeCheck[n].MouseDown += new System.Windows.Forms.MouseEventHandler(removeCheck_CheckedChanged);


                picBoxC[n] = new System.Windows.Forms.PictureBox();
                picBoxC[n].Size = new System.Drawing.Size(28, 13);
                picBoxC[n].Location = new Point(x_val + 15, removeCheck[n].Location.Y + 3);
                // Only slot 0 starts in its own colour; the other swatches stay gray until
                // ClusterData colours them.
                if (n == 0) picBoxC[n].BackColor = DataAq.ArrayClusterColor[n];
                else picBoxC[n].BackColor = Color.Gray;
                picBoxC[n].BorderStyle = BorderStyle.FixedSingle;
                picBoxC[n].Visible = true;
                groupInfo.Controls.Add(picBoxC[n]);

                LblCluster[n] = new System.Windows.Forms.Label();
                LblCluster[n].Size = new System.Drawing.Size(28, 13);
                // The name label has the same size and place as the swatch and is brought to
                // front, so it covers the swatch and shows the slot colour as its own background.
                LblCluster[n].Location = new Point(x_val + 15, removeCheck[n].Location.Y + 3);
                if (n == 0) LblCluster[n].BackColor = DataAq.ArrayClusterColor[n];
                else LblCluster[n].BackColor = Color.Gray;
                LblCluster[n].ForeColor = System.Drawing.Color.Black;
                LblCluster[n].BorderStyle = BorderStyle.None;
                LblCluster[n].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

                // Slots 1 and 2, the ones WincheckBox switches, are named WC1 and WC2; slots 3 to
                // 8 are named C3 to C8.
                if (n == 0) wcname = "UnClustred:";
                else {
                    if (n < 3)
                        wcname = "WC" + Convert.ToString(n);
                    else
                        wcname = "C" + Convert.ToString(n);
                }
                LblCluster[n].Text = wcname;
                groupInfo.Controls.Add(LblCluster[n]);
                LblCluster[n].BringToFront();


                lblInfoC[n] = new System.Windows.Forms.Label();
                lblInfoC[n].Size = new System.Drawing.Size(60, 20);
                lblInfoC[n].Location = new Point(x_val + 42, removeCheck[n].Location.Y + 1);
                lblInfoC[n].BackColor = this.BackColor;
                lblInfoC[n].ForeColor = System.Drawing.Color.Black;
                lblInfoC[n].BorderStyle = BorderStyle.None;
                lblInfoC[n].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                lblInfoC[n].Text = "N" + n + ": " + Convert.ToString(DataAq.Clusterinfo[n].members);
                // Member counts stay hidden until ClusterData fills the slot, or until LoadCluster
                // shows the slot 0 count.
                lblInfoC[n].Visible = false;
                lblInfoC[n].BringToFront();
                groupInfo.Controls.Add(lblInfoC[n]);
                groupInfo.SendToBack();
            }

            // endupdate marks the panel as built; Showradio1_CheckedChanged clears it before
            // calling here.
            endupdate = 1;

        }
        #endregion "UpdateInfoCluster"

        #region "removeCheck_CheckedChanged"
        /// <summary>
        /// Keeps ClusterSelect and SelectedClusterNumber in step with the row check boxes;
        /// RemovClusterbutton_Click and RemoveCluster read both to pick the slot to remove.
        /// </summary>
        private void removeCheck_CheckedChanged(object sender, System.EventArgs e) {
            int found = 0;

            CheckBox temp = (System.Windows.Forms.CheckBox)sender;
            if (sender is System.Windows.Forms.CheckBox) {
                temp = ((System.Windows.Forms.CheckBox)(sender));
            }

            // A box is matched to its slot by its Y position, not by reference. Only slots 1 to
            // the last one in use are searched, so the row for slot 0 is never matched.
            for (int un = 1; un <= DataAq.ClusterNumbers + numremoveC && found == 0; un++) {
                if (temp.Location.Y == removeCheck[un].Location.Y) {
                    found = 1;
                    // Checked true here means the box is being cleared, so the slot is deselected;
                    // an unchecked box is being ticked, so the slot is selected. Example: ticking
                    // slot 4 sets ClusterSelect[4] to 1 and raises the count by one.
                    if (temp.Checked) {
                        ClusterSelect[un] = 0;
                        SelectedClusterNumber -= 1;
                    } else {
                        ClusterSelect[un] = 1;
                        SelectedClusterNumber += 1;
                    }
                }
            }
        }
        #endregion "removeCheck_CheckedChanged"

        #region "RemoveCluster"
        /// <summary>
        /// Removes only the lowest-numbered selected slot. It erases the outline, returns the
        /// slot's samples to slot 0 and hides its row. The slot is marked Remove so
        /// addClusterCommand_Click or addClusterMenu_Click can hand it out again.
        /// </summary>
        private void RemoveCluster() {

            int n;
            int j = 0;
            int x, y;

            // The work runs only while irefresh is 0 and holds it at 1 meanwhile; ClusterData
            // holds the same flag while it sorts. irefresh is set back to 0 on exit in either
            // case.
            if (irefresh == 0) {
                irefresh = 1;
                for (n = 1; n <= DataAq.ClusterNumbers + numremoveC && j == 0; n++) {

                    if (ClusterSelect[n] == 1) {
                        // Outline points from index 1 to PointCurveNumber - 2 are painted over in
                        // pink, each with a short vertical and a short horizontal stroke, and only
                        // while the drawing's rendering origin is (0, 0).
                        for (int cn = 1; cn < DataAq.Clusterinfo[n].PointCurveNumber - 1; cn++) {

                            if (gCluster.RenderingOrigin.IsEmpty) {
                                gCluster.DrawLine(new Pen(Color.Pink), DataAq.Clusterinfo[n].Xcureve[cn], DataAq.Clusterinfo[n].Ycureve[cn],
                                    DataAq.Clusterinfo[n].Xcureve[cn], DataAq.Clusterinfo[n].Ycureve[cn] + 1);
                                gCluster.DrawLine(new Pen(Color.Pink), DataAq.Clusterinfo[n].Xcureve[cn], DataAq.Clusterinfo[n].Ycureve[cn],
                                DataAq.Clusterinfo[n].Xcureve[cn] + 1, DataAq.Clusterinfo[n].Ycureve[cn]);
                            }
                        }

                        // numremoveC rises as ClusterNumbers falls, so their sum stays at the
                        // highest slot index in use. Example: with slots 1 to 4 active, removing
                        // slot 3 gives ClusterNumbers 3 and numremoveC 1, and the sum is still 4.
                        numremoveC += 1;
                        DataAq.Clusterinfo[n].Remove = 1;
                        // Disabled, so a run neither sorts into it nor redraws its outline.
                        DataAq.Clusterinfo[n].Enable = 0;
                        // The removed slot's member count moves to slot 0, matching the renaming
                        // of its samples below.
                        DataAq.Clusterinfo[0].members = DataAq.Clusterinfo[0].members + DataAq.Clusterinfo[n].members;
                        DataAq.Clusterinfo[n].members = 0;
                        DataAq.Clusterinfo[n].Name = 0;
                        DataAq.Clusterinfo[n].PointCurveNumber = 0;
                        ClusterSelect[n] = 0;
                        SelectedClusterNumber -= 1;

                        // Every sample named for this slot is renamed 0 and redrawn in black at
                        // its truncated feature position.
                        for (int k = 0; k < DataAq.SampleNumbers; k++) {
                            if (DataAq.NameCluster[k] == n) {
                                x = (int)DataAq.FeaturesToClustering[0][k];
                                y = (int)DataAq.FeaturesToClustering[1][k];
                                DataAq.NameCluster[k] = 0;
                                if (gCluster.RenderingOrigin.IsEmpty)
                                    gCluster.DrawLine(new Pen(Color.Black), x, y, x, y + 1);
                            }
                        }


                        picBoxC[n].Visible = false;
                        LblCluster[n].Visible = false;
                        lblInfoC[n].Visible = false;
                        removeCheck[n].Visible = false;
                        removeCheck[n].Checked = false;
                        DataAq.ClusterNumbers = DataAq.ClusterNumbers - 1;
                        // j stops the outer loop after one slot.
                        j = 1;
                    }
                }
                ClusteringPicBox.Image = bCluster;
            }
            irefresh = 0;
        }
        #endregion "RemoveCluster"

        /// <summary>
        /// Leaves pen mode: clears the pen and mouse-button state and restores the default cursor.
        /// </summary>
        private void CancelCommand_Click(object sender, System.EventArgs e) {
            DataAq.MouseButtonForPen = 0;
            DataAq.PenSelect = 0;
            ClusteringPicBox.Cursor = Cursors.Default;
        }

        #region "ClusterData"
        /// <summary>
        /// Sorts samples into slot CNumber by the bounding rectangle of its outline, not by the
        /// outline's exact shape, then colours the members and updates the slot's row. Every sample
        /// inside the rectangle is renamed CNumber, whatever slot held it before.
        /// </summary>
        public void ClusterData(int CNumber) {

            DataAq.Clusterinfo[CNumber].members = 0;

            int sample, m;
            int X, Y;

            // Sentinels seed the search. The four DataAq pen bounds are overwritten and left
            // holding this slot's box.
            DataAq.MaxXPen = -10000; DataAq.MaxYPen = -10000;
            DataAq.MinXPen = 100000; DataAq.MinYPen = 10000;

            // The loop includes index PointCurveNumber, one past the last point, which fits the
            // count + 1 sizing used in LoadCluster. Zero coordinates are skipped for the minima,
            // so they do not pull the box to the axis; they are not skipped for the maxima.
            for (m = 0; m <= DataAq.Clusterinfo[CNumber].PointCurveNumber; m++) {
                if (DataAq.Clusterinfo[CNumber].Xcureve[m] < DataAq.MinXPen && DataAq.Clusterinfo[CNumber].Xcureve[m] != 0)
                    DataAq.MinXPen = DataAq.Clusterinfo[CNumber].Xcureve[m];
                if (DataAq.Clusterinfo[CNumber].Ycureve[m] < DataAq.MinYPen && DataAq.Clusterinfo[CNumber].Ycureve[m] != 0)
                    DataAq.MinYPen = DataAq.Clusterinfo[CNumber].Ycureve[m];
                if (DataAq.Clusterinfo[CNumber].Xcureve[m] > DataAq.MaxXPen)
                    DataAq.MaxXPen = DataAq.Clusterinfo[CNumber].Xcureve[m];
                if (DataAq.Clusterinfo[CNumber].Ycureve[m] > DataAq.MaxYPen)
                    DataAq.MaxYPen = DataAq.Clusterinfo[CNumber].Ycureve[m];
            }

            DataAq.Clusterinfo[CNumber].MinX = DataAq.MinXPen;
            DataAq.Clusterinfo[CNumber].MinY = DataAq.MinYPen;
            DataAq.Clusterinfo[CNumber].MaxX = DataAq.MaxXPen;
            DataAq.Clusterinfo[CNumber].MaxY = DataAq.MaxYPen;
            // Enable 1 lets a run sort into this slot; RemoveCluster clears it.
            DataAq.Clusterinfo[CNumber].Enable = 1;

            // irefresh holds 1 while sorting, so RemoveCluster does nothing in the meantime.
            irefresh = 1;
            for (sample = 0; sample < DataAq.SampleNumbers; sample++) {

                X = (int)DataAq.FeaturesToClustering[0][sample];
                Y = (int)DataAq.FeaturesToClustering[1][sample];
                // Features are truncated to int before the inclusive test. Example: for an outline
                // spanning X 10 to 30 and Y 20 to 50, a sample at (25.7, 49.9) is tested as (25,
                // 49) and joins the slot.
                if ((X <= DataAq.Clusterinfo[CNumber].MaxX) && (X >= DataAq.Clusterinfo[CNumber].MinX)
                    && (Y <= DataAq.Clusterinfo[CNumber].MaxY) && (Y >= DataAq.Clusterinfo[CNumber].MinY)) {
                    // NameCluster is grown to at least SampleNumbers before the write and is never
                    // shrunk here.
                    Array.Resize(ref DataAq.NameCluster, Math.Max(DataAq.NameCluster.Length, DataAq.SampleNumbers));
                    DataAq.NameCluster[sample] = CNumber;
                    DataAq.Clusterinfo[CNumber].members += 1;
                    // Each member is drawn as a one-pixel vertical stroke in the slot colour.
                    gCluster.DrawLine(new Pen(DataAq.ArrayClusterColor[CNumber]), (int)DataAq.FeaturesToClustering[0][sample], (int)DataAq.FeaturesToClustering[1][sample],
                        (int)DataAq.FeaturesToClustering[0][sample], (int)DataAq.FeaturesToClustering[1][sample] + 1);
                }
            }

            irefresh = 0;
            String caption = "";

            // sample holds SampleNumbers after the loop, so the slot 0 label shows the total sample
            // count.
            if (CNumber == 0) caption = "UnClustered" + Convert.ToString(sample) + ":On";
            else caption = "C" + Convert.ToString(CNumber) + ":On";

            ClusteringScope[CNumber].WriteInfoString(caption, "f" + Convert.ToString(CNumber) + ":", Color.Yellow, 3, 0, 115, 0, 8);
            ClusteringPicBox.Image = bCluster;
            // The row turns from gray to the slot colour, and its count and check box are shown.
            picBoxC[CNumber].BackColor = DataAq.ArrayClusterColor[CNumber];
            LblCluster[CNumber].BackColor = DataAq.ArrayClusterColor[CNumber]; ;
            lblInfoC[CNumber].Visible = true;
            picBoxC[CNumber].Visible = LblCluster[CNumber].Visible = removeCheck[CNumber].Visible = true;
            lblInfoC[CNumber].Text = "N" + CNumber + ":" + DataAq.Clusterinfo[CNumber].members;
        }
        #endregion "ClusterData"

        /// <summary>
        /// Each swatch click picks the slot the pen draws into next, the same value the add
        /// handlers pick by search.
        /// </summary>
        private void PicBoxColor1_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 1;
        }

        private void PicBoxColor2_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 2;
        }

        private void PicBoxColor3_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 3;
        }

        private void PicBoxColor4_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 4;
        }

        private void PicBoxColor5_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 5;
        }

        private void PicBoxColor6_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 6;
        }

        private void PicBoxColor7_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 7;
        }

        private void PicBoxColor8_Click(object sender, System.EventArgs e) {
            DataAq.PenNumColor = 8;
        }

        /// <summary>
        /// Enters pen mode and picks the slot for the next outline. It takes the lowest-numbered
        /// removed slot if any exists, with RemoveToAdd set; otherwise it takes the slot after the
        /// last active one. Example: ClusterNumbers 2 and nothing removed picks slot 3.
        /// </summary>
        private void addClusterCommand_Click(object sender, System.EventArgs e) {

            ClusteringPicBox.Cursor = Cursors.UpArrow;
            DataAq.PenSelect = 1;

            int a = 0;
            if (numremoveC > 0) {
                // The search runs from slot 0 up to the highest slot in use, and the first slot
                // with Remove set wins.
                for (int n = 0; n <= DataAq.ClusterNumbers + numremoveC && a == 0; n++) {
                    if (DataAq.Clusterinfo[n].Remove == 1) {
                        DataAq.PenNumColor = n;
                        RemoveToAdd = 1;
                        a = 1;
                    }
                }
            } else DataAq.PenNumColor = DataAq.ClusterNumbers + 1;
        }

        private void label7_Click(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Checks that some slot is selected, then calls RemoveCluster once. RemoveCluster finds
        /// the selected slot itself, so the loop here only confirms that one exists.
        /// </summary>
        private void RemovClusterbutton_Click(object sender, System.EventArgs e) {
            int removed = 0;
            if (SelectedClusterNumber == 0)
                System.Windows.Forms.MessageBox.Show("Please Select one Cluster that want to remove!");
            else {
                for (int n = 1; n <= DataAq.ClusterNumbers + numremoveC && removed == 0; n++) {
                    if (ClusterSelect[n] == 1) {
                        RemoveCluster();
                        removed = 1;
                    }
                }
            }
        }

        private void groupBox4_Enter(object sender, System.EventArgs e) {

        }

        private void groupBoxTools_Enter(object sender, System.EventArgs e) {

        }

        private void groupBox6_Enter(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Switches to sorting type 2, hiding the clustering picture, the info group and the
        /// clustering tools.
        /// </summary>
        private void Showradio2_CheckedChanged(object sender, System.EventArgs e) {
            if (Showradio2.Checked) {
                ClusteringPicBox.Visible = false;
                Showradio1.Checked = false;
                groupInfo.Visible = false;
                Clusteringgroup.Enabled = false;
                Clusteringgroup.Visible = false;
                DataAq.Sortingtype = 2;
            }
        }

        /// <summary>
        /// Returns to cluster sorting (type 1). It shows the clustering controls, resets slot 0's
        /// colour, count and name, and rebuilds the row controls through UpdateInfoCluster.
        /// </summary>
        private void Showradio1_CheckedChanged(object sender, System.EventArgs e) {
            if (Showradio1.Checked) {
                DataAq.Sortingtype = 1;
                ClusteringPicBox.Visible = true;
                Showradio2.Checked = false;
                groupInfo.Visible = true;
                Clusteringgroup.Enabled = true;
                Clusteringgroup.Visible = true;
                Scope[1].Remove(2);
                Scope[2].Remove(2);
                DataAq.Clusterdrawing = 0;
                DataAq.Clusterinfo[0].Color = DataAq.ArrayClusterColor[0];
                DataAq.Clusterinfo[0].members = 0;
                DataAq.Clusterinfo[0].Name = 0;
                endupdate = 0;
                UpdateInfoCluster(0);
            }
        }

        /// <summary>
        /// Asks acquisition to end unless RuningMode is 2, then waits on this thread, sleeping 1 ms
        /// per check, until SBscope.RunningStatus is 0. go is never cleared, so only that status
        /// ends the wait. Afterwards the buttons return to the Play state.
        /// </summary>
        private void StopeClusterbutton_Click(object sender, System.EventArgs e) {
            int go = 1;

            if (DataAq.RuningMode != 2) {
                DataAcquisition.EndAll = 1;
            }

            while (SBscope.RunningStatus != 0 && go == 1) {
                Thread.Sleep(1);
            }

            DataAq.StartDemo = 0;
            Pausebutton.Visible = false;
            Demobutton.Text = "Play";
            Demobutton.Visible = true;
            Demobutton.Enabled = true;
            Stopbutton.Enabled = false;
            NextDemobutton.Enabled = false;
            BackDemobutton.Enabled = false;
            TimeElapsedtlabel.Text = "";
        }

        #region "FastOpenForDemo"
        /// <summary>
        /// Opens a recording chosen in openFileDialog2 as the single trial of protocol 0 and starts
        /// fast playback. When clusterLoadCheck is ticked, it loads saved cluster outlines first.
        /// </summary>
        private void FastOpenButton_Click(object sender, System.EventArgs e) {

            string filename;
            string ClusterName = LoadClustertxtBox.Text;

            int n;
            int inputFsum = 0;
            int totalnum = 0;
            int totalWC1 = 0;
            int sendnum;
            int remainnum;
            int nnn;

            if (openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK) {

                DataAq.ActiveProtocol = 0;
                demo = 1;

                filename = openFileDialog2.FileName;
                DataAq.Protocol[DataAq.ActiveProtocol].RecordingFile = filename;
                // DemoFile and DemoFileReader stay open in form fields for the playback; this
                // method does not close them.
                DemoFile = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                DemoFileReader = new System.IO.BinaryReader(DemoFile);
                this.Text = "Play Demo   " + filename;

                // The sample count is the byte length divided by the bytes of a sample (PlayMode).
                // The recording time is that count divided by SampleRate, truncated to whole
                // seconds.
                DataAq.TotalTime = DemoFile.Length / (DataAq.PlayMode == 1 ? 2 : 4);
                DemoFileLenght = DemoFile.Length;
                // Example: a 96,000-byte file with PlayMode 1 holds 48,000 samples, which at
                // SampleRate 20,000 gives a RecordingTime of 2.
                DataAq.Protocol[DataAq.ActiveProtocol].RecordingTime = (uint)(DataAq.TotalTime / DataAq.SampleRate);
                // ActiveProtocol is 0 here, so the trial period equals the recording time and the
                // one trial spans the whole file.
                DataAq.Protocol[DataAq.ActiveProtocol].TrialPeriod = DataAq.Protocol[0].RecordingTime;
                DataAq.Protocol[DataAq.ActiveProtocol].TrialNumbers = 1;
                DataAq.Protocol[DataAq.ActiveProtocol].Enable = 1;
                DemoFilePositionChanged = 0;
                DataAcquisition.EndAll = 0;

                // LoadCluster runs before FastDemoStart, so outlines and names are in place when
                // playback begins.
                if (clusterLoadCheck.Checked) {
                    LoadCluster();
                    DataAq.ClusterMode = 1;
                    DataAq.FastDemoStart();
                } else {
                    DataAq.ClusterMode = 0;
                    DataAq.FastDemoStart();
                }

                Thread.Sleep(1);
                Pausebutton.Visible = true;
                Pausebutton.Enabled = true;
                Demobutton.Visible = false;
                Demobutton.Enabled = false;
                Stopbutton.Enabled = true;
                NextDemobutton.Enabled = true;
                BackDemobutton.Enabled = true;
                LblStatus.Text = ("Play Fast Demo ...");
                MessageLabel.Text = "...";
                MessageLabel.Refresh();
            } else {
                DataAq.StartDemo = 0;
                Pausebutton.Visible = false;
                Demobutton.Visible = true;
                Demobutton.Enabled = true;
                Stopbutton.Enabled = false;

            }
        }
        #endregion "FastOpenForDemo"

        #region "Load Cluster"
        /// <summary>
        /// Reads the cluster file named in LoadClustertxtBox into LoadSortingInfo and
        /// DataAq.LoadClusterName. It then enters the file's outlines into slots 3 to 8 and draws
        /// every loaded outline.
        /// </summary>
        private void LoadCluster() {
            string ClusterName = LoadClustertxtBox.Text;

            int j = 0;
            int NumbersOfClusters = 0;
            int NotClusteredPoints = 0;
            int PointCeurvenumbers;
            int n;
            int inputFsum = 0;

            // A read error is told, and nothing of the file is kept: no outline is loaded and no
            // spike takes a name from it. The file is closed either way.
            try {
                // A missing file is not treated as an error: nothing is read and NumbersOfClusters
                // stays 0, so slots 3 to 8 are all set to gray below.
                if (File.Exists(ClusterName)) {
                    FileInfo info = new FileInfo(ClusterName);
                    long FileLenght = info.Length;
                    using FileStream FileCluster = new System.IO.FileStream(ClusterName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader FileClusterReader = new System.IO.BinaryReader(FileCluster);
                    FileCluster.Position = 0;
                    // Layout, read little-endian by BinaryReader: an Int32 cluster count N and an
                    // Int32 name count. Then, for clusters 1 to N, an Int32 point count and an
                    // Int32 member count. Then each cluster's points as Int32 X, Int32 Y pairs.
                    // Last, that many Int16 names go into DataAq.LoadClusterName.
                    NumbersOfClusters = FileClusterReader.ReadInt32();
                    NotClusteredPoints = FileClusterReader.ReadInt32();

                    for (n = 1; n <= NumbersOfClusters; n++) {
                        LoadSortingInfo[n].PointCeurveNumbers = FileClusterReader.ReadInt32();
                        LoadSortingInfo[n].members = FileClusterReader.ReadInt32();
                    }

                    for (n = 1; n <= NumbersOfClusters; n++) {
                        // The arrays are sized one past the point count, and the last element is
                        // not read from the file.
                        Array.Resize(ref LoadSortingInfo[n].X, LoadSortingInfo[n].PointCeurveNumbers + 1);
                        Array.Resize(ref LoadSortingInfo[n].Y, LoadSortingInfo[n].PointCeurveNumbers + 1);
                        for (int nn = 0; nn < LoadSortingInfo[n].PointCeurveNumbers; nn++) {
                            LoadSortingInfo[n].X[nn] = FileClusterReader.ReadInt32();
                            LoadSortingInfo[n].Y[nn] = FileClusterReader.ReadInt32();
                        }
                    }

                    for (n = 0; n < NotClusteredPoints; n++) {
                        DataAq.LoadClusterName[n] = FileClusterReader.ReadInt16();
                    }

                    FileCluster.Close();
                }
            }
            catch (Exception ex) {
                j = 1;
                NumbersOfClusters = 0;
                Array.Clear(DataAq.LoadClusterName, 0, DataAq.LoadClusterName.Length);
                System.Windows.Forms.MessageBox.Show("Cluster file could not be read: " + ex.Message);
            }

            // The outlines of slots 3 to 8 are entered as drawn ones are, so that a run sorts,
            // counts, colours and redraws them. An empty slot below the last is free for Add.
            numremoveC = 0;
            lblInfoC[0].Visible = true;
            for (n = 3; n <= 8; n++) {
                // Slots beyond the file's cluster count are treated as having no points.
                int p = n <= NumbersOfClusters ? LoadSortingInfo[n].PointCeurveNumbers : 0;
                DataAq.Clusterinfo[n].Enable = 0;
                // A slot within the file's count that has no points is marked removed and counted
                // in numremoveC; a slot beyond the count is neither.
                DataAq.Clusterinfo[n].Remove = p == 0 && n <= NumbersOfClusters ? 1 : 0;
                numremoveC += DataAq.Clusterinfo[n].Remove;
                if (p > 0) {
                    // The chained assignment makes Xcureve and X0cureve refer to one cloned array,
                    // separate from LoadSortingInfo's; the same holds for Y.
                    DataAq.Clusterinfo[n].Xcureve = DataAq.Clusterinfo[n].X0cureve = (int[])LoadSortingInfo[n].X.Clone();
                    DataAq.Clusterinfo[n].Ycureve = DataAq.Clusterinfo[n].Y0cureve = (int[])LoadSortingInfo[n].Y.Clone();
                    DataAq.Clusterinfo[n].PointCurveNumber = DataAq.Clusterinfo[n].PointCurveNumber0 = p;
                    // ClusterData sorts samples into the slot, sets Enable back to 1 and colours
                    // the row.
                    ClusterData(n);
                } else {
                    picBoxC[n].BackColor = LblCluster[n].BackColor = Color.Gray;
                    lblInfoC[n].Visible = false;
                }
            }
            // Example: a file with 5 clusters in which slot 4 has no points gives numremoveC 1 and
            // ClusterNumbers 4, so their sum is 5, the highest slot. An empty or missing file
            // gives ClusterNumbers 2.
            DataAq.ClusterNumbers = Math.Max(2, NumbersOfClusters) - numremoveC;

            // The outlines of every loaded cluster, slots 1 and 2 included, are drawn as connected
            // segments in the slot colour, on top of the sample strokes ClusterData drew.
            for (n = 1; n <= NumbersOfClusters; n++) {
                for (int nn = 0; nn < LoadSortingInfo[n].PointCeurveNumbers - 1; nn++) {
                    if (gCluster.RenderingOrigin.IsEmpty)
                        gCluster.DrawLine(new Pen(DataAq.ArrayClusterColor[n]), LoadSortingInfo[n].X[nn], LoadSortingInfo[n].Y[nn],
                            LoadSortingInfo[n].X[nn + 1], LoadSortingInfo[n].Y[nn + 1]);
                }
            }

            ClusteringPicBox.Image = bCluster;

        }
        #endregion "Load Cluster"

        /// <summary>
        /// Puts the chosen path into LoadClustertxtBox, where LoadCluster reads it; the dialog is
        /// the same one FastOpenButton_Click uses.
        /// </summary>
        private void LoadClusterBrowsebutton_Click(object sender, System.EventArgs e) {
            string filename = "";
            if (openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                filename = openFileDialog2.FileName;
                LoadClustertxtBox.Text = openFileDialog2.FileName;
            }
        }

        private void clusterLoadCheck_CheckedChanged(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Picks the slot the same way as addClusterCommand_Click, but sets a pen cursor made from
        /// Resources.MyPen.
        /// </summary>
        private void addClusterMenu_Click(object sender, System.EventArgs e) {

            Cursor P = new Cursor((Resources.MyPen).Handle);
            ClusteringPicBox.Cursor = P;
            DataAq.PenSelect = 1;

            int a = 0;
            if (numremoveC > 0) {
                for (int n = 0; n <= DataAq.ClusterNumbers + numremoveC && a == 0; n++) {
                    if (DataAq.Clusterinfo[n].Remove == 1) {
                        DataAq.PenNumColor = n;
                        RemoveToAdd = 1;
                        a = 1;
                    }
                }
            } else {
                DataAq.PenNumColor = DataAq.ClusterNumbers + 1;
            }
        }

        /// <summary>
        /// Moves the selected list feature onto the PC1 axis. The old PC1 feature goes back into
        /// the list and the new one leaves it, so each feature is either on an axis or in the list.
        /// </summary>
        private void PC1button_Click(object sender, System.EventArgs e) {
            for (int n = 0; n <= 12; n++) {
                if (DataAq.SortingFeatur[n].Text == FeatureslistBox.Text) {
                    FeatureslistBox.Items.Add(DataAq.SortingFeatur[DataAq.PC1].Text);
                    DataAq.PC1 = n;
                }
            }
            LblPC1.Text = FeatureslistBox.Text;
            txtScalePC1.Text = Convert.ToString(DataAq.SortingFeatur[DataAq.PC1].Scale);
            FeatureslistBox.Items.Remove(FeatureslistBox.Text);
        }

        /// <summary>
        /// Does the same as PC1button_Click for the PC2 axis.
        /// </summary>
        private void PC2button_Click(object sender, System.EventArgs e) {
            for (int n = 0; n <= 12; n++) {
                if (DataAq.SortingFeatur[n].Text == FeatureslistBox.Text) {
                    FeatureslistBox.Items.Add(DataAq.SortingFeatur[DataAq.PC2].Text);
                    DataAq.PC2 = n;
                }
            }
            LblPC2.Text = FeatureslistBox.Text;
            txtScalePC1.Text = Convert.ToString(DataAq.SortingFeatur[DataAq.PC1].Scale);
            FeatureslistBox.Items.Remove(FeatureslistBox.Text);
        }

        /// <summary>
        /// Swaps the two axis features; the list needs no change because both features stay on
        /// axes.
        /// </summary>
        private void inversbutton_Click(object sender, System.EventArgs e) {
            int temp = DataAq.PC2;
            DataAq.PC2 = DataAq.PC1;
            DataAq.PC1 = temp;
            LblPC1.Text = DataAq.SortingFeatur[DataAq.PC1].Text;
            LblPC2.Text = DataAq.SortingFeatur[DataAq.PC2].Text;
        }

        private void ClusteringPicBox_Click(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Turns the WC mode on or off together with slots 1 and 2, the two WC slots.
        /// </summary>
        private void WincheckBox_CheckedChanged(object sender, System.EventArgs e) {
            if (WincheckBox.Checked) {
                DataAq.WinCluster = 1;
                DataAq.Clusterinfo[1].Enable = 1;
                DataAq.Clusterinfo[2].Enable = 1;
            } else {
                DataAq.WinCluster = 0;
                DataAq.Clusterinfo[1].Enable = 0;
                DataAq.Clusterinfo[2].Enable = 0;
            }
        }
    }
}

/*
 * Runs the form's tank setup, monitor, sensor override and history screens. Button and combo
 * events switch which panels are visible. Text-box events check numeric input against the
 * LowBounds and HighBounds arrays, then write the unit-converted value into MTData.TempTank, the
 * working copy that SetTempTank loads from a stored tank. Saving calls save_tank_data and
 * MTData.write_app_setup and rebuilds both monitors. The override dialog packs its fields into the
 * selected sensor's shadow byte buffer, sends them and adds a row to sensorStatusList, which
 * SensorStatusTimer_Tick then recolours from that sensor's last event. Fields such as TSTankIndex,
 * AddFlag, MFactor, VFactor and the drag-offset arrays carry state from one handler to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Text.RegularExpressions;
using System.Drawing;
using System.Threading;
using System.Security.Cryptography;
using GizmoPrintUtility;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using System.CodeDom.Compiler;

namespace MultiTankApp
{
    public partial class MultiTankApp : Form
    {
		#region "General Events"
		private void butUpdate_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Switches to the monitor screen. It starts the status timer, hides the setup panels and
        /// shows either the graphic panel or the text frame, depending on visualDisplay.
        /// </summary>
        private void butMonitor_Click(object sender, EventArgs e)
        {
            SensorStatusTimer.Start();
            panTankSetup.Visible = false;
            panDisplayControl.Visible = false;
            if (visualDisplay)
            {
                panMonFrame.Visible = false;
                monitorVisualPanel.Visible = true;
            }
            else
            {
                panMonFrame.Visible = true;
                monitorVisualPanel.Visible = false;
            }

            switchDisplayBut.Visible = true;
            butSensorOverride.Visible = true;
            butEmailSetup.Visible = true;
            lblEditDisplay.Visible = false;

            // update tab
            lblScreenTitle.Text = "Site Monitor";
            // Column headers are saved and the setup written before both monitors are rebuilt and
            // update_col_header runs. Clearing the flag first means later visits skip this block
            // until something sets it again.
            if (SaveColHeaderFlag == true)
            {
                SaveColHeaderFlag = false;
                save_col_headers();

                MTData.write_app_setup();
                
                build_monitor();
                build_visual_monitor();

                update_col_header();
            }
            // The history panels are hidden here because viewHistory_Click leaves them visible.
            PanHistory.Visible = false;
            PanHistoryHeader.Visible = false;
            
                update_on_startup();
            Resize_Form();
        }


        /// <summary>
        /// The combo index is used directly as the tank index. Choosing a name leaves add mode and
        /// copies that stored tank into TempTank, so the type labels and fields show its saved
        /// values and discard any unsaved edits.
        /// </summary>
        private void cboTSName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            TSTankIndex = cboTSName.SelectedIndex;
            AddFlag = false;
            MTData.SetTempTank(TSTankIndex);
            
            select_tank_type_labels(MTData.TempTank.TankType);
            Update_fields(TSTankIndex);
        }


        /// <summary>
        /// Saves the working tank. In add mode the tank count is raised and TSTankIndex becomes
        /// AddTankIndex before saving. Then the name combo is refilled up to the new count, the new
        /// tank is selected and its SensorEvent entry is set to EventAvailable 0.
        /// </summary>
        private void butSaveTank_Click(object sender, EventArgs e)
        {
            if (AddFlag)
            {
 
                    // Example: with 3 tanks and AddTankIndex 3, TankCount becomes 4, the combo
                    // lists 4 names and index 3 is selected.
                    MTData.TankCount++;
                    TSTankIndex = AddTankIndex;
                
                save_tank_data(TSTankIndex);
                cboTSName.Items.Clear();
                for (int i = 0; i < MTData.TankCount; i++)
                {
                    cboTSName.Items.Add(MTData.TankSetup[i].TankName);
                }
                cboTSName.SelectedIndex = TSTankIndex;
                MTData.SensorEvent[TSTankIndex].EventAvailable = 0;
            }
            else
            {
                save_tank_data(TSTankIndex);
            }

            // Both branches write the setup, leave add mode, rebuild the sensor list and both
            // monitors, redisplay the fields and refresh the shown tank count.
            MTData.write_app_setup();

            AddFlag = false;
            init_tank_sensor_list();

            build_monitor();
            build_visual_monitor();
            Update_fields(TSTankIndex);
            txtCurrentTankCount.Text = MTData.TankCount.ToString();

        }

       
        /// <summary>
        /// Cancels edits by reloading TempTank from the stored tank at TSTankIndex. In add mode the
        /// combo selection, which butAddTank_Click cleared to -1, is restored first.
        /// </summary>
        private void butSensorCancel_Click(object sender, EventArgs e)
        {
            if (AddFlag)
            {
                cboTSName.SelectedIndex = TSTankIndex;
                AddFlag = false;
            }
            MTData.SetTempTank(TSTankIndex);

            Update_fields(TSTankIndex);
        }


        #endregion
        #region "Tank Setup"

        /// <summary>
        /// Capture keypress during textbox input
        /// </summary>
        /// <param name="tb">current textbox</param>
        /// <param name="e">key pressed</param>
        /// <param name="id">which textbox</param>
        private void keyPressAbstraction(TextBox tb, KeyPressEventArgs e, int id)
        {
            // Builds the text as it would read after this key, with the selection removed and the
            // character inserted at the caret. The key is refused when that text does not parse or
            // falls outside LowBounds[id] to HighBounds[id].
            int pos = tb.SelectionStart;
            String tbString = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength);

            char locChar = e.KeyChar;
            // Control keys such as backspace pass without any check.
            if (Char.IsControl(locChar))
            {
                e.Handled = false;
                return;
            }
            // A first '.' or '-' passes without a range check, because a lone point or sign cannot
            // parse yet. A second one reaches the digit test below, is below '0' and is refused.
            if (locChar == '.' && tbString.IndexOf('.') < 0)
            {
                e.Handled = false;
                return;
            }

            // added for negative numbers
            if (locChar == '-' && tbString.IndexOf('-') < 0)
            {
                e.Handled = false;
                return;
            }

            if (locChar < '0' || locChar > '9')
            {
                e.Handled = true;
                return;
            }
            if (locChar != 13)
                tbString = tbString.Insert(pos, locChar.ToString());

            // used to limit the number

            if (tbString.Length <= 1)
                return;

            // Example: with bounds 0 to 100 and the text "12" with the caret at the end, typing
            // '5' gives "125", which is refused. A single character in an otherwise empty box
            // skips the range test because of the length check above.
            double tbValue;
            // LowBounds and HighBounds are indexed by id, so each caller's id picks its limits. A
            // minus sign that is not in front makes the text no number, which is refused too.
            if (!double.TryParse(tbString, out tbValue) || tbValue < LowBounds[id] || tbValue > HighBounds[id])
            {
                MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// Check to see if this textbox is an entered valid number
        /// </summary>
        /// <param name="locStr">indicator text</param>
        /// <param name="e">event</param>
        private bool leaveAbstraction(string locStr, EventArgs e, int id)
        {
            // Checks the whole text when focus leaves. It returns true only for a number within
            // LowBounds[id] to HighBounds[id]. Empty or non-numeric text makes double.Parse throw,
            // and that case, like an out-of-range value, shows the error and returns false.
            bool status = false;
            try
            {
                double tbValue = double.Parse(locStr);
                if (tbValue < LowBounds[id] || tbValue > HighBounds[id])
                {
                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                }
                else
                    status = true;
            }
            catch
            {
                MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
            }
            return status;
        }

        private void txtTSDiameterWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSDiameterWidth, e, 0);
        }

        private void txtTSDiameterWidth_Leave(object sender, EventArgs e)
        {
            // A refused value is replaced by "000", so the parse below always succeeds and stores
            // 0.
            if (!leaveAbstraction(txtTSDiameterWidth.Text, e, 0))
                txtTSDiameterWidth.Text = "000";

            // TempTank holds the entered value divided by MFactor. With Feet selected (MFactor
            // 1/12), an entry of 2 is stored as 24.
            MTData.TempTank.TankDiameterWidth = double.Parse(txtTSDiameterWidth.Text) / MFactor;

            
            // Capacity is recomputed from all three dimensions and the tank type after each
            // dimension edit. Capacity times VFactor gives the shown volume. The "#.0" format has
            // no required integer digit, so a capacity of 0 shows as ".0".
            MTData.TempTank.TankCapacity = MTData.calculate_tank_capacity(MTData.TempTank.TankDiameterWidth,
                MTData.TempTank.TankLengthHeight, MTData.TempTank.TankDepth, MTData.TempTank.TankType);
            txtMaxVolume.Text = (MTData.TempTank.TankCapacity * VFactor).ToString("#.0");
        }

        private void txtTSLengthHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSLengthHeight, e, 1);
        }
        private void txtTSLengthHeight_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSLengthHeight.Text, e, 1))
                txtTSLengthHeight.Text = "000";

            // Same conversion as the width box: divide by MFactor, then recompute and show the
            // capacity.
            MTData.TempTank.TankLengthHeight = double.Parse(txtTSLengthHeight.Text) / MFactor;

            

            MTData.TempTank.TankCapacity = MTData.calculate_tank_capacity(MTData.TempTank.TankDiameterWidth,
                MTData.TempTank.TankLengthHeight, MTData.TempTank.TankDepth, MTData.TempTank.TankType);
            txtMaxVolume.Text = (MTData.TempTank.TankCapacity * VFactor).ToString("#.0");

        }

        private void txtTSDepth_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSDepth, e, 1);
        }
        private void txtTSDepth_Leave(object sender, EventArgs e)
        {
            // Depth is checked against the bounds at index 11 when focus leaves.
            if (!leaveAbstraction(txtTSDepth.Text, e, 11))
                txtTSDepth.Text = "000";

            // Depth only counts toward capacity for the shapes that use it. The type handler hides
            // this box for cylinders.
            MTData.TempTank.TankDepth = double.Parse(txtTSDepth.Text) / MFactor;
            
            MTData.TempTank.TankCapacity = MTData.calculate_tank_capacity(MTData.TempTank.TankDiameterWidth,
                MTData.TempTank.TankLengthHeight, MTData.TempTank.TankDepth, MTData.TempTank.TankType);
            txtMaxVolume.Text = (MTData.TempTank.TankCapacity * VFactor).ToString("#.0");

        }

        /// <summary>
        /// Sets the level maximum and the range at minimum level to max, then pulls the alarm and
        /// warning limits back inside it. An alarm minimum at or above max becomes max/5 and a
        /// warning minimum at or above max becomes 0. Either maximum above max becomes max.
        /// Example: max 100 with an alarm minimum of 120 gives 20.0. All four limit boxes must hold
        /// parseable numbers or double.Parse throws.
        /// </summary>
        private void ChangeMaxes(double max)
        {
            txtTSLevelMax.Text = max.ToString("#.0");
            txtTSRatLevelMin.Text = max.ToString("#.0");

            if (double.Parse(txtTSAlarmMin.Text) >= max)
            {
                txtTSAlarmMin.Text = (max / 5.0).ToString("#.0");
            }
            if (double.Parse(txtTSAlarmMax.Text) > max)
            {
                txtTSAlarmMax.Text = max.ToString("#.0");
            }

            if (double.Parse(txtTSWarningMin.Text) >= max)
            {
                txtTSWarningMin.Text = 0.0.ToString("#.0");
            }
            if (double.Parse(txtTSWarningMax.Text) > max)
            {
                txtTSWarningMax.Text = max.ToString("#.0");
            }


        }

        private void txtTSLevelMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSLevelMin, e, 2);
        }

        private void txtTSLevelMin_Leave(object sender, EventArgs e)
        {
            // Same validate, reset-to-"000" and divide-by-MFactor pattern as the dimension boxes,
            // but without a capacity update.
            if (!leaveAbstraction(txtTSLevelMin.Text, e, 2))
                txtTSLevelMin.Text = "000";

            MTData.TempTank.TankLevelMin = double.Parse(txtTSLevelMin.Text) / MFactor;
        }

        private void txtTSRatLevelMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSRatLevelMin, e, 3);

        }

        private void txtTSRatLevelMin_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSRatLevelMin.Text, e, 3))
                txtTSRatLevelMin.Text = "000";

            MTData.TempTank.RangeAtLevelMin = double.Parse(txtTSRatLevelMin.Text) / MFactor;
        }

        private void txtTSAlarmMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSAlarmMin, e, 4);
        }

        private void txtTSAlarmMin_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSAlarmMin.Text, e, 4))
                txtTSAlarmMin.Text = "000";

            MTData.TempTank.TankAlarmMin = double.Parse(txtTSAlarmMin.Text) / MFactor;
        }

        private void txtTSWarningMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSWarningMin, e, 9);
        }

        private void txtTSWarningMin_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSWarningMin.Text, e, 9))
                txtTSWarningMin.Text = "000";

            MTData.TempTank.TankWarningMin = double.Parse(txtTSWarningMin.Text) / MFactor;
        }

        private void txtTSLevelMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSLevelMax, e, 6);
        }

        private void txtTSLevelMax_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSLevelMax.Text, e, 6))
                txtTSLevelMax.Text = "000";

            MTData.TempTank.TankLevelMax = double.Parse(txtTSLevelMax.Text) / MFactor;
            
        }

        private void txtTSRatLevelMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtPark, e, 7);
        }

        private void txtTSRatLevelMax_Leave(object sender, EventArgs e)
        {

        }

        private void txtTSAlarmMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSAlarmMax, e, 8);
        }

        private void txtTSAlarmMax_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSAlarmMax.Text, e, 8))
                txtTSAlarmMax.Text = "000";

            MTData.TempTank.TankAlarmMax = double.Parse(txtTSAlarmMax.Text) / MFactor;
        }

        private void txtTSWarningMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtTSWarningMax, e, 9);
        }

        private void txtTSWarningMax_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtTSWarningMax.Text, e, 9))
                txtTSWarningMax.Text = "000";

            MTData.TempTank.TankWarningMax = double.Parse(txtTSWarningMax.Text) / MFactor;
        }

        private void txtBatThreshold_KeyPress(object sender, KeyPressEventArgs e)
        {
            keyPressAbstraction(txtBatThreshold, e, 10);
        }

        /// <summary>
        /// The battery threshold is only validated here. Its value is not copied into TempTank by
        /// this handler.
        /// </summary>
        private void txtBatThreshold_Leave(object sender, EventArgs e)
        {
            if (!leaveAbstraction(txtBatThreshold.Text, e, 10))
                txtBatThreshold.Text = "000";
        }

        /// <summary>
        /// Sets MFactor, the divisor used when storing entered lengths: Inches 1, Feet 1/12, Meters
        /// a fixed factor. An item not listed keeps the previous MFactor. The unit index is stored
        /// in TempTank and Update_fields then runs for the current tank.
        /// </summary>
        private void cboTSUnits_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var selected = (sender as ComboBox).SelectedItem as string;

            switch (selected)
            {
                case "Inches":
                    MFactor = 1;
                    break;
                case "Feet":
                    MFactor = 1/12.0;
                    break;
                case "Meters":
                    MFactor = 0.025400000025908;
                    break;
                default:
                    break;
            }
            MTData.TempTank.TankMeasrureUnits = cboTSUnits.SelectedIndex;

            Update_fields(TSTankIndex);
            
        }

        /// <summary>
        /// Sets VFactor, the multiplier from TankCapacity to the shown volume, and picks the
        /// matching unit label from volume_units_text. An item not listed keeps both unchanged. The
        /// stored index is read from cboTSVolumeUnits.
        /// </summary>
        private void cboTSVolume_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var selected = (sender as ComboBox).SelectedItem as string;

            switch (selected)
            {
                case "Gallons":
                    VFactor = 0.00432900433;
                    lblVolUnits.Text = volume_units_text[0];
                    break;
                case "Liters":
                    VFactor = 0.0163871;
                    lblVolUnits.Text = volume_units_text[1];
                    break;
                case "Cubic Feet":
                    VFactor = 0.0005787049750289351;
                    lblVolUnits.Text = volume_units_text[2];
                    break;
                default:
                    break;
            }

            MTData.TempTank.TankVolUnits = cboTSVolumeUnits.SelectedIndex;

            Update_fields(TSTankIndex);
        }

        /// <summary>
        /// Only opens the confirmation popup. The removal itself is in complete_DeleteTank, which
        /// acts only on a result of 1.
        /// </summary>
        private void butDeleteTank_Click(object sender, EventArgs e)
        {
            CommServ.PopUps.popup_dialog("Delete Tank", "Are You Sure?", true);
        }
        /// <summary>
        /// Deletes the current tank only when result is 1 and more than one tank exists, so one
        /// tank always remains. When the deleted tank was the last one, the index steps back:
        /// deleting index 2 of 3 leaves TankCount 2 and TSTankIndex 1. The combo is then rebuilt,
        /// the setup written, TempTank reloaded from the new index and one tank removed from the
        /// visual panel before both monitors are rebuilt.
        /// </summary>
        public void complete_DeleteTank(int result)
        {
            if (result == 1 && MTData.TankCount > 1)
            {
                MTData.delete_tank(TSTankIndex);
                MTData.TankCount--;

                if (TSTankIndex >= MTData.TankCount)
                {
                    TSTankIndex = MTData.TankCount - 1;
                }

                cboTSName.Items.Clear();
                for (int i = 0; i < MTData.TankCount; i++)
                {
                    cboTSName.Items.Add(MTData.TankSetup[i].TankName);
                }

                cboTSName.SelectedIndex = TSTankIndex;

                MTData.write_app_setup();
                init_tank_sensor_list();

                MTData.SetTempTank(TSTankIndex);

                Update_fields(TSTankIndex);

                VisualDataPanel.RemoveTank();

                build_monitor();
                build_visual_monitor();

                txtCurrentTankCount.Text = MTData.TankCount.ToString();

            }
            else if (result == 1)
            {
                MessageBox.Show("Cannot delete the last tank", "Error", MessageBoxButtons.OK);
            }
            return;
        }

        /// <summary>
        /// Enters add mode and clears the combo selection. butSaveTank_Click and
        /// butSensorCancel_Click read AddFlag to finish or undo the add.
        /// </summary>
        private void butAddTank_Click(object sender, EventArgs e) 
        {
            AddFlag = true;
            cboTSName.SelectedIndex = -1;
            add_tank();
        }

        private void cboAlarmOn_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        internal void butHelpDocs_Click(object sender, EventArgs e)
        {
            // The open dialog lists only PDF files in the documents folder next to the executable.
            // The chosen file is passed to Process.Start, which opens it with its associated
            // program.
            dilgHelpDocs.Title = "Select document to view";
            dilgHelpDocs.InitialDirectory = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "RENMEZA Documents";
            dilgHelpDocs.Filter = "Help File (*.pdf)|*.pdf";
            dilgHelpDocs.FileName = "";

            if (dilgHelpDocs.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                System.Diagnostics.Process.Start(dilgHelpDocs.FileName);
            }
        }

        /// <summary>
        /// Relabels the dimension boxes for the chosen shape. Rectangles use width, height and a
        /// visible depth box; both cylinder types use diameter and hide depth. Matching is by
        /// substring. An item matching none of the three leaves the labels as they were, but its
        /// index is still stored as the tank type.
        /// </summary>
        private void cboTSType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var selected = (sender as ComboBox).SelectedItem as string;

            if (selected.Contains("Rectangle"))
            {
                lblDiaWidth.Text = "Width";
                lblLenHeight.Text = "Height";
                lblDepth.Visible = true;
                txtTSDepth.Visible = true;
            }
            else if (selected.Contains("Vertical Cylinder"))
            {
                lblDiaWidth.Text = "Diameter";
                lblLenHeight.Text = "Height";
                lblDepth.Visible = false;
                txtTSDepth.Visible = false;
            }
            else if (selected.Contains("Horizontal Cylinder"))
            {
                lblDiaWidth.Text = "Diameter";
                lblLenHeight.Text = "Length";
                lblDepth.Visible = false;
                txtTSDepth.Visible = false;
            }

            MTData.TempTank.TankType = cboTSType.SelectedIndex;

            Update_fields(TSTankIndex);

        }
        #endregion

        #region "Sensor Status"

        /// <summary>
        /// FillPressed holds the point inside the panel where the drag started. It is set only
        /// while it is (0,0), meaning no drag is in progress, and MouseUp resets it.
        /// </summary>
        private void panFillModeSet_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                panFillModeSet.BringToFront();

                if (FillPressed[0] == 0 && FillPressed[1] == 0)
                {
                    FillPressed[0] = e.X;
                    FillPressed[1] = e.Y;
                }
            }

        }

        private void panFillModeSet_MouseUp(object sender, MouseEventArgs e)
        {
            FillPressed[0] = 0;
            FillPressed[1] = 0;
        }

        /// <summary>
        /// Keeps the grab point under the cursor: new location = old location + cursor - grab
        /// point. Example: grabbed at (10,5) with the cursor now at (14,5), the panel moves 4
        /// pixels right.
        /// </summary>
        private void panFillModeSet_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X + panFillModeSet.Location.X - FillPressed[0],
                                     e.Y + panFillModeSet.Location.Y - FillPressed[1]);
                panFillModeSet.Location = p;
            }
        }




        /// <summary>
        /// Same drag scheme as the fill-mode panel, using the StatusPressed offsets.
        /// </summary>
        private void panSensorStatus_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X + panSensorStatus.Location.X - StatusPressed[0],
                    e.Y + panSensorStatus.Location.Y - StatusPressed[1]);
                panSensorStatus.Location = p;
            }
        }

        private void panSensorStatus_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                panSensorStatus.BringToFront();
                if (StatusPressed[0] == 0 && StatusPressed[1] == 0)
                {
                    StatusPressed[0] = e.X;
                    StatusPressed[1] = e.Y;
                }
            }
        }

        private void panSensorStatus_MouseUp(object sender, MouseEventArgs e)
        {
            StatusPressed[0] = 0;
            StatusPressed[1] = 0;
        }

        /// <summary>
        /// This panel shares the StatusPressed offsets with panSensorStatus, and a MouseUp on
        /// either panel clears them.
        /// </summary>
        private void panSelectSensor_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X + panSelectSensor.Location.X - StatusPressed[0],
                    e.Y + panSelectSensor.Location.Y - StatusPressed[1]);
                panSelectSensor.Location = p;
            }
        }

        private void panSelectSensor_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                panSelectSensor.BringToFront();
                if (StatusPressed[0] == 0 && StatusPressed[1] == 0)
                {
                    StatusPressed[0] = e.X;
                    StatusPressed[1] = e.Y;
                }
            }
        }

        private void panSelectSensor_MouseUp(object sender, MouseEventArgs e)
        {
            StatusPressed[0] = 0;
            StatusPressed[1] = 0;
        }



        #endregion"Sensor Status"
        #region"Add To List Menu"


        /// <summary>
        /// Only the first selected row is removed.
        /// </summary>
        private void RemoveFromList_Click(object sender, EventArgs e)
        {
            if (sensorStatusList.SelectedItems.Count > 0)
                sensorStatusList.Items.Remove(sensorStatusList.SelectedItems[0]);
        }


        /// <summary>
        /// Validates the override inputs, writes them into the selected sensor's shadow data and
        /// sends them, then lists the request as PENDING.
        /// </summary>
        private void butFTSave_Click(object sender, EventArgs e)
        {
            // No mode chosen, or any blank field, stops here with a popup before any parsing.
            if (cboORMode.SelectedIndex == -1 || txtORTarget.Text.Trim().Length <= 0 || txtORSampleRate.Text.Trim().Length <= 0 || txtORTimeOut.Text.Trim().Length <= 0)
            {
                CommServ.PopUps.popup_dialog("Override values cannot be empty", "Error setting Override", 6000, true);
                return;
            }

            // failMessage is set before each parse, so the catch reports the field that failed,
            // whether through a format or overflow error from Parse or through the explicit range
            // throw. Example: a sample rate of 70000 overflows UInt16.Parse and shows the
            // sample-rate message.
            string failMessage = "";
            double target;
            ushort sampleRate, timeOut;
            // try to get data from override menu
            try
            {
                failMessage = "Target must be a non-negative";
                target = Double.Parse(txtORTarget.Text);
                if (target < 0)
                    throw new System.ArgumentException();

                failMessage = "Sample rate must be a number greater than 0";
                sampleRate = UInt16.Parse(txtORSampleRate.Text);
                if (sampleRate <= 0)
                    throw new System.ArgumentException();

                failMessage = "Timeout must be a number greater than 0";
                timeOut = UInt16.Parse(txtORTimeOut.Text);
                if (timeOut <= 0)
                    throw new System.ArgumentException();
            }
            catch
            {
                CommServ.PopUps.popup_dialog(failMessage, "Error setting Override", 6000, true);
                return;
            }

            // When FMSensorIndex is below 0, nothing is sent, listed or hidden.
            if (FMSensorIndex >= 0)
            {
                _SENSOR_SHADOW sh = CommServ.SensorData.SData[FMSensorIndex];

                iSensorControl scs = sh.SensorClass;

                TimeSpan ts;

                // Only protocol 0 sensors get the packed override. Sensors on other protocols
                // still get the status panel and a list row.
                if (sh.Protocol == 0)
                {
                    // get the sleep time to properly update start time so sensor
                    // doesn't immediately return
                    ts = dtpORStartTime.Value.Subtract(new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                    double temp2 = ts.TotalSeconds;

                    int offset = scs.get_memory_offset(scs.get_map_index("Sleep Time"));
                    double lastSleep = BitConverter.ToUInt32(sh.Data, offset);

                    ts = sh.LastTime.Subtract(new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                    double aa = ts.TotalSeconds + lastSleep; // compare to

                    offset = scs.get_memory_offset(scs.get_map_index("Override Start Time"));

                    // The start time, in seconds since 2000-01-01 UTC, is reduced by
                    // CommServ.MMSATZSeconds and cut to a 32-bit integer before it is stored.
                    temp2 -= CommServ.MMSATZSeconds;

                    byte[] bufferTest = BitConverter.GetBytes((int)temp2);

                    // Starting at the Override Start Time offset, the fields follow back to back:
                    // 4-byte start, 1-byte mode, 4-byte float range, 2-byte rate, 2-byte timeout
                    // and 4-byte float target, 17 bytes in all, in BitConverter's machine byte
                    // order.
                    System.Buffer.BlockCopy(bufferTest, 0, sh.Data, offset, 4);

                    offset += 4;

                    sh.Data[offset] = (byte)cboORMode.SelectedIndex;

                    offset += 1;

                    // The range field is the tank's RangeAtLevelMin minus the target. With
                    // RangeAtLevelMin 120 and target 30, it holds 90.
                    float dataPoint = ((float)(MTData.TankSetup[FMTankIndex].RangeAtLevelMin - target));

                    bufferTest = BitConverter.GetBytes(dataPoint);
                    System.Buffer.BlockCopy(bufferTest, 0, sh.Data, offset, 4);
                    offset += 4;

                    bufferTest = BitConverter.GetBytes((ushort)sampleRate);
                    System.Buffer.BlockCopy(bufferTest, 0, sh.Data, offset, 2);
                    offset += 2;

                    bufferTest = BitConverter.GetBytes((ushort)timeOut);
                    System.Buffer.BlockCopy(bufferTest, 0, sh.Data, offset, 2);
                    offset += 2;

                    bufferTest = BitConverter.GetBytes((float)target);
                    System.Buffer.BlockCopy(bufferTest, 0, sh.Data, offset, 4);


                    // The five comma-separated names match the count of 5 passed to
                    // build_send_pac.
                    string data = "Override Start Time,Override Mode,Override Target Range (inch),Override Rate (sec),Override Timeout (sec)";
                    scs.build_send_pac(sh, 0, 5, data);
                }
                panSensorStatus.Visible = true;
                // Places the status panel at (400,400), scaled by the form's width and height
                // factors.
                panSensorStatus.Location = new Point((int)(400.0 * WidthFactor), (int)(400.0 * HeightFactor));

                // Column order is tank name, start time, mode, status. SensorStatusTimer_Tick
                // reads these columns by index 0, 1 and 3 and parses column 1 back with
                // DateTime.Parse.
                string[] itemToAdd = new string[] { MTData.TankSetup[FMTankIndex].TankName, dtpORStartTime.Value.ToString(), cboORMode.SelectedItem.ToString(), "PENDING" };
                sensorStatusList.Items.Add(new System.Windows.Forms.ListViewItem(itemToAdd));

                panFillModeSet.SendToBack();
                panFillModeSet.Visible = false;
                
                
            }

        }

        private void butATCancel_Click(object sender, EventArgs e)
        {
            panFillModeSet.Visible = false;
        }
        #endregion"Add To List Menu"

        /// <summary>
        /// Returns the value for e.Handled, where false lets the key through. Control keys pass. A
        /// digit passes only if the text, with the selection replaced and the digit inserted at the
        /// caret, parses to at most maxValue. Every other character, including '.', returns true
        /// and is blocked, so these boxes take whole numbers only. Example: with maxValue 300 and
        /// the text "30", '0' makes 300 and is accepted, while '1' makes 301 and is refused.
        /// </summary>
        private bool check_txtNumeric(TextBox tb, char locChar, int maxValue)
        {
            bool isHandled = true;
            int pos = tb.SelectionStart;

            // get entire value to check for out of bounds
            String tbString = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength);

            if (Char.IsControl(locChar))
            {
                isHandled = false;
            }
            else if (locChar >= '0' && locChar <= '9')
            {
                tbString = tbString.Insert(pos, locChar.ToString());
                // if new value in bounds, allow new value
                if (uint.Parse(tbString) <= maxValue)
                {
                    isHandled = false;
                }
                else
                {
                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                    isHandled = true;
                }
            }

            return isHandled;
        }

        private void txtORTimeOut_Leave(object sender, EventArgs e)
        {

        }

        private void txtORTimeOut_KeyPress(object sender, KeyPressEventArgs e)
        {
            // While typing, the timeout is limited to 7200.
            e.Handled = check_txtNumeric(txtORTimeOut, e.KeyChar, 7200);
        }

        private void txtORTarget_Leave(object sender, EventArgs e)
        {

        }

        private void txtORTarget_KeyPress(object sender, KeyPressEventArgs e)
        {
            // While typing, the target is limited to 300.
            e.Handled = check_txtNumeric(txtORTarget, e.KeyChar, 300);
        }

        private void dtpFillStart_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the history view only if the events CSV exists next to the executable. It hides
        /// the monitor and setup controls, loads the whole file into the grid with columns set to
        /// fill, and fills the filter box with "None" plus the categories from
        /// ReadCSV.createFilterCategories, called with a column argument of 2.
        /// </summary>
        private void viewHistory_Click(object sender, EventArgs e)
        {
            // check if RENMEZA_Events exists before computing switch to status and history screens
            if (System.IO.File.Exists(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "RENMEZA_Events.csv"))
            {
                switchDisplayBut.Visible = false;
                butSensorOverride.Visible = false;
                butEmailSetup.Visible = false;
                monitorVisualPanel.Visible = false;
                panTankSetup.Visible = false;
                panDisplayControl.Visible = false;
                panMonFrame.Visible = false;
                lblScreenTitle.Text = "View History";
                lblEditDisplay.Text = "";
                GizmoDataGrid.DataSource = ReadCSV.createDataTable(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "RENMEZA_Events.csv");
                GizmoDataGrid.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                GizmoDataGrid.TabStop = false;
                foreach (DataGridViewColumn c in GizmoDataGrid.Columns)
                {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                PanHistoryHeader.Visible = true;
                PanHistory.Visible = true;
                // Resets the interval to 0 and the filter to "None"; UpdateHistory_Click reads
                // both later.
                intervalSet.Value = 0;
                int colCount = 2;
                filterBox.Items.Clear();
                filterBox.Items.Add("None");
                filterBox.Items.AddRange(ReadCSV.createFilterCategories(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "RENMEZA_Events.csv", colCount));
                filterBox.SelectedIndex = 0;

                lblCoName.BringToFront();

                Resize_Form();
            }
            else
            {
                CommServ.PopUps.popup_dialog("There is no sensor data yet. Please configure a sensor before trying to view sensor history.", "Error", 3000, true);
            }
        }

        private void UpdateHistory_Click(object sender, EventArgs e)
        {
            
            if (System.IO.File.Exists(Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "RENMEZA_Events.csv"))
            {
                // Reloads the grid from the CSV using the from and to dates, the interval and the
                // filter. The filter "None" is passed on as null.
                this.GizmoDataGrid.DataSource = ReadCSV.createDataTable(Application.StartupPath + System.IO.Path.DirectorySeparatorChar +
                            "RENMEZA_Events.csv", fromDate.Value, toDate.Value, (int)intervalSet.Value,
                            filterBox.Text.Equals("None") ? null : filterBox.Text, 2);
                Resize_Form();
            }
            else
            {
                CommServ.PopUps.popup_dialog("There is no sensor data yet. Please configure a sensor before trying to view sensor history.", "Error", 3000, true);
            }

            

            
        }

        // close button for sensor panel
        private void butCloseSensorStatus_Click(object sender, EventArgs e)
        {

            // Closing runs both cancel buttons' Click handlers. For butATCancel this hides the
            // override panel.
            butCancelSelSensor.PerformClick();
            butATCancel.PerformClick();
            panSensorStatus.Visible = false;
        }

        private void removeSensorItem_Click(object sender, EventArgs e)
        {
            if (sensorStatusList.SelectedItems.Count > 0)
            {
                sensorStatusList.Items.Remove(sensorStatusList.SelectedItems[0]);
            }
        }

        private void butGraphHistory_Click(object sender, EventArgs e)
        {
            // Opens a separate graph window built from the grid and the tank setup array.
            GraphHistory gh = new GraphHistory(GizmoDataGrid, MTData.TankSetup);
            gh.Show();
        }

        // update status screen with based on mqtt message
        private void SensorStatusTimer_Tick(object sender, EventArgs e)
        {
            // Re-evaluates every row on each tick. Each row is matched to a sensor by tank name,
            // and its start time is parsed back from column 1. Once that sensor's LastTime is at
            // or after the start, its last event type sets the status: target reached gives
            // COMPLETED, a sample gives IN PROGRESS, a timeout gives TIMEOUT, an alarm gives
            // ALARM, and anything else gives UNKNOWN. Before that, the row shows IN PROGRESS if
            // the start has passed and PENDING if it has not.
            DateTime dt = DateTime.Now;

            if (sensorStatusList.Items.Count > 0)
            {
                int index; 
                for (int i = 0; i < sensorStatusList.Items.Count; i++)
                {
                    System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems = 
                                    sensorStatusList.Items[i].SubItems;
                    DateTime dtVal = DateTime.Parse(subItems[1].Text);
                    CommServ.SensorData.get_sensor_index_by_tankname(subItems[0].Text, out index);

                    // Example: start 10:00, now 10:05 and the sensor last heard at 09:58, so this
                    // test fails. The start is already past, so the row turns IN PROGRESS in
                    // yellow.
                    if (dtVal.CompareTo(CommServ.SensorData.SData[index].LastTime) <= 0)
                    {
                        // These four states are final. Skipping them keeps a later event from
                        // overwriting a finished request.
                        if (subItems[3].Text == "COMPLETED" || subItems[3].Text == "ALARM" || subItems[3].Text == "TIMEOUT" || subItems[3].Text == "UNKNOWN")
                        {
                            continue;
                        }

                        switch (CommServ.SensorData.SData[index].LastEventType)
                        {
                            // stable
                            case EVENT_TYPE_OVERRIDE_TARGET_REACHED:
                                subItems[3].Text = "COMPLETED";
                                sensorStatusList.Items[i].BackColor = Color.LightGreen;
                                break;
                            
                            // in progress
                            case EVENT_TYPE_OVERRIDE_SAMPLE:
                                // Text and colour are assigned only when they differ from the
                                // current values.
                                if (subItems[3].Text != "IN PROGRESS")
                                    subItems[3].Text = "IN PROGRESS";

                                if (sensorStatusList.Items[i].BackColor != Color.LightGoldenrodYellow)
                                    sensorStatusList.Items[i].BackColor = Color.LightGoldenrodYellow;

                                break;

                            // timeout
                            case EVENT_TYPE_OVERRIDE_TIMEOUT:
                                subItems[3].Text = "TIMEOUT";
                                sensorStatusList.Items[i].BackColor = Color.Moccasin;
                                break;
                            // limited
                            case EVENT_TYPE_ALARM:
                                subItems[3].Text = "ALARM";
                                sensorStatusList.Items[i].BackColor = Color.LightPink;
                                break;
                            default:
                                subItems[3].Text = "UNKNOWN";
                                sensorStatusList.Items[i].BackColor = Color.PaleVioletRed;
                                break;
                        }
                    }
                    else
                    {
                        if (dtVal.CompareTo(dt) <= 0)
                        {
                            if (subItems[3].Text != "IN PROGRESS")
                                subItems[3].Text = "IN PROGRESS";

                            if (sensorStatusList.Items[i].BackColor != Color.LightGoldenrodYellow)
                                sensorStatusList.Items[i].BackColor = Color.LightGoldenrodYellow;

                        }
                        else
                        {
                            if (subItems[3].Text != "PENDING")
                                subItems[3].Text = "PENDING";

                            if (sensorStatusList.Items[i].BackColor != Color.LightSteelBlue)
                                sensorStatusList.Items[i].BackColor = Color.LightSteelBlue;

                        }
                    }
                    

                }
            }

        }
        /// <summary>
        /// Toggles between the text and graphic monitor by flipping visualDisplay and the
        /// visibility of the three monitor containers. The button caption names the mode that a
        /// click will switch to next.
        /// </summary>
        private void switchDisplayBut_Click(object sender, EventArgs e)
        {
            visualDisplay = !visualDisplay;
            monitorVisualPanel.Visible = !monitorVisualPanel.Visible;
            panMonitor.Visible = !panMonitor.Visible;
            panMonFrame.Visible = !panMonFrame.Visible;

            if (switchDisplayBut.Text.Equals("Switch to Graphic Display"))
            {
                Resize_Form();
                Resize_Form();
                switchDisplayBut.Text = "Switch to Text Display";
            }
            else
                switchDisplayBut.Text = "Switch to Graphic Display";
        }
    }
}

/*
 * Handles the history, sensor-override and layout parts of the main form. History filter controls
 * reload the grid from the events CSV in the startup folder. The override panels take the user
 * from picking a tank to a settings panel that is prefilled from that sensor's stored data bytes.
 * Resize_Form lays out the banner, footer and title area, sets the shared panelTop, then lays out
 * at most one view, chosen by which panel is visible. Each layout pass creates new Font objects
 * and passes them to release_fonts, which disposes fonts from earlier passes once no checked
 * control holds them.
 */
using GizmoPrintUtility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MultiTankApp
{
    public partial class MultiTankApp : Form
    {
        /// <summary>
        /// Hands the grid's current table to a new PrintApp window shown modelessly, then sends
        /// this form behind it. The cast throws if DataSource holds something other than a
        /// DataTable.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            PrintApp printApp = new PrintApp((DataTable)GizmoDataGrid.DataSource);
            printApp.Show();
            this.SendToBack();
        }

        /// <summary>
        /// Reloads the grid from the events CSV using all four current filter values, so it does
        /// not matter which control changed. A filter text of "None" is passed as null, and the
        /// trailing 2 is passed to ReadCSV.createDataTable as given. The three handlers below
        /// repeat this body and differ only in their log prefix.
        /// </summary>
        private void fromDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv"))
                {
                    GizmoDataGrid.DataSource = ReadCSV.createDataTable($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv", fromDate.Value, toDate.Value, (int)intervalSet.Value, filterBox.Text.Equals("None") ? null : filterBox.Text, 2);
                    // With PanHistory as the visible view, this reaches Resize_History, which
                    // resizes the grid and its rows for the new data.
                    Resize_Form();  
                }
                else
                {
                    // When the CSV is absent, the grid is left as it was and only a popup is
                    // shown.
                    CommServ.PopUps.popup_dialog("There is no sensor data yet. Please configure a sensor before trying to view sensor history.", "Error", 3000, true);
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the comm log. If createDataTable throws, the grid
                // keeps its previous table.
                CommServ.write_commlog("CommLog", "fromDate error  " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same reload as fromDate_ValueChanged; only the log prefix differs.
        /// </summary>
        private void toDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv"))
                {
                    GizmoDataGrid.DataSource = ReadCSV.createDataTable($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv", fromDate.Value, toDate.Value, (int)intervalSet.Value, filterBox.Text.Equals("None") ? null : filterBox.Text, 2);
                    Resize_Form(); 
                }
                else
                {
                    CommServ.PopUps.popup_dialog("There is no sensor data yet. Please configure a sensor before trying to view sensor history.", "Error", 3000, true);
                }
            }
            catch (Exception ex)
            {
                CommServ.write_commlog("CommLog", "toDate error  " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same reload as fromDate_ValueChanged; only the log prefix differs.
        /// </summary>
        private void intervalSet_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv"))
                {
                    GizmoDataGrid.DataSource = ReadCSV.createDataTable($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv", fromDate.Value, toDate.Value, (int)intervalSet.Value, filterBox.Text.Equals("None") ? null : filterBox.Text, 2);
                    Resize_Form();
                }
                else
                {
                    CommServ.PopUps.popup_dialog("There is no sensor data yet. Please configure a sensor before trying to view sensor history.", "Error", 3000, true);
                }
            }
            catch (Exception ex)
            {
                CommServ.write_commlog("CommLog", "intervalSet error  " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same reload as fromDate_ValueChanged; only the log prefix differs.
        /// </summary>
        private void filterBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv"))
                {
                    GizmoDataGrid.DataSource = ReadCSV.createDataTable($"{Application.StartupPath}{Path.DirectorySeparatorChar}RENMEZA_Events.csv", fromDate.Value, toDate.Value, (int)intervalSet.Value, filterBox.Text.Equals("None") ? null : filterBox.Text, 2);
                    Resize_Form();
                }
                else
                {
                    CommServ.PopUps.popup_dialog("There is no sensor data yet. Please configure a sensor before trying to view sensor history.", "Error", 3000, true);
                }
            }
            catch (Exception ex)
            {
                CommServ.write_commlog("CommLog", "filterBox error  " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Maps a preset name to a from/to range on the two date pickers and rewrites the summary
        /// label. Every preset ends at 23:59:59 today (midnight today, plus one day, minus one
        /// second). The presets differ only in their start: midnight today, midnight yesterday, or
        /// one month, three months or one year before midnight today. An unrecognised name changes
        /// neither picker, but the label is still rewritten.
        /// </summary>
        private void processSelectedTimeComboBox(String selectedItem)
        {
            switch (selectedItem)
            {
                case "Today":
                    fromDate.Value = DateTime.Today;
                    toDate.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case "Yesterday":
                    fromDate.Value = DateTime.Today.AddDays(-1);
                    toDate.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case "Previous Month":
                    fromDate.Value = DateTime.Today.AddMonths(-1);
                    toDate.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case "Previous 3 Months":
                    fromDate.Value = DateTime.Today.AddMonths(-3);
                    toDate.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case "Previous Year":
                    fromDate.Value = DateTime.Today.AddYears(-1);
                    toDate.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case "Custom Time":
                    // The dialog opens on the current range. On OK both pickers take its times; on
                    // any other result they stay as they were. The dialog is disposed on both
                    // paths.
                    var selectTimeForm = new TimeSelectorDialog(fromDate.Value, toDate.Value);
                    if (selectTimeForm.ShowDialog() == DialogResult.OK)
                    {
                        fromDate.Value = selectTimeForm.FromTime;
                        toDate.Value = selectTimeForm.ToTime;
                        selectTimeForm.Dispose();
                    }
                    else
                    {
                        selectTimeForm.Dispose();
                    }
                    break;
            }
            // Only the date parts are shown, so a custom range with times still reads as whole
            // days here.
            selectedTimeLabel.Text = "Selected Time: " + fromDate.Value.ToShortDateString() + " - " + toDate.Value.ToShortDateString();
        }

        private void selectedTimesComboBox_IndexChanged(object sender, EventArgs e)
        {
            // Only the item's text is passed on, so the combo's entries must match the case labels
            // above exactly to select a preset.
            processSelectedTimeComboBox(selectedTimesComboBox.SelectedItem.ToString());
        }

        private void txtORSampleRate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the typed character, so any key for which
            // check_txtNumeric returns true never reaches the box. The 300 is passed as given.
            e.Handled = check_txtNumeric(txtORSampleRate, e.KeyChar, 300);
        }

        private void butSensorOverride_Click(object sender, EventArgs e)
        {
            // Centres the status panel in the form. For example, a 1200-wide form and a 600-wide
            // panel put its left edge at (1200 - 600) / 2 = 300.
            panSensorStatus.Location = new System.Drawing.Point((this.Width - panSensorStatus.Width) / 2, (this.Height - panSensorStatus.Height) / 2);
            panSensorStatus.Visible = true;
            panSensorStatus.BringToFront();
        }

        /// <summary>
        /// Fills the tank picker with the names of the first TankCount entries of TankSetup, in
        /// order, so a picker index equals a tank index; butConfirmSelSensor_Click relies on that.
        /// The selection is reset before the items are cleared so no old index carries into the new
        /// list.
        /// </summary>
        private void butAddOverride_Click(object sender, EventArgs e)
        {
            // Configure Dropdown menu like in Wifi Config -> Find Networks
            this.cbSelectSensor.SelectedIndex = -1;
            this.cbSelectSensor.Items.Clear();

            // Take stops early if TankSetup holds fewer than TankCount entries.
            cbSelectSensor.Items.AddRange(this.MTData.TankSetup
                .Take(this.MTData.TankCount)
                .Select(tank => tank.TankName).ToArray());

            // With no names, the picker panel stays hidden and only a popup is shown.
            if (cbSelectSensor.Items.Count == 0)
            {
                this.CommServ.PopUps.popup_dialog("No tanks to select from", "Error", 5000, true);
                return;
            }

            // The picker opens 80 px right of and 90 px below the status panel's corner, and
            // BringToFront puts it above the other panels.
            panSelectSensor.Location = new Point(
                    panSensorStatus.Location.X + 80,
                    panSensorStatus.Location.Y + 90
            );
            panSelectSensor.Visible = true;
            panSelectSensor.BringToFront();
        }

        private void butRemoveSensor_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in sensorStatusList.SelectedItems)
            {
                sensorStatusList.Items.Remove(item);
            }
        }

        private void butCancelSelSensor_Click(object sender, EventArgs e)
        {
            panSelectSensor.Visible = false;
        }

        /// <summary>
        /// Validates the picked tank and stores it and its sensor in the shared fields FMTankIndex
        /// and FMSensorIndex. It then prefills the fill-mode panel from the sensor's raw Data
        /// bytes, at offsets found through its SensorClass map, and swaps the picker panel for the
        /// fill-mode panel.
        /// </summary>
        private void butConfirmSelSensor_Click(object sender, EventArgs e)
        {
            if (this.cbSelectSensor.SelectedIndex == -1)
            {
                this.CommServ.PopUps.popup_dialog("Tank cannot be empty", "Error selecting Tank", 6000, true);
                return;
            }

            int sensorIndex = this.CommServ.SensorData.get_sensor_index_by_tank_index(this.cbSelectSensor.SelectedIndex);
            // A result of -1 stops the flow before either shared field changes.
            if (sensorIndex == -1)
            {
                this.CommServ.PopUps.popup_dialog("Could not find sensor associated with the selected tank", "Error selecting Tank", 6000, true);
                return;
            }

            // If we are here, everything has checked out, so we can set selected tank / sensors to be manually overridden
            this.FMTankIndex = this.cbSelectSensor.SelectedIndex;
            this.FMSensorIndex = sensorIndex;

            // Do not add to list, instead assume override, since this will remove instances of duplicates
            this.lblFillSettings.Text = this.MTData.TankSetup[FMTankIndex].TankName + " Override Settings";
            var sensorData = this.CommServ.SensorData.SData[FMSensorIndex];
            var sensorClass = sensorData.SensorClass;
            // Sleep Time is read as an unsigned 32-bit value at the offset mapped for that name.
            // BitConverter uses the machine's byte order.
            int index = sensorClass.get_memory_offset(sensorClass.get_map_index("Sleep Time"));
            double sleepTime = System.BitConverter.ToUInt32(sensorData.Data, index);
            DateTime currentTime = DateTime.Now;
            // The proposed start is one sleep interval after now if the next expected reading is
            // already overdue, otherwise one interval after the last reading. With a 600 s sleep,
            // a reading 900 s ago gives now + 600 s, while a reading 200 s ago gives LastTime +
            // 600 s, which is 400 s from now.
            if((currentTime - sensorData.LastTime).TotalSeconds > sleepTime)
            {
                dtpORStartTime.Value = currentTime.AddSeconds(sleepTime);
            }
            else
            {
                dtpORStartTime.Value = sensorData.LastTime.AddSeconds(sleepTime);
            }

            cboORMode.Items.Clear();
            // There is one combo entry per comma-separated name in OverrideMode, so a combo index
            // equals a stored mode value.
            string[] modes = Gizmo_JSON_Sensor.OverrideMode.Split(',');
            for (int i = 0; i < modes.Length; i++)
            {
                cboORMode.Items.Add(modes[i]);
            }

            index = sensorClass.get_memory_offset(sensorClass.get_map_index("Override Mode"));
            int mode = sensorData.Data[index];
            // The stored mode byte is clamped to the last listed mode so SelectedIndex stays in
            // range. With three modes, a stored 7 selects index 2.
            if (mode > (modes.Length - 1))
            {
                mode = modes.Length - 1;
            }
            cboORMode.SelectedIndex = mode;

            // Past the mode byte, the code skips that byte and four more. It then reads a UInt16
            // at +5 for the sample rate, a UInt16 at +7 for the time-out and a float at +9 for the
            // target.
            index += 1;
            index += 4;

            ushort reading = System.BitConverter.ToUInt16(sensorData.Data, index);
            txtORSampleRate.Text = reading.ToString();

            index += 2;
            reading = System.BitConverter.ToUInt16(sensorData.Data, index);
            txtORTimeOut.Text = reading.ToString();

            index += 2;
            float time_out = System.BitConverter.ToSingle(sensorData.Data, index);
            txtORTarget.Text = time_out.ToString();

            panSelectSensor.Visible = false;

            // The fill-mode panel opens at the status panel's corner and is raised above it.
            panFillModeSet.Location = panSensorStatus.Location;
            panFillModeSet.Enabled = true;
            panFillModeSet.Visible = true;
            panFillModeSet.BringToFront();
        }

        /// <summary>
        /// Each BringToFront call puts its panel above the one before, so the picker ends on top,
        /// then the fill-mode panel, then the status panel.
        /// </summary>
        public void BringOverrideToFront()
        {
            panSensorStatus.BringToFront();
            panFillModeSet.BringToFront();
            panSelectSensor.BringToFront();
        }

        #region WindowResizing

        /// <summary>
        /// This handler only relays out when WindowState differs from currentState, as on maximize
        /// or restore, and ignores size changes that keep the same state. When panMonFrame is
        /// visible, Resize_Form runs twice in a row.
        /// </summary>
        private void MultiTankApp_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState != currentState)
            {
                currentState = WindowState;
                if (panMonFrame.Visible)
                {
                    Resize_Form();
                }
                Resize_Form();
            }
        }

        // The fonts the layout passes made that are not released yet.
        private Font[] formFonts = new Font[0], historyFonts = new Font[0], tankSetupFonts = new Font[0], textViewFonts = new Font[0];

        /// <summary>
        /// Releases the fonts of earlier layout passes that none of the shown controls holds any
        /// more, and returns the ones to release later: this pass's fonts and the earlier ones
        /// still held (a Font setter given an equal font may keep the one it has).
        /// </summary>
        private static Font[] release_fonts(Font[] earlier, Font[] made, params Control[] shown)
        {
            // This pass's fonts go into the result first, so they are never disposed here; only
            // earlier fonts are tested. For example, earlier {A, B} and made {C, D}, with a shown
            // label still holding A, returns {C, D, A} and disposes B.
            List<Font> kept = new List<Font>(made);
            foreach (Font f in earlier)
            {
                // Only the controls passed in are checked. Callers pass one control per font they
                // created, and that control stands for all others sharing the same font object.
                if (Array.Exists(shown, c => c.Font == f))
                    kept.Add(f);
                else
                    f.Dispose();
            }
            return kept.ToArray();
        }

        /// <summary>
        /// Lays out the parts shared by every view, then the visible view. Widths scale by Width /
        /// 1111 and heights by emSize1 / 12, where emSize1 grows linearly with the footer width.
        /// The panelTop set here is read by the view routines and by the monitor visual branch, so
        /// it must be computed before they run.
        /// </summary>
        private void Resize_Form()
        {
            double ScreenWidth = 1111f;
            double ScreenHeight = 12f;

            //Common for all
            panBanner.Size = new Size(this.Width, panBanner.Height);
            // The footer keeps a 52-px margin on each side (104 in total) and sits 60 px above the
            // form's bottom edge.
            panFooter.Size = new System.Drawing.Size(this.Width - 104, panFooter.Height);
            panFooter.Location = new System.Drawing.Point(52, this.Height - panFooter.Height - 60);

            // For a 1104-wide form the footer is 1000 wide. That gives emSize1 = 0.0097 * 1000 +
            // 2.235 = 11.935, emSize2 = 15.91 and emSize3 = 7.96 points.
            double emSize1 = 0.0097 * panFooter.Width + 2.235;
            double emSize2 = emSize1 / 0.75f;
            double emSize3 = emSize2 / 2f;

            // With that form, buttonWidth = 150 / 1111 * 1104 = 149 and buttonHeight = 23 / 12 *
            // 11.935 = 22. textBoxWidth is 52, textBoxHeight 19 and padding 5, each truncated by
            // the int cast.
            int buttonWidth = (int)((150f / ScreenWidth) * Width);
            int buttonHeight = (int)((23f / ScreenHeight) * emSize1);
            int textBoxWidth = (int)((53f / ScreenWidth) * Width);
            int textBoxHeight = (int)((20f / ScreenHeight) * emSize1);

            int padding = (int)((6f / ScreenHeight) * emSize1);

            // The gap under the banner is (int)emSize2 - 16 but never less than 12, so at emSize2
            // = 15.91 it is 12.
            int titleTop = panBanner.Height + (Math.Max(12, (int)emSize2 - 16));

            // New fonts are made every pass and handed to release_fonts at the end, which disposes
            // the previous pass's fonts once no checked control uses them.
            Font fFooterText = new Font("Microsoft Sans Serif", (float)emSize1, FontStyle.Regular, GraphicsUnit.Point, 0);
            Font fFooterValues = new Font("Microsoft Sans Serif", (float)emSize1 + 1, FontStyle.Bold, GraphicsUnit.Point, 0);
            Font fTopTitle = new Font("Microsoft Sans Serif", (float)emSize2, FontStyle.Regular, GraphicsUnit.Point, 0);
            Font fButtons = new Font("Microsoft Sans Serif", (float)emSize3, FontStyle.Regular, GraphicsUnit.Point, 0);

            lblScreenTitle.Font = fTopTitle;

            lblEditDisplay.Font = fTopTitle;
            butSensorOverride.Font = fButtons;
            butEmailSetup.Font = fButtons;
            switchDisplayBut.Font = fButtons;

            lblSysStatLabel.Font = fFooterText;
            lblSystemStatus.Font = fFooterValues;

            lblTankCount.Font = fFooterText;
            txtCurrentTankCount.Font = fButtons;
            txtCurrentTankCount.Size = new System.Drawing.Size(textBoxWidth, textBoxHeight);
            // The tank-count box is pinned 7 px from the footer's right edge. Its label goes
            // padding px to its left, using the label's current width, and the status value goes
            // padding px right of its caption.
            txtCurrentTankCount.Location = new Point(panFooter.Width - txtCurrentTankCount.Width - 7, txtCurrentTankCount.Location.Y);

            lblTankCount.Location = new Point(txtCurrentTankCount.Location.X - padding - lblTankCount.Width, lblTankCount.Location.Y);
            lblSystemStatus.Location = new Point(lblSysStatLabel.Location.X + lblSysStatLabel.Width + padding, lblSystemStatus.Location.Y);

            // panelTop is where view content starts: the title top, plus the title height, plus
            // emSize2 - 16.
            panelTop = titleTop + lblScreenTitle.Height + (int)emSize2 - 16;

            butSensorOverride.Size = new Size((int)buttonWidth, (int)buttonHeight);
            butEmailSetup.Size = new Size((int)buttonWidth, (int)buttonHeight);
            // The left buttons are centred vertically in the band between the banner bottom and
            // panelTop, then moved 4 px down. The display switch button uses the same band, 30 px
            // in from the right edge.
            butSensorOverride.Location = new System.Drawing.Point(12, panBanner.Height + (panelTop - panBanner.Height - butSensorOverride.Height) / 2 + 4);
            butEmailSetup.Location = new System.Drawing.Point(butSensorOverride.Right + 8, butSensorOverride.Top);

            switchDisplayBut.Size = new Size((int)buttonWidth, (int)buttonHeight);
            switchDisplayBut.Location = new System.Drawing.Point(Width - switchDisplayBut.Width - 30, panBanner.Height + (panelTop - panBanner.Height - switchDisplayBut.Height) / 2 + 4);

            // Only the first visible view in this order is laid out. The text view also needs
            // lblTankHeader[0] to be set; otherwise the chain falls through to the later checks.
            if (panMonFrame.Visible && lblTankHeader[0] != null)
            {
                Resize_Text_View();
            }
            else if (panTankSetup.Visible)
            {
                Resize_Tank_Setup();
            }
            else if (PanHistory.Visible)
            {
                Resize_History();
            }
            else if (monitorVisualPanel.Visible)
            {
                monitorVisualPanel.Location = new System.Drawing.Point(monitorVisualPanel.Location.X, panelTop);
                monitorVisualPanel.Size = new Size(Width - 23, panFooter.Location.Y - 13 - monitorVisualPanel.Location.Y);
                // There is one column per full 362 px, plus one more when the remainder exceeds
                // 253. A 1000-wide panel gives 2 columns with 276 left over, so 3.
                monitorVisualPanel.ColumnCount = monitorVisualPanel.Width / 362;
                if (monitorVisualPanel.Width % 362 > (253))
                {
                    monitorVisualPanel.ColumnCount += 1;
                }
                // The horizontal range is set while AutoScroll is off, then AutoScroll is
                // restored. The range spans all columns at 362 px each and moves by one twentieth
                // of the width per step.
                monitorVisualPanel.AutoScroll = false;
                monitorVisualPanel.HorizontalScroll.Minimum = 0;
                monitorVisualPanel.HorizontalScroll.SmallChange = monitorVisualPanel.Width / 20;
                monitorVisualPanel.HorizontalScroll.LargeChange = monitorVisualPanel.Width / 20;
                monitorVisualPanel.HorizontalScroll.Maximum = monitorVisualPanel.ColumnCount * 362;
                monitorVisualPanel.AutoScroll = true;
            }

            // The title is centred over the tank setup panel when that panel shows, otherwise over
            // the whole form. The edit label is centred over panDisplayControl.
            int Width2 = panTankSetup.Visible ? panTankSetup.Width : Width;
            int offset = panTankSetup.Visible ? panTankSetup.Location.X : 0;

            lblScreenTitle.Location = new Point((Width2 - lblScreenTitle.Width) / 2 + offset, titleTop);
            lblEditDisplay.Location = new Point(panDisplayControl.Location.X + (panDisplayControl.Width - lblEditDisplay.Width) / 2, titleTop);
            // One control per font is checked: the title for fTopTitle (shared with
            // lblEditDisplay), the override button for fButtons, and the two footer status labels
            // for the footer fonts.
            formFonts = release_fonts(formFonts, new[] { fFooterText, fFooterValues, fTopTitle, fButtons }, lblScreenTitle, butSensorOverride, lblSysStatLabel, lblSystemStatus);
        }

        /// <summary>
        /// Fits the history panel between panelTop and 17 px above the footer, and scales its
        /// header controls, buttons and grid. Horizontal positions scale by the content width over
        /// a reference 805, header sizes by emSize over 8.25, and padding by the panel height over
        /// 362. The grid stays hidden behind a loading panel until its size, font and row heights
        /// are set.
        /// </summary>
        private void Resize_History()
        {
            double ScreenWidth = 805f;
            double ScreenHeight = 362f;
            double emSizeH = 8.25f; //11pt to em

            int top = this.panelTop;

            int height = panFooter.Location.Y - top - 17;

            int padding = (int)((9f / ScreenHeight) * height);

            PanHistory.Location = new System.Drawing.Point(0, top);
            PanHistory.Size = new Size(this.Width, height);

            // The content width keeps the grid's left offset as a margin on both sides. For
            // example, a 1104-wide form with the grid at x = 12 gives 1080, and emSize = 0.0064 *
            // 1080 + 3.127 = 10.04.
            int PanHistoryWidth = PanHistory.Width - 2 * GizmoDataGrid.Location.X;
            double emSize = 0.0064 * PanHistoryWidth + 3.127;

            // At emSize 10.04 the header is 69 / 8.25 * 10.04 = 83 px tall. Horizontal slots scale
            // by 1080 / 805, so the filter column lands at 437 * 1.34 = 586.
            int history_header_height = (int)((69f / emSizeH) * emSize);
            Font history_header_font = new Font("Microsoft Sans Serif", (float)emSize, FontStyle.Regular, GraphicsUnit.Point, 0);

            int selectedTimeMargin = (int)((16f / emSizeH) * emSize);
            int selectedTimeOffy = (int)((32f / emSizeH) * emSize);

            int selectedTimeX = (int)((5f / ScreenWidth) * PanHistoryWidth);
            int selectedTimeBoxWidth = (int)((313f / ScreenWidth) * PanHistoryWidth);

            int checkBoxX = (int)((437f / ScreenWidth) * PanHistoryWidth);
            int btnGraphX = (int)((580f / ScreenWidth) * PanHistoryWidth);
            int btnPrintX = (int)((693f / ScreenWidth) * PanHistoryWidth);

            int offsetX = (int)((3f / emSizeH) * emSize);
            int offsetY = (int)((27f / emSizeH) * emSize);

            int dropdown_size = (int)((274f / ScreenWidth) * PanHistoryWidth);
            int dropdown_shortsize = (int)((86f / ScreenWidth) * PanHistoryWidth);
            int btn_width = (int)((104f / ScreenWidth) * PanHistoryWidth);
            int btn_height = (int)((23f / emSizeH) * emSize);

            selectedTimeLabel.Location = new System.Drawing.Point(selectedTimeX, selectedTimeMargin);
            selectedTimesComboBox.Location = new System.Drawing.Point(selectedTimeX + offsetX, selectedTimeOffy);

            label28.Location = new System.Drawing.Point(selectedTimeBoxWidth, selectedTimeMargin);
            intervalSet.Location = new System.Drawing.Point(selectedTimeBoxWidth + offsetX, selectedTimeOffy);

            label39.Location = new System.Drawing.Point(checkBoxX, selectedTimeMargin);
            filterBox.Location = new System.Drawing.Point(checkBoxX + offsetX, selectedTimeOffy);

            // The graph button takes the 693 slot and the print button the 580 slot, both at
            // offsetY.
            butGraphHistory.Location = new Point(btnPrintX, offsetY);
            printButton.Location = new Point(btnGraphX, offsetY);

            selectedTimesComboBox.Size = new Size(dropdown_size, selectedTimesComboBox.Height);
            intervalSet.Size = new Size(dropdown_shortsize, intervalSet.Height);
            filterBox.Size = new Size(dropdown_shortsize, filterBox.Height);

            butGraphHistory.Size = new System.Drawing.Size(btn_width, btn_height);
            printButton.Size = new System.Drawing.Size(btn_width, btn_height);

            selectedTimeLabel.Font = history_header_font;
            selectedTimesComboBox.Font = (history_header_font);
            label28.Font = (history_header_font);
            intervalSet.Font = (history_header_font);
            label39.Font = (history_header_font);
            filterBox.Font = (history_header_font);
            butGraphHistory.Font = (history_header_font);
            printButton.Font = (history_header_font);

            // Focus is needed to stop drawing the graphical background in those particular Score Plot Boxes
            // To reproduce the problem, remove the following two lines, load MTAS, swap to visual screen, click on the history box
            // then load a graph which will cover the history, switch back to history screen and the selected time box background will change.
            // This bug is enforced due to the use of the dynamic resize mainly.

            this.selectedTimesComboBox.Focus();
            this.filterBox.Focus();
            this.ActiveControl = null;

			// The loading panel covers the grid's spot while the grid is hidden. Refresh paints it
			// at once, before the grid is resized and AutoResizeRows measures the rows.
			panel1.Visible = true;
			GizmoDataGrid.Visible = false;

			PanHistoryHeader.Size = new Size(PanHistoryWidth, history_header_height);

			panel1.Location = new System.Drawing.Point(GizmoDataGrid.Location.X, PanHistoryHeader.Location.Y + PanHistoryHeader.Height + padding);
			panel1.Size = new Size(PanHistoryWidth, height - PanHistoryHeader.Location.Y - PanHistoryHeader.Height - padding);
			lblLoading.Location = new Point((panel1.Width - lblLoading.Width)/2, (panel1.Height - lblLoading.Height)/2);

			Refresh();

            // The grid gets exactly the loading panel's rectangle, then its row heights are
            // recomputed for the new font.
            GizmoDataGrid.Location = new System.Drawing.Point(GizmoDataGrid.Location.X, PanHistoryHeader.Location.Y + PanHistoryHeader.Height + padding);
            GizmoDataGrid.Size = new Size(PanHistoryWidth, height - PanHistoryHeader.Location.Y - PanHistoryHeader.Height - padding);
            GizmoDataGrid.Font = history_header_font;
            GizmoDataGrid.AutoResizeRows();

			GizmoDataGrid.Visible = true;
			panel1.Visible = false;
            // selectedTimeLabel stands for every control given history_header_font, since they all
            // share that one object.
            historyFonts = release_fonts(historyFonts, new[] { history_header_font }, selectedTimeLabel);
        }

        /// <summary>
        /// Lays out the text monitor as a table with two halves. Each half has a tank name, a
        /// content and a time stamp column, plus up to three value columns with units; tank rows
        /// fill the left half, then continue in the right. Column positions come from reference
        /// widths over 1049 applied to panMonitor's width, and row metrics come from EmELen, which
        /// grows with the form width. Every coordinate is also multiplied by WidthFactor or
        /// HeightFactor.
        /// </summary>
        private void Resize_Text_View()
        {
            bool visible = panMonitor.Visible;

            // panMonitor is hidden during the layout if it was shown, and auto-scroll is off. At
            // the end auto-scroll is turned back on, and the panel is shown again only if it was
            // visible.
            if (visible)
            {
                panMonitor.Visible = false;
            }

            panMonFrame.AutoScroll = false;
            panMonitor.AutoScroll = false;

            panMonFrame.Location = new Point(20, panelTop);
            // The frame starts 20 px in, at panelTop, and reaches down to the footer. Its width
            // loses the 20-px margin on both sides and 16 px more.
            panMonFrame.Size = new Size(Width - 2 * panMonFrame.Location.X - 16, panFooter.Location.Y - panMonFrame.Location.Y);
            panMonitor.Size = new Size(panMonFrame.Width - 2 * panMonitor.Location.X, panMonFrame.Height - panMonitor.Location.Y);

            double ScreenWidth = 1049f;
            double ScreenHeight = 15f;

            // DivideBar is the x where the right half starts; every right-half control adds it to
            // its left-half x.
            int DivideBar = (panMonitor.Width - 1) / 2;

            double textboxwidth = (50f / ScreenWidth) * panMonitor.Width;
            double clmsize = (80f / ScreenWidth) * panMonitor.Width;

            // For a 1049-wide panMonitor, the starts are c0End 18, c1End 18 + 85 = 103 and c2End
            // 103 + 85 = 188. The three value columns then start at cs 188 + 95 = 283, 361 and
            // 439.
            int c0Size = (int)((78f / ScreenWidth) * panMonitor.Width);
            int c1Size = (int)((85f / ScreenWidth) * panMonitor.Width);
            int c2Size = (int)((95f / ScreenWidth) * panMonitor.Width);

            int c0End = (int)((18f / ScreenWidth) * panMonitor.Width);
            int c0 = 14;
            int c1End = c0End + c1Size;
            int c2End = c1End + c1Size;

            int[] cs = new int[3];
            cs[0] = c2End + c2Size;
            cs[1] = cs[0] + c0Size;
            cs[2] = cs[1] + c0Size;

            // For a 1104-wide form, EmELen = 1104 * 0.0109 + 2.88 = 14.91. That gives font sizes
            // of 9.94, 8.95 and 7.95 points, a row step of ceil(25 / 15 * 14.91) = 25, a units
            // drop of 5 and a text box height of 20.
            double EmELen = Width * 0.0109 + 2.88;

            double EmELen2 = EmELen * 0.9;
            double EmELen3 = EmELen * 0.8;

            Font fTableHeader = new Font("Microsoft Sans Serif", (float)(EmELen / 1.5), FontStyle.Regular, GraphicsUnit.Point, 0);
            Font fConsole = new Font("Microsoft Sans Serif", (float)(EmELen2 / 1.5), FontStyle.Regular, GraphicsUnit.Point, 0);
            Font fConsoleSmall = new Font("Microsoft Sans Serif", (float)(EmELen3 / 1.5), FontStyle.Regular, GraphicsUnit.Point, 0);

            int single_spacing = (int)Math.Ceiling((25.0 / ScreenHeight) * EmELen);
            int single_padding = (int)Math.Ceiling((5.0 / ScreenHeight) * EmELen);
            int txtBox_height = (int)Math.Ceiling((20.0 / ScreenHeight) * EmELen);

            panMonitor.Location = new System.Drawing.Point(panMonitor.Location.X, 2 * lblTankNameCol1.Location.Y + lblTankNameCol1.Height);

            lblTankNameCol1.Font = fTableHeader;
            lblTankNameCol1.Location = new Point((int)(c0End * WidthFactor), (int)(c0 * HeightFactor));

            lblTankNameCol1_1.Font = fTableHeader;
            lblTankNameCol1_1.Location = new Point((int)(c1End * WidthFactor), (int)(c0 * HeightFactor));

            lblTankNameCol1_2.Font = fTableHeader;
            lblTankNameCol1_2.Location = new Point((int)(c2End * WidthFactor), (int)(c0 * HeightFactor));

            lblTankNameCol2.Font = fTableHeader;
            lblTankNameCol2.Location = new Point((int)((DivideBar + c0End) * WidthFactor), (int)(c0 * HeightFactor));

            lblTankNameCol2_1.Font = fTableHeader;
            lblTankNameCol2_1.Location = new Point((int)((DivideBar + c1End) * WidthFactor), (int)(c0 * HeightFactor));

            lblTankNameCol2_2.Font = fTableHeader;
            lblTankNameCol2_2.Location = new Point((int)((DivideBar + c2End) * WidthFactor), (int)(c0 * HeightFactor));

            // Value column i drives header i in the left half and header i + 3 in the right. A
            // DisplaySel of -1 hides both; otherwise both show the DisplaySelOps entry it indexes.
            for (int i = 0; i < 3; i++)
            {
                if (MTData.DisplaySel[i] != -1)
                {
                    lblTankHeader[i].Text = DisplaySelOps[MTData.DisplaySel[i]];
                }
                lblTankHeader[i].Visible = MTData.DisplaySel[i] == -1 ? false : true;
                lblTankHeader[i].Font = fTableHeader;
                lblTankHeader[i].Location = new Point((int)(cs[i] * WidthFactor), (int)(c0 * HeightFactor));

                if (MTData.DisplaySel[i] != -1)
                {
                    lblTankHeader[i + 3].Text = DisplaySelOps[MTData.DisplaySel[i]];
                }
                lblTankHeader[i + 3].Visible = MTData.DisplaySel[i] == -1 ? false : true;
                lblTankHeader[i + 3].Font = fTableHeader;
                lblTankHeader[i + 3].Location = new Point((int)((DivideBar + cs[i]) * WidthFactor), (int)(c0 * HeightFactor));
            }

            // The right-half name header stays hidden unless the rows split, which happens for any
            // TankCount of 1 or more.
            lblTankNameCol2.Visible = false;

            int textLen = 3;
            bool inCol2 = false;
            int textLenCol2stagger = textLen;

            // Rows move down by single_spacing from y = 3 and restart at 3 in the right half after
            // the split. The value text boxes and units labels take their column's DisplaySel
            // visibility.
            for (int i = 0; i < MTData.TankCount; i++)
            {
                int xOff = inCol2 ? DivideBar : 0;

                lblTankName[i].Size = new Size((int)(clmsize * WidthFactor), (int)(EmELen * HeightFactor));
                lblTankName[i].Font = fConsole;
                lblTankName[i].Location = new Point((int)((c0End + xOff) * WidthFactor), (int)(textLenCol2stagger * HeightFactor));

                lblContent[i].Size = new Size((int)(clmsize * WidthFactor), (int)(EmELen * HeightFactor));
                lblContent[i].Font = fConsole;
                lblContent[i].Location = new Point((int)((c1End + xOff) * WidthFactor), (int)(textLenCol2stagger * HeightFactor));

                txtTimeStamp[i].Font = fConsole;
                txtTimeStamp[i].Size = new Size((int)(clmsize * WidthFactor), (int)(txtBox_height * HeightFactor));
                txtTimeStamp[i].Location = new Point((int)((c2End + xOff) * WidthFactor), (int)(textLenCol2stagger * HeightFactor));

                txtColumn_1[i].Font = fConsole;
                txtColumn_1[i].Size = new Size((int)(textboxwidth * WidthFactor), (int)(txtBox_height * HeightFactor));
                txtColumn_1[i].Visible = MTData.DisplaySel[0] == -1 ? false : true;
                txtColumn_1[i].Location = new Point((int)((cs[0] + xOff) * WidthFactor), (int)(textLenCol2stagger * HeightFactor));

                lblColUnits_1[i].Font = (fConsoleSmall);
                lblColUnits_1[i].Visible = MTData.DisplaySel[0] == -1 ? false : true;
                // Each units label sits textboxwidth + 2 past its column start, just right of its
                // text box, and single_padding lower than the row.
                lblColUnits_1[i].Location = new Point((int)((cs[0] + (textboxwidth + 2) + xOff) * WidthFactor), (int)((textLenCol2stagger + single_padding) * HeightFactor));

                txtColumn_2[i].Font = fConsole;
                txtColumn_2[i].Size = new Size((int)(textboxwidth * WidthFactor), (int)(txtBox_height * HeightFactor));
                txtColumn_2[i].Visible = MTData.DisplaySel[1] == -1 ? false : true;
                txtColumn_2[i].Location = new Point((int)((cs[1] + xOff) * WidthFactor), (int)(textLenCol2stagger * HeightFactor));

                lblColUnits_2[i].Font = (fConsoleSmall);
                lblColUnits_2[i].Visible = MTData.DisplaySel[1] == -1 ? false : true;
                lblColUnits_2[i].Location = new Point((int)((cs[1] + (textboxwidth + 2) + xOff) * WidthFactor), (int)((textLenCol2stagger + single_padding) * HeightFactor));

                txtColumn_3[i].Font = fConsole;
                txtColumn_3[i].Size = new Size((int)(textboxwidth * WidthFactor), (int)(txtBox_height * HeightFactor));
                txtColumn_3[i].Visible = MTData.DisplaySel[2] == -1 ? false : true;
                txtColumn_3[i].Location = new Point((int)((cs[2] + xOff) * WidthFactor), (int)(textLenCol2stagger * HeightFactor));

                lblColUnits_3[i].Font = fConsoleSmall;
                lblColUnits_3[i].Visible = MTData.DisplaySel[2] == -1 ? false : true;
                lblColUnits_3[i].Location = new Point((int)((cs[2] + (textboxwidth + 2) + xOff) * WidthFactor), (int)((textLenCol2stagger + single_padding) * HeightFactor));

                textLenCol2stagger += single_spacing;

                // This is the split point. An even count puts half the tanks on the left, so 6
                // tanks split after row index 2. An odd count gives the left half one extra, so 5
                // tanks also split after index 2, leaving 3 on the left and 2 on the right.
                if (((MTData.TankCount & 1) == 0) && (i + 1) == (MTData.TankCount / 2) || ((MTData.TankCount & 1) != 0) && (i == (MTData.TankCount / 2)))
                {
                    // panMonitor's height is fixed at the split from the left half, which never
                    // holds fewer rows than the right. With 6 tanks and a 25-px step it is 3 + 75
                    // + ceil(14.91) = 93.
                    panMonitor.Height = textLenCol2stagger + (int)Math.Ceiling(EmELen);
                    lblTankNameCol2.Visible = true;
                    textLenCol2stagger = textLen;
                    inCol2 = true;
                }
            }
            // The divider is a 1-px bar at DivideBar, 20 px shorter than panMonitor.
            panDivide.Location = new System.Drawing.Point(DivideBar, 0);
            panDivide.Size = new Size(1, panMonitor.Height - 20);


            panMonFrame.AutoScroll = true;
            panMonitor.AutoScroll = true;

            this.ActiveControl = null;
            // One control per font is checked, and the row controls at index 0 stand for all rows.
            textViewFonts = release_fonts(textViewFonts, new[] { fTableHeader, fConsole, fConsoleSmall }, lblTankNameCol1, lblTankName[0], lblColUnits_1[0]);

            if (visible)
            {
                panMonitor.Visible = true;
            }
        }

		#endregion
	}

}

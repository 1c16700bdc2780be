/*
 * Handles the sensor setup screen and the channel setup screen of the CommService form. Most
 * buttons open a PopupForm dialog, and the complete_ methods take the dialog results. Each of
 * these methods acts only on a result of 1 and works on the sensor at CurrentSensorSetupIndex,
 * usually by queuing a message through its SensorClass. Channel edits follow one path:
 * save_chan_rows copies the screen rows into CommChan, then save_chan_file writes the file,
 * reopens the channels and rebuilds the rows. Sensor configs are saved as a serialized
 * CONFIG_TEMPLATE, and a loaded config goes into SensorData.WorkData rather than straight into the
 * sensor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace MultiTankApp
{
    /// <summary>
    /// Control types of the sensor map (CNTRL_MAP.ControlType): 0 hides a row, 16 is a section label.
    /// </summary>
    public static class eCONTROL_TYPE
    {
        /// <summary>
        /// show_param_values tests these same values as literals: types 1 and 4 are shown as text,
        /// and types 2 and 3 as a list selection.
        /// </summary>
        public const int CONTROL_ENTRY = 1;
        public const int CONTROL_RADIO = 2;
        public const int CONTROL_COMBO = 3;
        public const int CONTROL_READ_ONLY = 4;
    }

    public partial class CommService : System.Windows.Forms.Form
    {
        public const int MAX_PARAMS = 140;          // at least the Gizmo map size (133 rows)
        const int CENTER_POS = 440;                 // offset of the second column in panSensorDetails

        public Sensor_Data SensorData;
        public CommChannels CommChan;
        public MultiTankApp MTApp;
        public PopupForm PopUps;
        public Form active;
        public string AppPath;
        public double MMSATZHours;
        public double MMSATZSeconds;
        public bool CloseApp = false;
        bool CommLogFlag = false;
        /// <summary>
        /// Index into SensorData.SData of the sensor on screen; the sensor handlers and complete_
        /// methods act on this sensor.
        /// </summary>
        public int CurrentSensorSetupIndex = 0;
        bool SensorAddFlag = false;
        /// <summary>
        /// Channel whose MQTT or TLS panel is being edited; the panel save handlers write into this
        /// slot.
        /// </summary>
        int BrokerChanIndex = 0;
        /// <summary>
        /// Channel picked for deletion by complete_select_chan, or -1 while no deletion is pending.
        /// </summary>
        int DeleteChanIndex = -1;
        public int ShowNextWK = 0;
        WFChart WaveFormChart;
        /// <summary>
        /// complete_get_waveform resets this to 0 on each new request.
        /// </summary>
        int WaveformState = 0;
        int WaveformTO = 1;

        /// <summary>
        /// Names of the status bits 0 to 2 (no echo, temperature, battery); other set bits are listed by number.
        /// </summary>
        static readonly string[] StatusFaultNames = { "No Echo (Range)", "Temperature Error", "Low Battery" };

        delegate void SetTextCallback(TextBox target, string text);
        delegate void SetLabelCallback(Label target, string text);
        delegate void SetComboCallback(ComboBox target, int value);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(IntPtr hWnd, uint Msg);

        /// <summary>
        /// Forwards to the main application's comm log; CommChannels logs its errors through this
        /// method.
        /// </summary>
        public void write_commlog(string fileName, string textToGo)
        {
            MTApp.write_commlog(fileName, textToGo);
        }

        private void CommService_Activated(object sender, EventArgs e)
        {
            active = this;
        }

        private void Resize_Form()
        {
            // The title is centred over whichever panel is visible: a panel at Left 10 that is 800
            // wide, with a 200-wide title, puts the title at 10 + 300 = 310.
            Panel locPanel = panCommSetup1.Visible ? panCommSetup1 : panSensorSetup;

            lblScreenTitle.Left = locPanel.Left + (locPanel.Width - lblScreenTitle.Width) / 2;
            // The two popup panels are centred within the sensor panel's width.
            panSensorCommands.Left = (panSensorSetup.Width - panSensorCommands.Width) / 2;
            panStatusFaults.Left = (panSensorSetup.Width - panStatusFaults.Width) / 2;
        }

        /// <summary>
        /// Fills the fault list from the status bits kept in LastStatus (bits 4 to 7 carry the comm type).
        /// </summary>
        void set_status(UInt16 status)
        {
            chklstFaults.Items.Clear();
            for (int bit = 0; bit < 16; bit++)
            {
                // The mask 0xFF0F drops bits 4 to 7 before testing, so 0x0015 keeps 0x0005 and
                // lists No Echo (Range) and Low Battery, while bit 4 is ignored.
                if ((status & 0xFF0F & (1 << bit)) != 0)
                {
                    // Bits 3 and above have no name here and appear as "Status Bit n"; every entry
                    // is added ticked.
                    chklstFaults.Items.Add(bit < StatusFaultNames.Length ? StatusFaultNames[bit] : "Status Bit " + bit, true);
                }
            }
        }

        void show_wave(int sensorIndex)
        {
            // A new chart window is made on each call.
            WaveFormChart = new WFChart(this);
            WaveFormChart.Visible = true;
            WaveFormChart.show_graph(SensorData.SData[sensorIndex]);
        }

        void set_chan_name_list()
        {
            CommChan.set_chan_name_list();
        }

        /// <summary>
        /// Queues a command of the sensor map's command rows, e.g. {"Command":"Reset Sensor"}, with topic key 1.
        /// </summary>
        void queue_sensor_command(string rowName)
        {
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];

            // The command names passed in from this file contain no quotes or backslashes, so
            // plain concatenation yields valid JSON.
            locSensor.SensorClass.queue_data_togo(locSensor, "{\"Command\":\"" + rowName + "\"}", 1);
        }

        // Popup callbacks ================================
        public void complete_revcover_sensor(int result)
        {
            // Only a result of 1 recovers the sensor.
            if (result == 1)
            {
                SensorData.SData[CurrentSensorSetupIndex].SensorClass.set_recover_sensor(SensorData.SData[CurrentSensorSetupIndex]);
            }
        }

        public void complete_SetDefaults(int result)
        {
            if (result != 1)
                return;
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];
            iSensorControl locCntrl = locSensor.SensorClass;

            // The defaults go into the sensor's own data image, which is then shown again.
            set_sensor_default_values(locSensor);
            // The rows are refreshed in place, so the ticks set for sending stay.
            show_param_values(locSensor.Data, locCntrl);
        }

        /// <summary>
        /// Shows the values of a data image in the parameter rows built for this sensor class.
        /// </summary>
        void show_param_values(byte[] srcData, iSensorControl locCntrl)
        {
            // Row i on screen matches map entry i, so the row arrays must have been built for this
            // same sensor class.
            for (int i = 0; i < locCntrl.get_ConfigSize(); i++)
            {
                CNTRL_MAP MapEntry = locCntrl.fill_map_record(i);
                if ((MapEntry.ControlType == 1) || (MapEntry.ControlType == 4))
                {
                    SetText(txtParamValue[i], string_from_sensor_data(i, srcData, locCntrl));
                }
                else if ((MapEntry.ControlType == 2) || (MapEntry.ControlType == 3))
                {
                    // The stored byte is the item index, clamped to the last item: a byte of 7
                    // with three items selects item 2.
                    SetCombo(cboParamValue[i], Math.Min(srcData[locCntrl.get_memory_offset(i)], cboParamValue[i].Items.Count - 1));
                }
            }
        }

        public void complete_DeleteSensor(int result)
        {
            if (result != 1)
                return;
            // At least one sensor always remains.
            if (SensorData.SensorCount > 1)
            {
                delete_sensor();
            }
            else
            {
                MessageBox.Show("Cannot delete the last sensor", "Error", MessageBoxButtons.OK);
            }
        }

        public void complete_select_chan(int chanIndex)
        {
            // Kept for complete_delete_chan, which checks it against TCPChanCount before use; a
            // negative index means nothing was picked, so no confirmation is asked.
            DeleteChanIndex = chanIndex;
            if (chanIndex >= 0)
            {
                PopUps.popup_dialog("Delete Channel", "Are You Sure?", true);
            }
        }

        public void complete_delete_chan(int result)
        {
            if ((result != 1) || (DeleteChanIndex < 0) || (DeleteChanIndex >= CommChan.TCPChanCount))
                return;
            // Screen edits are copied in before the shift, so they move with their channels.
            save_chan_rows();
            // The removed entry is moved to the end, so every slot keeps an allocated element.
            var locChan = CommChan.TCPCommControl[DeleteChanIndex];
            // With four channels and index 1 deleted, the slots end up as 0, 2, 3, 1 and the count
            // drops to 3.
            for (int i = DeleteChanIndex; i < CommChan.TCPChanCount - 1; i++)
            {
                CommChan.TCPCommControl[i] = CommChan.TCPCommControl[i + 1];
            }
            CommChan.TCPCommControl[CommChan.TCPChanCount - 1] = locChan;
            CommChan.TCPChanCount--;
            DeleteChanIndex = -1;
            // Writing the file also closes and reopens the channels, so the deleted channel's
            // socket is closed and not opened again.
            save_chan_file();
        }

        public void complete_clear_history(int result)
        {
            // Each confirmation below sends its command row name as a sensor command, and only on
            // a result of 1.
            if (result == 1)
                queue_sensor_command("Clear History");
        }

        public void complete_fact_defs(int result)
        {
            if (result == 1)
                queue_sensor_command("Set Factory Defaults");
        }

        public void complete_reset_sensor(int result)
        {
            if (result == 1)
                queue_sensor_command("Reset Sensor");
        }

        public void complete_Gizmo_firmware_update(int result)
        {
            if (result == 1)
                queue_sensor_command("Gizmo Firmware Update");
        }

        public void complete_radio_firmware_update(int result)
        {
            if (result == 1)
                queue_sensor_command("Radio Firmware Update");
        }

        public void complete_get_history(int count, int startIndex)
        {
            // Nothing is queued for a negative count.
            if (count < 0)
                return;
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];
            locSensor.SensorClass.queue_history_request(locSensor, 4, count, startIndex);
        }

        /// <summary>
        /// ping is 1 to 4, or 5 for all pings; the CommWatch timer shows the wave once PingReturnStatus reports it.
        /// </summary>
        public void complete_get_waveform(int ping)
        {
            if (ping <= 0)
                return;
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];
            // PingRequest keeps the requested ping on the sensor, and WaveformState starts from 0
            // for the new request.
            locSensor.PingRequest = (byte)ping;
            WaveformState = 0;
            locSensor.SensorClass.queue_waveform_req(locSensor, ping);
        }

        // Sensor screen handlers ================================
        private void butHelpDocs_Click(object sender, EventArgs e)
        {
            MTApp.butHelpDocs_Click(sender, e);
        }

        private void butDeleteSensor_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Delete Sensor", "Are You Sure?", true);
        }

        private void butClrAllforSend_Click(object sender, EventArgs e)
        {
            var SControl = SensorData.SData[CurrentSensorSetupIndex].SensorClass;
            int startIndex = SControl.get_map_index("Model Number");
            int endIndex = SControl.get_map_index("Event");
            // Clears the send ticks from the Model Number row up to, but not including, the Event
            // row; rows without a visible tick box are skipped.
            for (int locBuildindex = startIndex; locBuildindex < endIndex; ++locBuildindex)
            {
                if (chkSelect[locBuildindex] != null && chkSelect[locBuildindex].Visible)
                {
                    chkSelect[locBuildindex].Checked = false;
                }
            }
        }

        private void lblStatClick_Click(object sender, EventArgs e)
        {
            panStatusFaults.Visible = true;
            panStatusFaults.BringToFront();
        }

        private void butCloseStatus_Click(object sender, EventArgs e)
        {
            panStatusFaults.Visible = false;
        }

        private void butSCommands_Click(object sender, EventArgs e)
        {
            panSensorCommands.Visible = true;
            panSensorCommands.BringToFront();
        }

        private void butCmdClose_Click(object sender, EventArgs e)
        {
            panSensorCommands.Visible = false;
        }

        private void butGetWave_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Get Waveform", "Select Ping", true);
        }

        private void butShowWaveform_Click(object sender, EventArgs e)
        {
            // Only sets the flag; nothing is drawn here.
            ShowNextWK = 1;
        }

        private void butSetGizmoTime_Click(object sender, EventArgs e)
        {
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];
            // Conversion 13 of this row sends the PC's current time.
            locSensor.SensorClass.build_send_pac(locSensor, 0, 1, "Gizmo Time Last Update");
            PopUps.popup_dialog("Sending: Set RTC Time", "Set RTC Time request added to message queue", true);
        }

        private void butClearGizmoError_Click(object sender, EventArgs e)
        {
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];
            // The clear is queued like the other commands, and the popup only confirms that it was
            // queued.
            locSensor.SensorClass.clear_sensor_status(locSensor);
            PopUps.popup_dialog("Sending: Clear Error Status", "Clear Error Status request added to message queue", true);
        }

        private void butGetHistory_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Get History", "Enter the history records to read", true);
        }

        private void butClearHistory_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Clear History", "Are You Sure?", true);
        }

        private void butResetSensor_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Reset Sensor", "Are You Sure?", true);
        }

        private void butFactDefs_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Restore Factory Defaults", "Are You Sure?", true);
        }

        private void butGizmoFirmwareUpdate_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Gizmo Firmware Update", "Are You Sure?", true);
        }

        private void butRadioFirmwareUpdate_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Radio Firmware Update", "Are You Sure?", true);
        }

        private void butRecoverM3_Click(object sender, EventArgs e)
        {
            PopUps.popup_dialog("Recover Sensor", "Are You Sure?", true);
        }

        /// <summary>
        /// Starts GizmoProvision from the program folder with "name,1 (Wi-Fi) or 2 (cell, IMEI id),PC address on the Gizmo AP or None,SSID or None".
        /// </summary>
        private void butProvisioning_Click(object sender, EventArgs e)
        {
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];
            string provFile = Path.Combine(Application.StartupPath, "GizmoProvision.exe");
            string apAddr = "None", apSSID = "None";

            if (!File.Exists(provFile))
            {
                PopUps.popup_dialog("Error: Provision File cannot be found", "GizmoProvision.exe is not in the program folder", true);
                return;
            }
            // The Wi-Fi address and SSID are passed only when the sensor's IDType is not 1 and a
            // Wi-Fi adapter was found; otherwise both stay None.
            if ((locSensor.IDType != 1) && (CommChan.FirstWiFi >= 0))
            {
                apAddr = CommChan.AvailableNetworks[CommChan.FirstWiFi].IPV4IPAddr;
                apSSID = CommChan.AvailableNetworks[CommChan.FirstWiFi].ConnSSID;
            }
            // The whole list is one quoted argument, so a name with spaces stays together: a
            // sensor named Tank A with IDType 1 gives "Tank A,2,None,None".
            var startInfo = new ProcessStartInfo(provFile, "\"" + locSensor.SensorName + "," + ((locSensor.IDType == 1) ? "2" : "1") + "," + apAddr + "," + apSSID + "\"")
            {
                // With UseShellExecute false the file is started directly, with the program folder
                // as its working folder.
                UseShellExecute = false,
                WorkingDirectory = Application.StartupPath
            };
            Process.Start(startInfo);
        }

        private void butSaveConfig_Click(object sender, EventArgs e)
        {
            _SENSOR_SHADOW locSensor = SensorData.SData[CurrentSensorSetupIndex];

            dlgConfigFile.Title = "Save Sensor Config";
            dlgConfigFile.InitialDirectory = Application.StartupPath;
            dlgConfigFile.Filter = "Sensor Config (*.cfg)|*.cfg";
            // The suggested file name is the sensor name plus .cfg.
            dlgConfigFile.FileName = locSensor.SensorName + ".cfg";
            if (dlgConfigFile.ShowDialog() == DialogResult.OK)
            {
                save_config_file(dlgConfigFile.FileName, locSensor);
            }
        }

        private void butLoadConfig_Click(object sender, EventArgs e)
        {
            dlgLoadConfig.Title = "Load Sensor Config";
            dlgLoadConfig.InitialDirectory = Application.StartupPath;
            dlgLoadConfig.Filter = "Sensor Config (*.cfg)|*.cfg";
            dlgLoadConfig.FileName = "";
            if (dlgLoadConfig.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    load_config_file(dlgLoadConfig.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Config file could not be read: " + ex.Message, "Error", MessageBoxButtons.OK);
                }
            }
        }

        public void save_config_file(string fileName, _SENSOR_SHADOW srcSensor)
        {
            var locConfig = new CONFIG_TEMPLATE();

            locConfig.SensorType = srcSensor.SensorType;
            // The data image is copied into the template, so the file holds a snapshot; CopyTo
            // throws if the template's array is shorter.
            srcSensor.Data.CopyTo(locConfig.Data, 0);
            locConfig.SensorOwner = srcSensor.SensorOwner;
            locConfig.SensorGroup = srcSensor.SensorGroup;
            locConfig.RENMEZARevision = srcSensor.RENMEZARevision;
            // FileMode.Create replaces an existing file of the same name.
            using (Stream stream = File.Open(fileName, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, locConfig);
            }
        }

        /// <summary>
        /// The image goes into WorkData and its rows are shown; Save stores them in the sensor, Cancel drops them.
        /// </summary>
        public void load_config_file(string fileName)
        {
            CONFIG_TEMPLATE locConfig;

            // Read and cast errors are not caught here; they reach butLoadConfig_Click, which
            // shows them.
            using (Stream stream = File.Open(fileName, FileMode.Open))
            {
                var bin = new BinaryFormatter();
                // The binder decides which types the formatter resolves while reading.
                bin.Binder = new WFChart.WaveformFileBinder();
                locConfig = (CONFIG_TEMPLATE)bin.Deserialize(stream);
            }
            // WorkData starts as a copy of the current sensor, so every field the template lacks
            // keeps the sensor's value.
            copy_sensor(SensorData.SData[CurrentSensorSetupIndex], SensorData.WorkData);
            SensorData.WorkData.SensorType = locConfig.SensorType;
            locConfig.Data.CopyTo(SensorData.WorkData.Data, 0);
            SensorData.WorkData.SensorOwner = locConfig.SensorOwner;
            SensorData.WorkData.SensorGroup = locConfig.SensorGroup;
            SensorData.WorkData.RENMEZARevision = locConfig.RENMEZARevision;
            // Owner and group also go to their text boxes, since they are not parameter rows.
            txtMQTTOwner.Text = locConfig.SensorOwner;
            txtMQTTGroup.Text = locConfig.SensorGroup;
            show_param_values(SensorData.WorkData.Data, SensorData.WorkData.SensorClass);
        }

        // Comm setup handlers ================================
        /// <summary>
        /// Copies the channel rows on screen into CommChan (not yet to the file).
        /// </summary>
        void save_chan_rows()
        {
            for (int i = 0; i < CommChan.TCPChanCount; i++)
            {
                // Rows whose controls were never built are skipped and keep their stored values.
                if (txtChanName[i] == null)
                    continue;
                CommChan.TCPCommControl[i].ChanName = txtChanName[i].Text;
                CommChan.TCPCommControl[i].ChanType = cboChanType[i].SelectedIndex;
                CommChan.TCPCommControl[i].ChanPort = txtChanPort[i].Text;
                CommChan.TCPCommControl[i].ChanControl = cboChanIDType[i].SelectedIndex;
                CommChan.TCPCommControl[i].SensorProtocol = cboChanProtocol[i].SelectedIndex;
                // "None" is the last item and is stored as AvailNetCount.
                if ((cboChanNetwork[i].SelectedIndex < 0) || (cboChanNetwork[i].SelectedIndex == cboChanNetwork[i].Items.Count - 1))
                    CommChan.TCPCommControl[i].NetworkIndex = CommChan.AvailNetCount;
                else
                    CommChan.TCPCommControl[i].NetworkIndex = cboChanNetwork[i].SelectedIndex;
            }
            CommChan.AdvancedNetworks = chkAdvancedNet.Checked;
        }

        /// <summary>
        /// Writes the channel file and reopens the channels with the new settings.
        /// </summary>
        void save_chan_file()
        {
            CommChan.save_channels();
            build_comm_setup();
        }

        private void butSaveChan_Click(object sender, EventArgs e)
        {
            save_chan_rows();
            save_chan_file();
        }

        private void butCancelChan_Click(object sender, EventArgs e)
        {
            // Reading the file again drops every unsaved edit, including channels added since the
            // last save.
            CommChan.read_chan_file();
            panMQTTSettings.Visible = false;
            panTLSSettings.Visible = false;
            build_comm_setup();
        }

        private void butAddChan_Click(object sender, EventArgs e)
        {
            int locIndex = CommChan.TCPChanCount;

            // Free room is counted over TCP and serial channels together, against the number of
            // row controls built.
            if (locIndex + CommChan.SerChanCount >= txtChanName.Length)
            {
                MessageBox.Show("No more channels can be added", "Error", MessageBoxButtons.OK);
                return;
            }
            // Current row edits are kept before build_comm_setup redraws the rows from CommChan.
            save_chan_rows();
            // The slot after the last channel is reused and reset; the new channel reaches the
            // file only on a save.
            CommChan.TCPCommControl[locIndex].ChanName = "Channel " + (locIndex + 1).ToString();
            CommChan.TCPCommControl[locIndex].ChanType = 1;
            CommChan.TCPCommControl[locIndex].ChanPort = "0";
            CommChan.TCPCommControl[locIndex].ChanControl = 0;
            CommChan.TCPCommControl[locIndex].SensorProtocol = 0;
            CommChan.TCPCommControl[locIndex].NetworkIndex = CommChan.AvailNetCount;
            CommChan.TCPCommControl[locIndex].DisableUse = false;
            CommChan.TCPChanCount++;
            build_comm_setup();
        }

        private void butDeleteChan_Click(object sender, EventArgs e)
        {
            if (CommChan.TCPChanCount == 0)
                return;
            // The name list is refreshed so the selection dialog shows the current names.
            set_chan_name_list();
            PopUps.popup_dialog("Select Channel", "Select the channel to delete", true);
        }

        private void butSaveBrokerSettings_Click(object sender, EventArgs e)
        {
            int locPort;
            var locBroker = CommChan.TCPCommControl[BrokerChanIndex].Broker;

            // The port is checked before anything changes, so a bad entry leaves the settings as
            // they were.
            if (!int.TryParse(txtBrokerPort.Text, out locPort))
            {
                MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                txtBrokerPort.Focus();
                return;
            }
            // Row edits are copied in first, so the file write below keeps them too.
            save_chan_rows();
            locBroker.BrokerURL = txtBrokerURL.Text;
            locBroker.BrokerPort = locPort;
            locBroker.BrokerCertFile = txtBrokerCert.Text;
            locBroker.RENMEZACertFile = txtRENMEZACert.Text;
            locBroker.RENMEZACertPassword = txtRENMEZACertPW.Text;
            locBroker.RENMEZAClientID = txtMMSAID.Text;
            locBroker.UserName = txtBLUser.Text;
            locBroker.Password = txtBLPassword.Text;
            for (int i = 0; i < locBroker.SubScribeTopics.Length; i++)
            {
                locBroker.SubScribeTopics[i] = txtSubValue[i].Text;
            }
            panMQTTSettings.Visible = false;
            save_chan_file();
        }

        private void butCancelBrokerSettings_Click(object sender, EventArgs e)
        {
            panMQTTSettings.Visible = false;
        }

        private void butSaveTLSSettings_Click(object sender, EventArgs e)
        {
            var locTLS = CommChan.TCPCommControl[BrokerChanIndex].TLS;
            // The old values are kept so they can be restored if the certificate will not load.
            string oldPath = locTLS.CertificatePath, oldPassword = locTLS.CertificatePassword;
            int locPort;

            if (!int.TryParse(txtTLSPort.Text, out locPort))
            {
                MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                txtTLSPort.Focus();
                return;
            }
            locTLS.CertificatePath = txtTLSCert.Text;
            // The placeholder stands for the stored password.
            if (txtTLSCertPW.Text != "{OwO}")
                locTLS.CertificatePassword = txtTLSCertPW.Text;
            // The certificate is test-loaded before saving, so a bad path or password never
            // reaches the file.
            if (CommChan.load_tls_certificate(BrokerChanIndex) < 0)
            {
                locTLS.CertificatePath = oldPath;
                locTLS.CertificatePassword = oldPassword;
                MessageBox.Show(CommChan.LastError, "Certificate could not be loaded", MessageBoxButtons.OK);
                txtTLSCert.Focus();
                return;
            }
            // save_chan_rows runs first, and then the TLS panel's port, ID source and protocol
            // overwrite that channel's row values.
            save_chan_rows();
            CommChan.TCPCommControl[BrokerChanIndex].ChanPort = locPort.ToString();
            CommChan.TCPCommControl[BrokerChanIndex].ChanControl = cboTLSIDType.SelectedIndex;
            CommChan.TCPCommControl[BrokerChanIndex].SensorProtocol = cboTLSProtocol.SelectedIndex;
            panTLSSettings.Visible = false;
            save_chan_file();
        }

        private void butCancelTLSSettings_Click(object sender, EventArgs e)
        {
            panTLSSettings.Visible = false;
        }

        private void txtBrokerCert_DoubleClick(object sender, EventArgs e)
        {
            // The text changes only when SelectFile returns a non-empty path.
            string str = SelectFile(0);
            if (str != "")
                txtBrokerCert.Text = str;
        }

        private void txtRENMEZACert_DoubleClick(object sender, EventArgs e)
        {
            // Same as above, but writes into whichever text box raised the event.
            string str = SelectFile(1);
            if (str != "")
                (sender as TextBox).Text = str;
        }
    }
}

/*
 * A Windows Forms window that keeps a list of sensors and their communication channels and polls
 * them on a timer. The constructor loads the sensor list through SensorData, or creates and saves
 * one default sensor if none is stored. It then sets up CommChan and starts CommWatchTimer. Each
 * tick visits the sensor at SData[WatchIndex]: it processes pending input, updates logs and the
 * setup screen, and advances a waveform state machine; it also services the auto-data socket links
 * and exits when CloseApp is set. The setup screen moves values between an SData entry and the
 * parameter control arrays, using the sensor class's map records and memory offsets. Text updates
 * that come from other threads go through SetText, SetLabel and SetCombo, which run the update on
 * the control's own thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using static System.Windows.Forms.DataFormats;
using System.Windows.Forms.VisualStyles;
using System.Runtime.ExceptionServices;

namespace MultiTankApp
{
    public partial class CommService : System.Windows.Forms.Form
    {
        public TabPage[] tabATPage = new TabPage[3];
        public Label[] lblATStart = new Label[3], lblATStop = new Label[3], ATSleepTime = new Label[3];
        public DateTimePicker[] dtpATStart = new DateTimePicker[3], dtpATStop = new DateTimePicker[3], dtpATSleepTime = new DateTimePicker[3];
        public Label[] lblSubName = new Label[5];
        public TextBox[] txtSubValue = new TextBox[5];
        /// <summary>
        /// One broker and one TLS setup button per channel slot, indexed from 0 to
        /// CommChannels.MAX_CHANNELS - 1; the elements stay null until controls are assigned to
        /// them.
        /// </summary>
        public Button[] butBrokerSetup = new Button[CommChannels.MAX_CHANNELS],butTLSSetup = new Button[CommChannels.MAX_CHANNELS];

        /// <summary>
        /// Per-channel setup controls share the channel index, so slot n in each array belongs to
        /// the same channel.
        /// </summary>
        public TextBox[] txtChanName = new TextBox[CommChannels.MAX_CHANNELS];
        public ComboBox[] cboChanType = new ComboBox[CommChannels.MAX_CHANNELS];
        public TextBox[] txtChanPort = new TextBox[CommChannels.MAX_CHANNELS];
        public ComboBox[] cboChanIDType = new ComboBox[CommChannels.MAX_CHANNELS];
        public ComboBox[] cboChanProtocol = new ComboBox[CommChannels.MAX_CHANNELS];
        public ComboBox[] cboChanNetwork = new ComboBox[CommChannels.MAX_CHANNELS];
        public TextBox[] txtChanControl = new TextBox[CommChannels.MAX_CHANNELS];
        public TextBox[] txtChanURL = new TextBox[CommChannels.MAX_CHANNELS];

        /// <summary>
        /// Adapter and network display fields, one slot per network index up to
        /// CommChannels.MAX_NETWORKS.
        /// </summary>
        public TextBox[] txtANName = new TextBox[CommChannels.MAX_NETWORKS], txtANType = new TextBox[CommChannels.MAX_NETWORKS], txtANNetType = new TextBox[CommChannels.MAX_NETWORKS], txtANAdapterName = new TextBox[CommChannels.MAX_NETWORKS],
            txtANAdapterIP = new TextBox[CommChannels.MAX_NETWORKS], txtANRSSI = new TextBox[CommChannels.MAX_NETWORKS];

        /// <summary>
        /// Parameter controls are indexed by the sensor class's map index, the same index passed to
        /// fill_map_record and get_memory_offset in save_screen_data. Slots can be null, which is
        /// why butSelAllforSend_Click tests chkSelect entries before use.
        /// </summary>
        public Label[] lblParamName = new Label[MAX_PARAMS];
        public TextBox[] txtParamValue = new TextBox[MAX_PARAMS];
        public ComboBox[] cboParamValue = new ComboBox[MAX_PARAMS];
        public CheckBox[] chkSelect = new CheckBox[MAX_PARAMS];

        public bool UseGizmoJSONSensor = true;

        /// <summary>
        /// Five plain placeholder controls, filled in the constructor so that CommService_Load can
        /// put them in its tab-order list without meeting null entries.
        /// </summary>
        public readonly System.Windows.Forms.Control[ ] mqttTopicTabIndex = new System.Windows.Forms.Control [ 5 ];

        public bool loading = true;
        float WidthFactor = 1.0F, HeightFactor = 1.0F;
        /// <summary>
        /// TextLog is kept newest-first: message_update and data_update prepend to it and trim it
        /// once it passes 20000 characters.
        /// </summary>
        string TextLog = "", ErrorLog = "";
        byte[] locBytes = new byte[1000];

        private string[] ExtendedServiceList = new string[] {"Extended Sensor Access", "Clear M3 Status", "Recover M3 Sensor",
                "Get Sensor Waveform", "Show Waveform File", "Get Sensor History", "Clear Sensor History", "Reset Sensor",
                "Restore Sensor Defaults", "Provision WiFi", "Update Sensor Firmware" };

        /// <summary>
        /// The order of steps matters here. SensorData must exist and hold at least one sensor
        /// before CommChan is built and before CommService_Load indexes SData[0].
        /// </summary>
        public CommService(MultiTankApp locClass)
        {
            InitializeComponent();
            AppPath = Application.StartupPath;

            this.MTApp = locClass;
            this.PopUps = new PopupForm(this);

            // The UTC offset is read once, at startup, from the current local time. For example, a
            // zone at UTC-5 gives MMSATZHours = -5 and MMSATZSeconds = -18000.
            var locTZ = TimeZone.CurrentTimeZone;
            var locOffset = locTZ.GetUtcOffset(System.DateTime.Now);
            MMSATZHours = locOffset.TotalHours;
            MMSATZSeconds = MMSATZHours * 3600.0;

            SensorData = new Sensor_Data(this);
            SensorData.get_sensor_count();
            // With no stored sensors, the else branch builds a single default sensor in slot 0,
            // writes it to the data file and queues a config request for it. SData[0] therefore
            // exists for the rest of the form.
            if (SensorData.SensorCount != 0)
            {
                SensorData.init_sensor(SensorData.SensorCount);
            }
            else
            {
                SensorData.init_sensor(1);
                set_sensor_default(0, SensorData.SData[0]);
                build_sensor_setup(SensorData.SData[0]);
                fill_sensor_name();
                SensorData.SensorCount = 1;
                SensorData.write_sensor_data_file();
                SensorData.SData[0].SensorClass.queue_config_req(SensorData.SData[0]);
            }
            // The data file is read back in both branches, so a freshly created default sensor is
            // reloaded the same way as stored ones.
            SensorData.read_sensor_data_file();
            CommChan = new CommChannels(this);
            CommChan.comm_chan_init();
            txtSensorCount.Text = SensorData.SensorCount.ToString();
            this.CommLogFlag = Properties.Settings.Default.CommLogFlag;

            build_comm_setup();

            this.panCommSetup1.Visible = false;
            panSensorSetup.Visible = false;

            write_commlog("CommLog", "COMM SERVER startup");
            CommWatchTimer.Start();

            // The placeholders are created here, before the Load event runs, because
            // CommService_Load sets TabIndex on every entry of mqttTopicTabIndex.
            for (int i = 0; i < mqttTopicTabIndex.Length; ++i)
            {
                mqttTopicTabIndex[ i ] = new System.Windows.Forms.Control();
            }

            active = MTApp; 
        }
        
        /// <summary>
        /// PerformClick runs butSensorSetup_Click, which reloads the selected sensor into WorkData
        /// and shows panSensorSetup. This method then hides panCommSetup2 as well.
        /// </summary>
        public void show_sensor_setup()
        {
            butSensorSetup.PerformClick();
            this.panCommSetup2.Visible = false;
            this.panSensorSetup.Visible = true;

        }

        /// <summary>
        /// Shifts every later sensor down one slot over CurrentSensorSetupIndex, then shrinks SData
        /// by one. Each later sensor moves whole, with its driver, message queues and last
        /// readings. When the last sensor is deleted the index drops to -1 and no setup is built.
        /// </summary>
        int delete_sensor()
        {
            int i;

            // Example: with 4 sensors and index 1 deleted, SData[1] takes SData[2] and SData[2]
            // takes SData[3], each renumbered by SensorIndex. The count then drops to 3 and
            // Array.Resize cuts off slot 3.
            for (i = CurrentSensorSetupIndex; i < (SensorData.SensorCount - 1); ++i)
            {
                SensorData.SData[i] = SensorData.SData[i + 1];
                SensorData.SData[i].SensorIndex = i;
            }

            SensorData.SensorCount--;
            Array.Resize(ref SensorData.SData, SensorData.SensorCount);
            SensorData.write_sensor_data_file();

            // Deleting the last entry leaves the index equal to the new count; for example,
            // deleting index 3 of 4 gives 3 == 3, so the index moves back to 2.
            if (CurrentSensorSetupIndex == SensorData.SensorCount)
            {
                CurrentSensorSetupIndex--;
            }
            // WatchIndex goes back to 0 so the timer's SData[WatchIndex] lookup stays inside the
            // shrunken array.
            WatchIndex = 0;

            fill_sensor_name();
            if (CurrentSensorSetupIndex >= 0)
            {
                build_sensor_setup(SensorData.SData[CurrentSensorSetupIndex]);
            }

            return 0;
        }

        /// <summary>
        /// New zero-filled arrays replace SensorID (8 bytes) and Data (MAX_SENSOR_DATA bytes), so
        /// any other holder of the old arrays keeps the old bytes. The method always returns 0.
        /// </summary>
        int zero_sensor(_SENSOR_SHADOW destData)
        {
            destData.SensorClass = null;
            destData.SensorName = "";
            destData.SensorIMEI = "";
            destData.SensorOwner = "";
            destData.SensorGroup = "";
            destData.SensorType = 0;
            destData.SensorCommType = 0;
            destData.TankLink = 0;
            destData.SensorTAGID = 0;
            destData.SensorID = Enumerable.Repeat((byte)0, 8).ToArray();
            destData.Data = Enumerable.Repeat((byte)0, _SENSOR_SHADOW.MAX_SENSOR_DATA).ToArray();

            destData.IDType = 0;
            destData.Protocol = 0;

            return 0;
        }

        /// <summary>
        /// Copies the setup screen into destData: the ID and protocol fields first, then every
        /// writable parameter in the sensor class's map, stored as bytes in destData.Data. The
        /// method always returns 0.
        /// </summary>
        int save_screen_data(_SENSOR_SHADOW destData)
        {
            int i, j;
            string stemp;
            string[] strSID;
            
            try
            {
                // This runs first because the parameter loop below reads destData.SensorClass for
                // map records and offsets.
                SensorData.set_sensor_class(destData);
                destData.IDType = (byte)cboIDType.SelectedIndex;
                // With IDType 1 the ID text is kept as SensorIMEI. Otherwise it is parsed as
                // dot-separated hex bytes: for example, "0A.1B.FF" gives SensorID {0x0A, 0x1B,
                // 0xFF, 0, 0, 0, 0, 0}. Only the first 8 parts are used.
                if (destData.IDType == 1)
                {
                    destData.SensorIMEI = txtSID.Text;
                }
                else
                {
                    strSID = txtSID.Text.Split('.');
                    if (strSID.Length > 8)
                    {
                        j = 8;
                    }
                    else
                    {
                        j = strSID.Length;
                    }
                    for (i = 0; i < j; ++i)
                    {
                        // A part that is not hex, or that is larger than FF, throws here. Bytes
                        // already written stay in place and the catch below takes over.
                        destData.SensorID[i] = Convert.ToByte(strSID[i], 16);
                    }
                    if (i < 8)
                    {
                        for (; i < 8; ++i)
                        {
                            destData.SensorID[i] = 0;
                        }
                    }
                }
            }
            catch
            {
                // After the message the method goes on, so the name, group, owner and parameters
                // are still saved.
                MessageBox.Show("Entered value is not valid for sensor ID Type, Please re-enter", "Error", MessageBoxButtons.OK);
            }
            stemp = txtSName.Text;
            destData.SensorName = stemp;
            stemp = txtMQTTGroup.Text;
            destData.SensorGroup = stemp;
            stemp = txtMQTTOwner.Text;
            destData.SensorOwner = stemp;
            // TankLink and SensorTAGID are reset to 0 on every save, whatever their earlier value.
            destData.TankLink = 0;
            destData.SensorTAGID = 0;
            destData.Protocol = (byte)cboProtocol.SelectedIndex;

            var SControl = destData.SensorClass;
            int localMax = SControl.get_total_MapSize();
            // Entries marked ReadOnly in the map are skipped. Combo and radio controls store their
            // SelectedIndex as one byte at the entry's memory offset. Entry and read-only control
            // types are converted from text by the sensor class. Any other control type writes
            // nothing.
            for(i = 0; i < localMax; ++i)
            {
                CNTRL_MAP destMap = SControl.fill_map_record(i); 
                if(!destMap.ReadOnly)
                {
                    if(destMap.ControlType == eCONTROL_TYPE.CONTROL_COMBO || destMap.ControlType == eCONTROL_TYPE.CONTROL_RADIO)
                    {
                        destData.Data[SControl.get_memory_offset(i)] = (byte)cboParamValue[i].SelectedIndex;
                    }
                    else if(destMap.ControlType == eCONTROL_TYPE.CONTROL_ENTRY || destMap.ControlType == eCONTROL_TYPE.CONTROL_READ_ONLY)
                    {
                        string_to_sensor_data(i, destData.Data, txtParamValue[i].Text, SControl, false);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Writes nothing and returns 0 when the map entry is read-only, unless defaultMode is set.
        /// Otherwise it returns the result of the sensor class's convert_string_to_bytes for map
        /// index li.
        /// </summary>
        public int string_to_sensor_data(int li, byte[] destData, string dataStr, iSensorControl locCntrl, bool defaultMode)
        {
            var destMap = locCntrl.fill_map_record(li);
            double realValue = 0;
            int index = locCntrl.get_memory_offset(li);

            if (destMap.ReadOnly && !defaultMode)
                return 0;

            return(locCntrl.convert_string_to_bytes(dataStr, destData, li, out realValue));
        }

        /// <summary>
        /// "Gizmo Time" entries are decoded here: a 4-byte integer counts seconds from 2000-01-01
        /// UTC, plus the signed byte at the "Time Zone (from UTC)" entry times 3600. Example: 86400
        /// with a zone byte of 0xFB (-5) gives 01/01/2000  19:00:00. Every other entry is converted
        /// by the sensor class.
        /// </summary>
        string string_from_sensor_data(int li, byte[] destData, iSensorControl locCntrl)
        {
            var destMap = locCntrl.fill_map_record(li); 
            int index = locCntrl.get_memory_offset(li);
            string returnStr = "";
            var tempInt = 0;

            if (destMap.DataRef.Contains("Gizmo Time"))
            {
                DateTime tempTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                tempInt = BitConverter.ToInt32(destData, index);
                tempTime = tempTime.AddSeconds(tempInt);
                // The cast to sbyte keeps negative zones negative; for example, 0xFB becomes -5,
                // which gives -18000 seconds.
                tempInt = ((sbyte)destData[locCntrl.get_memory_offset(locCntrl.get_map_index(returnStr + "Time Zone (from UTC)"))]) * 3600;
                tempTime = tempTime.AddSeconds(tempInt);
                returnStr = tempTime.ToString("MM/dd/yyyy  HH\\:mm\\:ss");
            }
            else
            {
                locCntrl.convert_bytes_to_string(destData, index, li, out returnStr);
            }
            
            return returnStr;
        }

        private void dtpATTime_ValueChanged(object sender, EventArgs e)
        {
            int locIndex = (int)(sender as DateTimePicker).Tag;
        }

        private void CommService_Load(object sender, EventArgs e)
        {
            // The form is 995 wide, and 1200 when the test panel is shown. That happens when the
            // DevTools setting is on, or, failing that, when the second command-line argument
            // contains "Dev1".
            Width = 995;
            if (Properties.Settings.Default.DevTools)
            {
                panTest.Visible = true;
                Width = 1200;
            }
            else if (MTApp.CLArgs.Length > 1)
            {
                txtStatus.Text = MTApp.CLArgs[1];
                if (MTApp.CLArgs[1].Contains("Dev1"))
                {
                    panTest.Visible = true;
                    this.Width = 1200;
                }
            }

            // The window opens relative to the main form: 25 pixels below its top, and one fifth
            // of its FormWidth in from its left edge.
            Top = MTApp.Top + 25;
            Left = MTApp.Left + (MTApp.FormWidth/5);

            panSensorSetup.Left = 35;
            panSensorSetup.Top = 132;

            lblScreenTitle.Text = "Sensor Maintenance";
            // Index 0 is always present here, because the constructor makes sure at least one
            // sensor exists.
            CurrentSensorSetupIndex = 0;
            fill_sensor_name();
            // WorkData receives a copy of the sensor before the screen is built, the same order
            // used by the other handlers that switch sensors.
            copy_sensor(SensorData.SData[CurrentSensorSetupIndex], SensorData.WorkData);
            build_sensor_setup(SensorData.SData[CurrentSensorSetupIndex]);

            set_chan_name_list();

            panCommSetup1.Visible = false;
            panSensorSetup.Visible = true;

            // Each control's TabIndex is its position in this list, so the tab order follows the
            // list order; to change the tab order, move entries within the list.
            var controlSetup = new List<Control> { this.butSensorSetup, this.butCommSetup, this.butHelpDocs, this.butMainScreen,
                                                    this.cboSelSensorName,this.butSaveSensor,this.butSensorCancel,this.butAddSensor,
                this.butDeleteSensor,this.panSensorSetup,this.txtSName,
                this.cboProtocol,this.cboSensorCommType,this.cboIDType,this.txtSID,this.txtMQTTOwner,this.txtMQTTGroup,this.butReadSensor,this.butSendSensor,
                this.butClrAllforSend,this.butSelAllforSend,this.butSCommands,this.butLoadConfig,this.butSaveConfig,this.panSensorHeader,
                    this.panSensorDetails,this.butGetWave,this.butShowWaveform,this.butSetGizmoTime,this.butClearGizmoError,
                        this.butGetHistory,this.butClearHistory,this.butResetSensor,this.butFactDefs,
                this.butProvisioning,this.butGizmoFirmwareUpdate,this.butRadioFirmwareUpdate,this.butRecoverM3,this.butCmdClose,
                    this.tabPage1,this.tabPage2,
                    this.butSaveChan,this.butCancelChan,this.butAddChan,this.butDeleteChan,this.panCommSetup2,
                    this.txtBrokerURL,this.txtBrokerPort,this.txtBrokerCert,this.txtRENMEZACert,this.txtRENMEZACertPW,this.txtMMSAID,this.txtBLUser,
                    this.txtBLPassword,this.mqttTopicTabIndex[0],this.mqttTopicTabIndex[1],this.mqttTopicTabIndex[2],
                            this.mqttTopicTabIndex[3],this.mqttTopicTabIndex[4],
                this.butSaveBrokerSettings,this.butCancelBrokerSettings,this.panMQTTSettings,
                this.txtTLSPort,this.cboTLSIDType,this.cboTLSProtocol,this.txtTLSCert,this.txtTLSCertPW,this.butSaveTLSSettings,this.butCancelTLSSettings };
            for(int i = 0; i < controlSetup.Count; ++i)
            {
                controlSetup[i].TabIndex = i;
            }
            // Status and display fields are taken out of the tab order entirely.
            var controlStatus = new List<Control> { this. txtSTankName, this.txtLastTime , this.txtBatteryVolts, this.txtRSSI, this.txtRange, this.txtTemperature,this.txtSigStrength, this.txtEventType, 
                this.txtSensorStatus, this.txtPingUsed, this.txtStatus,this.txtSensorCount,
                this.textBox1,this.textBox2,this.textBox3,this.textBox4,this.textBox5,this.textBox6,this.textBox7,this.textBox8,this.textBox9,this.textBox10,this.textBox11,this.textBox12,
                 this.lblStatClick, this.chklstFaults,this.butCloseStatus, this.txtHostIP};
            foreach (var element in controlStatus)
            {
                element.TabStop = false;
            }
            this.butSensorSetup.Focus();
            Resize_Form();
        }
        public void do_events()
        {
            Application.DoEvents();
        }
        /// <summary>
        /// WatchIndex moves to the next sensor only on ticks where the current sensor has no
        /// pending input to process. A sensor whose in and out indices differ and whose
        /// ConnectStatus is 0 therefore stays current across ticks.
        /// </summary>
        int WatchIndex = 0;
        /// <summary>
        /// M3CommCallIndex cycles through 0 to TCPChanCount - 1, one step per tick while all
        /// sockets are open.
        /// </summary>
        int M3CommCallIndex = 0;
        /// <summary>
        /// The timer is stopped on entry and restarted at the end with a 100 ms interval. Ticks
        /// therefore never overlap, and each one begins about 100 ms after the previous one ends.
        /// </summary>
        private void CommWatchTimer_Tick(object sender, EventArgs e)
        {
            int i;
            iSensorControl CLocal;
            _SENSOR_SHADOW locSensor;
            string locErrorMsg = string.Empty;

            CommWatchTimer.Stop();
            // A nonzero ShowNextWK opens a new waveform chart once, and the flag is then cleared.
            if (ShowNextWK != 0)
            {
                WaveFormChart = new WFChart(this);
                WaveFormChart.Visible = true;
                WaveFormChart.view_waveform_file();
                ShowNextWK = 0;
            }
            if (SensorData.SensorCount != 0)
            {
                locSensor = SensorData.SData[WatchIndex];
                CLocal = locSensor.SensorClass;
                
                if ((locSensor.CIInIndex != locSensor.CIOutIndex) && (locSensor.ConnectStatus == 0))
                {
                    // A non-empty error is logged according to the comm type: types 0 and 1 go to
                    // MQTTCommLog, and types 2 and 3 go to TCPDirectLog. Other types are not
                    // logged.
                    locErrorMsg = SensorData.pac_rec_process(WatchIndex);
                    if (locErrorMsg != string.Empty)
                    {
                        if ((locSensor.SensorCommType == 0) || (locSensor.SensorCommType == 1))
                        {
                            write_commlog("MQTTCommLog", locErrorMsg);
                        }
                        else if ((locSensor.SensorCommType == 2) || (locSensor.SensorCommType == 3))
                        {
                            write_commlog("TCPDirectLog", locErrorMsg);
                        }
                    }
                    else if (locSensor.CIInIndex == locSensor.CIOutIndex)
                    {
                        try
                        {
                            // A PingRequest above 4 waits for the low nibble of PingReturnStatus
                            // to equal 4; values 1 to 4 accept any nonzero low nibble. Example:
                            // request 6 with status 0x84 shows the wave, while request 6 with
                            // status 0x82 keeps waiting.
                            if (locSensor.PingRequest != 0)
                            {
                                if (locSensor.PingRequest > 4)
                                {
                                    if ((locSensor.PingReturnStatus & 0x0f) == 0x04)
                                    {
                                        show_wave(WatchIndex);
                                        locSensor.PingReturnStatus = locSensor.PingRequest = 0;
                                        WaveformState = 0;
                                    }
                                }
                                else if ((locSensor.PingReturnStatus & 0x0f) != 0x00)
                                {
                                    show_wave(WatchIndex);
                                    locSensor.PingReturnStatus = locSensor.PingRequest = 0;
                                    WaveformState = 0;
                                }
                            }
                            // New readings are pushed to the event log once, and the count is
                            // cleared so they are not logged again.
                            if (locSensor.ReadingCount != 0)
                            {
                                update_event_log_from_reading(WatchIndex);
                                locSensor.ReadingCount = 0;
                            }
                            // The setup screen is refreshed only for the sensor it shows, and not
                            // while an add is in progress, so live data cannot overwrite a new
                            // sensor's form.
                            if ((CurrentSensorSetupIndex == WatchIndex) && panSensorSetup.Visible && (!SensorAddFlag))
                            {
                                update_sensor_setup(locSensor, CLocal);
                            }
                        }
                        catch(Exception ex)
                        {
                            PopUps.popup_dialog(ex.Message, "CommWatch Catch", 10000, true);
                        }
                     }
                }
                else
                {
                    if (++WatchIndex == SensorData.SensorCount)
                    {
                        WatchIndex = 0;
                    }
                }
                // WaveformTO counts down by one each tick until it reaches 1, where it stops. At
                // about 100 ms per tick, 450 is roughly 45 seconds and 150 is roughly 15 seconds.
                if (WaveformTO != 1)
                {
                    --WaveformTO;
                }
                // Waveform states: 0 waits for bit 0x80 of PingReturnStatus; 1 sets the timeout
                // according to the size of the request; 2 waits for the countdown to reach 1; 3
                // shows the waveform and clears the request and status.
                if (locSensor.PingRequest != 0)
                {
                    switch (WaveformState)
                    {
                        case 0:
                            {
                                if ((locSensor.PingReturnStatus & 0x80) != 0)
                                {
                                    WaveformState = 1;
                                }
                                break;
                            }
                        case 1:
                            {
                                if (locSensor.PingRequest > 4)
                                {
                                    WaveformTO = 450;
                                }
                                else
                                {
                                    WaveformTO = 150;
                                }
                                WaveformState = 2;
                                break;
                            }
                        case 2:
                            {
                                if (WaveformTO == 1)
                                {
                                    WaveformState = 3;
                                }
                                break;
                            }
                        case 3:
                            {
                                show_wave(WatchIndex);
                                locSensor.PingReturnStatus = locSensor.PingRequest = 0;
                                WaveformState = 0;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            
            // The auto-data links are serviced only when all sockets are open, the comm setup
            // panel is hidden and the socket array exists. A negative SPAutoDataChanIndex means
            // there is no auto-data channel.
            if (CommChan.AllSocketsOpen && !panCommSetup1.Visible && (CommChan.RENMEZASocketArray != null))
            {
                if (CommChan.SPAutoDataChanIndex >= 0)
                {
                    // Only links that exist, are connected and have bytes waiting get SPProcess,
                    // so idle links cost just the checks.
                    for (i = 0; i < RENMEZASockets.MAX_SP_DATA_LINKS; ++i)
                    {
                        if ((CommChan.RENMEZASocketArray[CommChan.SPAutoDataChanIndex].SP_Data[i] != null) &&
                            (CommChan.RENMEZASocketArray[CommChan.SPAutoDataChanIndex].SP_Data[i].locClient.Connected) &&
                            (CommChan.RENMEZASocketArray[CommChan.SPAutoDataChanIndex].SP_Data[i].locClient.Available != 0))
                        {
                            CommChan.RENMEZASocketArray[CommChan.SPAutoDataChanIndex].SP_Data[i].SPProcess();
                        }
                    }
                }
                if (++M3CommCallIndex == CommChan.TCPChanCount)
                {
                    M3CommCallIndex = 0;
                }
            }
            // Shutdown happens at the end of a tick, after that tick's processing. The channels
            // are closed and the sensor file is saved before the application exits.
            if (CloseApp)
            {
                CommChan.close_channels();
                SensorData.write_sensor_data_file();
                Application.Exit();
            }
            CommWatchTimer.Interval = 100;
            CommWatchTimer.Start();
        }

        /// <summary>
        /// Sends "name,data" to each auto-data link the sensor is tied to. SPDataLink holds 1-based
        /// link numbers, with 0 meaning unused, so link n uses SP_Data[n - 1]. A link is set back
        /// to 0 when its slot is null, when push_SP_data returns a negative value, or when the
        /// access throws.
        /// </summary>
        public void send_SP_data(int sensorIndex, string locStrD)
        {
            int i;
            string locStrx;

            var locSensor = SensorData.SData[sensorIndex];
            locStrx = locSensor.SensorName + "," + locStrD;
            for (i = 0; i < _SENSOR_SHADOW.MAX_SP_DATA_LINKS; ++i)
            {
                try
                {
                    if (locSensor.SPDataLink[i] != 0)
                    {
                        if (CommChan.RENMEZASocketArray[CommChan.SPAutoDataChanIndex].SP_Data[locSensor.SPDataLink[i] - 1] != null)
                        {
                            if (CommChan.RENMEZASocketArray[CommChan.SPAutoDataChanIndex].SP_Data[locSensor.SPDataLink[i] - 1].push_SP_data(locStrx) < 0)
                            {
                                locSensor.SPDataLink[i] = 0;
                            }
                        }
                        else
                        {
                            locSensor.SPDataLink[i] = 0;
                        }
                    }
                }
                catch
                {
                    locSensor.SPDataLink[i] = 0;
                }
            }
        }

        /// <summary>
        /// Restarts the watch timer; the tick handler then keeps it running.
        /// </summary>
        public void init_ports()
        {
            CommWatchTimer.Start();
        }

        public void status_update(string locData)
        {
            SetText(txtStatus, locData);
        }

        public void message_update(string locStatus)
        {
            // New text goes in front, so the newest message shows at the top. Trimming happens
            // after display, so the box may briefly show more than 20000 characters.
            TextLog = locStatus + TextLog;
            SetText(txtCommData, TextLog);
            if (TextLog.Length > 20000)
            {
                TextLog = TextLog.Substring(0, 18000);
            }
        }

        public void data_update(byte[] locData, int count)
        {
            // BitConverter.ToString writes the first count bytes as hyphen-separated hex pairs,
            // for example "0A-1B-FF".
            string locStr = BitConverter.ToString(locData, 0, count);
            TextLog = locStr + "\r\n" + TextLog;
            SetText(txtCommData, TextLog);
            if (TextLog.Length > 20000)
            {
                TextLog = TextLog.Substring(0, 18000);
            }
        }

        public void SetText(System.Windows.Forms.TextBox target, string text)
        {
            do
            {
            }
            while (target == null);
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (target.InvokeRequired)
            {
                // From another thread, Invoke calls this same method again on the control's thread
                // and blocks until it has run, where the else branch sets the text.
                target.Invoke(new SetTextCallback(SetText), new object[] { target, text });
            }
            else
            {
                target.Text = text;
            }
        }

        public void set_connect_status(string locStr)
        {
        }
        public void SetLabel(System.Windows.Forms.Label target, string text)
        {
            do
            {
            }
            while (target == null);

            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (target.InvokeRequired)
            {
                // This follows the same pattern as SetText: the call is re-run on the label's own
                // thread when needed.
                target.Invoke(new SetLabelCallback(SetLabel), new object[] { target, text });
            }
            else
            {
                target.Text = text;
            }
        }

        public void SetCombo(System.Windows.Forms.ComboBox target, int value)
        {
            do
            {
            }
            while (target == null);

            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (target.InvokeRequired)
            {
                // Setting SelectedIndex from code raises SelectedIndexChanged but not
                // SelectionChangeCommitted. A change made here therefore does not run
                // cboSelSensorName_SelectionChangeCommitted.
                target.Invoke(new SetComboCallback(SetCombo), new object[] { target, value });
            }
            else
            {
                target.SelectedIndex = value;
            }
        }

        // Button Click Handlers ================================
        private void butSensorSetup_Click(object sender, EventArgs e)
        {
            panSensorSetup.Left = 35;
            panSensorSetup.Top = 132;
            Resize_Form();
            panCommSetup1.Visible = false;
            panSensorSetup.Visible = true;
            lblScreenTitle.Text = "Sensor Maintenance";
            // The sensor shown is the one selected in the name combo. WorkData is refreshed from
            // it before the screen is rebuilt.
            CurrentSensorSetupIndex = cboSelSensorName.SelectedIndex;
            copy_sensor(SensorData.SData[CurrentSensorSetupIndex], SensorData.WorkData);
            build_sensor_setup(SensorData.SData[CurrentSensorSetupIndex]);
            fill_sensor_name();
        }

        private void butMainScreen_Click(object sender, EventArgs e)
        {
            // The window is hidden and disabled rather than closed, so the form object and its
            // timer stay alive and can be shown again.
            Enabled = false;
            Visible = false;
            if (MTApp.WindowState == FormWindowState.Minimized)
            {
                MTApp.Restore_From_Minimized();
            }
            MTApp.BringToFront();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void butCommSetup_Click(object sender, EventArgs e)
        {
            panCommSetup1.Left = 35;
            panCommSetup1.Top = 132;
            panCommSetup1.Visible = true;
            panSensorSetup.Visible = false;
            lblScreenTitle.Text = "Communication Channel Setup";
            Resize_Form();
        }

        private void butAddSensor_Click(object sender, EventArgs e)
        {
            // SensorAddFlag stays set until the add is saved or cancelled. While it is set, the
            // timer does not refresh the setup screen.
            SensorAddFlag = true;
            PopUps.popup_dialog("Sensor Comm Type", "Select", true);
        }

        public void complete_AddSensor(int result)
        {
            // A nonzero result fills WorkData with defaults for the comm type in PopUps.SelectPT
            // and shows it; 0 ends the add.
            if (result != 0)
            {
                set_sensor_default(PopUps.SelectPT, SensorData.WorkData);
                build_sensor_setup(SensorData.WorkData);
            }
            else
            {
                SensorAddFlag = false;
            }
        }

        private void butSaveSensor_Click(object sender, EventArgs e)
        {
            int locIndex = SensorData.SensorCount;

            // For an add, the array first grows by one, and the screen is then saved into the new
            // last slot. Example: with 3 sensors, init_sensor(4) is called, data goes to SData[3],
            // the count becomes 4 and the index becomes 3. A config request is then queued for the
            // new sensor.
            if (SensorAddFlag)
            {
                SensorData.init_sensor(locIndex + 1);
                save_screen_data(SensorData.SData[locIndex]);
                SensorAddFlag = false;
                ++SensorData.SensorCount;
                CurrentSensorSetupIndex = SensorData.SensorCount - 1;
                SensorData.SData[CurrentSensorSetupIndex].SensorClass.queue_config_req(SensorData.SData[CurrentSensorSetupIndex]);
            }
            else
            {
                save_screen_data(SensorData.SData[CurrentSensorSetupIndex]);
            }
            fill_sensor_name();
            // The file is written after either path, so saves and adds both persist.
            SensorData.write_sensor_data_file();
        }

        private void butSensorCancel_Click(object sender, EventArgs e)
        {
            SensorAddFlag = false;
            // Screen edits are discarded by rebuilding from the stored SData entry, not from
            // WorkData.
            copy_sensor(SensorData.SData[CurrentSensorSetupIndex], SensorData.WorkData);
            build_sensor_setup(SensorData.SData[CurrentSensorSetupIndex]);
        }
        private void cboSelSensorName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            CurrentSensorSetupIndex = cboSelSensorName.SelectedIndex;
            copy_sensor(SensorData.SData[CurrentSensorSetupIndex],SensorData.WorkData);
            // The loading image is hidden because the newly chosen sensor has no read in progress
            // on screen.
            pictureBox2.Visible = false;

            build_sensor_setup(SensorData.SData[CurrentSensorSetupIndex]);
        }

        private void butSendSensor_Click(object sender, EventArgs e)
        {
            var SControl = SensorData.SData[CurrentSensorSetupIndex].SensorClass;
            int i, locTonebuff;
            int locSendCount = 0, startindex = -1, endIndex = -1, consecFlag = 0;
            int buildMax;
            string locMsg = "";

            // The screen is saved first, so the values sent match what is shown.
            butSaveSensor.PerformClick();
            startindex = SControl.get_map_index("Model Number");
            buildMax = SControl.get_map_index("Event");
            // Protocol 0 sends the names of checked parameters from "Model Number" up to, but not
            // including, "Event", joined with commas, in batches of at most 30. For example, 65
            // checked items go out as 30, 30 and 5. An error on any one item is ignored and the
            // loop continues.
            if (SensorData.SData[CurrentSensorSetupIndex].Protocol == 0)
            {
                buildMax = SControl.get_map_index("Event");

                for (locTonebuff = startindex; locTonebuff < buildMax; ++locTonebuff)
                {
                    try
                    {
                        if (chkSelect[locTonebuff] != null)
                        {
                            if (chkSelect[locTonebuff].Checked)
                            {
                                locMsg = locMsg + lblParamName[locTonebuff].Text + ",";
                                ++locSendCount;
                            }
                            if (locSendCount == 30)
                            {
                                SControl.build_send_pac(SensorData.SData[CurrentSensorSetupIndex], 0, locSendCount, locMsg);
                                locSendCount = 0;
                                locMsg = "";
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (locSendCount > 0)
                {
                    SControl.build_send_pac(SensorData.SData[CurrentSensorSetupIndex], 0, locSendCount, locMsg);
                }
                PopUps.popup_dialog("Sending: Checked Config", "Checked Config Update request added to message queue", true);
                return;
            }
            
            // Other protocols group runs of checked parameters whose registers follow on without
            // gaps and send one request per run. A run ends before an unchecked item or a gap, and
            // after the item before "Event" or at the last config register.
            i = SControl.get_reg(startindex);
            // locTonebuff holds the first register after the previous item. An item continues a
            // run only if its register is at or below it; for example, an item at register 10 with
            // 2 registers lets the next item join if it starts at 12 or lower.
            locTonebuff = i + SControl.get_data_reg_count(startindex);
            for (int locBuildindex = startindex; locBuildindex < buildMax; ++locBuildindex)
            {
                var destMap = SControl.fill_map_record(locBuildindex); 
                i = SControl.get_reg(locBuildindex);
                switch (consecFlag)
                {
                    case 0:
                        if (chkSelect[locBuildindex].Checked && (i <= locTonebuff))
                        {
                            startindex = locBuildindex;
                            consecFlag = 1;
                        }
                        break;
                    case 1:
                        if (!(chkSelect[locBuildindex].Checked && (i <= locTonebuff)))
                        {
                            endIndex = locBuildindex;
                            consecFlag = locBuildindex;
                            // The run from startindex up to, but not including, the current item
                            // is queued as one request, named by its first parameter's label.
                            SensorData.xmit_queue_process(CurrentSensorSetupIndex, 0, endIndex - startindex, lblParamName[startindex].Text);
                            if (chkSelect[locBuildindex].Checked)
                            {
                                startindex = locBuildindex;
                                consecFlag = 1;
                            }
                            else
                            {
                                consecFlag = 0;
                                startindex = endIndex = -1;
                            }
                        }
                        break;
                }
                locTonebuff = i + SControl.get_data_reg_count(locBuildindex);
                // A run still open at the item before "Event" or at the last config register is
                // sent with that item in it.
                if ((consecFlag == 1) && ((locBuildindex == (buildMax - 1)) || (i >= SControl.get_last_config_reg())))
                {
                    SensorData.xmit_queue_process(CurrentSensorSetupIndex, 0, locBuildindex + 1 - startindex, lblParamName[startindex].Text);
                }
                if(i >= SControl.get_last_config_reg())
                {
                    break;
                }
            }
        }

        private void butReadSensor_Click(object sender, EventArgs e)
        {
            pictureBox2.Visible = true;
            pictureBox2.Image = Properties.Resources.loading;
            // The loading image stays up, and loading stays true, while the full config read is
            // queued.
            loading = true;
            SensorData.SData[CurrentSensorSetupIndex].SensorClass.queue_config_req(SensorData.SData[CurrentSensorSetupIndex]);
            PopUps.popup_dialog("Sending: Read All Config", "Read All Config request added to message queue", true);
        }

        private void butSelAllforSend_Click(object sender, EventArgs e)
        {
            var SControl = SensorData.SData[CurrentSensorSetupIndex].SensorClass;
            int startIndex = SControl.get_map_index("Model Number");
            int endIndex = SControl.get_map_index("Event");
            for (int locBuildindex = startIndex; locBuildindex < endIndex; ++locBuildindex)
            {
                // Only checkboxes that exist and are visible are checked, between "Model Number"
                // and the entry before "Event".
                if (chkSelect[locBuildindex]!=null && chkSelect[locBuildindex].Visible)
                {
                    chkSelect[locBuildindex].Checked = true;
                }
            }
        }
    }
}

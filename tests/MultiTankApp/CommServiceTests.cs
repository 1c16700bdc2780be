using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using MultiTankApp;
using MainForm = MultiTankApp.MultiTankApp;

namespace Gizmo.Tests
{
    // The Sensor Maintenance window of 002 (CommService), its popups and the channel setup,
    // driven through their own handlers on a first start (one default sensor, linked to the tank).
    [Collection("MultiTankApp")]
    public class CommServiceTests : IDisposable
    {
        /// <summary>
        /// The app reads and writes its .dat files and MTDataSetup.txt next to the binaries. These
        /// tests share those files, which is why the class sits in the "MultiTankApp" collection
        /// and does not run alongside other classes in it.
        /// </summary>
        private static readonly string Bin = Application.StartupPath;
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private MainForm app;
        private CommService cs;

        public CommServiceTests()
        {
            // Removing the three data files makes every test a first start with one default
            // sensor. File.Delete does nothing when a file is absent.
            foreach (string f in new[] { "Gizmo_Last_Events.dat", "Gizmo_Sensors.dat", "Gizmo_Channels.dat" })
                File.Delete(Path.Combine(Bin, f));
            // The tank line names "Default Sensor", which links the tank to the sensor created on
            // first start.
            File.WriteAllText(Path.Combine(Bin, "MTDataSetup.txt"), "DC1:0\r\nDC2:1\r\nDC3:2\r\n" +
                "Tank:North Tank,Diesel,Default Sensor,0,0,0,48,120,0,0,120,120,0,10,110,True,20,100,True,3.8,0\r\n");
            app = new MainForm();
            app.Show();
            cs = app.CommServ;
            cs.Show();
            // Lets the shown forms handle pending messages before their handlers are called
            // directly.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Channels are closed first so their listening ports are free when the next test binds
            // the same port.
            cs.CommChan.close_channels();
            cs.CloseApp = true;
            cs.Dispose();
            app.Dispose();
            // The next test must start without channels; the TLS test asserts that this file is
            // absent.
            File.Delete(Path.Combine(Bin, "Gizmo_Channels.dat"));
        }

        private static object Call(object target, string name, params object[] args)
        {
            // Fails with AmbiguousMatchException if the name is overloaded, and with
            // NullReferenceException if no such method exists.
            return target.GetType().GetMethod(name, All).Invoke(target, args);
        }

        private static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        private void Click(string handler)
        {
            Call(cs, handler, null, EventArgs.Empty);
        }

        private void Popup(string button)
        {
            Call(cs.PopUps, button, null, EventArgs.Empty);
        }

        private _SENSOR_SHADOW Sensor(int i = 0)
        {
            return cs.SensorData.SData[i];
        }

        // The message queued last for the sensor, and its topic key.
        private static string LastOut(_SENSOR_SHADOW s, out int topicKey)
        {
            // JsonCommOut is a 36-slot ring in which COInIndex is the next slot to write, so the
            // last queued slot is one behind it. For example, COInIndex 0 gives slot 35.
            var slot = s.JsonCommOut[(s.COInIndex + 35) % 36];
            topicKey = slot.topicKey;
            return slot.DataPacks;
        }

        private int Row(string name)
        {
            // Rows are found by their display name, so renaming a parameter breaks these lookups.
            return Sensor().SensorClass.get_map_index(name);
        }

        // The sensors as the sensor file holds them.
        private _SENSOR_SHADOW[] Stored()
        {
            // A separate Sensor_Data reads the file itself, so the asserts see what was written
            // and not the edited in-memory copy. The steps run in order: count the sensors, size
            // the arrays, then read.
            Sensor_Data data = new Sensor_Data(cs);
            data.get_sensor_count();
            data.init_sensor(data.SensorCount);
            data.read_sensor_data_file();
            return data.SData;
        }

        [Fact]
        public void SaveSensor_WritesTheEditToTheSensorFile_CancelRestoresIt()
        {
            Get<TextBox>(cs, "txtSName").Text = "North Sensor";
            Get<TextBox>(cs, "txtMQTTOwner").Text = "acme";
            Click("butSaveSensor_Click");

            Assert.Equal("North Sensor", Stored()[0].SensorName);
            Assert.Equal("acme", Stored()[0].SensorOwner);

            Get<TextBox>(cs, "txtSName").Text = "Typo";
            Click("butSensorCancel_Click");
            Assert.Equal("North Sensor", Get<TextBox>(cs, "txtSName").Text);
        }

        [Fact]
        public void SaveSensor_IdNotValidForItsType_ShowsErrorAndKeepsTheId()
        {
            Get<TextBox>(cs, "txtSID").Text = "ZZ.11";

            Assert.True(MainFormTests.AnswerMessageBox(() => Click("butSaveSensor_Click"), "Error"));
            // After the refused save, the stored ID keeps its first four bytes.
            Assert.Equal(new byte[] { 0x5C, 0x02, 0x72, 0x09 }, Stored()[0].SensorID.Take(4));
        }

        [Fact]
        public void AddSensor_ThenSave_StoresItAndQueuesAConfigRead()
        {
            Click("butAddSensor_Click");
            Popup("butAccept_Click");
            Get<TextBox>(cs, "txtSName").Text = "South Sensor";
            Click("butSaveSensor_Click");

            Assert.Equal(new[] { "Default Sensor", "South Sensor" }, Stored().Select(s => s.SensorName));
            // A newly saved sensor has a config read queued for it.
            Assert.Contains("\"Config\":{}", LastOut(Sensor(1), out _));
        }

        [Fact]
        public void DeleteSensor_ShiftsTheNextSensorIntoItsSlot()
        {
            Click("butAddSensor_Click");
            Popup("butAccept_Click");
            Get<TextBox>(cs, "txtSName").Text = "South Sensor";
            Click("butSaveSensor_Click");
            // Selecting the first sensor makes the reset and the delete below act on Default
            // Sensor.
            cs.CurrentSensorSetupIndex = 0;
            Click("butResetSensor_Click");
            Popup("butOK_Click");

            Click("butDeleteSensor_Click");
            Popup("butOK_Click");

            Assert.Equal(1, cs.SensorData.SensorCount);
            Assert.Equal("South Sensor", Sensor().SensorName);
            // The sensor that moves up takes the index of its new slot.
            Assert.Equal(0, Sensor().SensorIndex);
            // the deleted sensor's queued reset stays with it
            Assert.Contains("\"Config\":{}", LastOut(Sensor(), out _));
            Assert.Equal(new[] { "South Sensor" }, Stored().Select(s => s.SensorName));
        }

        [Fact]
        public void ReadSensor_QueuesTheConfigRequest_AndTheReplyFillsTheRows()
        {
            Click("butReadSensor_Click");
            Assert.Contains("\"Config\":{}", LastOut(Sensor(), out int key));
            // The topic keys seen in these tests are 0 for a parameter write, 1 for a command, 2
            // for a config read, 3 for a waveform and 4 for history.
            Assert.Equal(2, key);

            _SENSOR_SHADOW s = Sensor();
            s.JsonCommIn[s.CIInIndex] = new _JSON_IN_DATA_ARRAY { DataPacks = "{\"OpsControl\":{\"SleepInterval\":600,\"Description\":\"North tank\"}}", ByteCount = 60 };
            // Advancing CIInIndex modulo 36 marks the injected reply as arrived, and the timer
            // tick then processes it.
            s.CIInIndex = (s.CIInIndex + 1) % 36;
            Click("CommWatchTimer_Tick");

            Assert.Equal("600", Get<TextBox[]>(cs, "txtParamValue")[Row("Sleep Time")].Text);
            Assert.Equal("North tank", Get<TextBox[]>(cs, "txtParamValue")[Row("Unit Description")].Text);
        }

        [Fact]
        public void Reply_ValueThatIsNoNumber_LeavesTheRowAndItsEditAlone()
        {
            TextBox sleep = Get<TextBox[]>(cs, "txtParamValue")[Row("Sleep Time")];
            sleep.Text = "900";

            _SENSOR_SHADOW s = Sensor();
            // A value that is not a number must leave both the typed 900 and the stored value
            // untouched.
            s.JsonCommIn[s.CIInIndex] = new _JSON_IN_DATA_ARRAY { DataPacks = "{\"OpsControl\":{\"SleepInterval\":abc}}", ByteCount = 36 };
            s.CIInIndex = (s.CIInIndex + 1) % 36;
            Click("CommWatchTimer_Tick");

            Assert.Equal("900", sleep.Text);
            // Sleep Time is stored as a 32-bit int at its row's memory offset; 3600 is the
            // first-start value.
            Assert.Equal(3600, BitConverter.ToInt32(s.Data, s.SensorClass.get_memory_offset(Row("Sleep Time"))));
        }

        [Fact]
        public void NumberField_LeftWithTextThatIsNoNumber_IsReported()
        {
            TextBox sleep = Get<TextBox[]>(cs, "txtParamValue")[Row("Sleep Time")];
            sleep.Text = "12:";

            Assert.True(MainFormTests.AnswerMessageBox(() => Call(cs, "txtParamValue_Leave", sleep, EventArgs.Empty), "Error"));
        }

        [Fact]
        public void SendSensor_WritesTheCheckedRows_SelectAndClearAllTickTheRows()
        {
            CheckBox[] select = Get<CheckBox[]>(cs, "chkSelect");
            Get<TextBox[]>(cs, "txtParamValue")[Row("Sleep Time")].Text = "600";
            select[Row("Sleep Time")].Checked = true;

            Click("butSendSensor_Click");
            // Only checked rows are sent, each as its JSON key with its value.
            Assert.Equal("{\"SleepInterval\": 600}", LastOut(Sensor(), out int key));
            Assert.Equal(0, key);

            Click("butSelAllforSend_Click");
            Assert.True(select[Row("Low Alarm (inch)")].Checked);
            Click("butClrAllforSend_Click");
            // Entries in the array can be null, so only existing boxes before the Event row are
            // checked.
            Assert.DoesNotContain(select.Take(Row("Event")), c => c != null && c.Checked);
        }

        [Fact]
        public void StatusFaults_ListTheStatusBits_AndThePanelOpensAndCloses()
        {
            // Reflection's Invoke does not convert an int to ushort, so the cast is required to
            // avoid an ArgumentException.
            Call(cs, "set_status", (ushort)0x0125);

            Assert.Equal(new[] { "No Echo (Range)", "Low Battery", "Status Bit 8" }, Get<CheckedListBox>(cs, "chklstFaults").Items.Cast<string>());
            Click("lblStatClick_Click");
            Assert.True(Get<Panel>(cs, "panStatusFaults").Visible);
            Click("butCloseStatus_Click");
            Assert.False(Get<Panel>(cs, "panStatusFaults").Visible);
        }

        [Fact]
        public void ConfigFile_SavedThenLoaded_ShowsTheSavedSettings()
        {
            string file = Path.Combine(Bin, "commservice_test.cfg");
            _SENSOR_SHADOW s = Sensor();
            int sleep = s.SensorClass.get_memory_offset(Row("Sleep Time"));
            BitConverter.GetBytes(900).CopyTo(s.Data, sleep);
            cs.save_config_file(file, s);
            // The stored value is overwritten after saving, so 900 can only come back from the
            // file.
            BitConverter.GetBytes(3600).CopyTo(s.Data, sleep);

            cs.load_config_file(file);

            // Loading fills WorkData and not the sensor's own Data.
            Assert.Equal(900, BitConverter.ToInt32(cs.SensorData.WorkData.Data, sleep));
            Assert.Equal("900", Get<TextBox[]>(cs, "txtParamValue")[Row("Sleep Time")].Text);
        }

        [Fact]
        public void Commands_ConfirmedInTheirPopups_QueueTheirCommandRows()
        {
            foreach (string[] c in new[] { new[] { "butResetSensor_Click", "Reset Sensor" }, new[] { "butClearHistory_Click", "Clear History" },
                new[] { "butFactDefs_Click", "Set Factory Defaults" }, new[] { "butGizmoFirmwareUpdate_Click", "Gizmo Firmware Update" },
                new[] { "butRadioFirmwareUpdate_Click", "Radio Firmware Update" } })
            {
                Click(c[0]);
                // Nothing is queued until OK is pressed in the command's popup.
                Popup("butOK_Click");

                Assert.Equal("{\"Command\":\"" + c[1] + "\"}", LastOut(Sensor(), out int key));
                Assert.Equal(1, key);
            }
        }

        [Fact]
        public void Popups_Cancelled_ChangeNothing()
        {
            // Cancelling must queue nothing, so the out index has to end where it started.
            int queued = Sensor().COInIndex;

            foreach (string button in new[] { "butResetSensor_Click", "butClearHistory_Click", "butFactDefs_Click", "butGizmoFirmwareUpdate_Click",
                "butRadioFirmwareUpdate_Click", "butRecoverM3_Click", "butGetWave_Click", "butGetHistory_Click", "butDeleteSensor_Click", "butAddSensor_Click" })
            {
                Click(button);
                Popup("butCancel_Click");

                // The button name is the assert message, so a failure shows which popup stayed
                // open.
                Assert.False(cs.PopUps.Visible, button);
            }
            Assert.Equal(queued, Sensor().COInIndex);
            Assert.Equal(0, Sensor().PingRequest);
            Assert.Equal(1, cs.SensorData.SensorCount);
        }

        [Fact]
        public void GetWaveform_QueuesAllPings_AndTheFinishedWaveOpensTheChartAndItsTextExport()
        {
            Click("butGetWave_Click");
            Popup("butAccept_Click");

            Assert.Equal("{\"WaveformPing\":{\"WFPing\": 5}}", LastOut(Sensor(), out int key));
            Assert.Equal(3, key);
            // PingRequest holds the number of pings still expected.
            Assert.Equal(5, Sensor().PingRequest);

            Call(cs, "show_wave", 0);
            WFChart chart = Application.OpenForms.OfType<WFChart>().Single();
            Assert.Equal("Default Sensor", chart.wfData.SensorName);
            int controls = chart.Controls.Count;
            Call(chart, "butRedraw_Click", null, EventArgs.Empty);
            // A redraw must replace the chart's controls, not add to them.
            Assert.Equal(controls, chart.Controls.Count);
            // The export writes into this folder and expects it to exist.
            Directory.CreateDirectory(Path.Combine(Bin, "Waveforms"));
            Call(chart, "save_text_WF");
            chart.Dispose();
            string text = Directory.GetFiles(Path.Combine(Bin, "Waveforms"), "Text_Default Sensor*.txt").Last();
            Assert.Contains("Short Ping, Low Gain Waveform data follows:", File.ReadAllText(text));
        }

        [Fact]
        public void WaveformTextExport_FileThatCannotBeWritten_IsReported()
        {
            // The slash in the name makes the export's file path unwritable.
            Sensor().SensorName = "North/South";
            Call(cs, "show_wave", 0);
            WFChart chart = Application.OpenForms.OfType<WFChart>().Single();
            Directory.CreateDirectory(Path.Combine(Bin, "Waveforms"));

            object result = null;
            try
            {
                // save_text_WF returns -1 when the write fails. The chart is disposed in finally
                // because a leftover WFChart would break the Single() lookups in other tests.
                Assert.True(MainFormTests.AnswerMessageBox(() => result = Call(chart, "save_text_WF"), "Error"));
            }
            finally
            {
                chart.Dispose();
            }
            Assert.Equal(-1, result);
        }

        [Fact]
        public void GetHistory_QueuesTheCountAndStartIndex()
        {
            Click("butGetHistory_Click");
            Get<TextBox>(cs.PopUps, "txtPUText").Text = "3";
            Get<TextBox>(cs.PopUps, "txtPUText_A").Text = "1";
            Popup("butAccept_Click");

            // The popup's count of 3 and start index of 1 are sent as RequestCount and
            // RequestIndex.
            Assert.Equal("{\"History\":{\"RequestCount\": 3,\"RequestIndex\": 1}}", LastOut(Sensor(), out int key));
            Assert.Equal(4, key);

            _SENSOR_SHADOW s = Sensor();
            s.JsonCommIn[s.CIInIndex] = new _JSON_IN_DATA_ARRAY { DataPacks = "{\"HistoryDetails\":{\"RequestIndex\":1,\"RequestCount\":3,\"PacketCount\":1}}", ByteCount = 70 };
            s.CIInIndex = (s.CIInIndex + 1) % 36;
            Click("CommWatchTimer_Tick");
            // The HistoryDetails reply stores the request count as 16 bits at its row's offset.
            Assert.Equal(3, BitConverter.ToUInt16(s.Data, s.SensorClass.get_memory_offset(Row("History Request Count"))));
        }

        [Fact]
        public void SetGizmoTime_SendsThePcTime()
        {
            // Sensor time counts seconds from the epoch built on this line, not from the Unix
            // epoch.
            long now = (long)(DateTime.UtcNow - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

            Click("butSetGizmoTime_Click");

            string sent = LastOut(Sensor(), out _);
            Assert.StartsWith("{\"SensorTime\": ", sent);
            // Substring(15) skips the 15-character prefix {"SensorTime": and its space; ±5 s
            // allows for the clock moving during the test.
            Assert.InRange(long.Parse(sent.Substring(15).TrimEnd('}')), now - 5, now + 5);
        }

        private void AddChannel(string port)
        {
            Click("butCommSetup_Click");
            Click("butAddChan_Click");
            // The added row is the last one, at TCPChanCount - 1.
            Get<TextBox[]>(cs, "txtChanPort")[cs.CommChan.TCPChanCount - 1].Text = port;
        }

        private static bool Listening(int port)
        {
            using (TcpClient client = new TcpClient())
            {
                try { client.Connect("127.0.0.1", port); return true; }
                catch (SocketException) { return false; }
            }
        }

        private CommChannels StoredChannels()
        {
            CommChannels chan = new CommChannels(cs);
            chan.read_chan_file();
            return chan;
        }

        [Fact]
        public void AddChannel_Save_WritesTheChannelFileAndOpensIt_CancelDropsAnUnsavedAdd()
        {
            AddChannel("17150");
            // Keeps an old row to prove that saving rebuilds the rows and disposes the replaced
            // ones.
            TextBox unsavedRow = Get<TextBox[]>(cs, "txtChanPort")[0];
            Click("butSaveChan_Click");

            Assert.Equal("17150", StoredChannels().TCPCommControl[0].ChanPort);
            // Saving also opens the channel, so the port accepts connections. Each test uses its
            // own port so that a socket from another test cannot interfere.
            Assert.True(Listening(17150));
            // the rows were rebuilt: the replaced ones are released
            Assert.True(unsavedRow.IsDisposed);

            AddChannel("17151");
            Click("butCancelChan_Click");
            // Cancel drops the unsaved channel in memory, and the file still holds only the saved
            // one.
            Assert.Equal(1, cs.CommChan.TCPChanCount);
            Assert.Equal(1, StoredChannels().TCPChanCount);
        }

        [Fact]
        public void DeleteChannel_ChosenInSelectChannel_IsRemovedAndClosed()
        {
            AddChannel("17153");
            Click("butSaveChan_Click");
            Assert.True(Listening(17153));

            Click("butDeleteChan_Click");
            // Accept in the channel chooser opens a second popup, "Delete Channel", which OK
            // confirms.
            Popup("butAccept_Click");
            Assert.Equal("Delete Channel", cs.PopUps.Text);
            Popup("butOK_Click");

            Assert.Equal(0, cs.CommChan.TCPChanCount);
            Assert.Equal(0, StoredChannels().TCPChanCount);
            Assert.False(Listening(17153));
        }

        [Fact]
        public void BrokerSettings_AreSavedToTheChannelFile()
        {
            // The channel port stays 0 because the broker's own port is set in the broker panel.
            AddChannel("0");
            Get<ComboBox[]>(cs, "cboChanType")[0].SelectedIndex = 0;
            Call(cs, "load_broker_settings", Get<Button[]>(cs, "butBrokerSetup")[0], EventArgs.Empty);
            Get<TextBox>(cs, "txtBrokerURL").Text = "127.0.0.1";
            Get<TextBox>(cs, "txtBrokerPort").Text = "17155";
            Get<TextBox>(cs, "txtMMSAID").Text = "renmeza-app";
            Get<TextBox[]>(cs, "txtSubValue")[0].Text = "owner/group/+/data";
            Click("butSaveBrokerSettings_Click");

            var broker = StoredChannels().TCPCommControl[0];
            Assert.Equal(0, broker.ChanType);
            Assert.Equal("127.0.0.1", broker.Broker.BrokerURL);
            Assert.Equal(17155, broker.Broker.BrokerPort);
            Assert.Equal("renmeza-app", broker.Broker.RENMEZAClientID);
            Assert.Equal("owner/group/+/data", broker.Broker.SubScribeTopics[0]);
            Assert.False(Get<Panel>(cs, "panMQTTSettings").Visible);

            // a second broker channel without topics shows none of the first one's
            AddChannel("0");
            Get<ComboBox[]>(cs, "cboChanType")[1].SelectedIndex = 0;
            Call(cs, "load_broker_settings", Get<Button[]>(cs, "butBrokerSetup")[1], EventArgs.Empty);
            Assert.Equal("", Get<TextBox[]>(cs, "txtSubValue")[0].Text);
        }

        [Fact]
        public void TlsSettings_CertificateThatWontLoad_IsRefused_AGoodOneStartsTheListener()
        {
            string pfx = Path.Combine(Bin, "commservice_test.pfx");
            string pem = Path.Combine(Bin, "commservice_test.pem");
            // The first command writes a PEM key and certificate. The second exports them as a PFX
            // protected by the password pw, and only that PFX is accepted.
            Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout \"" + pem + "\" -out \"" + pem + ".crt\" -days 2 -subj /CN=localhost") { UseShellExecute = false }).WaitForExit();
            Process.Start(new ProcessStartInfo("openssl", "pkcs12 -export -legacy -in \"" + pem + ".crt\" -inkey \"" + pem + "\" -out \"" + pfx + "\" -passout pass:pw") { UseShellExecute = false }).WaitForExit();
            AddChannel("0");
            // Type index 3 is the one configured through the TLS panel.
            Get<ComboBox[]>(cs, "cboChanType")[0].SelectedIndex = 3;
            Call(cs, "load_tls_settings", Get<Button[]>(cs, "butTLSSetup")[0], EventArgs.Empty);
            Get<TextBox>(cs, "txtTLSPort").Text = "17152";
            Get<TextBox>(cs, "txtTLSCert").Text = pem;
            Get<TextBox>(cs, "txtTLSCertPW").Text = "pw";

            Assert.True(MainFormTests.AnswerMessageBox(() => Click("butSaveTLSSettings_Click"), "Certificate could not be loaded"));
            // A refused certificate must leave the channel file unwritten.
            Assert.False(File.Exists(Path.Combine(Bin, "Gizmo_Channels.dat")));

            Get<TextBox>(cs, "txtTLSCert").Text = pfx;
            Click("butSaveTLSSettings_Click");

            Assert.Equal(pfx, StoredChannels().TCPCommControl[0].TLS.CertificatePath);
            Assert.True(Listening(17152));
        }

        [Fact]
        public void SaveChannel_PortAlreadyInUse_ReportsTheConnectionError()
        {
            // The port is occupied first so that opening the channel fails with "Port already in
            // use".
            TcpListener busy = new TcpListener(System.Net.IPAddress.Any, 17154);
            busy.Start();
            try
            {
                AddChannel("17154");
                Click("butSaveChan_Click");

                Assert.Contains("Port already in use", cs.CommChan.LastError);
                Assert.Equal("Comm Connection Error", cs.PopUps.Text);
                Popup("butOK_Click");
                Assert.False(cs.PopUps.Visible);
            }
            finally
            {
                // Stopped in finally so the port is freed even when an assert fails.
                busy.Stop();
            }
        }
    }
}

/*
 * Shows one reusable, non-modal popup window for timed notices, yes/no confirmations and small
 * selection dialogs, and reports the user's choice back to CommService or MultiTankApp. Each
 * popup_dialog overload rearranges and shows or hides the designer's labels, panels and buttons,
 * then sets Visible instead of calling ShowDialog, so the caller gets 0 back at once and the
 * answer arrives later through a button handler. The title passed in is kept in PopupFunction, and
 * the OK, Accept and Cancel handlers switch on that same string to choose which complete_ method
 * to call and with what code. PopUpTimeout hides the form when its interval runs out, for notices
 * that close themselves.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.Drawing;

namespace MultiTankApp
{
    public partial class PopupForm : Form
    {
        /// <summary>
        /// Owning service: it supplies the sensor, channel and history data shown here and receives
        /// the complete_ callbacks.
        /// </summary>
        private CommService CServ;
        /// <summary>
        /// Taken from CServ.MTApp in the constructor; it receives the Delete Tank result and is the
        /// centering target when CServ is not the active form.
        /// </summary>
        private MultiTankApp MTApp;

        /// <summary>
        /// Title of the current popup, and the key every button handler switches on; a title with
        /// no matching case leaves the handlers doing nothing beyond hiding the form.
        /// </summary>
        private string PopupFunction;
        public int SelectCC = 0;
        /// <summary>
        /// Public so callers can read the protocol index picked under "Sensor Comm Type"; it is set
        /// before complete_AddSensor(1) is called.
        /// </summary>
        public byte SelectPT = 0;
        /// <summary>
        /// Byte read from the current sensor's data under the "Operating Mode" map entry; a value
        /// of 1 hides the Start Index field in the Get History view.
        /// </summary>
        private byte OpsMode = 0;

        /// <summary>
        /// Five ping choices for Get Waveform, built on first use: indexes 0 to 3 are Ping 1 to 4
        /// and index 4 is All Pings.
        /// </summary>
        private RadioButton[] rbutPing = new RadioButton[5];

        /**
        @param locClass a reference to the CommService class
        */
        public PopupForm(CommService locClass)
        {
            CServ = locClass;
            MTApp = CServ.MTApp;
            InitializeComponent();
            // The same instance is shown and hidden repeatedly by each popup_dialog call, so it
            // starts hidden.
            Visible = false;
        }

        /**
        @param popText The text to be displayed
        @param popTitle The title of the form
        @param timeOut the time the form is to be displayed
        @param sound if true a system noise is generated

        example: popup_dialog("Configuration change accepted", "Tank Configuration", 2000)
        */
        public int popup_dialog(string popText, string popTitle, int timeOut, bool sound = true)
        {
            // Timed notice: plays the sound, shows popText in lblFunction2 alone with every button
            // hidden, and hides itself when PopUpTimeout ticks after timeOut milliseconds, for
            // example 2000 gives two seconds. It never sets PopupFunction, so a button pressed now
            // acts on the last titled popup.
            if (sound == true)
            {
                SystemSounds.Exclamation.Play();
            }
            Text = popTitle;
            Height = 154;
            Width = 528;
            lblFunction.Visible = false;
            lblFunction2.Top = 25;
            lblFunction2.Left = 34;
            lblFunction2.Text = popText;
            lblFunction2.Visible = true;
            panSelSensorCommType.Visible = false;
            panSelect2.Visible = false;
            panSelect2.Top = 47;
            panSelSensorCommType.Left = 40;
            panSelect2.Left = 40;
            panWFSelectPing.Visible = false;
            butOK.Visible = false;
            butOK.Enabled = false;
            butAccept.Visible = false;
            butAccept.Enabled = false;
            butAccept.Top = 146;
            butCancel.Top = 146;
            butOK.Left = 42;
            Visible = true;
            // Interval is in milliseconds; an interval already running is replaced by this one.
            PopUpTimeout.Interval = timeOut;
            PopUpTimeout.Start();
            return 0;
        }
        /**
        @param popTitle The title of the form
        @param popText The text to be displayed
        @param sound if true a system noise is generated
        */
        public int popup_dialog(string popTitle, string popText, bool sound = true)
        {
            // Only this overload plays the sound here; the three-string overload it calls plays
            // none. A call with two strings, such as popup_dialog("Sending: Clear History", "Clear
            // History request added to message queue"), binds to this overload because the int
            // version needs a third argument, so it plays the sound and shows an empty second
            // line.
            if (sound == true)
            {
                SystemSounds.Exclamation.Play();
            }
            return popup_dialog(popTitle, popText, string.Empty);
        }
        /**
        @param popTitle The title of the form
        @param popText The text to be displayed on the first line
        @param popText2 The text to be displayed on the second line
        */
        public int popup_dialog(string popTitle, string popText, string popText2)
        {
            // Main layout path: resets every optional control to hidden, then the switch on the
            // title turns on only what that popup needs, and the form is centered at the end.
            // Titles with no case, other than through the timed overload, never set Visible to
            // true here.
            lblFunction.Visible = true;
            // Stops a timeout still pending from an earlier notice, so it cannot hide this new
            // popup.
            PopUpTimeout.Stop();
            PopupFunction = popTitle;
            lblFunction.Text = popText;
            lblFunction.Top = 14;
            // An empty second line leaves lblFunction2 hidden and moved to the right, out of the
            // 400-pixel-wide layout.
            if (popText2 != string.Empty)
            {
                lblFunction2.Top = 65;
                lblFunction2.Left = 34;
                lblFunction2.Text = popText2;
                lblFunction2.Visible = true;
            }
            else
            {
                lblFunction2.Left = 499;
                lblFunction2.Visible = false;
            }
            Text = popTitle;
            Height = 246;
            Width = 400;
            panWFSelectPing.Visible = false;
            panSelSensorCommType.Visible = false;
            panWFSelectPing.Visible = false;
            panSelect2.Visible = false;
            panSelect2.Top = 47;
            panSelSensorCommType.Left = 40;
            panSelect2.Left = 40;
            txtPUText.Visible = false;
            cboChanSelect.Visible = false;
            lblSelect2_A.Visible = false;
            txtPUText_A.Visible = false;
            butOK.Visible = false;
            butOK.Enabled = false;
            butAccept.Visible = false;
            butAccept.Enabled = false;
            butAccept.Top = 146;
            butCancel.Top = 146;
            butOK.Left = 42;
            switch (PopupFunction)
            {
                case "Sensor Comm Type":
                    cboPUSensorType.Items.Clear();
                    // Adds protocol names up to the first null entry; when the first entry is null
                    // the combo stays empty and setting SelectedIndex to 0 below throws
                    // ArgumentOutOfRangeException.
                    for (var co = 0; co < CServ.SensorData.ProtocolTypeList.Length; co++)
                    {
                        if (CServ.SensorData.ProtocolTypeList[co] != null)
                        {
                            cboPUSensorType.Items.Add(CServ.SensorData.ProtocolTypeList[co]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    butCancel.Text = "Cancel";
                    butCancel.Visible = true;
                    butAccept.Visible = true;
                    butAccept.Enabled = true;
                    panSelSensorCommType.Top = 50;
                    cboPUSensorType.SelectedIndex = 0;
                    Visible = true;
                    panSelSensorCommType.Visible = true;
                    lblFunction.Top = 14;
                    break;
                case "Recover Sensor":
                case "Set Sensor Defaults":
                case "Delete Sensor":
                case "Delete Tank":
                case "Delete Channel":
                case "Clear History":
                case "Restore Factory Defaults":
                case "Reset Sensor":
                case "Gizmo Firmware Update":
                case "Radio Firmware Update":
                    // Confirmation titles: Yes is butOK and No is butCancel, so the answer goes
                    // through butOK_Click with 1 or through butCancel_Click with 0 or -1.
                    butOK.Text = "Yes";
                    butCancel.Text = "No";
                    butCancel.Visible = true;
                    butOK.Visible = true;
                    butOK.Enabled = true;
                    butCancel.Top = 56;
                    Height = 154;
                    Visible = true;
                    break;
                case "History File Error":
                    butOK.Visible = true;
                    butOK.Enabled = true;
                    butOK.Left = 152;
                    butCancel.Top = 56;
                    butCancel.Visible = false;
                    Height = 154;
                    Visible = true;
                    break;
                case "Select Channel":
                    cboChanSelect.Items.Clear();
                    // Same stop-at-first-null fill as the protocol list; SelectedIndex 0 also
                    // requires at least one channel name.
                    for (var cc = 0; cc < CServ.CommChan.ChanNameList.Length; cc++)
                    {
                        if (CServ.CommChan.ChanNameList[cc] != null)
                        {
                            cboChanSelect.Items.Add(CServ.CommChan.ChanNameList[cc]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    cboChanSelect.SelectedIndex = 0;
                    butCancel.Text = "Cancel";
                    butCancel.Visible = true;
                    butAccept.Visible = true;
                    butAccept.Enabled = true;
                    Visible = true;
                    lblSelect2.Text = "Comm Channel";
                    panSelect2.Visible = true;
                    cboChanSelect.Visible = true;
                    cboChanSelect.BringToFront();
                    break;
                case "Get History":
                    // Reads the operating mode by looking up the "Operating Mode" map index,
                    // turning it into a memory offset, and reading that byte from the sensor's
                    // Data array.
                    _SENSOR_SHADOW LocSensor = CServ.SensorData.SData[CServ.CurrentSensorSetupIndex];
                    iSensorControl locCntrl = LocSensor.SensorClass;
                    OpsMode = LocSensor.Data[locCntrl.get_memory_offset(locCntrl.get_map_index("Operating Mode"))];
                    butCancel.Text = "Cancel";
                    butCancel.Visible = true;
                    butAccept.Visible = true;
                    butAccept.Enabled = true;
                    // Both boxes are filled from the sensor's current HistoryCount and
                    // HistoryIndex; txtPUText_A keeps that value even when it stays hidden, so
                    // butAccept_Click can still parse it.
                    txtPUText.Text = CServ.SensorData.SData[CServ.CurrentSensorSetupIndex].HistoryCount.ToString();
                    txtPUText_A.Text = CServ.SensorData.SData[CServ.CurrentSensorSetupIndex].HistoryIndex.ToString();

                    lblSelect2.Text = "Record Count";
                    lblSelect2.Visible = true;
                    txtPUText.Visible = true;
                    txtPUText.BringToFront(); 
                    // In operating mode 1 only Record Count is offered; the start index box stays
                    // hidden.
                    if (OpsMode != 1)
                    {
                        lblSelect2_A.Text = "Start Index";
                        lblSelect2_A.Visible = true;
                        txtPUText_A.Visible = true;
                        txtPUText_A.BringToFront();
                    }
                    panSelect2.Visible = true;
                    Visible = true;
                    break;
                case "Get Waveform":
                    lblFunction.Visible = false;
                    // The radio buttons are made only on the first Get Waveform popup and kept in
                    // panWFSelectPing afterwards; X1 steps by 55 from 12, giving lefts of 12, 67,
                    // 122, 177 and 232.
                    if (rbutPing[0] == null)
                    {
                        var X1 = 12;
                        for (var cc = 0; cc < 5; cc++)
                        {
                            string rbText;
                            if (cc == 4)
                            {
                                rbText = "All Pings";
                            }
                            else
                            {
                                rbText = "Ping " + (cc + 1);
                            }
                            this.rbutPing[cc] = new RadioButton()
                            {
                                AutoCheck = true,
                                Location = new Point(X1, 25),
                                Name = "rbutPing" + cc,
                                Text = rbText,
                                CheckAlign = ContentAlignment.BottomCenter,
                                ImageAlign = ContentAlignment.BottomCenter,
                                Size = new Size(53, 53),
                                TextAlign = ContentAlignment.MiddleCenter
                            };
                            this.panWFSelectPing.Controls.Add(this.rbutPing[cc]);
                            X1 = X1 + 55;
                        }
                    }
                    label1.Location = new Point((Width) / 8, 0);
                    this.Width = 410;
                    butCancel.Text = "Cancel";
                    butCancel.Visible = true;
                    butAccept.Visible = true;
                    butAccept.Enabled = true;
                    Visible = true;
                    panWFSelectPing.Visible = true;
                    panWFSelectPing.Top = 38;
                    panWFSelectPing.Left = 47;
                    // All Pings is checked by default each time, which clears any earlier pick
                    // because the buttons share one panel.
                    rbutPing[4].Checked = true;
                    break;
                case "Error: Provision File cannot be found":
                case "Sending: Clear Error Status":
                case "Sending: Set RTC Time":
                case "Sending: Checked Config":
                case "Sending: Waveform Request":
                case "Sending: Get History":
                case "Sending: Clear History":
                case "Sending: Reset Sensor":
                case "Sending: Restore Factory Defaults":
                case "Sending: Gizmo Firmware Update":
                case "Sending: Radio Firmware Update":
                case "Sending: Read All Config":
                    // Status notices: the form fits its width to the message, measured in a
                    // 9-point copy of lblFunction's font, plus 100 pixels. For text that measures
                    // 300 pixels, Width is 400 and the 107-pixel Ok button goes to Left 200 - 53 =
                    // 147. Like the timed overload, it hides itself after 6000 ms.
                    butCancel.Visible = false;
                    Height = 150;
                    Font tempFont;
                    tempFont = new Font(lblFunction.Font.Name, 9);
                    lblFunction.AutoSize = true;
                    Width = TextRenderer.MeasureText(lblFunction.Text, tempFont).Width + 100;
                    lblFunction.Font = tempFont;
                    lblFunction.Left = Width / 2 - lblFunction.Width / 2 - 10;
                    AutoSize = false;
                    butOK.Visible = true;
                    butOK.Enabled = true;
                    butOK.Text = "Ok";
                    butOK.Left = Width / 2 - butOK.Width / 2;
                    butOK.Top = 60;
                    Visible = true;
                    PopUpTimeout.Interval = 6000;
                    PopUpTimeout.Start();
                    break;
                case "Comm Connection Error":
                    butCancel.Visible = false;
                    butOK.Visible = true;
                    butOK.Enabled = true;
                    lblFunction2.Left = 20;
                    Visible = true;
                    break;
            }
            // Centers over the CommService window when it is the active form, otherwise over the
            // main app window. For a parent at X 100 and 800 wide and a popup 400 wide, Left is
            // 100 + (800 - 400) / 2 = 300.
            if (CServ.active == CServ)
            {
                Location = new Point(CServ.Location.X + ((CServ.Width - Width) / 2), CServ.Location.Y + ((CServ.Height - Height) / 2));
            }
            else
            {
                Location = new Point(CServ.MTApp.Location.X + ((CServ.MTApp.Width - Width) / 2), CServ.MTApp.Location.Y + ((CServ.MTApp.Height - Height) / 2));
            }
            return 0;
        }

        /**
        Handles clicks of the butOk button
        */
        private void butOK_Click(object sender, EventArgs e)
        {
            // Undoes the AutoSize that status notices set on lblFunction, so the next layout
            // starts with a fixed-size label.
            lblFunction.AutoSize = false;
            switch (PopupFunction)
            {
                // Confirmation accepted: each case passes 1 to its complete_ method. For the cases
                // that queue a request, the form is hidden and then reused at once for a
                // "Sending:" notice that closes itself after 6 seconds.
                case "Recover Sensor":
                    CServ.complete_revcover_sensor(1);
                    Visible = false;
                    break;
                case "Set Sensor Defaults":
                    CServ.complete_SetDefaults(1);
                    Visible = false;
                    break;
                case "Delete Sensor":
                    CServ.complete_DeleteSensor(1);
                    Visible = false;
                    break;
                case "Delete Tank":
                    MTApp.complete_DeleteTank(1);
                    Visible = false;
                    break;
                case "Delete Channel":
                    CServ.complete_delete_chan(1);
                    Visible = false;
                    break;
                case "Clear History":
                    CServ.complete_clear_history(1);
                    Visible = false;
                    popup_dialog("Sending: Clear History", "Clear History request added to message queue");
                    break;
                case "Restore Factory Defaults":
                    CServ.complete_fact_defs(1);
                    Visible = false;
                    popup_dialog("Sending: Restore Factory Defaults", "Restore Factory Defaults request added to message queue");
                    break;
                case "Reset Sensor":
                    CServ.complete_reset_sensor(1);
                    Visible = false;
                    popup_dialog("Sending: Reset Sensor", "Reset Sensor request added to message queue");
                    break;
                case "Gizmo Firmware Update":
                    CServ.complete_Gizmo_firmware_update(1);
                    Visible = false;
                    popup_dialog("Sending: Gizmo Firmware Update", "Gizmo Firmware Update request added to message queue");
                    break;
                case "Radio Firmware Update":
                    CServ.complete_radio_firmware_update(1);
                    Visible = false;
                    popup_dialog("Sending: Radio Firmware Update", "Radio Firmware Update request added to message queue");
                    break;
                case "Comm Connection Error":
                    Visible = false;
                    break;
                default:
                    Visible = false;
                    break;
            }
        }
        /**
        Handles clicks of the butAccept button. A subfunction is selected in the parent based on the popup function
        */
        private void butAccept_Click(object sender, EventArgs e)
        {
            switch (PopupFunction)
            {
                case "Sensor Comm Type":
                    // The combo index is cast to byte and stored before complete_AddSensor(1)
                    // runs.
                    SelectPT = (byte)cboPUSensorType.SelectedIndex;
                    panSelSensorCommType.Visible = false;
                    CServ.complete_AddSensor(1);
                    Visible = false;
                    break;
                case "Select Channel":
                    // The form stays visible after picking a channel; hiding it is left to the
                    // callee or to a later popup.
                    CServ.complete_select_chan(cboChanSelect.SelectedIndex);
                    break;
                case "Get History":
                    bool fi1 = false;
                    int goodNumCount = 0;
                    int goodNumGap = 0;
                    // Both text boxes have to parse as int; the single & only joins the two
                    // results, which are already computed by this point.
                    bool fi0 = int.TryParse(txtPUText.Text, out goodNumCount);
                    fi1 = int.TryParse(txtPUText_A.Text, out goodNumGap);
                    if (fi0 & fi1)
                    {
                        CServ.complete_get_history(goodNumCount, goodNumGap);
                        Visible = false;
                        popup_dialog("Sending: Get History", "Get History request added to message queue");
                    }
                    else
                    {
                        // On bad input, the dialog turns into an error message that closes itself
                        // after 3 seconds, without calling complete_get_history.
                        butAccept.Visible = false;
                        butCancel.Visible = false;
                        panSelect2.Visible = false;
                        lblFunction.Visible = false;
                        lblFunction2.Top = 25;
                        lblFunction2.Left = 20;
                        lblFunction2.Text = "Entry Error, Please try again";
                        lblFunction2.Visible = true;
                        PopUpTimeout.Interval = 3000;
                        PopUpTimeout.Start();
                    }
                    break;
                case "Get Waveform":
                    int iPing;
                    // Finds the first checked radio button; iPing ends at 5 only when none is
                    // checked.
                    for (iPing = 0; iPing < 5; iPing++)
                    {
                        if (rbutPing[iPing].Checked == true)
                        {
                            break;
                        }
                    }
                    if (iPing > 4)
                    {
                        MessageBox.Show("Please select a valid ping request", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // Converts the zero-based index to the request value: 1 to 4 for a single
                        // ping, 5 for All Pings.
                        CServ.complete_get_waveform(iPing + 1);
                        Visible = false;
                        // Goes through CServ.PopUps rather than this instance directly, for the
                        // notice shown after the request is queued.
                        CServ.PopUps.popup_dialog("Sending: Waveform Request", "Waveform Request added to message queue");
                    }
                    break;
            }
        }
        /**
        catches timer events and closes the form
        */
        private void PopUpTimeout_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer act once per Start, because a Windows Forms Timer
            // keeps ticking until it is stopped.
            PopUpTimeout.Stop();
            Visible = false;
        }
        /**
        Handles clicks of the butCancel button
        */
        private void butCancel_Click(object sender, EventArgs e)
        {
            // Sends the decline code for the current title: 0 for recover, add sensor, set
            // defaults, delete sensor and delete tank, and -1 for the others. Get History also
            // passes 0 as its second argument.
            switch (PopupFunction)
            {
                case "Recover Sensor":
                    CServ.complete_revcover_sensor(0);
                    Visible = false;
                    break;
                case "Sensor Comm Type":
                    CServ.complete_AddSensor(0);
                    break;
                case "Set Sensor Defaults":
                    CServ.complete_SetDefaults(0);
                    Visible = false;
                    break;
                case "Delete Sensor":
                    CServ.complete_DeleteSensor(0);
                    break;
                case "Delete Tank":
                    MTApp.complete_DeleteTank(0);
                    break;
                case "Delete Channel":
                    CServ.complete_delete_chan(-1);
                    break;
                case "Select Channel":
                    CServ.complete_select_chan(-1);
                    break;
                case "Get History":
                    CServ.complete_get_history(-1, 0);
                    break;
                case "Get Waveform":
                    CServ.complete_get_waveform(-1);
                    Visible = false;
                    break;
                case "Clear History":
                    CServ.complete_clear_history(-1);
                    Visible = false;
                    break;
                case "Restore Factory Defaults":
                    CServ.complete_fact_defs(-1);
                    Visible = false;
                    break;
                case "Reset Sensor":
                    CServ.complete_reset_sensor(-1);
                    Visible = false;
                    break;
                case "Gizmo Firmware Update":
                    CServ.complete_Gizmo_firmware_update(-1);
                    Visible = false;
                    break;
                case "Radio Firmware Update":
                    CServ.complete_radio_firmware_update(-1);
                    Visible = false;
                    break;
            }
            // Runs after every case, including titles with no case, so Cancel always hides the
            // form, even for the cases that do not hide it themselves.
            Visible = false;
        }

    }
}

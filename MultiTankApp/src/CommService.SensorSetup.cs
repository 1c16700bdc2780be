/*
 * Builds and refreshes the sensor setup screen and the channel setup panels of the CommService
 * form. build_sensor_setup reads one sensor's shadow record and its sensor class's control map,
 * fills the header fields, and then creates a checkbox, a label and a text box or combo for each
 * map row inside panSensorDetails, laid out in columns. The key-press and leave handlers check
 * typed values against each row's data type and limits. update_sensor_setup later writes fresh
 * data into those same per-row controls, so build_sensor_setup must run first for the same sensor.
 * Other handlers load the broker and TLS panels and show or hide channel controls, and the last
 * three methods fill a shadow record with defaults or copy one record into another.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace MultiTankApp

{
    public partial class CommService : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every control array (chkSelect, lblParamName, txtParamValue, cboParamValue) is indexed
        /// by map row, so the row number stored in each control's Tag lets the handlers find their
        /// map entry again.
        /// </summary>
        private void build_sensor_setup(_SENSOR_SHADOW srcData)
        {
            float hSpacing = 275;                   // default control text width
            float cLeft = 10;                       // left x pos of text
            // conRestart is the y offset where the current group of columns starts. conStart2 is
            // the y offset where the next section header will go, and it is set whenever a column
            // wraps.
            int conRestart = 0, conStart2 = 0;      // restart offset in the config panel
            int conStart;                           // current offset in the config panel
            int tPos = 11;                          // tab position
            int i, j, k, tj;
            int nSpecial = 0;
            bool bControlVis = true;
            string str;
            CNTRL_MAP MapEntry;
            string[] strDrop;


            // The sensor class supplies the control map, the memory offsets and the conversions
            // for this sensor's raw Data bytes.
            iSensorControl localCtrl = srcData.SensorClass;

            tj = localCtrl.get_ConfigSize();                                               // get no of items to configure for this sensor

            conStart = conRestart;

            txtSensorCount.Text = SensorData.SensorCount.ToString();

            panSensorHeader.Visible = true;

            txtSName.Text = srcData.SensorName;
            txtMQTTOwner.Text = srcData.SensorOwner;
            txtMQTTGroup.Text = srcData.SensorGroup;

            cboSensorCommType.Items.Clear();                                        // get the list of sensor comm types
            for (i = 0; i < SensorData.SensorCommTypeNameList.Length; i++)
            {
                cboSensorCommType.Items.Add(SensorData.SensorCommTypeNameList[i]);
            }
            // The stored comm type is used as a list index. WinForms throws
            // ArgumentOutOfRangeException if it is outside the list, so the record's value has to
            // match the order of SensorCommTypeNameList.
            cboSensorCommType.SelectedIndex = srcData.SensorCommType;

            cboProtocol.Items.Clear();                                              // get the list of protocols
            for (i = 0; i < SensorData.ProtocolTypeList.Length; i++)
            {
                cboProtocol.Items.Add(SensorData.ProtocolTypeList[i]);
            }
            cboProtocol.SelectedIndex = srcData.Protocol;

            // The tank name is looked up by sensor name through the out parameter, and str is
            // reused below for the header padding.
            SensorData.get_tank_name_by_sensorname(srcData.SensorName, out str);
            txtSTankName.Text = str;

            cboIDType.Items.Clear();
            for (i = 0; i < SensorData.SensorIDList.Length; i++)
            {
                cboIDType.Items.Add(SensorData.SensorIDList[i]);                    // populate the sensor type list 
            }
            cboIDType.SelectedIndex = srcData.IDType;                                            // index type must match the source data ID key

            // The number of ID bytes shown depends on the ID type. For example, with a length of 2
            // and the bytes 0x5C, 0x02, BitConverter gives "5C-02", which is displayed as "5C.02".
            int length = SensorData.SensorIDLength[srcData.IDType];
            // ID type 1 shows the IMEI string as it is. Every other type shows the SensorID bytes
            // in dotted hex, the same form that txtSID_KeyPress accepts.
            if (srcData.IDType == 1)
            {
                txtSID.Text = srcData.SensorIMEI;
            }
            else
            {
                txtSID.Text = BitConverter.ToString(srcData.SensorID, 0, length).Replace('-', '.');              // now load this tanks settings into the controls
            }
            // The event type names come from the sensor class as one comma-separated string, and
            // LastEventType selects one of them by position.
            string[] evtype = localCtrl.get_event_types().Split(',');
            txtEventType.Text = evtype[srcData.LastEventType];
            if (srcData.LastRSSI == 0)
            {
                txtRSSI.Text = "0";
            }
            else
            {
                txtRSSI.Text = srcData.LastRSSI.ToString();
            }
            txtBatteryVolts.Text = srcData.fltLastBatteryVolts.ToString("0.0");
            txtTemperature.Text = srcData.fltLastTemperature.ToString("#0.0");
            txtRange.Text = srcData.LastRange.ToString("#0.0");
            txtSigStrength.Text = srcData.LastSigStrength.ToString("##0") + " %";
            txtPingUsed.Text = srcData.LastPingUsed.ToString("#");
            txtSensorStatus.Text = "0x" + srcData.LastStatus.ToString("X4");
            // The mask leaves out bits 4 to 7. A status of 0x0030 masks to zero and hides the
            // click label, while 0x0101 calls set_status and shows the label.
            if ((srcData.LastStatus & 0xff0F) == 0)
            {
                lblStatClick.Visible = false;
            }
            else
            {
                set_status(srcData.LastStatus);
                lblStatClick.Visible = true;
            }
            txtLastTime.Text = srcData.LastTime.ToString(@"HH\:mm\:ss");

            k = localCtrl.get_map_index("Error Indication");

            // Clearing the panel first keeps the controls of a previously shown sensor from
            // staying under the new layout.
            panSensorDetails.Controls.Clear();                  // remove any previous controls built       
            int center = 0;
            for (i = 0; i < tj; i++)                                     // repeat for all the config items this sensor has
            {
                MapEntry = localCtrl.fill_map_record(i);             // read a row into a class  
                bControlVis = false;
                // A row with ControlType 0 still gets its controls created and added, but they
                // stay invisible and do not advance the layout. This way every array slot up to tj
                // exists for the handlers and update_sensor_setup.
                if (MapEntry.ControlType != 0)              // read row as a class structure
                {
                    bControlVis = true;
                }

                // DataType 30 rows are section headers. Each one starts at conStart2, below the
                // previous section, and resets the column counters for the rows that follow it.
                if (MapEntry.DataType == 30)     // label is a special case
                {
                    conStart = conStart2;
                    lblParamName[i] = new Label();
                    lblParamName[i].Name = "lblParamName" + i;
                    lblParamName[i].Text = MapEntry.DataRef;
                    // The header text is centred in a 48-character field. For example, "Alarms"
                    // has 6 characters, so j = 21, and the label reads seven spaces, 21 dashes,
                    // two spaces, the name, two spaces and 21 dashes.
                    j = (48 - lblParamName[i].Text.Length) / 2;
                    str = "".PadRight(j, '-');
                    lblParamName[i].Text = "       " + str + "  " + lblParamName[i].Text + "  " + str;
                    lblParamName[i].Tag = i;
                    lblParamName[i].Visible = false;
                    if (bControlVis)
                    {
                        lblParamName[i].AutoSize = true;
                        lblParamName[i].Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        lblParamName[i].Size = new Size((int)(100 * WidthFactor), (int)(15 * HeightFactor));
                        lblParamName[i].Location = new System.Drawing.Point((int)((250 + cLeft) * WidthFactor), (int)(conStart * HeightFactor));
                        lblParamName[i].Visible = true;
                    }
                    panSensorDetails.Controls.Add(lblParamName[i]);
                    // LowLimit of a header row gives the total number of visible rows in the
                    // section, and nSpecial is half of it rounded up. For example, 7 gives 3 plus
                    // 1 for the odd bit, which is 4 rows in the first column.
                    nSpecial = (int)MapEntry.LowLimit >> 1;
                    if (((int)(MapEntry.LowLimit) & 0x01) != 0)
                    {
                        nSpecial += 1;              // for odd ints
                    }
                    center = 0;
                    tPos = 10;

                    // The first row of the section goes 25 units below the header, and conRestart
                    // remembers that y so the second column can start level with the first.
                    conStart += 25;
                    conRestart = conStart;
                }
                else
                {

                    chkSelect[i] = new CheckBox();                    // place a selection control 
                    chkSelect[i].Name = "chkSelect" + i;
                    chkSelect[i].Tag = i;
                    chkSelect[i].Visible = false;
                    chkSelect[i].Checked = false;
                    chkSelect[i].TabStop = false;

                    if (bControlVis)
                    {
                        chkSelect[i].AutoSize = false;
                        // The checkbox sits at the column's left edge. The label goes 18 units to
                        // its right, and the value control goes after the hSpacing text width.
                        chkSelect[i].Location = new Point((int)((tPos + cLeft) * WidthFactor), (int)((conStart + 3) * HeightFactor));
                        chkSelect[i].Size = new System.Drawing.Size((int)(15 * WidthFactor), (int)(15 * HeightFactor));
                        chkSelect[i].Visible = true;
                    }

                    // Read-only rows hide the selection checkbox, so they cannot be picked.
                    if (MapEntry.ReadOnly == true)
                    {
                        chkSelect[i].Visible = false;
                    }
                    panSensorDetails.Controls.Add(chkSelect[i]);

                    lblParamName[i] = new Label();                          // place a text description
                    lblParamName[i].Name = "lblParamName" + i;
                    lblParamName[i].Text = MapEntry.DataRef;
                    if (MapEntry.DataType == 30)
                    {
                        j = (48 - lblParamName[i].Text.Length) / 2;
                        str = "".PadRight(j, '-');
                        lblParamName[i].Text = "       " + str + "  " + lblParamName[i].Text + "  " + str;
                    }
                    lblParamName[i].Tag = i;
                    lblParamName[i].Visible = false;
                    if (bControlVis)
                    {
                        lblParamName[i].AutoSize = true;
                        lblParamName[i].Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        lblParamName[i].Size = new Size((int)(100 * WidthFactor), (int)(15 * HeightFactor));
                        lblParamName[i].Location = new System.Drawing.Point((int)((tPos + 18 + cLeft) * WidthFactor), (int)(conStart * HeightFactor));
                        lblParamName[i].Visible = true;
                    }
                    panSensorDetails.Controls.Add(lblParamName[i]);

                    // ControlType 1 is a plain text box and 4 is the wider up/down style. Both
                    // show the value that string_from_sensor_data converts from the raw Data bytes
                    // for row i.
                    if ((MapEntry.ControlType == 1) || (MapEntry.ControlType == 4))
                    {
                        txtParamValue[i] = new TextBox();
                        txtParamValue[i].Name = "cboParamValue" + i;
                        txtParamValue[i].Text = string_from_sensor_data(i, srcData.Data, localCtrl);
                        txtParamValue[i].Tag = i;
                        txtParamValue[i].Visible = false;
                        if (MapEntry.ReadOnly)
                        {
                            txtParamValue[i].Enabled = false;
                        }
                        // A DataType 13 row keeps its value visible but disables its selection
                        // checkbox.
                        if (MapEntry.DataType == 13)
                        {
                            chkSelect[i].Enabled = false;
                        }
                        if (bControlVis)
                        {
                            txtParamValue[i].Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                            txtParamValue[i].Visible = true;

                            if (MapEntry.ControlType == 4)        // if its up down text type then extend the text box to make use of space (+-)
                            {
                                txtParamValue[i].Size = new Size((int)(180 * WidthFactor), (int)(15 * HeightFactor));
                                txtParamValue[i].Location = new System.Drawing.Point((int)((tPos + 18 + hSpacing - 80) * WidthFactor), (int)(conStart * HeightFactor));
                            }
                            else
                            {
                                txtParamValue[i].Size = new Size((int)(120 * WidthFactor), (int)(15 * HeightFactor));
                                txtParamValue[i].Location = new Point((int)((tPos + 18 + hSpacing - 20) * WidthFactor), (int)(conStart * HeightFactor));
                            }
                        }
                        // The handlers are attached even to hidden boxes. They read the map row
                        // from Tag through CurrentSensorSetupIndex, so that index must point at
                        // the sensor being shown here.
                        txtParamValue[i].KeyPress += new KeyPressEventHandler(txtParamValue_KeyPress);
                        txtParamValue[i].Leave += new EventHandler(txtParamValue_Leave);
                        panSensorDetails.Controls.Add(txtParamValue[i]);
                    }
                    else if ((MapEntry.ControlType == 3) || (MapEntry.ControlType == 2))              // its a combo box
                    {
                        cboParamValue[i] = new ComboBox();
                        cboParamValue[i].Name = "cboParamValue" + i;
                        cboParamValue[i].Tag = i;
                        cboParamValue[i].Visible = false;
                        if (MapEntry.ReadOnly)
                        {
                            cboParamValue[i].Enabled = false;
                        }
                        if (bControlVis)
                        {
                            cboParamValue[i].Items.Clear();                         // build combo box list 
                            strDrop = MapEntry.cboValueList.Split(',');             // contains at least one item
                            for (j = 0; j < strDrop.Length; j++)
                            {
                                cboParamValue[i].Items.Add(strDrop[j]);             // now load list from comma seperated string
                            }
                            // The raw byte at the row's memory offset is used directly as the list
                            // index. A value past the end is clamped to the last entry, so with 3
                            // items a byte of 7 selects index 2.
                            k = srcData.Data[localCtrl.get_memory_offset(i)];       // index value from the source data
                            if (k > strDrop.Length - 1)
                            {
                                k = strDrop.Length - 1;
                            }
                            cboParamValue[i].SelectedIndex = k;

                            if (MapEntry.ControlType == 3)
                            {
                                cboParamValue[i].Size = new System.Drawing.Size((int)(180 * WidthFactor), (int)(15 * HeightFactor));       // make this combo extend further
                                cboParamValue[i].Location = new Point((int)((tPos + 18 + hSpacing - 80) * WidthFactor), (int)(conStart * HeightFactor));
                            }
                            else
                            {
                                cboParamValue[i].Size = new System.Drawing.Size((int)(120 * WidthFactor), (int)(15 * HeightFactor));
                                cboParamValue[i].Location = new Point((int)((tPos + 18 + hSpacing - 20) * WidthFactor), (int)(conStart * HeightFactor));
                            }
                            cboParamValue[i].Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                            cboParamValue[i].Visible = true;
                            // This wheel handler marks the event as handled, so scrolling the
                            // panel over a combo does not change its selection.
                            cboParamValue[i].MouseWheel += new MouseEventHandler(cboMouseWheel);        // prevent mousewheel from effecting the text box.
                        }
                        panSensorDetails.Controls.Add(cboParamValue[i]);
                    }
                    // Only visible rows move the layout down. After nSpecial visible rows the next
                    // row goes back up to conRestart, and tPos shifts right by CENTER_POS to start
                    // the second column.
                    if (bControlVis)
                    {
                        conStart += 25;
                        center++;
                        if (center == nSpecial)
                        {
                            // The next section header is placed 15 units below the bottom of the
                            // first column.
                            conStart2 = conStart + 15;                      // leave a space above the next column
                            conStart = conRestart;
                            tPos += CENTER_POS;
                        }
                    }
                }
            }
        }
        private void cboMouseWheel(object sender, EventArgs e)
        {
            // Wheel events on WinForms controls arrive as HandledMouseEventArgs. Setting Handled
            // stops the combo's default wheel step.
            var handledArgs = (HandledMouseEventArgs)e;
            handledArgs.Handled = true;

        }

        /// <summary>
        /// whichFile 0 asks for the broker .pem certificate, and any other value asks for a .pfx
        /// file, starting in a certificate folder under the application directory. An empty string
        /// is returned if the dialog is cancelled.
        /// </summary>
        private string SelectFile(int whichFile)
        {
            string str = "";

            dlgSelCertFile.InitialDirectory = Application.StartupPath + "\\RENMEZA Cert";
            if (whichFile == 0)
            {
                dlgSelCertFile.Title = "Select Boker Cert File";
                dlgSelCertFile.Filter = "Help File (*.pem)|*.pem";
            }
            else
            {
                dlgSelCertFile.Title = "Select RENMEZA pfx File";
                dlgSelCertFile.Filter = "Help File (*.pfx)|*.pfx";
            }


            if (dlgSelCertFile.ShowDialog() == DialogResult.OK)
            {
                str = dlgSelCertFile.FileName;
            }

            return str;
        }
        /// <summary>
        /// The clicked button's Tag holds the channel index. It is kept in BrokerChanIndex, which
        /// this form's channel handlers share, and then the broker fields of that channel are
        /// copied into the MQTT panel.
        /// </summary>
        private void load_broker_settings(object sender, EventArgs e)
        {
            Button bt = sender as Button; ;
            BrokerChanIndex = (int)bt.Tag;
            panMQTTSettings.Top = 140;
            panMQTTSettings.Left = 450;
            panMQTTSettings.Visible = true;
            panMQTTSettings.BringToFront();
            txtBrokerURL.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.BrokerURL;
            txtBrokerPort.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.BrokerPort.ToString();
            txtBrokerCert.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.BrokerCertFile;
            txtRENMEZACert.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.RENMEZACertFile;
            txtRENMEZACertPW.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.RENMEZACertPassword;
            txtMMSAID.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.RENMEZAClientID;
            txtBLUser.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.UserName;
            txtBLPassword.Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.Password;
            // The TabIndex is copied each time from the matching mqttTopicTabIndex entry.
            for (int i = 0; i < CommChan.TCPCommControl[BrokerChanIndex].Broker.SubScribeTopics.Length; i++)
            {
                // This loop runs once per subscribe topic, so txtSubValue and mqttTopicTabIndex
                // need at least as many entries as SubScribeTopics.
                txtSubValue[i].Text = CommChan.TCPCommControl[BrokerChanIndex].Broker.SubScribeTopics[i];
                txtSubValue[i].TabIndex = mqttTopicTabIndex[i].TabIndex;
            }
            txtBrokerURL.Focus();
        }
        /// <summary>
        /// Like the broker panel, this one takes the channel index from the button's Tag. It also
        /// sets fixed positions and sizes on every open, so the panel layout is the same each time
        /// it is shown.
        /// </summary>
        private void load_tls_settings(object sender, EventArgs e)
        {
            Button bt = sender as Button;
            BrokerChanIndex = (int)bt.Tag;
            panTLSSettings.Top = 140;
            panTLSSettings.Left = 450;
            panTLSSettings.Size = new Size(450, 289);
            label55.Location = new Point(29, 54);
            label54.Location = new Point(29, 84);
            label23.Location = new Point(29, 114);
            label20.Location = new Point(29, 144);
            label17.Location = new Point(29, 174);
            txtTLSPort.Location = new Point(111, 55);
            cboTLSIDType.Location = new Point(111, 85);
            cboTLSProtocol.Location = new Point(111, 115);
            txtTLSCert.Location = new Point(111, 145);
            txtTLSCertPW.Location = new Point(111, 175);
            label17.Size = new Size(65, 33);
            txtTLSPort.Size = new Size(55, 22);
            cboTLSIDType.Size = new Size(121, 24);
            cboTLSProtocol.Size = new Size(121, 24);
            txtTLSCert.Size = new Size(303, 22);
            txtTLSCertPW.Size = new Size(303, 22);

            label24.Location = new Point(173, 14);
            butSaveTLSSettings.Location = new Point(32, 242);
            butCancelTLSSettings.Location = new Point(351, 242);
            butSaveTLSSettings.Size = new Size(108, 25);
            butCancelTLSSettings.Size = new Size(61, 25);

            panTLSSettings.Visible = true;
            panTLSSettings.BringToFront();
            cboTLSIDType.Items.Clear();
            for (int i = 0; i < SensorData.SensorIDList.Length; i++)
            {
                cboTLSIDType.Items.Add(SensorData.SensorIDList[i]);                    // populate the sensor type list 
            }
            // The TLS ID type combo uses the same list as the sensor ID type, and the channel's
            // ChanControl value is used as its index.
            cboTLSIDType.SelectedIndex = CommChan.TCPCommControl[BrokerChanIndex].ChanControl;

            cboTLSProtocol.Items.Clear();                                              // get the list of protocols
            for (int i = 0; i < SensorData.ProtocolTypeList.Length; i++)
            {
                cboTLSProtocol.Items.Add(SensorData.ProtocolTypeList[i]);
            }
            cboTLSProtocol.SelectedIndex = CommChan.TCPCommControl[BrokerChanIndex].SensorProtocol;



            txtTLSPort.Text = CommChan.TCPCommControl[BrokerChanIndex].ChanPort.ToString();
            cboTLSIDType.SelectedIndex = CommChan.TCPCommControl[BrokerChanIndex].ChanControl;
            cboTLSProtocol.SelectedIndex = CommChan.TCPCommControl[BrokerChanIndex].SensorProtocol;

            txtTLSCert.Text = CommChan.TCPCommControl[BrokerChanIndex].TLS.CertificatePath;
            // The password box never shows the stored password. It shows a fixed placeholder when
            // a certificate path exists and stays empty when there is none.
            txtTLSCertPW.Text = txtTLSCert.Text == "" ? "" : "{OwO}";
            txtTLSPort.Focus();
        }
        /// <summary>
        /// The channel type combos share this handler, and the combo's Tag gives the channel row.
        /// Index 0 shows only the broker button and index 3 only the TLS button, while 2 and every
        /// other index show the port, ID type and protocol controls.
        /// </summary>
        private void cboChanTypeChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            BrokerChanIndex = (int)cb.Tag;
            if (cb.SelectedIndex == 0)
            {
                butBrokerSetup[BrokerChanIndex].Visible = true;
                butTLSSetup[BrokerChanIndex].Visible = false;
                txtChanPort[BrokerChanIndex].Visible = false;
                cboChanIDType[BrokerChanIndex].Visible = false;
                cboChanProtocol[BrokerChanIndex].Visible = false;
            }
            else if (cb.SelectedIndex == 2)     // serial
            {
                butBrokerSetup[BrokerChanIndex].Visible = false;
                butTLSSetup[BrokerChanIndex].Visible = false;
                txtChanPort[BrokerChanIndex].Visible = true;
                cboChanIDType[BrokerChanIndex].Visible = true;
                cboChanProtocol[BrokerChanIndex].Visible = true;
            }
            else if (cb.SelectedIndex == 3)     // socket TLS
            {
                butBrokerSetup[BrokerChanIndex].Visible = false;
                butTLSSetup[BrokerChanIndex].Visible = true;
                txtChanPort[BrokerChanIndex].Visible = false;
                cboChanIDType[BrokerChanIndex].Visible = false;
                cboChanProtocol[BrokerChanIndex].Visible = false;
            }

            else                                // UDP
            {
                butBrokerSetup[BrokerChanIndex].Visible = false;
                butTLSSetup[BrokerChanIndex].Visible = false;
                txtChanPort[BrokerChanIndex].Visible = true;
                cboChanIDType[BrokerChanIndex].Visible = true;
                cboChanProtocol[BrokerChanIndex].Visible = true;
            }
        }
        /// <summary>
        /// Each key is tested against the text as it would look after the key replaces the
        /// selection. A rejected key is dropped by setting Handled, and control keys such as
        /// backspace always pass.
        /// </summary>
        private void txtSID_KeyPress(object sender, KeyPressEventArgs e)
        {
            UInt32 i;
            int parseVal;

            i = 0;


            int insertPosition = txtSID.SelectionStart;
            string inputText = txtSID.Text.Remove(txtSID.SelectionStart, txtSID.SelectionLength);
            char key = e.KeyChar;

            if (Char.IsControl(key))
            {
                e.Handled = false;
                return;
            }

            if (((key >= '0') && (key <= '9')) || ((key >= 'A') && (key <= 'F')) || ((key >= 'a') && (key <= 'f')) || (key == '.')) // exclude /:
            {
                inputText = inputText.Insert(insertPosition, key.ToString());
                //  test for valid range of entry
                byte entryType = (byte)cboIDType.SelectedIndex;
                // ID type 1 counts characters, and every other type counts dot-separated groups.
                // Only types 0 and 1 can pass the limit test below, so any other type rejects
                // every printable key.
                if (entryType == 1)
                    parseVal = inputText.Length;
                else
                    parseVal = inputText.Split('.').Length;

                // Type 0 allows up to 6 groups and type 1 up to 15 characters.
                if (((entryType == 0) && (parseVal <= 6)) || ((entryType == 1) && (parseVal <= 15)))    // 1 more than actual length
                {
                    if (entryType == 1)
                    {
                        // An IMEI entry takes digits only, so hex letters and dots are rejected
                        // with a message.
                        if ((key < '0') || (key > '9'))
                        {
                            MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);

                            e.Handled = true;
                            return;
                        }

                    }
                    else
                    {
                        // Each non-empty group is read as hex and must fit in one byte. For
                        // example, "5C.02.7" passes, while "1FF" gives 511 and is rejected. A
                        // group too large for UInt32 makes Convert throw, which the catch reports
                        // the same way.
                        string[] strSub = inputText.Split(new[] { '.' });
                        for (int j = 0; j < parseVal; j++)
                        {
                            try
                            {
                                if (strSub[j].Length > 0)
                                {
                                    i = Convert.ToUInt32(strSub[j], 16);
                                }

                                if (i > 255)
                                {
                                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);

                                    e.Handled = true;
                                    return;
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);

                                e.Handled = true;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);

                    e.Handled = true;
                }
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// The map row comes from the box's Tag and the sensor from CurrentSensorSetupIndex. A key
        /// is accepted by leaving Handled false and rejected by setting it to true.
        /// </summary>
        private void txtParamValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            int index;
            TextBox tb = sender as TextBox;                             // get the handle of the caller TextBox       
            index = (int)tb.Tag;
            int insertPosition;
            double val2 = 0;
            string inputText;
            char key;

            iSensorControl localCont = SensorData.SData[CurrentSensorSetupIndex].SensorClass;
            CNTRL_MAP MapEntry = localCont.fill_map_record(index);            // read a row into a class

            insertPosition = tb.SelectionStart;
            inputText = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength);
            key = e.KeyChar;

            if (Char.IsControl(key))
            {
                e.Handled = false;
                return;
            }

            // These data types are numeric or time/date-like. Separators are accepted one key at a
            // time without a range test, and digits are range-checked against the text they would
            // produce.
            if ((MapEntry.DataType == 2) ||
                (MapEntry.DataType == 3) ||
                (MapEntry.DataType == 5) ||
                (MapEntry.DataType == 8) ||
                (MapEntry.DataType == 4) ||
                (MapEntry.DataType == 9) ||
                (MapEntry.DataType == 10) ||
                (MapEntry.DataType == 11) ||
                (MapEntry.DataType == 12))
            {
                if (key == ':')
                {
                    // For type 10, a colon is refused once the text already has two colons. For
                    // the other numeric types, a colon is always let through.
                    if ((inputText.Split(':').Length > 2) && (MapEntry.DataType == 10))
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        e.Handled = false;
                        return;
                    }

                }
                else if (key == '/')
                {
                    // A slash is accepted only by type 10 and only once.
                    if ((inputText.IndexOf('/') < 0) && (MapEntry.DataType == 10))
                    {
                        e.Handled = false;
                        return;
                    }
                    else
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if ((key == '.') && (inputText.IndexOf('.') < 0) &&
                    (MapEntry.DataType != 9) &&
                    (MapEntry.DataType != 10) &&
                    (MapEntry.DataType != 11)
                    )

                {
                    e.Handled = false;
                    return;
                }
                else if ((key == '-') && (inputText.IndexOf('-') < 0) &&
                    (MapEntry.DataType != 9) &&
                    (MapEntry.DataType != 10) &&
                    (MapEntry.DataType != 11)
                    )
                {
                    e.Handled = false;
                    return;
                }
                else if (key == ':')
                {
                    if ((MapEntry.DataType == 9) ||
                    (MapEntry.DataType == 10) ||
                    (MapEntry.DataType == 11))
                    {
                        e.Handled = false;
                        return;
                    }
                }
                else if ((key == '/') && (MapEntry.DataType == 10))
                {
                    e.Handled = false;
                    return;
                }
                else if ((key < '0') || (key > '9'))
                {
                    e.Handled = true;
                    return;
                }

                if (key != (Char)Keys.Return)        // ignore the non printable Return key
                {
                    inputText = inputText.Insert(insertPosition, key.ToString());  // if its valid put it in the input string
                }



                // A single character is not range-checked, so the first digit of a multi-digit
                // value is not refused on its own.
                if (inputText.Length > 1)               // test for a single key press, this disable range test but this key will have to be modified to a valid key
                {
                    // Given the operator precedence, this branch is taken for types 9 and 10.
                    // These go through the sensor class's own parser, with a throwaway buffer the
                    // size of the sensor's Data, and a negative status rejects the key.
                    if ((MapEntry.DataType == 9) ||
                        (MapEntry.DataType == 10) &&
                        (MapEntry.DataType != 11))
                    {
                        // The value is converted into a scratch copy while typing, and the
                        // converted number is then checked against the limits. Save writes it.
                        int status = localCont.convert_string_to_bytes(inputText, new byte[SensorData.SData[CurrentSensorSetupIndex].Data.Length], index, out val2);
                        float val1 = (float)val2;
                        if ((val1 < MapEntry.LowLimit) || (val1 > MapEntry.HiLimit) || (status < 0))
                        {
                            MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                            e.Handled = true;
                            return;
                        }
                    }
                    else if (!float.TryParse(inputText, out float fltVal) || (fltVal > MapEntry.HiLimit))
                    {
                        MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                        e.Handled = true;
                        return;
                    }
                }
            }
            else if (MapEntry.DataType == 6)
            {       // just string, no dynamic control
                // Text entries stop at 32 characters and accept only printable ASCII from space to
                // tilde.
                if (inputText.Length == 32)          // HARD CODED max length alphanumeric string, bug fix adding return Key to string after delay
                {
                    e.Handled = true;
                    return;
                }
                if ((key < ' ') || (key > '~'))      // only allow printable characters
                {
                    e.Handled = true;
                    return;
                }
                if (key != (Char)Keys.Return)        // ignore the non printable Return key
                {
                    inputText = inputText.Insert(insertPosition, key.ToString());  // if its valid put it in the input string
                }
            }
        }
        /// <summary>
        /// This runs when focus leaves a value box and enforces both limits on the finished text.
        /// An out-of-range or unparsable value shows a message and sends focus back to the box.
        /// </summary>
        private void txtParamValue_Leave(object sender, EventArgs e)
        {
            int index;
            TextBox tb = sender as TextBox;       // get the handle of the caller
            index = (int)tb.Tag;
            iSensorControl localCtrl = SensorData.SData[CurrentSensorSetupIndex].SensorClass;
            CNTRL_MAP MapEntry = localCtrl.fill_map_record(index);            // read a row into a class
            if ((MapEntry.DataType == 2) ||
                (MapEntry.DataType == 3) ||
                (MapEntry.DataType == 5) ||
                (MapEntry.DataType == 8) ||
                (MapEntry.DataType == 4) ||
                (MapEntry.DataType == 9) ||
                (MapEntry.DataType == 10) ||
                (MapEntry.DataType == 11) ||
                (MapEntry.DataType == 12))
            {
                try
                {
                    // Types 9 and 10 are skipped here because they were already checked through
                    // the sensor class while typing.
                    if ((MapEntry.DataType != 9)
                        && (MapEntry.DataType != 10))
                    {
                        float val = float.Parse(tb.Text);

                        // With Conversion 11, the limits are compared after scaling by 2.048. For
                        // example, a LowLimit of 10 gives 20.48, and a lower entry is replaced by
                        // 21.
                        if (MapEntry.Conversion == 11)
                        {
                            // Only a low value is replaced, with the minimum rounded up to a
                            // whole unit. A high value keeps its text and focus is sent back to
                            // the box.
                            if ((val < MapEntry.LowLimit * 2.048) || (val > MapEntry.HiLimit * 2.048))
                            {
                                if (val < MapEntry.LowLimit * 2.048)
                                {
                                    tb.Text = Math.Ceiling(MapEntry.LowLimit * 2.048).ToString("#");
                                }
                                MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                                tb.Focus();
                            }
                        }
                        else if ((val < MapEntry.LowLimit) || (val > MapEntry.HiLimit))
                        {
                            // Outside conversion 11, a value below LowLimit is replaced by the
                            // limit. Type 8 uses one decimal, as in 2.5, and other types get at
                            // least two digits, so 5 becomes "05". A value above HiLimit keeps its
                            // text.
                            if (val < MapEntry.LowLimit)
                            {
                                if (MapEntry.DataType == 8)
                                {
                                    tb.Text = MapEntry.LowLimit.ToString("#.#");
                                }
                                else
                                {
                                    tb.Text = MapEntry.LowLimit.ToString("0#");
                                }
                            }

                            MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                            tb.Focus();

                        }
                    }
                }
                catch
                {
                    MessageBox.Show("Entered value is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                    tb.Focus();
                }
            }
        }
        /// <summary>
        /// This refreshes an already built setup screen from new sensor data, writing through
        /// SetText and SetCombo. The controls must have been built by build_sensor_setup for this
        /// sensor, because the loop indexes txtParamValue and cboParamValue by map row.
        /// </summary>
        private void update_sensor_setup(_SENSOR_SHADOW srcData, iSensorControl locCntrl)
        {
            int i = 0;

            try
            {
                CNTRL_MAP MapEntry;
                // The header readings are refreshed only for protocol 0. get_sensor_status is
                // asked about one status item at a time (4, 2, 1), and a nonzero answer marks that
                // reading as bad.
                if (srcData.Protocol == 0)
                {
                    if (locCntrl.get_sensor_status(srcData.Data, 4) == 0)
                    {
                        SetText(txtBatteryVolts, srcData.fltLastBatteryVolts.ToString("0.0"));
                    }
                    else
                    {
                        SetText(txtBatteryVolts, "** " + srcData.fltLastBatteryVolts.ToString("0.0"));
                    }
                    if (locCntrl.get_sensor_status(srcData.Data, 2) == 0)
                    {
                        SetText(txtTemperature, srcData.fltLastTemperature.ToString("#0.0"));
                    }
                    else
                    {
                        SetText(txtTemperature, "Error");
                    }
                    SetText(txtSigStrength, srcData.LastSigStrength.ToString("##0") + " %");
                    SetText(txtPingUsed, srcData.LastPingUsed.ToString("#"));
                    SetText(txtSensorStatus, "0x" + srcData.LastStatus.ToString("X4"));
                    if ((srcData.LastStatus & 0xff0F) == 0)
                    {
                        lblStatClick.Visible = false;
                    }
                    else
                    {
                        set_status(srcData.LastStatus);
                        lblStatClick.Visible = true;
                    }
                    SetText(txtRSSI, srcData.LastRSSI.ToString());
                    SetCombo(cboSensorCommType, srcData.SensorCommType);
                    string[] evtype = locCntrl.get_event_types().Split(',');
                    SetText(txtEventType, evtype[srcData.LastEventType]);
                    if (locCntrl.get_sensor_status(srcData.Data, 1) == 0)
                    {
                        SetText(txtRange, srcData.LastRange.ToString("#0.0"));

                    }
                    else
                    {
                        SetText(txtRange, "No Echo");
                    }
                    SetText(txtLastTime, srcData.LastTime.ToString(@"HH\:mm\:ss"));
                }

                // Only non-header rows with UpdateFlag set are rewritten, and their flag is
                // cleared afterwards. This way each change from the sensor is shown once and edits
                // in other rows are not overwritten.
                for (i = 0; i < locCntrl.get_ConfigSize(); i++)
                {
                    MapEntry = locCntrl.fill_map_record(i);             // read a row into a class structure                   
                    if ((MapEntry.DataType != 30) && (MapEntry.UpdateFlag != 0))    // only update this control if its not the special label type or updateflag set
                    {
                        if ((MapEntry.ControlType == 1) || (MapEntry.ControlType == 4))
                        {
                            SetText(txtParamValue[i], string_from_sensor_data(i, srcData.Data, locCntrl));
                        }
                        else if ((MapEntry.ControlType == 2) || (MapEntry.ControlType == 3))              // its a combo box
                        {
                            SetCombo(cboParamValue[i], srcData.Data[locCntrl.get_memory_offset(i)]);
                        }
                        locCntrl.clear_updateflag(i);
                    }
                }
                // A visible pictureBox2 means a load is in progress. The first completed update
                // shows the finished image and clears loading.
                if (pictureBox2.Visible == true)
                {
                    pictureBox2.Image = Properties.Resources.finished;
                    loading = false;
                }
            }
            catch (Exception ex)
            {
                PopUps.popup_dialog(ex.Message + "   Invalid Data for " + locCntrl.fill_map_record(i).DataRef, "Data Error", 3000, true);
            }
        }
        /// <summary>
        /// Protocol must be set and set_sensor_class called before SensorClass is read, because the
        /// class, and so the map and offsets used below, depends on the protocol. It always returns
        /// 0.
        /// </summary>
        private int set_sensor_default(byte sType, _SENSOR_SHADOW destData)
        {
            int i;
            destData.Protocol = sType;
            SensorData.set_sensor_class(destData);          //sets the link to the correct class per protocol

            destData.SensorName = "Default Sensor";                                          // default SENSOR name  
            destData.SensorType = 0;                                                // type of SENSOR, 0=ultrasonic analog, 1=SENSOR, 2=radar
            destData.SensorOwner = "";                                                    // which server owns this SENSOR  
            destData.SensorGroup = "";                                                    // which group does it belong to
            destData.SensorTAGID = 0;                                               // internally generated ID for lookup

            // Only protocol 0 gets the fixed sample ID bytes, the sample IMEI and comm type 0.
            if (destData.Protocol == 0)
            {
                destData.IDType = 0;                                                // type of unique ID
                destData.SensorID = new byte[] { 0x5c, 0x02, 0x72, 0x09, 0, 0, 0, 0 };
                destData.SensorIMEI = "352656";                                     // test IMEI for the GSM
                destData.Protocol = 0;                                              // Protocol type, 0=quaronor, 1=Dynamex, 2=Odyssey
                destData.SensorCommType = 0;                                                // Main LoRaWan input,1...n=LAN in
                destData.SensorGroup = "";                                                    // which group does it belong to
                destData.SensorOwner = "";                                                    // which server owns this SENSOR  
                destData.SensorTAGID = 0;                                                // internally generated ID for lookup
            }
            destData.TankLink = 0;                                                 // foreign key into the tanks table, the master table   

            //set all config settings to their default
            iSensorControl work = destData.SensorClass;
            // This walks the whole map with get_total_MapSize rather than get_ConfigSize, so rows
            // that build_sensor_setup does not lay out also get defaults.
            for (i = 0; i < work.get_total_MapSize(); i++)
            {
                CNTRL_MAP MapEntry = work.fill_map_record(i);            // read a row into a class structure
                if ((MapEntry.ControlType == 2) || (MapEntry.ControlType == 3))
                {
                    // A combo default is the item index as text. byte.Parse throws FormatException
                    // or OverflowException if it is not a number from 0 to 255.
                    destData.Data[work.get_memory_offset(i)] = byte.Parse(MapEntry.Default);
                }
                else if ((MapEntry.ControlType == 1) || (MapEntry.ControlType == 4))
                {
                    string_to_sensor_data(i, destData.Data, MapEntry.Default, work,true);
                }
            }
            return 0;
        }
        /// <summary>
        /// Unlike set_sensor_default, this keeps the protocol, class and identity. It resets every
        /// row's Data to its default and ticks that row's selection checkbox, so chkSelect must
        /// already hold a control for each map row.
        /// </summary>
        private int set_sensor_default_values(_SENSOR_SHADOW destData)
        {
            int i;

            iSensorControl work = destData.SensorClass;
            for (i = 0; i < work.get_total_MapSize(); i++)
            {
                CNTRL_MAP MapEntry = work.fill_map_record(i);            // read a row into a class structure
                // Any row whose name contains "Threshold" also clears the group and owner of the
                // record.
                if (MapEntry.DataRef.Contains("Threshold"))
                {
                    destData.SensorGroup = "";                                                    // which group does it belong to
                    destData.SensorOwner = "";                                                    // which server owns this SENSOR  
                }
                if ((MapEntry.ControlType == 2) || (MapEntry.ControlType == 3))
                {
                    destData.Data[work.get_memory_offset(i)] = byte.Parse(MapEntry.Default);
                    chkSelect[i].Checked = true;
                }
                else if ((MapEntry.ControlType == 1) || (MapEntry.ControlType == 4))
                {
                    string_to_sensor_data(i, destData.Data, MapEntry.Default, work, true);
                    chkSelect[i].Checked = true;
                }
            }
            return 0;
        }
        /// <summary>
        /// The two records share the same sensor class object afterwards. SensorID and Data are
        /// copied element by element into the destination's existing arrays, which must be at least
        /// as long as the source arrays or CopyTo throws. It always returns 0.
        /// </summary>
        private int copy_sensor(_SENSOR_SHADOW srcData, _SENSOR_SHADOW destData)
        {

            destData.SensorClass = srcData.SensorClass;                    // linked class instance for this sensor    
            destData.SensorName = srcData.SensorName;                       // name of SENSOR  
            destData.SensorOwner = srcData.SensorOwner;                   // which server owns this SENSOR  
            destData.SensorGroup = srcData.SensorGroup;
            destData.SensorType = srcData.SensorType;                       // type of SENSOR, 0=ultrasonic analog, 1=SENSOR, 2=radar
            destData.SensorCommType = srcData.SensorCommType;               // Main LoRaWan input... 4= Registered online   
            destData.TankLink = srcData.TankLink;                           // foreign key into the tanks table, the master table 
            destData.SensorTAGID = srcData.SensorTAGID;                     // internally generated ID for lookup
            destData.IDType = srcData.IDType;                               // type of unique ID
            destData.Protocol = srcData.Protocol;                           // Protocol type, 0=quaronor, 1=Dynamex, 2=Odyssey
            destData.SensorIMEI = srcData.SensorIMEI;                       // test IMEI for the GSM
            srcData.SensorID.CopyTo(destData.SensorID, 0);                  // unique sensor ID   
            srcData.Data.CopyTo(destData.Data, 0);                          // copy the data across
            return 0;
        }
    }

}

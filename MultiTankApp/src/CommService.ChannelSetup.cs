/*
 * Builds the channel setup screen from the current state of CommChan and SensorData, and fills the
 * sensor-name picker. build_comm_setup runs three passes in order. First it lays out one row of
 * controls per channel, TCP channels first and then serial ones. Next it adds the MQTT topic
 * inputs, but only on the first call. Last it lists the available networks as read-only rows. The
 * row controls go into form-level arrays indexed by row number, and positions are multiplied by
 * WidthFactor and HeightFactor so the layout scales with the form. fill_sensor_name is independent
 * and repopulates cboSelSensorName from SensorData.SData.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MultiTankApp
{
    public partial class CommService : Form
    {
        /// <summary>
        /// The main comm setup panel on create.
        /// </summary>
        private void build_comm_setup()
        {
            // Unscaled widths of the six channel columns: name, type, port, ID source, protocol
            // and network.
            int[] ColWidth = {80, 130, 60, 160, 110, 160 };
            int ColOffset = 12;
            // CurWidth[c] becomes the unscaled left edge of column c. Each edge is the previous
            // edge plus that column's width plus ColOffset, starting at 35, which gives 35, 127,
            // 269, 341, 513 and 635.
            float[] CurWidth = new float[6];
            float Cwidth = 35;
            int Curheight = 10;
            // Left is the row controls' horizontal origin inside their panel. LabelLeft is the
            // panel's own Left, used to shift the header labels.
            int Left = 0, LabelLeft;
            int i;
            // UseSerial flips once when the loop moves from TCP rows to serial rows. j is the
            // index into whichever channel list is current.
            bool UseSerial = false;
            int j = 0;

            for (i = 0; i < 6; i++)
            {
                CurWidth[i] = Cwidth;
                Cwidth += ColWidth[i] + ColOffset;
            }

            // The panel is emptied before rebuilding so a repeated call does not stack a second
            // set of row controls on the first. Every control on it, and its font, was made by
            // this builder, so they are released with it.
            for (int k = panCommSetup2.Controls.Count - 1; k >= 0; k--)
            {
                Font rowFont = panCommSetup2.Controls[k].Font;
                panCommSetup2.Controls[k].Dispose();
                rowFont.Dispose();
            }
            // Clears anything still in the collection after the disposal loop.
            panCommSetup2.Controls.Clear();

            LabelLeft = panCommSetup2.Left;
            // Header labels get the panel's Left added so they sit over columns whose controls are
            // placed at panel-relative x. With WidthFactor 1.5 and a panel Left of 10, the type
            // header lands at (10 + 127) * 1.5 = 205.
            lblCSName.Left = (int)((LabelLeft + CurWidth[0]) * WidthFactor);
            lblCSType.Left = (int)((LabelLeft + CurWidth[1]) * WidthFactor);
            lblCSPort.Left = (int)((LabelLeft + CurWidth[2]) * WidthFactor);
            lblCSIDSrc.Left = (int)((LabelLeft + CurWidth[3]) * WidthFactor);
            lblCSProto.Left = (int)((LabelLeft + CurWidth[4]) * WidthFactor);
            lblCSNet.Left = (int)((LabelLeft + CurWidth[5]) * WidthFactor);

            // This only ever checks the box; when AdvancedNetworks is false the box keeps whatever
            // state it already had.
            if (CommChan.AdvancedNetworks)
                chkAdvancedNet.Checked = true;

            // Row i is the global index into every row-control array. Example: with 3 TCP and 2
            // serial channels, rows 0 to 2 read TCPCommControl[0..2], and rows 3 and 4 read
            // SerCommControl[0..1] after j is reset at row 3.
            for (i = 0; i < CommChan.TCPChanCount + CommChan.SerChanCount; i++)
            {
                // The !UseSerial guard makes the switch and the reset of j happen only once, at
                // the first serial row.
                if (i == CommChan.TCPChanCount && !UseSerial)
                {
                    UseSerial = true;
                    j = 0;
                }

                txtChanName[i] = new TextBox();
                txtChanName[i].Name = "txtChanName" + i.ToString();
                if (!UseSerial)
                    txtChanName[i].Text = CommChan.TCPCommControl[i].ChanName;
                else
                    txtChanName[i].Text = CommChan.SerCommControl[j].ChanName;
                // Every control in the row carries the same row index i in Tag, matching its slot
                // in the control arrays.
                txtChanName[i].Tag = i;
                txtChanName[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtChanName[i].Size = new Size((int)(ColWidth[0] * WidthFactor), (int)(15 * HeightFactor));
                txtChanName[i].Location = new Point((int)((Left + CurWidth[0]) * WidthFactor), (int)(Curheight * HeightFactor));
                // A TCP channel marked DisableUse is shown with its name in red; a serial channel
                // has no such mark.
                if (!UseSerial && CommChan.TCPCommControl[i].DisableUse)
                    txtChanName[i].ForeColor = Color.Red;

                cboChanType[i] = new ComboBox();
                cboChanType[i].Name = "cboCommType" + i.ToString();
                cboChanType[i].Tag = i;
                cboChanType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                cboChanType[i].Size = new Size((int)(ColWidth[1] * WidthFactor), (int)(21 * HeightFactor));
                cboChanType[i].Location = new Point((int)((Left + CurWidth[1]) * WidthFactor), (int)(Curheight * HeightFactor));
                // SelectionChangeCommitted fires only on a user's choice, so the programmatic
                // SelectedIndex assignments below do not invoke cboChanTypeChanged while the row
                // is being built.
                cboChanType[i].SelectionChangeCommitted += cboChanTypeChanged;
                if (!UseSerial)
                {
                    cboChanType[i].Items.Clear();
                    for (int k = 0; k < SensorData.ChanTypeList.Length; k++)
                        cboChanType[i].Items.Add(SensorData.ChanTypeList[k]);
                    // In the TCP part j equals i, since both start at 0 and advance together. The
                    // stored ChanType must be a valid index into ChanTypeList, or -1, otherwise
                    // setting SelectedIndex throws.
                    cboChanType[i].SelectedIndex = CommChan.TCPCommControl[j].ChanType;
                }
                else
                    cboChanType[i].SelectedIndex = cboChanType[i].FindStringExact(CommChan.SerCommControl[j].ChanType);

                panCommSetup2.Controls.Add(txtChanName[i]);
                panCommSetup2.Controls.Add(cboChanType[i]);

                butBrokerSetup[i] = new Button();
                butBrokerSetup[i].Name = "butBrokerSetup" + i.ToString();
                butBrokerSetup[i].Text = "Broker Setup";
                butBrokerSetup[i].Tag = i;
                butBrokerSetup[i].UseVisualStyleBackColor = true;
                butBrokerSetup[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                // Both setup buttons span 355 units from column 2's edge at 269, which covers the
                // port, ID source and protocol columns up to about 624, just short of the network
                // column at 635. Only one of them, or the port box, is made visible.
                butBrokerSetup[i].Size = new Size((int)(355 * WidthFactor), (int)(25 * HeightFactor));
                butBrokerSetup[i].Location = new Point((int)((Left + CurWidth[2]) * WidthFactor), (int)(Curheight * HeightFactor));
                butBrokerSetup[i].Click += load_broker_settings;

                panCommSetup2.Controls.Add(butBrokerSetup[i]);

                butTLSSetup[i] = new Button();
                butTLSSetup[i].Name = "butTLSSetup" + i.ToString();
                butTLSSetup[i].Text = "TLS Setup";
                butTLSSetup[i].Tag = i;
                butTLSSetup[i].UseVisualStyleBackColor = true;
                butTLSSetup[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                butTLSSetup[i].Size = new Size((int)(355 * WidthFactor), (int)(25 * HeightFactor));
                // The TLS button occupies exactly the same spot as the Broker button and the port
                // box. The type-based visibility below decides which of the three shows.
                butTLSSetup[i].Location = new Point((int)((Left + CurWidth[2]) * WidthFactor), (int)(Curheight * HeightFactor));
                butTLSSetup[i].Click += load_tls_settings;

                panCommSetup2.Controls.Add(butTLSSetup[i]);

                txtChanPort[i] = new TextBox();
                txtChanPort[i].Name = "txtChanPort" + i.ToString();

                if (!UseSerial)
                    txtChanPort[i].Text = CommChan.TCPCommControl[i].ChanPort;
                else
                    txtChanPort[i].Text = CommChan.SerCommControl[j].ChanPort;
                txtChanPort[i].Tag = i;
                txtChanPort[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtChanPort[i].Size = new Size((int)(ColWidth[2] * WidthFactor), (int)(15 * HeightFactor));
                txtChanPort[i].Location = new Point((int)((Left + CurWidth[2]) * WidthFactor), (int)(Curheight * HeightFactor));

                panCommSetup2.Controls.Add(txtChanPort[i]);

                if (!UseSerial)
                {
                    cboChanIDType[i] = new ComboBox();
                    cboChanIDType[i].Name = "cboIDType" + i.ToString();
                    cboChanIDType[i].Tag = i;
                    cboChanIDType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    cboChanIDType[i].Size = new Size((int)(ColWidth[3] * WidthFactor), (int)(21 * HeightFactor));
                    cboChanIDType[i].Location = new Point((int)((Left + CurWidth[3]) * WidthFactor), (int)(Curheight * HeightFactor));
                    cboChanIDType[i].Items.Clear();
                    for (int k = 0; k < SensorData.SensorIDList.Length; k++)
                        cboChanIDType[i].Items.Add(SensorData.SensorIDList[k]);
                    // ChanControl and, below, SensorProtocol are stored as positions in
                    // SensorIDList and ProtocolTypeList. Each must fall within its list, or be -1.
                    cboChanIDType[i].SelectedIndex = CommChan.TCPCommControl[j].ChanControl;

                    panCommSetup2.Controls.Add(cboChanIDType[i]);

                    cboChanProtocol[i] = new ComboBox();
                    cboChanProtocol[i].Name = "cboCommProtocol" + i.ToString();
                    cboChanProtocol[i].Tag = i;
                    cboChanProtocol[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    cboChanProtocol[i].Size = new Size((int)(ColWidth[4] * WidthFactor), (int)(21 * HeightFactor));
                    cboChanProtocol[i].Location = new Point((int)((Left + CurWidth[4]) * WidthFactor), (int)(Curheight * HeightFactor));
                    cboChanProtocol[i].Items.Clear();
                    for (int k = 0; k < SensorData.ProtocolTypeList.Length; k++)
                        cboChanProtocol[i].Items.Add(SensorData.ProtocolTypeList[k]);
                    cboChanProtocol[i].SelectedIndex = CommChan.TCPCommControl[j].SensorProtocol;

                    panCommSetup2.Controls.Add(cboChanProtocol[i]);

                    cboChanNetwork[i] = new ComboBox();
                    cboChanNetwork[i].Name = "cboChanNetwork" + i.ToString();
                    cboChanNetwork[i].Tag = i;
                    cboChanNetwork[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    cboChanNetwork[i].Size = new Size((int)(ColWidth[5] * WidthFactor), (int)(21 * HeightFactor));
                    cboChanNetwork[i].Location = new Point((int)((Left + CurWidth[5]) * WidthFactor), (int)(Curheight * HeightFactor));
                    cboChanNetwork[i].Items.Clear();
                    // With no available networks the combo stays empty and has no selection, and
                    // not even "None" is added.
                    if (CommChan.AvailNetCount > 0)
                    {
                        for (int k = 0; k < CommChan.AvailNetCount; k++)
                        {
                            // Only networks whose ConnState is exactly "Up" are offered, so an
                            // item's position matches AvailableNetworks only when every network is
                            // up.
                            if (CommChan.AvailableNetworks[k].ConnState == "Up")
                                cboChanNetwork[i].Items.Add(CommChan.AvailableNetworks[k].ConnSSID);
                        }
                        // "None" is always the last item. With 3 networks all up, items 0 to 2 are
                        // SSIDs and item 3 is "None", so a stored NetworkIndex of 3 (equal to
                        // AvailNetCount) selects "None".
                        cboChanNetwork[i].Items.Add("None");
                        if (CommChan.AvailNetCount == CommChan.TCPCommControl[i].NetworkIndex)
                            cboChanNetwork[i].SelectedIndex = CommChan.AvailNetCount;
                        else
                            cboChanNetwork[i].SelectedIndex = CommChan.TCPCommControl[i].NetworkIndex;
                    }

                    panCommSetup2.Controls.Add(cboChanNetwork[i]);
                }
                else
                {
                    // Serial rows replace the ID source, protocol and network combos with one
                    // free-text control box in column 3. This method assigns no ID source,
                    // protocol or network combo for these rows.
                    txtChanControl[i] = new TextBox();
                    txtChanControl[i].Name = "txtChanControl" + i.ToString();
                    txtChanControl[i].Text = CommChan.SerCommControl[j].ChanControl;
                    txtChanControl[i].Tag = i;
                    txtChanControl[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    txtChanControl[i].Size = new Size((int)(ColWidth[3] * WidthFactor), (int)(15 * HeightFactor));
                    txtChanControl[i].Location = new Point((int)((Left + CurWidth[3]) * WidthFactor), (int)(Curheight * HeightFactor));

                    panCommSetup2.Controls.Add(txtChanControl[i]);
                }

                // Which controls are visible depends on the selected type index. Index 0 shows
                // only Broker Setup, 2 shows only the port, and 3 shows only TLS Setup. Any other
                // index, including -1 when nothing is selected, shows port, ID source and
                // protocol; a serial row, which has no ID source or protocol combo, shows its port.
                if (cboChanType[i].SelectedIndex == 0)
                {
                    butBrokerSetup[i].Visible = true;
                    butTLSSetup[i].Visible = false;
                    txtChanPort[i].Visible = false;
                    cboChanIDType[i].Visible = false;
                    cboChanProtocol[i].Visible = false;
                }
                else if (cboChanType[i].SelectedIndex == 2)
                {
                    butBrokerSetup[i].Visible = false;
                    butTLSSetup[i].Visible = false;
                    txtChanPort[i].Visible = true;
                    cboChanIDType[i].Visible = false;
                    cboChanProtocol[i].Visible = false;
                }
                else if (cboChanType[i].SelectedIndex == 3)
                {
                    butBrokerSetup[i].Visible = false;
                    butTLSSetup[i].Visible = true;
                    txtChanPort[i].Visible = false;
                    cboChanIDType[i].Visible = false;
                    cboChanProtocol[i].Visible = false;
                }
                else
                {
                    butBrokerSetup[i].Visible = false;
                    butTLSSetup[i].Visible = false;
                    txtChanPort[i].Visible = true;
                    // The null-conditional assignments skip the ID source and protocol combos when
                    // a row's slots hold null, as they can for serial rows.
                    cboChanIDType[i]?.Visible = true;
                    cboChanProtocol[i]?.Visible = true;
                }

                // Rows are 30 units apart, so row k sits at 10 + 30k before scaling; row 3, for
                // example, is at 100.
                Curheight += 30;
                j += 1;
            }
            // MQTT Settings panel
            Left = 30;
            // The MQTT topic rows start at y 315 and step by 25, putting the five topics at 315,
            // 340, 365, 390 and 415.
            Curheight = 315;

            // lblSubName[0] is null only before the first build. Later calls leave the existing
            // topic labels and text boxes, and whatever text they hold, untouched.
            if (lblSubName[0] == null)
            {
                // Exactly five topic rows are created, numbered "Topic 1" to "Topic 5" in their
                // labels.
                for (i = 0; i < 5; i++)
                {
                    lblSubName[i] = new Label()
                    {
                        Name = "lblsubName" + i.ToString(),
                        Text = "Topic " + (i + 1).ToString(),
                        Tag = i,
                        AutoSize = true,
                        Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0),
                        Location = new Point((int)(Left * WidthFactor), (int)(Curheight * HeightFactor))
                    };

                    txtSubValue[i] = new TextBox()
                    {
                        Name = "cboSubValue" + i.ToString(),
                        Tag = i,
                        Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0),
                        Size = new Size((int)(300 * WidthFactor), (int)(15 * HeightFactor)),
                        Location = new Point((int)((Left + 80) * WidthFactor), (int)(Curheight * HeightFactor))
                    };
                    if (i > 0)
                    {
                        lblSubName[i].Visible = true;
                        txtSubValue[i].Visible = true;
                    }

                    panMQTTSettings.Controls.Add(lblSubName[i]);
                    panMQTTSettings.Controls.Add(txtSubValue[i]);

                    Curheight += 25;
                }
            }
            // Available Networks panel
            ColWidth = new int[] {150, 90, 100, 150, 170, 50 };
            Curheight = 10;
            Left = 0;
            Cwidth = 35;
            bool WiFi;

            for (i = 0; i < 6; i++)
            {
                CurWidth[i] = Cwidth;
                Cwidth += ColWidth[i] + ColOffset;
            }

            lblANName.Left = (int)((LabelLeft + CurWidth[0]) * WidthFactor);
            lblANType.Left = (int)((LabelLeft + CurWidth[1]) * WidthFactor);
            lblANNetType.Left = (int)((LabelLeft + CurWidth[2]) * WidthFactor);
            lblANAdapter.Left = (int)((LabelLeft + CurWidth[3]) * WidthFactor);
            lblANAdapterIP.Left = (int)((LabelLeft + CurWidth[4]) * WidthFactor);
            lblANRSSI.Left = (int)((LabelLeft + CurWidth[5]) * WidthFactor);

            // Emptying the panel first means a rebuild replaces the network rows instead of
            // appending a second set below them.
            panANDetails.Controls.Clear();

            for (i = 0; i < CommChan.AvailNetCount; i++)
            {
                // The match is an exact, case-sensitive comparison with "WiFi". The flag only
                // decides whether the signal column is filled.
                if (CommChan.AvailableNetworks[i].AdapterType == "WiFi")
                    WiFi = true;
                else
                    WiFi = false;

                txtANName[i] = new TextBox();
                txtANName[i].Name = "txtANName" + i.ToString();
                txtANName[i].Text = CommChan.AvailableNetworks[i].ConnSSID;
                // Every network field is read-only and has TabStop off, so the table is
                // display-only and keyboard focus passes over it.
                txtANName[i].ReadOnly = true;
                txtANName[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtANName[i].Size = new Size((int)(ColWidth[0] * WidthFactor), (int)(15 * HeightFactor));
                txtANName[i].Location = new Point((int)((Left + CurWidth[0]) * WidthFactor), (int)(Curheight * HeightFactor));
                txtANName[i].TabStop = false;

                panANDetails.Controls.Add(txtANName[i]);

                txtANType[i] = new TextBox();
                txtANType[i].Name = "txtANType" + i.ToString();
                // DHCPEnabled is shown as "Dynamic IP"; otherwise the adapter is labelled "Static
                // IP".
                if (CommChan.AvailableNetworks[i].DHCPEnabled)
                    txtANType[i].Text = "Dynamic IP";
                else
                    txtANType[i].Text = "Static IP";
                txtANType[i].ReadOnly = true;
                txtANType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtANType[i].Size = new Size((int)(ColWidth[1] * WidthFactor), (int)(15 * HeightFactor));
                txtANType[i].Location = new Point((int)((Left + CurWidth[1]) * WidthFactor), (int)(Curheight * HeightFactor));
                txtANType[i].TabStop = false;

                panANDetails.Controls.Add(txtANType[i]);

                txtANNetType[i] = new TextBox();
                txtANNetType[i].Name = "txtANNetType" + i.ToString();
                txtANNetType[i].Text = CommChan.AvailableNetworks[i].AdapterType;
                txtANNetType[i].ReadOnly = true;
                txtANNetType[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtANNetType[i].Size = new Size((int)(ColWidth[2] * WidthFactor), (int)(15 * HeightFactor));
                txtANNetType[i].Location = new Point((int)((Left + CurWidth[2]) * WidthFactor), (int)(Curheight * HeightFactor));
                txtANNetType[i].TabStop = false;

                panANDetails.Controls.Add(txtANNetType[i]);

                txtANAdapterName[i] = new TextBox();
                txtANAdapterName[i].Name = "txtANAdapterName" + i.ToString();
                txtANAdapterName[i].Text = CommChan.AvailableNetworks[i].AdapterName;
                txtANAdapterName[i].ReadOnly = true;
                txtANAdapterName[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtANAdapterName[i].Size = new Size((int)(ColWidth[3] * WidthFactor), (int)(15 * HeightFactor));
                txtANAdapterName[i].Location = new Point((int)((Left + CurWidth[3]) * WidthFactor), (int)(Curheight * HeightFactor));
                txtANAdapterName[i].TabStop = false;

                panANDetails.Controls.Add(txtANAdapterName[i]);

                txtANAdapterIP[i] = new TextBox();
                txtANAdapterIP[i].Name = "txtANAdapterIP" + i.ToString();
                txtANAdapterIP[i].Text = CommChan.AvailableNetworks[i].IPV4IPAddr;
                txtANAdapterIP[i].ReadOnly = true;
                txtANAdapterIP[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtANAdapterIP[i].Size = new Size((int)(ColWidth[4] * WidthFactor), (int)(15 * HeightFactor));
                txtANAdapterIP[i].Location = new Point((int)((Left + CurWidth[4]) * WidthFactor), (int)(Curheight * HeightFactor));
                txtANAdapterIP[i].TabStop = false;

                panANDetails.Controls.Add(txtANAdapterIP[i]);

                txtANRSSI[i] = new TextBox();
                txtANRSSI[i].Name = "txtANRSSI" + i.ToString();
                // Signal strength applies only to WiFi adapters, so other adapters show an empty
                // cell.
                if (WiFi)
                    txtANRSSI[i].Text = CommChan.AvailableNetworks[i].ConnRSSI;
                else
                    txtANRSSI[i].Text = "";
                txtANRSSI[i].ReadOnly = true;
                txtANRSSI[i].Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
                txtANRSSI[i].Size = new Size((int)(ColWidth[5] * WidthFactor), (int)(15 * HeightFactor));
                txtANRSSI[i].Location = new Point((int)((Left + CurWidth[5]) * WidthFactor), (int)(Curheight * HeightFactor));
                txtANRSSI[i].TabStop = false;

                panANDetails.Controls.Add(txtANRSSI[i]);
                // Network rows use the same 30-unit spacing as the channel rows, starting again at
                // 10 inside panANDetails.
                Curheight += 30;
            }
        }
        /// <summary>
        /// Fill the combo box for setup of sensors.
        /// </summary>
        public void fill_sensor_name()
        {
            int i;

            // The list is cleared first so repeated calls do not duplicate names.
            cboSelSensorName.Items.Clear();

            // With no sensors the combo is left empty and nothing is selected.
            if (SensorData.SensorCount == 0)
                return;

            for (i = 0; i < SensorData.SensorCount; i++)
                cboSelSensorName.Items.Add(SensorData.SData[i].SensorName);
            // CurrentSensorSetupIndex must be between 0 and SensorCount - 1, or -1 for no
            // selection, otherwise setting SelectedIndex throws. Items are added in SData order,
            // so that index maps directly to SData.
            cboSelSensorName.SelectedIndex = CurrentSensorSetupIndex;
        }
    }
}

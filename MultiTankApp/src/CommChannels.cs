/*
 * Keeps the TCP and MQTT channel settings, stores them in a binary file beside the program, and
 * opens one RENMEZASockets object for each enabled channel. comm_chan_init runs the network check,
 * reads the file, corrects each channel's NetworkIndex, rebuilds the name list and opens the
 * channels. save_channels writes the file, closes every socket and runs comm_chan_init again.
 * These methods do not throw: errors go into LastError, and errors met while opening also go to
 * the comm log and a popup. RENMEZASocketArray is indexed like TCPCommControl and holds null for
 * any channel that is disabled or failed to open.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace MultiTankApp
{
    /// <summary>
    /// Broker connection settings of an MQTT client channel (ChanType 0); read_chan_file and
    /// write_chan_file store every field, in the same fixed order.
    /// </summary>
    public class _BROKER_SETTINGS
    {
        public string BrokerURL = "";
        public int BrokerPort = 1883;
        public string BrokerCertFile = "";          // CA certificate (.pem) of the broker
        public string RENMEZACertFile = "";         // client certificate (.pfx)
        public string RENMEZACertPassword = "";
        public string RENMEZAClientID = "";
        public string UserName = "";
        public string Password = "";
        /// <summary>
        /// Five topic slots; the file stores exactly SubScribeTopics.Length strings per channel, so
        /// changing the count changes the file layout.
        /// </summary>
        public string[] SubScribeTopics = { "", "", "", "", "" };
    }

    /// <summary>
    /// Server certificate of a TCP + TLS channel (ChanType 3); only the path and password are
    /// stored, and ServerCertificate is filled by load_tls_certificate.
    /// </summary>
    public class _TLS_SETTINGS
    {
        public string CertificatePath = "";         // server certificate (.pfx)
        public string CertificatePassword = "";
        public X509Certificate2 ServerCertificate;
    }

    public class _TCP_COMM_CONTROL
    {
        public string ChanName = "";
        public bool DisableUse;
        public int ChanType;                        // 0 MQTT client, 1 TCP, 2 SP data, 3 TCP + TLS
        /// <summary>
        /// Kept as text because it comes straight from the channel row; open_channels parses it and
        /// skips any non-MQTT channel whose port is not a number.
        /// </summary>
        public string ChanPort = "0";
        public int ChanControl;                     // ID source (SensorIDList index)
        public int SensorProtocol;                  // ProtocolTypeList index
        public int NetworkIndex;                    // AvailableNetworks index, AvailNetCount = None (all addresses)
        public _BROKER_SETTINGS Broker = new _BROKER_SETTINGS();
        public _TLS_SETTINGS TLS = new _TLS_SETTINGS();
    }

    /// <summary>
    /// Serial channel settings; comm_chan_init resets SerChanCount to 0, and butAddChan_Click adds
    /// that count to the TCP count when it checks for free rows.
    /// </summary>
    public class _SER_COMM_CONTROL
    {
        public string ChanName = "";
        public string ChanType = "";
        public string ChanPort = "";
        public string ChanControl = "";
    }

    /// <summary>
    /// One network adapter found at start; open_channels binds a listener to the IPV4IPAddr of the
    /// entry chosen by NetworkIndex.
    /// </summary>
    public class _AVAILABLE_NETWORK
    {
        public string AdapterName = "";
        public string IPV4IPAddr = "";
        public string ConnState = "";
        public string AdapterType = "";
        public string ConnSSID = "";
        public string ConnRSSI = "";
        public bool DHCPEnabled;
    }

    /// <summary>
    /// The communication channels: their settings and file, the machine's networks, and the open
    /// sockets (RENMEZASockets) of each channel.
    /// </summary>
    public class CommChannels
    {
        /// <summary>
        /// Size of TCPCommControl and SerCommControl; read_chan_file clamps the stored channel
        /// count to it.
        /// </summary>
        public const int MAX_CHANNELS = 16;
        public const int MAX_NETWORKS = 6;
        public const string CHANNEL_FILE = "Gizmo_Channels.dat";

        public CommService CommServ;

        /// <summary>
        /// The constructor allocates every slot, and only the first TCPChanCount slots are in use;
        /// the code that adds and deletes channels relies on each slot being non-null.
        /// </summary>
        public _TCP_COMM_CONTROL[] TCPCommControl = new _TCP_COMM_CONTROL[MAX_CHANNELS];
        public int TCPChanCount;
        public _SER_COMM_CONTROL[] SerCommControl = new _SER_COMM_CONTROL[MAX_CHANNELS];
        public int SerChanCount;
        public bool AdvancedNetworks;

        public _AVAILABLE_NETWORK[] AvailableNetworks = new _AVAILABLE_NETWORK[MAX_NETWORKS];
        /// <summary>
        /// Number of filled AvailableNetworks entries; a NetworkIndex equal to it means no network
        /// is chosen, so the listener uses all addresses.
        /// </summary>
        public int AvailNetCount;
        /// <summary>
        /// -1 when no Wi-Fi adapter has been recorded; butProvisioning_Click checks it before
        /// indexing AvailableNetworks.
        /// </summary>
        public int FirstWiFi = -1;
        public int ConnState;

        /// <summary>
        /// One entry longer than MAX_CHANNELS; set_chan_name_list fills the first TCPChanCount
        /// entries and leaves the rest null.
        /// </summary>
        public string[] ChanNameList = new string[MAX_CHANNELS + 1];
        public RENMEZASockets[] RENMEZASocketArray;
        /// <summary>
        /// Index of the first SP data channel (type 2) whose listener started, or -1 if there is
        /// none.
        /// </summary>
        public int SPAutoDataChanIndex = -1;
        public bool AllSocketsOpen;
        public string LastError = "";

        /// <summary>
        /// Allocates every channel slot and network slot up front, so indexing them never meets
        /// null.
        /// </summary>
        public CommChannels(CommService locServ)
        {
            CommServ = locServ;
            for (int i = 0; i < MAX_CHANNELS; i++)
            {
                TCPCommControl[i] = new _TCP_COMM_CONTROL();
                SerCommControl[i] = new _SER_COMM_CONTROL();
            }
            for (int i = 0; i < MAX_NETWORKS; i++)
            {
                AvailableNetworks[i] = new _AVAILABLE_NETWORK();
            }
        }

        /// <summary>
        /// The channel file sits in the program's own folder, not in the current directory.
        /// </summary>
        private string FilePath
        {
            get { return Path.Combine(Application.StartupPath, CHANNEL_FILE); }
        }

        /// <summary>
        /// Lists the networks, loads the channel file and opens every enabled channel.
        /// </summary>
        public void comm_chan_init()
        {
            // The network check runs first so AvailNetCount is known before the NetworkIndex
            // values are checked below; if the check fails, the error is recorded and loading goes
            // on.
            ConnState = 0;
            try
            {
                new RENMEZANetCheck(this).check_for_net_connect();
            }
            catch (Exception ex)
            {
                LastError = "Network check: " + ex.Message;
            }
            read_chan_file();
            SerChanCount = 0;
            // A NetworkIndex outside 0..AvailNetCount becomes AvailNetCount, which open_channels
            // treats as IPAddress.Any; for example, a stored 5 with two networks present becomes
            // 2.
            for (int c = 0; c < TCPChanCount; c++)
            {
                if (TCPCommControl[c].NetworkIndex < 0 || TCPCommControl[c].NetworkIndex > AvailNetCount)
                {
                    TCPCommControl[c].NetworkIndex = AvailNetCount;
                }
            }
            set_chan_name_list();
            open_channels();
        }

        public void set_chan_name_list()
        {
            // A new array is made on each call, so the names of removed channels do not linger.
            ChanNameList = new string[MAX_CHANNELS + 1];
            for (int c = 0; c < TCPChanCount; c++)
            {
                ChanNameList[c] = TCPCommControl[c].ChanName;
            }
        }

        /// <summary>
        /// Loads the channel's .pfx into TLS.ServerCertificate; -1 (and no certificate) when it
        /// won't load.
        /// </summary>
        public int load_tls_certificate(int chan)
        {
            _TLS_SETTINGS tls = TCPCommControl[chan].TLS;
            // Cleared first so that a failed load leaves no stale certificate behind.
            tls.ServerCertificate = null;
            try
            {
                string path = tls.CertificatePath;
                // A relative path is taken from the program folder only when the file exists
                // there; otherwise the path is passed on unchanged.
                if (!Path.IsPathRooted(path) && File.Exists(Path.Combine(Application.StartupPath, path)))
                {
                    path = Path.Combine(Application.StartupPath, path);
                }
                tls.ServerCertificate = new X509Certificate2(path, tls.CertificatePassword);
            }
            catch (Exception ex)
            {
                LastError = "Certificate " + tls.CertificatePath + ": " + ex.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Records the error, writes it to the comm log and shows a popup; any exception from the
        /// log or the popup is swallowed, so the remaining channels still open.
        /// </summary>
        private void report_error(string chanText, string errText)
        {
            LastError = chanText + ": " + errText;
            try
            {
                CommServ.write_commlog("CommLog", LastError);
                if (CommServ.PopUps != null)
                {
                    CommServ.PopUps.popup_dialog("Comm Connection Error", chanText, errText);
                }
            }
            catch (Exception)
            {
            }
        }

        public void open_channels()
        {
            // The socket array is rebuilt with one slot per channel; a slot stays null when its
            // channel is disabled or fails any step below.
            SPAutoDataChanIndex = -1;
            RENMEZASocketArray = new RENMEZASockets[TCPChanCount];
            for (int c = 0; c < TCPChanCount; c++)
            {
                _TCP_COMM_CONTROL cc = TCPCommControl[c];
                if (cc.DisableUse)
                {
                    continue;
                }
                string chanText = "Channel " + cc.ChanName + " port " + cc.ChanPort;
                int port;
                // For an MQTT client (type 0), a non-numeric port is reset to "0" and the channel
                // still opens; for any other type the channel is reported and skipped.
                if (!int.TryParse(cc.ChanPort, out port))
                {
                    if (cc.ChanType != 0)
                    {
                        report_error(chanText, "Port is not a number");
                        continue;
                    }
                    cc.ChanPort = "0";
                }
                RENMEZASockets s = new RENMEZASockets(this);
                // MQTT clients are stored and started with init_client and skip all the listener
                // steps below.
                if (cc.ChanType == 0)
                {
                    RENMEZASocketArray[c] = s;
                    s.init_client(c, null);
                    continue;
                }
                // A TLS channel is not opened unless its certificate loads.
                if (cc.ChanType == 3 && load_tls_certificate(c) < 0)
                {
                    report_error(chanText, "Certificate will not load: " + cc.TLS.CertificatePath);
                    continue;
                }
                // IPAddress.Any is the default for the None network; IPAddress.TryParse sets ip to
                // null when the adapter's address does not parse.
                IPAddress ip = IPAddress.Any;
                if (cc.NetworkIndex < AvailNetCount)
                {
                    IPAddress.TryParse(AvailableNetworks[cc.NetworkIndex].IPV4IPAddr, out ip);
                }
                // A return of -2 is reported as a port in use, and any other negative value as a
                // missing address.
                int status = s.init_listener(c, ip);
                if (status == -2)
                {
                    report_error(chanText, "Port already in use");
                    continue;
                }
                if (status < 0)
                {
                    report_error(chanText, "No IP address for the network");
                    continue;
                }
                // A listener that recorded a start error is reported, and its socket is not kept.
                if (s.GizmoListener != null && s.GizmoListener.StartError != "")
                {
                    report_error(chanText, s.GizmoListener.StartError);
                    continue;
                }
                // Only sockets that got this far are stored and started.
                RENMEZASocketArray[c] = s;
                s.start_listener();
                if (cc.ChanType == 2 && SPAutoDataChanIndex < 0)
                {
                    SPAutoDataChanIndex = c;
                }
            }
            // Set after the loop whatever each channel's result was; failed channels show up as
            // null slots and in LastError.
            AllSocketsOpen = true;
        }

        public void close_channels()
        {
            // Cleared first, so nothing treats the sockets as open while they are being shut down.
            AllSocketsOpen = false;
            SPAutoDataChanIndex = -1;
            if (RENMEZASocketArray == null)
            {
                return;
            }
            foreach (RENMEZASockets s in RENMEZASocketArray)
            {
                if (s == null)
                {
                    continue;
                }
                // An error on one socket is swallowed, so the remaining sockets still close.
                try
                {
                    // MQTT channels only disconnect their client; listener channels also stop
                    // listening and drop every SP data link.
                    if (s.chanType == 0)
                    {
                        if (s.GizmoMQTTComm != null)
                        {
                            s.GizmoMQTTComm.Disconnect();
                        }
                        continue;
                    }
                    s.stop_listener();
                    for (int i = 0; i < RENMEZASockets.MAX_SP_DATA_LINKS; i++)
                    {
                        // For each link, the client is closed and its watch timer disposed before
                        // the slot is cleared.
                        if (s.SP_Data[i] != null)
                        {
                            s.SP_Data[i].locClient.Close();
                            s.SP_Data[i].TCPWatchTimer.Dispose();
                            s.SP_Data[i] = null;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Saves the channel settings and reopens the channels with them.
        /// </summary>
        public void save_channels()
        {
            // The order matters: the file is written first because comm_chan_init reads it back,
            // and the old sockets close before the new ones bind the same ports.
            write_chan_file();
            close_channels();
            comm_chan_init();
        }

        public bool read_chan_file()
        {
            // Reset first, so a missing or unreadable file leaves no channels in use.
            TCPChanCount = 0;
            try
            {
                if (!File.Exists(FilePath))
                {
                    return false;
                }
                using (BinaryReader freader = new BinaryReader(File.Open(FilePath, FileMode.Open, FileAccess.Read)))
                {
                    // The stored count is clamped to 0..MAX_CHANNELS: 20 gives 16, and -3 gives 0.
                    int count = Math.Min(Math.Max(freader.ReadInt32(), 0), MAX_CHANNELS);
                    AdvancedNetworks = freader.ReadBoolean();
                    for (int c = 0; c < count; c++)
                    {
                        // Fields are read in exactly the order write_chan_file writes them, and
                        // each record becomes a new object that replaces its slot.
                        _TCP_COMM_CONTROL cc = new _TCP_COMM_CONTROL();
                        cc.ChanName = freader.ReadString();
                        cc.DisableUse = freader.ReadBoolean();
                        cc.ChanType = freader.ReadInt32();
                        cc.ChanPort = freader.ReadString();
                        cc.ChanControl = freader.ReadInt32();
                        cc.SensorProtocol = freader.ReadInt32();
                        cc.NetworkIndex = freader.ReadInt32();
                        cc.Broker.BrokerURL = freader.ReadString();
                        cc.Broker.BrokerPort = freader.ReadInt32();
                        cc.Broker.BrokerCertFile = freader.ReadString();
                        cc.Broker.RENMEZACertFile = freader.ReadString();
                        cc.Broker.RENMEZACertPassword = freader.ReadString();
                        cc.Broker.RENMEZAClientID = freader.ReadString();
                        cc.Broker.UserName = freader.ReadString();
                        cc.Broker.Password = freader.ReadString();
                        for (int k = 0; k < cc.Broker.SubScribeTopics.Length; k++)
                        {
                            cc.Broker.SubScribeTopics[k] = freader.ReadString();
                        }
                        cc.TLS.CertificatePath = freader.ReadString();
                        cc.TLS.CertificatePassword = freader.ReadString();
                        TCPCommControl[c] = cc;
                        // A channel is counted only after its whole record is read, so a file that
                        // is cut short leaves just the complete channels in use.
                        TCPChanCount = c + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = "Channel file: " + ex.Message;
                return false;
            }
            return true;
        }

        public bool write_chan_file()
        {
            try
            {
                // FileMode.Create replaces any earlier file.
                using (BinaryWriter fwriter = new BinaryWriter(File.Open(FilePath, FileMode.Create)))
                {
                    fwriter.Write(TCPChanCount);
                    fwriter.Write(AdvancedNetworks);
                    for (int c = 0; c < TCPChanCount; c++)
                    {
                        _TCP_COMM_CONTROL cc = TCPCommControl[c];
                        // Null strings are written as "", or as "0" for the port, because
                        // BinaryWriter.Write(string) throws on null.
                        fwriter.Write(cc.ChanName ?? "");
                        fwriter.Write(cc.DisableUse);
                        fwriter.Write(cc.ChanType);
                        fwriter.Write(cc.ChanPort ?? "0");
                        fwriter.Write(cc.ChanControl);
                        fwriter.Write(cc.SensorProtocol);
                        fwriter.Write(cc.NetworkIndex);
                        fwriter.Write(cc.Broker.BrokerURL ?? "");
                        fwriter.Write(cc.Broker.BrokerPort);
                        fwriter.Write(cc.Broker.BrokerCertFile ?? "");
                        fwriter.Write(cc.Broker.RENMEZACertFile ?? "");
                        fwriter.Write(cc.Broker.RENMEZACertPassword ?? "");
                        fwriter.Write(cc.Broker.RENMEZAClientID ?? "");
                        fwriter.Write(cc.Broker.UserName ?? "");
                        fwriter.Write(cc.Broker.Password ?? "");
                        for (int k = 0; k < cc.Broker.SubScribeTopics.Length; k++)
                        {
                            fwriter.Write(cc.Broker.SubScribeTopics[k] ?? "");
                        }
                        fwriter.Write(cc.TLS.CertificatePath ?? "");
                        fwriter.Write(cc.TLS.CertificatePassword ?? "");
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = "Channel file: " + ex.Message;
                return false;
            }
            return true;
        }
    }
}

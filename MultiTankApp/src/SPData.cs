/*
 * Serves sensor information to remote clients over TCP and lists the machine's network adapters.
 * RENMEZASockets sets up one channel from a TCPCommControl entry: type 0 opens an MQTT client,
 * types 1 and 3 give an endpoint to GizmoTCPDirect (type 3 also passes a server certificate), and
 * type 2 runs its own TcpListener. Each client that listener accepts gets an SPDataComm in one of
 * ten slots. SPDataComm answers comma-separated text requests from the shared Sensor_Data and an
 * events CSV, and can record its slot in a sensor's SPDataLink table. RENMEZANetCheck fills
 * CommChannels.AvailableNetworks with active Ethernet and WiFi IPv4 addresses, and every class
 * appends to a dated log file under CommServ.AppPath.
 */
using Microsoft.WindowsAPICodePack.Net;
using NativeWifi;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Timers;

namespace MultiTankApp
{
    /// <summary>
    /// Handles one client accepted by the type-2 listener. Construct it with the TcpClient, then
    /// call SPConnect before SPProcess, push_SP_data or commLog, because those rely on the stream
    /// and CommServ that SPConnect sets.
    /// </summary>
    public class SPDataComm
    {
        /// <summary>
        /// Public because start_listener closes and disposes it when a newer connection from the
        /// same remote IP replaces this one.
        /// </summary>
        public TcpClient locClient; 

        CommChannels ChanRef;
        CommService CommServ;
        Sensor_Data SensorRef;

        /// <summary>
        /// Set only when SPConnect sees the client as connected, otherwise it stays null.
        /// start_listener compares it to find duplicate clients.
        /// </summary>
        public string AddrIPStr;/* holder for Remote IP Address */
        NetworkStream networkStream;

        private TextReader AppDataStream;

        public System.Timers.Timer TCPWatchTimer;
        /// <summary>
        /// Used as the stream's write timeout in milliseconds (20 ms).
        /// </summary>
        int MessWaitTO;

        string[] Methods = new string[2] { "GetSensorList", "GetSensorData" };

        /// <summary>
        /// Counts down by 10 on each watch-timer tick and is reset to 5000 after every reply, so it
        /// reaches zero after about 500 ticks (roughly 5 s at the 10 ms interval) without a
        /// response.
        /// </summary>
        int ConnectTimeout = 5000;

        /// <summary>
        /// This object's index in RENMEZASockets.SP_Data. SPDataLink stores it as index + 1, so 0
        /// can mean a free link.
        /// </summary>
        int SPSockIndex;

        /// <summary>
        /// Each read takes at most 2000 bytes, so a longer request arrives over more than one pass
        /// of the read loop.
        /// </summary>
        byte[] InputBuf = new byte[2000];
        /// <summary>
        /// Each reply replaces this array with the encoded reply, so the initial 2000-byte size
        /// does not limit replies.
        /// </summary>
        byte[] OutputBuf = new byte[2000];

        public SPDataComm(TcpClient newClient)
        {
            locClient = newClient;
        }
        /// <summary>
        /// Takes the shared channel, service and sensor references from locChanRef and starts the
        /// countdown timer. It then opens the stream and logs the peer. Any failure is logged
        /// rather than thrown, which leaves AddrIPStr null.
        /// </summary>
        public void SPConnect(CommChannels locChanRef, int sockIndex)
        {
            ChanRef = locChanRef;
            CommServ = ChanRef.CommServ;
            SensorRef = CommServ.SensorData;

            SPSockIndex = sockIndex;

            // start Watch timer
            TCPWatchTimer = new System.Timers.Timer();
            TCPWatchTimer.Interval = 10;	// 10 mS Event 
            TCPWatchTimer.Elapsed += new System.Timers.ElapsedEventHandler(TCPWatchTimer_Tick);
            TCPWatchTimer.Start();

            try
            {
                networkStream = locClient.GetStream();
                MessWaitTO = 20;
                // Read blocks for up to 5 s before throwing an IOException, which SPProcess
                // catches.
                networkStream.ReadTimeout = 5000;
                networkStream.WriteTimeout = MessWaitTO;

                // Waits 100 ms before the Connected check and the endpoint lookups below.
                System.Threading.Thread.Sleep(100);

                if (locClient.Connected)
                {
                    AddrIPStr = (locClient.Client.RemoteEndPoint as System.Net.IPEndPoint).Address.ToString();
                    // This is the local port, the one the listener accepted on, so the log line
                    // pairs the remote IP with the local port.
                    string port = (locClient.Client.LocalEndPoint as System.Net.IPEndPoint).Port.ToString();

                    System.Net.IPAddress pAddress = System.Net.IPAddress.Parse(AddrIPStr);

                    commLog("Connect", "IP:Port: " + AddrIPStr + ":" + port);
                }
            }
            catch (Exception ex)
            {
                commLog("CATCH", ex.ToString());
            }
        }
        /// <summary>
        /// Drains every pending request and returns 0, including when the client is not connected,
        /// or -1 after an IOException. A request looks like "Command,arg[,count]", and each read is
        /// handled as exactly one request. Replies are plain ASCII text with no terminator or
        /// length prefix.
        /// </summary>
        public int SPProcess()
        {
            string locStr;
            string sendStr = "";
            string[] strArray;
            string[] strArray1;
            string[] splitRecord;
            int strIndex = 0;
            int count;
            int recsToSend = 0;
            int i;

            bool sentFirst = false;

            bool SPLinkFound;

            if (locClient.Connected)
            {
                try
                {
                    while (networkStream.DataAvailable)
                    {
                        // Pauses 30 ms so the rest of a request sent in pieces has time to arrive
                        // before the read.
                        System.Threading.Thread.Sleep(30);
                        /* get sensor request */
                        count = Math.Min(locClient.Available, InputBuf.Length);
                        // Read can return fewer bytes than requested, and only the returned count
                        // is decoded.
                        count = networkStream.Read(InputBuf, 0, count);
                        locStr = System.Text.Encoding.UTF8.GetString(InputBuf, 0, count);
                        commLog("Sensor Request", locStr);

                        // A request with no comma has a single field and goes to the error branch,
                        // which leaves the loop.
                        strArray = locStr.Split(',');

                        if (strArray.Length > 1)
                        {
                            switch (strArray[0])
                            {
                                // "SetSPDataLink,name" registers this client on the named sensor.
                                // If no sensor has that name, sendStr stays empty and a
                                // zero-length write is made.
                                case "SetSPDataLink":
                                    sendStr = "";
                                    for (strIndex = 0; strIndex < SensorRef.SensorCount; strIndex++)
                                    {
                                        if (SensorRef.SData[strIndex].SensorName == strArray[1])
                                        {
                                            SPLinkFound = false;
                                            // Scans the link table and keeps exactly one entry
                                            // with this client's tag, placed in the first free or
                                            // already-matching slot. Any later copies are cleared.
                                            // For example, with tag 3 and links [0,3,0]: i=0 is
                                            // free, so it is written as 3; i=1 matches after the
                                            // tag was found, so it is zeroed. The result is
                                            // [3,0,0].
                                            for (i = 0; i < _SENSOR_SHADOW.MAX_SP_DATA_LINKS; i++)
                                            {
                                                if ((SensorRef.SData[strIndex].SPDataLink[i] == 0) && !SPLinkFound)
                                                {
                                                    SensorRef.SData[strIndex].SPDataLink[i] = (byte)(SPSockIndex + 1);
                                                    SPLinkFound = true;
                                                }
                                                else if (SensorRef.SData[strIndex].SPDataLink[i] == (SPSockIndex + 1))
                                                {
                                                    if (SPLinkFound)
                                                    {
                                                        SensorRef.SData[strIndex].SPDataLink[i] = 0;
                                                    }
                                                    else
                                                    {
                                                        SPLinkFound = true;
                                                    }
                                                }
                                            }
                                            if (SPLinkFound)
                                            {
                                                sendStr = "SPDataLinkOk";
                                            }
                                            else
                                            {
                                                // Sent when the table has neither a free entry nor
                                                // an existing entry for this client.
                                                sendStr = "N0SPDataLinkAvailable";
                                            }
                                        }
                                    }

                                    recsToSend = sendStr.Length;
                                    OutputBuf = System.Text.Encoding.ASCII.GetBytes(sendStr);
                                    networkStream.Write(OutputBuf, 0, recsToSend);
                                    commLog("Response", sendStr);
                                    // Every reply restarts the countdown.
                                    ConnectTimeout = 5000;
                                    break;
                                // "GetSensorList,x" needs a second field to pass the length check,
                                // but ignores its value. The reply joins all sensor names with
                                // commas in table order, for example "T1,T2,T3", or is empty when
                                // there are no sensors.
                                case "GetSensorList":
                                    recsToSend = SensorRef.SensorCount;

                                    sendStr = "";
                                    sentFirst = false ;
                                    for (strIndex = 0; strIndex < SensorRef.SensorCount; strIndex++)
                                    {
                                        if (sentFirst)
                                        {
                                            sendStr += ",";
                                        }
                                        else
                                        {
                                            sentFirst = true;
                                        }
                                        sendStr += SensorRef.SData[strIndex].SensorName;
                                    }

                                    recsToSend = sendStr.Length;
                                    OutputBuf = System.Text.Encoding.ASCII.GetBytes(sendStr);
                                    networkStream.Write(OutputBuf, 0, recsToSend);
                                    commLog("Response", sendStr);
                                    ConnectTimeout = 5000;
                                    break;
                                // "GetSensorData,name,n" returns up to n matching records, newest
                                // first. The count is decremented before it is compared with zero,
                                // so n of 0 or less never reaches zero and every matching record
                                // is returned.
                                case "GetSensorData":
                                    sendStr = "";

                                    // A missing or non-numeric count is only logged, and no reply
                                    // is sent.
                                    if ((strArray.Length < 3) || !int.TryParse(strArray[2], out recsToSend))
                                    {
                                        commLog("Request Error", locStr);
                                        break;
                                    }
                                    /* open measurement data file for sensor*/
                                    AppDataStream = new StreamReader(System.Windows.Forms.Application.StartupPath + @"\RENMEZA_Events.csv");
                                    locStr = AppDataStream.ReadToEnd();                  	// read in all the data
                                    AppDataStream.Close();         	// close the file

                                    /* split on LF*/
                                    splitRecord = locStr.Split('\x0A');

                                    sentFirst = false;
                                    // Walks from the last line backwards so the newest rows, at
                                    // the end of the file, come first.
                                    for (strIndex = splitRecord.Length - 1; strIndex > -1; strIndex--)
                                    {
                                        /* parse out readings */
                                        strArray1 = splitRecord[strIndex].Split(',');
                                        // Lines with fewer than ten fields, such as blank lines,
                                        // are skipped.
                                        if (strArray1.Length > 9)
                                        {
                                            if (strArray1[6] == strArray[1])
                                            {
                                                if (sentFirst)
                                                {
                                                    sendStr += ",";
                                                }
                                                else
                                                {
                                                    sentFirst = true;
                                                }
                                                // Each record adds four fields in the order column
                                                // 0, 6, 3, 2, all joined into one flat comma list.
                                                // For example, two matches give
                                                // "a,T1,d,c,a2,T1,d2,c2".
                                                sendStr += strArray1[0];

                                                sendStr += "," + strArray1[6];
                                                sendStr += "," + strArray1[3];
                                                sendStr += "," + strArray1[2];

                                                if (--recsToSend == 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    recsToSend = sendStr.Length;
                                    OutputBuf = System.Text.Encoding.ASCII.GetBytes(sendStr);
                                    networkStream.Write(OutputBuf, 0, recsToSend);
                                    commLog("Response", sendStr);
                                    ConnectTimeout = 5000;
                                    break;
                                // "GetSensorSetup,name" replies with the first matching sensor's
                                // "Sleep Time" setting as a decimal number. The reply is empty if
                                // no name matches.
                                case "GetSensorSetup":
                                    sendStr = "";
                                    sentFirst = false;
                                    for (strIndex = 0; strIndex < SensorRef.SensorCount; strIndex++)
                                    {
                                        if (SensorRef.SData[strIndex].SensorName == strArray[1])
                                        {
                                            if (sentFirst)
                                            {
                                                sendStr += ",";
                                            }
                                            else
                                            {
                                                sentFirst = true;
                                            }
                                            iSensorControl sensor = SensorRef.SData[strIndex].SensorClass;
                                            // The sensor class maps the setting name to its byte
                                            // offset inside that sensor's Data array.
                                            count = sensor.get_memory_offset(sensor.get_map_index("Sleep Time"));
                                            // Reads four bytes at that offset in the machine's
                                            // byte order as an unsigned 32-bit value.
                                            sendStr += BitConverter.ToUInt32(SensorRef.SData[strIndex].Data, count).ToString();
                                            break;
                                        }
                                    }
                                    recsToSend = sendStr.Length;
                                    OutputBuf = System.Text.Encoding.ASCII.GetBytes(sendStr);
                                    networkStream.Write(OutputBuf, 0, recsToSend);
                                    commLog("Response", sendStr);
                                    ConnectTimeout = 5000;
                                    break;
                                // Unknown commands get no reply and do not reset the countdown.
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            commLog("Request Error", locStr);
                            // This break leaves the while loop, so any further queued data waits
                            // for the next SPProcess call.
                            break;
                        }
                    }
                }
                catch (IOException err)
                {
                    // Read or write timeouts and socket errors arrive as IOException. Exceptions
                    // of other types are not caught here.
                    commLog("Request Error", "Catch on TCP Data " + err.Message);
                    return -1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Sends locStr as ASCII with no framing. It returns -1 on any exception, including a null
        /// stream when SPConnect has not run, and 0 otherwise.
        /// </summary>
        public int push_SP_data(string locStr)
        {
            byte[] OutputBuf = new byte[200];
            try
            {
                int recsToSend = locStr.Length;
                OutputBuf = System.Text.Encoding.ASCII.GetBytes(locStr);
                networkStream.Write(OutputBuf, 0, recsToSend);
                commLog("Push SP data", locStr);
            }
            catch (Exception err)
            {
                commLog("catch", err.Message);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Poll with a zero timeout returns at once. A socket that throws, for example after
        /// disposal, also counts as disconnected.
        /// </summary>
        public bool check_TCP_connected()
        {
            try
            {
                // A peer that has closed reads as ready with nothing to read.
                if (locClient.Client.Poll(0, SelectMode.SelectRead) && locClient.Client.Available == 0)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Stopping the timer during the handler keeps Elapsed events, which run on pool threads,
        /// from overlapping. The countdown stops at zero instead of going negative.
        /// </summary>
        private void TCPWatchTimer_Tick(object sender, EventArgs e)
        {
            TCPWatchTimer.Stop();
            if (ConnectTimeout > 0)
            {
                ConnectTimeout = ConnectTimeout - 10;
            }
            TCPWatchTimer.Start();
        }
        /// <summary>
        /// Returns the index of the first sensor whose name matches exactly (case-sensitive), or -1
        /// if none does.
        /// </summary>
        private int find_sensor_by_name(string locName, Sensor_Data locSData)
        {
            for (int i = 0; i < locSData.SensorCount; i++)
            {
                if (locName == locSData.SData[i].SensorName)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Appends a line to "SPAppCommLog MMddyy.txt", opening and closing the file on each call
        /// so a new file starts each day. IO errors are ignored. It needs CommServ, which SPConnect
        /// sets.
        /// </summary>
        public void commLog(string locAddr, string locText)
        {
            TextWriter AppLogFile = null;
            string logPath;

            logPath = CommServ.AppPath + @"\SPAppCommLog " + System.DateTime.Now.ToString("MMddyy") + ".txt";
            try
            {
                AppLogFile = new StreamWriter(logPath, true);
                AppLogFile.WriteLine(System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locAddr + ": " + locText);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (AppLogFile != null)
                {
                    AppLogFile.Close();
                }
            }
        }
        /// <summary>
        /// Logs locData as hyphen-separated hex pairs such as "0A-1B". The conversion runs outside
        /// the try block, so a count larger than the array throws to the caller.
        /// </summary>
        public void commLog(string locText, byte[] locData, int count)
        {
            TextWriter AppLogFile = null;
            string locStr;
            string logPath;

            logPath = CommServ.AppPath + @"\SPAppCommLog " + System.DateTime.Now.ToString("MMddyy") + ".txt";

            //array to string of locData
            locStr = BitConverter.ToString(locData, 0, count);

            try
            {
                AppLogFile = new StreamWriter(logPath, true);
                AppLogFile.WriteLine(System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locText + ": " + locStr);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (AppLogFile != null)
                {
                    AppLogFile.Close();
                }
            }
        }
        /// <summary>
        /// Logs the first six bytes of mbapData, then count bytes of locData, both as hex. mbapData
        /// must hold at least six bytes.
        /// </summary>
        public void commLog(string locText, byte[] mbapData, byte[] locData, int count)
        {
            TextWriter AppLogFile = null;
            string locStr, mbapStr;
            string logPath;

            logPath = CommServ.AppPath + @"\SPAppCommLog " + System.DateTime.Now.ToString("MMddyy") + ".txt";
            //array to string of locData
            mbapStr = BitConverter.ToString(mbapData, 0, 6);
            locStr = BitConverter.ToString(locData, 0, count);

            try
            {
                AppLogFile = new StreamWriter(logPath, true);
                AppLogFile.WriteLine(System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locText + ": " + mbapStr + " - " + locStr);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (AppLogFile != null)
                {
                    AppLogFile.Close();
                }
            }
        }
    }
    /// <summary>
    /// Builds the adapter table that CommChannels uses to offer network choices.
    /// </summary>
    public class RENMEZANetCheck
    {
        public CommChannels ChanRef;

        /* constructor */
        public RENMEZANetCheck(CommChannels mainRef)
        {
            ChanRef = mainRef;
        }

        /// <summary>
        /// Rebuilds AvailableNetworks and AvailNetCount on each call and logs what it finds. It
        /// always returns false.
        /// </summary>
        public bool check_for_net_connect()
        {
            string strHostName = System.Net.Dns.GetHostName();
            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(strHostName);
            System.Net.IPAddress ipAddress = null;

            var networks = NetworkListManager.GetNetworks(NetworkConnectivityLevels.All);

            int ChCount = 0;
            // FirstWiFi is reset on each call. ChanRef.ConnState is incremented below but not
            // reset here, so its count carries over between calls.
            ChanRef.FirstWiFi = -1;
            foreach (NetworkInterface netInd in NetworkInterface.GetAllNetworkInterfaces())
            {
                /* check for IPv4*/
                foreach (UnicastIPAddressInformation ip in netInd.GetIPProperties().UnicastAddresses)
                {
                    // Only IPv4 addresses count, and an adapter with several IPv4 addresses
                    // produces one entry for each address.
                    if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        ipAddress = ip.Address;

                        // Keeps wired Ethernet and 802.11 adapters. Their descriptions are then
                        // screened by case-sensitive substrings, and only adapters that are up are
                        // kept.
                        if ((netInd.NetworkInterfaceType.ToString() == "Ethernet") ||
                                netInd.NetworkInterfaceType.ToString().Contains("80211"))
                        {
                            if (!netInd.Description.ToString().Contains("Virtual") &&
                                !netInd.Description.ToString().Contains("Bluetooth") &&
                                !netInd.Description.ToString().Contains("Loopback"))
                            {
                                if (netInd.OperationalStatus.ToString() == "Up")
                                {
                                    ChanRef.AvailableNetworks[ChCount].AdapterName = netInd.Name.ToString();
                                    ChanRef.AvailableNetworks[ChCount].IPV4IPAddr = ip.Address.ToString();
                                    ChanRef.AvailableNetworks[ChCount].ConnState = netInd.OperationalStatus.ToString();
                                    ChanRef.AvailableNetworks[ChCount].AdapterType = netInd.NetworkInterfaceType.ToString().Contains("80211") ? "WiFi" : "LAN";
                                    // Starts as the adapter name. The WiFi pass below replaces it
                                    // with the profile name when the adapter is connected.
                                    ChanRef.AvailableNetworks[ChCount].ConnSSID = ChanRef.AvailableNetworks[ChCount].AdapterName;
                                    ChanRef.AvailableNetworks[ChCount].DHCPEnabled = netInd.GetIPProperties().GetIPv4Properties().IsDhcpEnabled;
                                    if ((ChanRef.AvailableNetworks[ChCount].AdapterType == "WiFi") && (ChanRef.FirstWiFi < 0))
                                    {
                                        // Records the index of the first WiFi entry, or leaves -1
                                        // when there is none.
                                        ChanRef.FirstWiFi = ChCount;
                                    }
                                    ChanRef.ConnState++;
                                    ChCount++;
                                }
                            }
                        }

                        // Updated after each IPv4 address, so the count always equals the entries
                        // filled so far.
                        ChanRef.AvailNetCount = ChCount;

                        // Logs every IPv4 address, including the ones the filters left out.
                        commLog("IP= " + ipAddress + ", Type= " + netInd.NetworkInterfaceType.ToString() + ", Desc= " + netInd.Description + ", Name= " + netInd.Name);
                    }
                }
            }

            // Second pass: matches each WiFi entry to a WLAN interface by name. For a connected
            // interface it stores the profile name and the signal strength, then stops at the
            // first match.
            NativeWifi.WlanClient client = new NativeWifi.WlanClient();
            ChCount = 0;
            for (; ChCount < ChanRef.AvailNetCount; ChCount++)
            {
                if (ChanRef.AvailableNetworks[ChCount].AdapterType == "WiFi")
                {
                    foreach (NativeWifi.WlanClient.WlanInterface wlanIface in client.Interfaces)
                    {
                        if (ChanRef.AvailableNetworks[ChCount].AdapterName == wlanIface.InterfaceName.ToString())
                        {
                            var conn_net = wlanIface.CurrentConnection;
                            if (conn_net.isState.ToString() == "Connected")
                            {
                                ChanRef.AvailableNetworks[ChCount].ConnSSID = wlanIface.CurrentConnection.profileName.ToString();
                                ChanRef.AvailableNetworks[ChCount].ConnRSSI = wlanIface.RSSI.ToString();
                                break;
                            }
                        }
                    }
                }
            }

            /* Print out connected channels */
            commLog("Connected Channels");
            // Logs the final table after both passes.
            ChCount = 0;
            for (; ChCount < ChanRef.AvailNetCount; ChCount++)
            {
                commLog("IP= " + ChanRef.AvailableNetworks[ChCount].IPV4IPAddr
                                + ", Type= " + ChanRef.AvailableNetworks[ChCount].AdapterType
                                + ", SSID= " + ChanRef.AvailableNetworks[ChCount].ConnSSID
                                + ", Name= " + ChanRef.AvailableNetworks[ChCount].AdapterName);

            }

            ChCount = 0;
            return false;
        }
        /// <summary>
        /// Writes to the same "CommLog MMddyy.txt" file as RENMEZASockets.commLog, and ignores IO
        /// errors.
        /// </summary>
        private void commLog(string locStr)
        {
            TextWriter AppLogFile = null;
            string logPath;

            logPath = this.ChanRef.CommServ.AppPath + @"\CommLog " + System.DateTime.Now.ToString("MMddyy") + ".txt";
            try
            {
                AppLogFile = new StreamWriter(logPath, true);
                AppLogFile.WriteLine(System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - "
                                        + locStr);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (AppLogFile != null)
                {
                    AppLogFile.Close();
                }
            }
        }
    }
    public class _Process
    {
        GizmoTCPDirect Process;
        bool Active;

        public _Process()
        {
        }
    };
    /// <summary>
    /// Manages one communication channel. Call init_client (type 0) or init_listener (types 1 to 3)
    /// first, then start_listener, and stop_listener to shut it down.
    /// </summary>
    public class RENMEZASockets
    {
        /// <summary>
        /// Ten slots, so SP_Data indexes run 0 to 9 and SPDataLink tags run 1 to 10.
        /// </summary>
        public const int MAX_SP_DATA_LINKS = 10;
        int i;
        int classCount = 0;
        int port;
        public int ProcIndex;

        public GizmoTCPDirect GizmoListener;
        public System.Net.Sockets.TcpListener SPListener;
        /// <summary>
        /// Counts clients placed in slots. The shown code never decrements it.
        /// </summary>
        public int SPDataSockIndex;

        public GizmoMQTTClient GizmoMQTTComm;
        /// <summary>
        /// A null entry is a free slot. start_listener fills the first free slot and clears older
        /// entries from the same IP.
        /// </summary>
        public SPDataComm[] SP_Data = new SPDataComm[MAX_SP_DATA_LINKS];
        public CommChannels ChanRef;
        public CommService CommServ;

        public int SensorIDType;        /* simple sensor id or enhanced sensor id */
        public int SensorProtocol;      /* from selected sensor */
        public int chanType = 0;

        public bool ListenState;

        private string locStr;
        private int connectionCounter;

        private DateTime DTStart;

        public RENMEZASockets(CommChannels locChanRef)
        {
            ChanRef = locChanRef;
            CommServ = ChanRef.CommServ;
        }

        /// <summary>
        /// Reads the channel settings from TCPCommControl[locChan]. int.Parse throws on a
        /// non-numeric port. Only type 0 creates a connection (an MQTT client). It returns 0.
        /// </summary>
        public int init_client(int locChan, System.Net.IPAddress ipAddress)
        {

            port = int.Parse(ChanRef.TCPCommControl[locChan].ChanPort);
            SensorIDType = ChanRef.TCPCommControl[locChan].ChanControl;
            SensorProtocol = ChanRef.TCPCommControl[locChan].SensorProtocol;

            chanType = ChanRef.TCPCommControl[locChan].ChanType;
            if (chanType == 0)
            {
                GizmoMQTTComm = new GizmoMQTTClient();
                int status = GizmoMQTTComm.GizmoMQTTConnect(ChanRef, locChan);
                commLog("Client URL:Port= " + ChanRef.TCPCommControl[locChan].Broker.BrokerURL + ": " + ChanRef.TCPCommControl[locChan].Broker.BrokerPort.ToString());
            }

            return 0;
        }
        /// <summary>
        /// Returns -2 if the port cannot be bound, -1 if ipAddress is null, and 0 otherwise. Types
        /// other than 1 to 3 still return 0 and set ListenState, but create no listener.
        /// </summary>
        public int init_listener(int locChan, System.Net.IPAddress ipAddress)
        {
            port = int.Parse(ChanRef.TCPCommControl[locChan].ChanPort);
            SensorIDType = ChanRef.TCPCommControl[locChan].ChanControl;
            SensorProtocol = ChanRef.TCPCommControl[locChan].SensorProtocol;

            chanType = ChanRef.TCPCommControl[locChan].ChanType;
            //check to see if port in use (Mono's GetActiveTcpListeners also lists closed connections)
            try
            {
                // Binding on any address and releasing it at once tests whether the port is free.
                // A SocketException means the port is taken.
                System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, port);
                probe.Start();
                probe.Stop();
            }
            catch (SocketException)
            {
                return -2;
            }

            if (ipAddress != null)
            {
                commLog("Selected IP:Port= " + ipAddress.ToString() + ":" + port.ToString());
                commLog(" ");
                var ipEndPoint = new System.Net.IPEndPoint(ipAddress, port);
                if (chanType == 1)
                {
                    GizmoListener = new GizmoTCPDirect(ipEndPoint, ChanRef);
                }
                else if (chanType == 3)
                {
                    GizmoListener = new GizmoTCPDirect(ipEndPoint, ChanRef, ChanRef.TCPCommControl[locChan].TLS.ServerCertificate);
                }
                else if (chanType == 2)
                {
                    SPListener = new System.Net.Sockets.TcpListener(ipAddress, port);
                }
                // Lets the type-2 accept loop in start_listener run.
                ListenState = true;

                return 0;
            }

            return -1;
        }
        /// <summary>
        /// For type 2, clearing ListenState and then stopping the listener makes the pending accept
        /// throw, which ends the loop in start_listener.
        /// </summary>
        public void stop_listener()
        {
            if (chanType == 1 || chanType == 3)
            {
                GizmoListener.Stop();
            }
            else if (chanType == 2)
            {
                ListenState = false;
                SPListener.Stop();
            }
        }
        /// <summary>
        /// Must follow a successful init_listener. Types 1 and 3 run GizmoListener.Start on a new
        /// thread. Type 2 returns to the caller at the first await and keeps accepting on
        /// continuations until the listener stops.
        /// </summary>
        public async void start_listener()
        {
            commLog("Start TCP Listener");

            if (chanType == 1 || chanType == 3)
            {
                commLog("Start TCP Listener" + (chanType == 3 ? " with TLS" : ""));
                System.Threading.Thread listenerThread = new System.Threading.Thread(GizmoListener.Start);
                listenerThread.Start();
            }
            else if (chanType == 2)
            {
                SPListener.Start();

                while (ListenState)
                {
                    TcpClient tempClient;
                    try
                    {
                        // An exception here is taken as the listener having stopped, and the loop
                        // ends.
                        tempClient = await SPListener.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        break;      // listener stopped
                    }

                    // find available slot in SP_Data
                    int i;
                    for (i = 0; i < MAX_SP_DATA_LINKS; i++)
                    {
                        if (SP_Data[i] == null)
                        {
                            SP_Data[i] = new SPDataComm(tempClient);
                            // The slot index is passed on so the client can tag sensor links with
                            // index + 1.
                            SP_Data[i].SPConnect(ChanRef, i);
                            SPDataSockIndex++;
                            break;
                        }
                    }
                    // With every link taken the new client is closed, not left open.
                    if (i == MAX_SP_DATA_LINKS)
                    {
                        tempClient.Close();
                    }

                    // delete duplicate ips
                    for (int j = 0; j < MAX_SP_DATA_LINKS && i < MAX_SP_DATA_LINKS; j++)
                    {
                        if (SP_Data[j] != null)
                        {
                            if (j != i)
                            {
                                if (SP_Data[j].AddrIPStr == SP_Data[i].AddrIPStr)
                                {
                                    if (SP_Data[j].locClient.Connected)
                                    {
                                        SP_Data[j].locClient.Close();
                                    }
                                    SP_Data[j].locClient.Dispose();
                                    SP_Data[j].TCPWatchTimer.Dispose();
                                    SP_Data[j] = null;

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes to the same "CommLog MMddyy.txt" file as RENMEZANetCheck, opening it per call and
        /// ignoring IO errors.
        /// </summary>
        public void commLog(string locStr)
        {
            TextWriter AppLogFile = null;
            string logPath;

            logPath = this.ChanRef.CommServ.AppPath + @"\CommLog " + System.DateTime.Now.ToString("MMddyy") + ".txt";
            try
            {
                AppLogFile = new StreamWriter(logPath, true);
                AppLogFile.WriteLine(System.DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - "
                                        + locStr);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (AppLogFile != null)
                {
                    AppLogFile.Close();
                }
            }
        }
    }
}

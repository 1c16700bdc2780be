/*
 * Opens one client TCP connection to a device, writes text or byte requests to it and polls for a
 * single reply. It also checks the PC's wireless state by parsing the output of netsh wlan show
 * interfaces to find the connected adapter and its IPv4 address. The socket, its stream and the
 * receive buffer are static and shared by connect, close and both send methods, so connect must
 * succeed before any send. The instance methods write the parsed adapter details into the
 * GizmoProvision object given to the constructor. Each step is appended to a per-day text log
 * under AppPath, which the constructor sets.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Diagnostics;

namespace GizmoProvision
{
    public class GPTcpClient
    {
        /// <summary>
        /// Set by connect and left in place after close; the send methods read its Available count
        /// to size each read.
        /// </summary>
        private static TcpClient TCPComm;                                         // TCP/IP socket
        /// <summary>
        /// send_text_request replaces this array with the encoded request, so its length then
        /// follows that request rather than staying at 2000.
        /// </summary>
        private static byte[] OutBuf = new Byte[2000];
        /// <summary>
        /// Receive buffer is fixed at 2000 bytes and reused; a read takes at most that much of a
        /// reply, the rest is left for the next call.
        /// </summary>
        private static byte[] InBuf = new Byte[2000];

        /// <summary>
        /// Stream of the current connection, with a 100 ms read timeout set by connect.
        /// </summary>
        private static NetworkStream AppStream;

        public GizmoProvision MainRef;
        /// <summary>
        /// Static so the static commLog overloads can build the log path; it stays unset until an
        /// instance is constructed, and string concatenation then treats it as empty.
        /// </summary>
        public static string AppPath;
        /// <summary>
        /// Last text reply; reset to "empty" at the start of each send_text_request, so that value
        /// comes back when no reply is read or the send fails.
        /// </summary>
        private static string RespStr = "";

        public GPTcpClient(GizmoProvision locRef)
        {
            MainRef = locRef;
            AppPath = MainRef.AppPath;
        }

        // -------------------------------------------------------------------------
        // connect - open communications to host. 
        // -------------------------------------------------------------------------
        public static bool connect(string locIPAddr, string destIPAddr, int locPort)
        {
            try
            {
                // IPAddress.Parse throws on a malformed local address; like any failure below, it
                // lands in the catch and is rethrown wrapped.
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(locIPAddr), locPort);
                
                commLog("locIP ", locIPAddr);
                commLog("destIP ", destIPAddr);
                commLog("Port ", locPort.ToString());

                // The port may still be held by the previous connection's wait state, which the
                // address reuse lets this connection take over.
                TCPComm = new TcpClient(AddressFamily.InterNetwork);
                TCPComm.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                TCPComm.Client.Bind(ep);
                // The destination port is the same number as the bound local port.
                TCPComm.Connect(destIPAddr, locPort);
                AppStream = TCPComm.GetStream();
                AppStream.ReadTimeout = 100;
                commLog("Connected", "");
                return true;
            }
            catch (Exception ioEx)
            {
                commLog("Catch on Connect", ioEx.Message);
                TCPComm?.Close();           // releases the bound local port
                // Callers get either true or an exception carrying the original message; false is
                // never returned.
                throw new Exception("connection Catch "+ ioEx.Message);                
            }
        }
        // -------------------------------------------------------------------------
        // close - close communications to host
        // -------------------------------------------------------------------------
        public static void close()
        {
            // Closing does not clear the static references, so a later send needs a fresh connect
            // first.
            if (TCPComm != null)
            {
                TCPComm.Close();
                TCPComm.Dispose();

            }
        }
       // -------------------------------------------------------------------------
        // send_text_request - write text request and read response over TCP/IP
        // -------------------------------------------------------------------------
        public static string send_text_request(string locRequest, int locLen, bool WFResponse)
        {
            int sendCount;
            int Count = 0;
            RespStr = "empty";

            commLog("Send STring", locRequest);

            try
            {
                // ASCII encoding turns each non-ASCII character into a question mark; locLen must
                // not exceed the resulting byte count, since Write takes exactly locLen bytes.
                OutBuf = Encoding.ASCII.GetBytes(locRequest);

                AppStream.Write(OutBuf, 0, locLen);                                 // stream length is count of bytes

                if (WFResponse)
                {
                    // Polls up to ten times, one second apart. For a reply that lands 2.5 s after
                    // the write, the checks at 0, 1 and 2 s find nothing, the check at 3 s sees
                    // data, waits 500 ms and reads once, so the call returns after about 3.5 s.
                    // With no reply it gives up after about 10 s.
                    for (sendCount = 0; sendCount < 10; sendCount++)
                    {
                        if (AppStream.DataAvailable)
                        {
                            // The pause lets more of a reply arrive, since only one Read is made
                            // and anything arriving later is left for the next call.
                            Thread.Sleep(500);
                            Count = AppStream.Read(InBuf, 0, Math.Min(TCPComm.Available, InBuf.Length));
                            // Sent as ASCII but decoded as UTF-8; for pure ASCII replies both
                            // agree.
                            RespStr = System.Text.Encoding.UTF8.GetString(InBuf, 0, Count);
                            commLog("Response String", RespStr);
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                }
            } // End try
            catch (Exception ioEx)
            {
                // Errors are only logged, so a failed write or read returns the current RespStr
                // value rather than throwing.
                commLog("Catch text", ioEx.ToString());
            }

            return RespStr;
        }

        // -------------------------------------------------------------------------
        // send_request - write request bytes and read response over TCP/IP
        // -------------------------------------------------------------------------
        public static byte[] send_request(byte[] ioBuf, int locLen, bool WFResponse)
        {
            int sendCount;
            int Count=0;
            string str = System.Text.Encoding.UTF8.GetString(ioBuf, 0, locLen);
            commLog("Response String", str);
            commLog("Send " + locLen.ToString() + " bytes", ioBuf, locLen);

            try
            {
                // Unlike send_text_request, the caller's buffer is written as it is, taking its
                // first locLen bytes.
                AppStream.Write(ioBuf, 0, locLen);                                 // stream length is count of bytes

                if (WFResponse)
                {
                    // Same polling as send_text_request: up to ten one-second checks, a 500 ms
                    // settle, then one read of at most 2000 bytes.
                    for (sendCount = 0; sendCount < 10; sendCount++)
                    {
                        if (AppStream.DataAvailable)
                        {
                            Thread.Sleep(500);
                            Count = AppStream.Read(InBuf, 0, Math.Min(TCPComm.Available, InBuf.Length));
                            commLog("Receive bytes", InBuf, Count);
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                }
            } // end try
            catch (Exception ioEx)
            {
                commLog("Catch data", ioEx.ToString());
            }

            return InBuf.Take(Count).ToArray();     // only this reply's bytes, none on a failure
        }
    
        /// <summary>
        /// Runs netsh to find a wireless adapter in the connected state, then looks that adapter up
        /// by name among the PC's network interfaces and stores its first IPv4 address in
        /// MainRef.HostIPAddr. Returns "OK" on success, or one of three messages: no connected
        /// adapter, DHCP turned off, or no matching adapter with an IPv4 address.
        /// </summary>
        public string check_for_net_connect()
        {

            Process cmd = new Process();

            cmd.StartInfo.FileName = "netsh.exe";
            cmd.StartInfo.Arguments = "wlan show interfaces";
            cmd.StartInfo.UseShellExecute = false;
            cmd.StartInfo.RedirectStandardOutput = true;
            cmd.Start();

            bool iDHCP;
            // Standard output is read to its end before WaitForExit, the order the Process class
            // requires to keep a full output pipe from blocking both processes.
            string netInfo = cmd.StandardOutput.ReadToEnd();
            commLog("\r\nNetInfo= " + netInfo + "\r\n\n", "");

            GetConnected(netInfo);
            cmd.WaitForExit();
            cmd.Dispose();

            // GetConnected sets ConnState to "None" when no adapter reports connected, which ends
            // the check here.
            if (MainRef.ConnState != "connected")
                return "WiFi Adapter is Not Connected to AP";

            IPAddress addr=null;

            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
            {
                commLog("Type= " + n.NetworkInterfaceType.ToString(),
                    " Desc= " + n.Description + ", Name= " + n.Name);
 
                // ConnAdapterName comes from the Name line of the netsh output, so this match
                // needs netsh and NetworkInterface to report the same adapter name.
                if (MainRef.ConnAdapterName == n.Name)
                    foreach (UnicastIPAddressInformation ip in n.GetIPProperties().UnicastAddresses)
                    {
                        iDHCP = n.GetIPProperties().GetIPv4Properties().IsDhcpEnabled;
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            commLog("DCHP Enabled = ", iDHCP.ToString());
                            // The DHCP check is made only once an IPv4 address is found, and an
                            // adapter without DHCP ends the search at once.
                            if (!iDHCP) return ("DCHP Disabled");
                            addr = ip.Address;
                            MainRef.HostIPAddr = addr;
                            commLog("Provision IP ", addr.ToString());
                            return ("OK");
                        }
                    }
            }
            return ("WiFi Network Not Found");
        }

        /// <summary>
        /// Walks the netsh text one adapter block at a time, reading the value after each Name line
        /// and the State line that follows it, and stops at the first block whose state is exactly
        /// connected. If no Name label is left before a connected one is found, ConnState becomes
        /// "None" and nothing else is set.
        /// </summary>
        public void GetConnected(string connInterface)
        {
            string rs = connInterface;
            string str1;
            string str2;

            // extract the core host status
            do {
                if (!rs.Contains("Name"))
                {
                    MainRef.ConnState = "None";
                    return;
                }
                rs = rs.Substring(rs.IndexOf("Name"));
                rs = rs.Substring(rs.IndexOf(":"));
                // Skips the colon and the space after it; Trim removes line-ending characters and
                // padding.
                str1 = rs.Substring(2, rs.IndexOf("\n")).Trim();
                rs = rs.Substring(rs.IndexOf("State"));
                rs = rs.Substring(rs.IndexOf(":"));
                str2 = rs.Substring(2, rs.IndexOf("\n")).Trim();
            } while (str2 != "connected");

            // After the loop, rs starts at the connected adapter's State line, so each lookup
            // below takes the first matching label from there on. Because SSID also occurs inside
            // BSSID, the SSID value comes from whichever of those lines appears first.
            MainRef.ConnAdapterName = str1;
            MainRef.ConnState = str2;                                                           // should be connected



            // extract the core host actual equipment information
            MainRef.ConnSSID = GetValue(rs, "SSID");
            MainRef.ConnBSSID = GetValue(rs, "BSSID");
            MainRef.Channel = GetValue(rs, "Channel");
            MainRef.ConnRSSI = GetValue(rs, "Signal");
            MainRef.ConnSecType = GetValue(rs, "Authentication");
        }

        /// <summary>
        /// Returns the trimmed text that follows the colon and space after the first occurrence of
        /// target, or "None" when target does not appear at all.
        /// </summary>
        private string GetValue(string connInterface, string target)
        {
            if (connInterface.Contains(target))
            {
                string rs = connInterface.Substring(connInterface.IndexOf(target));
                rs = rs.Substring(rs.IndexOf(":"));
                rs = rs.Substring(2, rs.IndexOf("\n")).Trim();
                return (rs);
            }
            return ("None");
        }

        // -------------------------------------------------------------------------
        // commLog - saves in and out communications as text
        // -------------------------------------------------------------------------
         public static void commLog(string locAddr, string locText)
        {
            // Each call opens the file, appends one line and closes it again; an IOException is
            // swallowed so logging never interrupts communication.
            TextWriter txtFile = null;
            // The file name carries the current month, day and year, so a new log file starts each
            // day.
            string fileAppPath = AppPath + "\\ProvisionLog " + DateTime.Now.ToString("MMddyy") + ".txt";

            try
            {
                txtFile = new StreamWriter(fileAppPath, true);
                txtFile.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss") +
                                    " - " + locAddr + ": " + locText);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (txtFile != null)
                    txtFile.Close();
            }
        }
        // -------------------------------------------------------------------------
        // commLog - saves in and out communications as text
        // -------------------------------------------------------------------------
        public static void commLog(string locText, byte[] locData, int count)
        {
            TextWriter txtFile = null;
            string fileAppPath = AppPath + "\\ProvisionLog " + DateTime.Now.ToString("MMddyy") + ".txt";

            // BitConverter renders bytes as hyphen-separated hex pairs, for example {0x01, 0xAB}
            // as 01-AB.
            string str = BitConverter.ToString(locData, 0, count);

            try
            {
                txtFile = new StreamWriter(fileAppPath, true);
                txtFile.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locText + ": " + str);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (txtFile != null)
                    txtFile.Close();
            }
        }

        // -------------------------------------------------------------------------
        // commLog - saves in and out communications as text
        // -------------------------------------------------------------------------
        public static void commLog(string locText, byte[] mbapData, byte[] locData, int count)
        {
            TextWriter txtFile = null;
            string fileAppPath = AppPath + "\\ProvisionLog " + DateTime.Now.ToString("MMddyy") + ".txt";

            // Logs the first six bytes of mbapData ahead of count bytes of locData; mbapData must
            // hold at least six bytes, or BitConverter throws before the file is opened.
            string mstr = BitConverter.ToString(mbapData, 0, 6);
            string str = BitConverter.ToString(locData, 0, count);

            try
            {
                txtFile = new StreamWriter(fileAppPath, true);
                txtFile.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locText + ": " + mstr + " - " + str);
            }
            catch (IOException)
            {
            }
            finally
            {
                if (txtFile != null)
                    txtFile.Close();
            }
        }
    }
}

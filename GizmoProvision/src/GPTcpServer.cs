/*
 * Runs a TCP listener on the host address held by GizmoProvision and keeps the most recently
 * accepted client and its stream in static fields. check_for_input and send_request then use that
 * stream to read text or exchange bytes. The constructor must run first, since the loggers and
 * init_GP_server read GPReference. init_GP_server then creates the listener, and start_listener
 * starts it and accepts clients in a loop until ListenState turns false. Reads and sends attempted
 * before any client connects fail inside their own catch blocks and are only logged. Activity goes
 * to a per-day server log under the application path.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace GizmoProvision
{
    public class GPTcpServer
    {
        /// <summary>
        /// Starts as an unconnected client and is replaced by each accepted connection; close sets
        /// it to null.
        /// </summary>
        public static TcpClient NewClient = new TcpClient();
        /// <summary>
        /// Keeps the accept loop running; set by init_GP_server and cleared only by a listener
        /// error in start_listener.
        /// </summary>
        public static bool ListenState = false;

        private static Int32 locPort;
        public static TcpListener GPListener;
        /// <summary>
        /// Stream of the latest accepted client, shared by check_for_input and send_request.
        /// </summary>
        private static NetworkStream NetStream;
        public static GizmoProvision GPReference;

        /// <summary>
        /// Used by check_for_input; a read takes at most 2048 bytes, the rest comes with the next read.
        /// </summary>
        static readonly Byte[] InputBuf = new Byte[2048];
        /// <summary>
        /// Reply buffer for send_request; a read takes at most 2000 bytes.
        /// </summary>
        static Byte[] InBuf = new Byte[2000];
       
        public GPTcpServer(GizmoProvision mainRef)
        {
            GPReference = mainRef;
        }
 
        /// <summary>
        /// Always returns 0. The listener binds to GPReference.HostIPAddr, which
        /// GPTcpClient.check_for_net_connect sets, with the given port; a null HostIPAddr makes the
        /// TcpListener constructor throw.
        /// </summary>
        public static int init_GP_server(IPAddress ipAddress, Int32 port)
        {
            locPort = port;

            commLog("Selected IP:Port= " + GPReference.HostIPAddr?.ToString() + ": " + locPort.ToString());
            commLog(" ");
            GPListener = new TcpListener(GPReference.HostIPAddr, locPort);
            ListenState = true;

            return 0;
        }
        // -----------------------------------------------------------------------------
        // recieve command and write response to network stream
        // -----------------------------------------------------------------------------
        public static async void start_listener()
        {
            // Being async void, it hands control back to the caller at the first await, and no
            // exception reaches the caller. A start failure is only logged; the first accept then
            // throws InvalidOperationException and the loop ends.
            try // Start a socket listener for GP console client.
            {
                GPListener.Start();
                commLog("Start Listener " + GPListener.LocalEndpoint.ToString());
            }
            catch (Exception e)
            {
                commLog("Comm Start Error " + e.Message.ToString());
            }

            // Receive data from  GP console client
              while (ListenState)
            {
                try  // wait until an client tries to connect then copy connection to a new socket
                {
                    // A failing accept is logged and retried; a listener that never started or
                    // was stopped ends the loop.
                    TcpClient accepted = await GPListener.AcceptTcpClientAsync();
                    // A new connection replaces the previous one, so only one client is served at
                    // a time and its stream is swapped along with it.
                    NewClient?.Close();         // a reconnecting device replaces the tracked client
                    NewClient = accepted;
                    NetStream = NewClient.GetStream();

                    if (NewClient.Connected)
                    {
                        GPReference.GPServerConnected = true;
                        // The remote address and the local port are what get logged.
                        string theIP = ((IPEndPoint)NewClient.Client.RemoteEndPoint).Address.ToString();
                        string thePort = ((IPEndPoint)NewClient.Client.LocalEndPoint).Port.ToString();

                        commLog("IP:Port: " + theIP + ":" + thePort);

                    }
                } // end listen try
                catch (Exception e)
                {
                    commLog("Listen Error: Port= " + locPort.ToString() + "  - " + e.Message.ToString());
                    // These two types mean the listener is not started or has been stopped, so
                    // retrying cannot succeed; any other error is logged and the loop accepts
                    // again.
                    if (e is InvalidOperationException || e is ObjectDisposedException)
                        ListenState = false;
                }
            } // end while listening
        }
        // -------------------------------------------------------------------------
        // close - close communications to GP - close NewClient socket
        // -------------------------------------------------------------------------
        public static void close()
        {
                // Closes only the current client; the listener keeps accepting while ListenState
                // stays true.
                if (NewClient != null)
                {
                    commLog("Close process socket");
                    NewClient.Close();
                    NewClient = null;
                }
            }
        // -------------------------------------------------------------------------
        // check_for_input - Check for GPTCPCommand - read network stream
        // -------------------------------------------------------------------------
        public static string check_for_input()
        {
            int count;
            string str = "Empty";
            string received = "";
            int cnt;

            try
            {
                // Polls five times, 200 ms apart, and keeps reading through all five, appending
                // each chunk, so a command split across reads comes back whole. With no data the
                // call takes about 1 s, plus 100 ms for each check that finds data. It returns
                // "Empty" when nothing arrived, and "Error" on any exception even if text was
                // already read.
                for (cnt = 0; cnt < 5; cnt++)
                {
                    if (NetStream.DataAvailable)
                    {
                        Thread.Sleep(100);
                        // Each read takes at most 2048 bytes, capped by what the socket reports as
                        // available.
                        count = NetStream.Read(InputBuf, 0, Math.Min(NewClient.Available, InputBuf.Length));
                        // Encoding.Default is the platform's default encoding, so non-ASCII bytes
                        // decode by that setting.
                        received += Encoding.Default.GetString(InputBuf, 0, count);
                        str = received;
                        commLog("Receive:" + str);
                    }
                    Thread.Sleep(200);
                }
            }
            catch (Exception e)
            {
                str = "Error";
                commLog("Catch data" + e.ToString());
            }
            return (str);
        }

        // -------------------------------------------------------------------------
        // send_request - write request bytes and read response over TCP/IP
        // -------------------------------------------------------------------------
        public static byte[] send_request(byte[] ioBuf, int locLen, bool WFResponse)
        {
            int sendCount;
            int Count = 0;

            commLog("Send " + locLen.ToString() + " bytes", ioBuf, locLen);

            try
            {
                NetStream.Write(ioBuf, 0, locLen);                                 // stream length is count of bytes

                if (WFResponse)
                {
                    // Up to five one-second checks, so with no reply the call returns an empty
                    // array after about 5 s; once data shows, it waits 500 ms and reads once.
                    for (sendCount = 0; sendCount < 5; sendCount++)
                    {
                        if (NetStream.DataAvailable)
                        {
                            Thread.Sleep(500);
                            Count = NetStream.Read(InBuf, 0, Math.Min(NewClient.Available, InBuf.Length));
                            commLog("Receive bytes", InBuf, Count);
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception e)
            {
                commLog("Catch data" + e.ToString());
            }

            return InBuf.Take(Count).ToArray();     // only this response's bytes, none on a failure
        }


        // -------------------------------------------------------------------------
        // commLog - saves in and out communications as text
        // -------------------------------------------------------------------------
        public static void commLog(string locStr)
        {
            TextWriter txtFile = null;
            // One file per day; GPReference must already be set, or reading AppPath here throws
            // before the try block.
            string fileAppPath = GPReference.AppPath + "\\GPServerLog " + DateTime.Now.ToString("MMddyy") + ".txt";

            try
            {
                txtFile = new StreamWriter(fileAppPath, true);
                txtFile.WriteLine(DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " - " + locStr);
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
            string fileAppPath = GPReference.AppPath + "\\GPServerLog " + DateTime.Now.ToString("MMddyy") + ".txt";

            // Builds the hyphen-separated hex text of count bytes before the file is opened.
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
    }
}

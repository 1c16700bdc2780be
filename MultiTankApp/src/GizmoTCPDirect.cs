using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MultiTankApp
{
    /// <summary>
    /// The request sent to one sensor from its JsonCommOut ring and the wait for its reply:
    /// a message from the device answers it; without one it is sent again RetryCountDown times,
    /// then a CommError -1 entry goes into JsonCommIn (logged by CommWatch) and it is dropped.
    /// </summary>
    public class GizmoXmitState
    {
        /// <summary>
        /// True from a send until its reply arrives or the retries run out. Timer measures the time
        /// since the last send.
        /// </summary>
        public bool Waiting;
        public Stopwatch Timer = new Stopwatch();

        public void reply_received(_SENSOR_SHADOW s)
        {
            // A message is counted as a reply only while one is awaited, so unsolicited messages
            // never advance the ring.
            if (Waiting)
            {
                Waiting = false;
                s.COOutIndex = (s.COOutIndex + 1) % _SENSOR_SHADOW.MAX_JSON_MESSAGES;
            }
        }

        /// <summary>
        /// The message to send now (a new one when mayStart, or a retry), or null.
        /// </summary>
        public _JSON_OUT_DATA_ARRAY get_send(_SENSOR_SHADOW s, Sensor_Data sd, bool mayStart)
        {
            if (Waiting)
            {
                _JSON_OUT_DATA_ARRAY slot = s.JsonCommOut[s.COOutIndex];
                // ConnectTimeout is in milliseconds, as Timer is read.
                if (Timer.ElapsedMilliseconds < slot.ConnectTimeout)
                {
                    return null;
                }
                // The count is decremented before the test, so a slot with RetryCountDown 1 is
                // given up at its first timeout without being resent.
                if (--slot.RetryCountDown > 0)
                {
                    Timer.Restart();
                    return slot;
                }
                Waiting = false;
                sd.put_json_in(s, "No reply to " + slot.DataPacks, -1, slot.topicKey);
                // A dropped message also advances the ring, so the messages behind it can still go
                // out.
                s.COOutIndex = (s.COOutIndex + 1) % _SENSOR_SHADOW.MAX_JSON_MESSAGES;
                return null;
            }
            // COOutIndex == COInIndex means nothing is queued. mayStart only holds back new sends;
            // retries and give-ups still happen.
            if (!mayStart || s.COOutIndex == s.COInIndex)
            {
                return null;
            }
            Waiting = true;
            Timer.Restart();
            return s.JsonCommOut[s.COOutIndex];
        }

        /// <summary>
        /// The id a JSON message names in its "GizmoID" label, or "".
        /// </summary>
        public static string json_gizmo_id(string msg)
        {
            // Only a quoted string value matches; a numeric GizmoID gives "".
            Match m = Regex.Match(msg, "\"GizmoID\"\\s*:\\s*\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        public static void show(CommService serv, string text)
        {
            try
            {
                // BeginInvoke needs the window handle and posts to the UI thread, so network
                // threads never block on it. Errors while the form is closing are ignored.
                if (serv.IsHandleCreated && !serv.IsDisposed)
                {
                    serv.BeginInvoke((Action)(() => serv.message_update(DateTime.Now.ToString("HH:mm:ss ") + text + "\r\n")));
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The Gizmo TCP listener of a channel (ChanType 1, or 3 with TLS). A Gizmo connects, may send
    /// "GizmoID:&lt;id&gt;", then JSON objects, one message each, read until the braces balance.
    /// Each object goes into its sensor's JsonCommIn; the sensor's queued JsonCommOut messages are
    /// sent on the same connection, one at a time, each after the reply to the one before.
    /// </summary>
    public class GizmoTCPDirect
    {
        /// <summary>
        /// 300000 ms is 5 minutes.
        /// </summary>
        public const int IDLE_TIMEOUT = 300000;     // ms without traffic before a connection is closed

        IPEndPoint EndPoint;
        CommChannels ChanRef;
        X509Certificate2 ServerCert;
        TcpListener Listener;
        volatile bool Running;
        List<TcpClient> Clients = new List<TcpClient>();
        public string StartError = "";

        public GizmoTCPDirect(IPEndPoint ep, CommChannels chan) : this(ep, chan, null)
        {
        }

        /// <summary>
        /// Listening starts here. On failure StartError holds the reason and Running stays false,
        /// so Start returns at once.
        /// </summary>
        public GizmoTCPDirect(IPEndPoint ep, CommChannels chan, X509Certificate2 cert)
        {
            EndPoint = ep;
            ChanRef = chan;
            ServerCert = cert;
            try
            {
                Listener = new TcpListener(ep);
                Listener.Start();
                Running = true;
            }
            catch (Exception ex)
            {
                StartError = ex.Message;
                Listener = null;
            }
        }

        public void Start()
        {
            Thread.CurrentThread.IsBackground = true;
            while (Running)
            {
                TcpClient client;
                try
                {
                    // Blocks until a connection arrives; Listener.Stop in Stop makes it throw,
                    // which ends the loop.
                    client = Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                // Clients is locked because serve threads remove entries and Stop closes them from
                // other threads.
                lock (Clients)
                {
                    Clients.Add(client);
                }
                Thread t = new Thread(() => serve(client));
                t.IsBackground = true;
                t.Start();
            }
        }

        public void Stop()
        {
            Running = false;
            try
            {
                if (Listener != null)
                {
                    Listener.Stop();
                }
            }
            catch (Exception)
            {
            }
            lock (Clients)
            {
                foreach (TcpClient c in Clients)
                {
                    // Closing each socket makes its reader's Read and serve's writes fail, which
                    // ends those threads. Their later Remove on the cleared list does nothing.
                    c.Close();
                }
                Clients.Clear();
            }
        }

        private void log(string text)
        {
            try
            {
                ChanRef.CommServ.write_commlog("TCPDirectLog", "Port " + EndPoint.Port + ": " + text);
            }
            catch (Exception)
            {
            }
            GizmoXmitState.show(ChanRef.CommServ, text);
        }

        /// <summary>
        /// Takes the next whole message off the front of the text: a "GizmoID:" greeting, a JSON
        /// object, or other text up to the next '{' or line end. null when none is complete.
        /// </summary>
        public static string next_message(ref string pending)
        {
            // Whitespace and NULs between messages are discarded.
            pending = pending.TrimStart(' ', '\r', '\n', '\t', '\0');
            if (pending.Length == 0)
            {
                return null;
            }
            int end;
            if (pending[0] == '{')
            {
                int depth = 0;
                bool quoted = false;
                for (end = 0; end < pending.Length; end++)
                {
                    char c = pending[end];
                    if (c == '"')
                    {
                        quoted = !quoted;
                    }
                    else if (!quoted && c == '{')
                    {
                        depth++;
                    }
                    else if (!quoted && c == '}' && --depth == 0)
                    {
                        break;
                    }
                }
                // The object is not complete yet; null makes the caller wait for more bytes.
                if (end == pending.Length)
                {
                    return null;
                }
                end++;
            }
            else
            {
                // Plain text ends at a '{' as well as at a line end, so "GizmoID:A7{...}" splits
                // into the greeting and the object. With neither present, all the text so far is
                // one message.
                end = pending.IndexOfAny(new char[] { '{', '\r', '\n' });
                if (end < 0)
                {
                    end = pending.Length;
                }
            }
            string msg = pending.Substring(0, end).Trim();
            pending = pending.Substring(end);
            return msg;
        }

        private void serve(TcpClient client)
        {
            Sensor_Data sd = ChanRef.CommServ.SensorData;
            GizmoXmitState xmit = new GizmoXmitState();
            _SENSOR_SHADOW sensor = null;
            string deviceId = "";
            string remote = "";
            StringBuilder received = new StringBuilder();
            bool closed = false;
            Stopwatch idle = Stopwatch.StartNew();
            try
            {
                remote = client.Client.RemoteEndPoint.ToString();
                Stream stream = client.GetStream();
                if (ServerCert != null)
                {
                    SslStream ssl = new SslStream(stream, false);
                    // TLS 1.2 only, with no client certificate and no revocation check.
                    ssl.AuthenticateAsServer(ServerCert, false, SslProtocols.Tls12, false);
                    stream = ssl;
                }
                log("Connect " + remote + (ServerCert != null ? " (TLS)" : ""));

                // the reader thread collects what arrives; this thread handles it and sends
                Thread reader = new Thread(() =>
                {
                    byte[] buf = new byte[16384];
                    try
                    {
                        int n;
                        while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                        {
                            lock (received)
                            {
                                // ASCII decoding turns each byte above 127 into '?'.
                                received.Append(Encoding.ASCII.GetString(buf, 0, n));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    closed = true;
                });
                reader.IsBackground = true;
                reader.Start();

                string pending = "";
                while (Running)
                {
                    // Read before draining, so bytes that arrived before the close are still
                    // handled before the loop ends.
                    bool wasClosed = closed;
                    lock (received)
                    {
                        pending += received.ToString();
                        received.Clear();
                    }
                    string msg;
                    while ((msg = next_message(ref pending)) != null)
                    {
                        idle.Restart();
                        if (msg.StartsWith("GizmoID:"))
                        {
                            deviceId = msg.Substring(8).Trim();
                            int index = sd.find_sensor_by_id(deviceId);
                            if (index < 0)
                            {
                                log("Unknown Gizmo ID " + deviceId + " from " + remote);
                                // Returning closes the connection in the finally block.
                                return;
                            }
                            sensor = sd.SData[index];
                            continue;
                        }
                        if (!msg.StartsWith("{"))
                        {
                            log("Not JSON from " + remote + ": " + msg);
                            continue;
                        }
                        // Without a greeting, the first JSON object must name its GizmoID, or the
                        // connection is dropped.
                        if (sensor == null)
                        {
                            deviceId = GizmoXmitState.json_gizmo_id(msg);
                            int index = sd.find_sensor_by_id(deviceId);
                            if (index < 0)
                            {
                                log("Unknown Gizmo ID " + deviceId + " from " + remote);
                                return;
                            }
                            sensor = sd.SData[index];
                        }
                        log("Gizmo " + deviceId + ": " + msg);
                        // Any JSON from the device counts as the reply to the outstanding request.
                        xmit.reply_received(sensor);
                        sd.put_json_in(sensor, msg, 0, 0);
                    }
                    if (wasClosed)
                    {
                        break;
                    }
                    if (sensor != null)
                    {
                        _JSON_OUT_DATA_ARRAY slot = xmit.get_send(sensor, sd, true);
                        if (slot != null)
                        {
                            byte[] outBytes = Encoding.ASCII.GetBytes(slot.DataPacks);
                            stream.Write(outBytes, 0, outBytes.Length);
                            stream.Flush();
                            log("Sent to " + deviceId + ": " + slot.DataPacks);
                            idle.Restart();
                        }
                    }
                    // The idle close waits while a reply is outstanding; timeouts and retries for
                    // it are handled by get_send.
                    if (!xmit.Waiting && idle.ElapsedMilliseconds > IDLE_TIMEOUT)
                    {
                        break;
                    }
                    Thread.Sleep(20);
                }
            }
            catch (Exception ex)
            {
                log("Connection " + remote + ": " + ex.Message);
            }
            finally
            {
                // Closing the client also ends the reader thread's blocking Read.
                client.Close();
                lock (Clients)
                {
                    Clients.Remove(client);
                }
            }
        }
    }
}

/*
 * Runs an MQTT 3.1.1 client on a background thread that connects to a broker, over TLS when
 * configured, subscribes, and moves JSON messages between the broker and sensor records.
 * GizmoMQTTConnect starts run, which loops connect_broker then serve; after any failure it closes
 * the socket and waits RECONNECT_TIME before trying again, until Disconnect clears Running. serve
 * starts a reader thread that only queues whole packets under a lock on Packets, while the worker
 * thread drains that queue into handle_packet and handle_message, publishes pending sensor output
 * through send_queued and sends pings. Every outgoing packet goes through write_packet under
 * SendLock, because Disconnect writes from the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace MultiTankApp
{
    /// <summary>
    /// The MQTT broker client of a channel (ChanType 0): MQTT 3.1.1 over TCP, or TLS when the
    /// broker's CA file is set. It subscribes to the channel's non-empty topics; a device
    /// publishes on &lt;owner&gt;/&lt;group&gt;/&lt;device id&gt;/data and the message goes into
    /// that sensor's JsonCommIn (topicKey = the matching subscription). The sensor's queued
    /// JsonCommOut messages are published to &lt;owner&gt;/&lt;group&gt;/&lt;device id&gt;/
    /// &lt;write|command|config|waveform|history&gt; by topicKey, one at a time while the device
    /// is listening after its message. The connection is made again when it is lost.
    /// </summary>
    public class GizmoMQTTClient
    {
        /// <summary>
        /// Indexed by a queued message's topicKey to pick the last topic level it is published
        /// under; a received topic ending in any of these is skipped as one of this client's own
        /// requests.
        /// </summary>
        public static readonly string[] TopicSuffix = { "write", "command", "config", "waveform", "history" };
        /// <summary>
        /// Sent in CONNECT as the keep-alive in seconds; serve pings after half of it, 30 s.
        /// </summary>
        public const int KEEP_ALIVE = 60;           // seconds
        /// <summary>
        /// Pause between a failed or lost connection and the next attempt, cut short when
        /// Disconnect sets StopEvent.
        /// </summary>
        public const int RECONNECT_TIME = 5000;     // ms

        /// <summary>
        /// Per-sensor state kept between messages, created the first time a sensor is heard from.
        /// </summary>
        class SensorLink
        {
            public _SENSOR_SHADOW Sensor;
            /// <summary>
            /// Topic of the device's last message without its last level, e.g. own/grp/17 from
            /// own/grp/17/data; send_queued appends a suffix to it.
            /// </summary>
            public string TopicBase;
            public GizmoXmitState Xmit = new GizmoXmitState();
            /// <summary>
            /// Restarted on each message from the device; send_queued compares it with the device's
            /// listen window.
            /// </summary>
            public Stopwatch LastHeard = new Stopwatch();
        }

        CommChannels ChanRef;
        int ChanIndex;
        _BROKER_SETTINGS Broker;
        TcpClient Client;
        Stream NetStream;
        /// <summary>
        /// Cleared by Disconnect to end both the retry loop in run and the packet loop in serve.
        /// </summary>
        volatile bool Running;
        /// <summary>
        /// Set by the reader thread when its read fails; serve turns it into a reconnect.
        /// </summary>
        volatile bool Closed;
        public volatile bool Connected;
        public string LastError = "";
        /// <summary>
        /// Set after the first connect attempt succeeds or fails, so GizmoMQTTConnect can stop
        /// waiting before 3 s; it is never reset.
        /// </summary>
        ManualResetEvent ConnectDone = new ManualResetEvent(false);
        ManualResetEvent StopEvent = new ManualResetEvent(false);
        object SendLock = new object();
        ushort PacketId;
        /// <summary>
        /// Whole packets handed from the reader thread to the worker thread; every access locks the
        /// queue itself.
        /// </summary>
        Queue<byte[]> Packets = new Queue<byte[]>();
        /// <summary>
        /// Only touched from the worker thread, since handle_message and send_queued both run
        /// inside serve, so it is not locked.
        /// </summary>
        Dictionary<_SENSOR_SHADOW, SensorLink> Links = new Dictionary<_SENSOR_SHADOW, SensorLink>();
        /// <summary>
        /// Non-empty subscription filters in configured order; a filter's index here is the
        /// topicKey of matching messages and the position of its code in SUBACK.
        /// </summary>
        List<string> Topics = new List<string>();

        public GizmoMQTTClient()
        {
        }

        /// <summary>
        /// Starts the client thread and waits up to 3 s for the broker: 0 when connected, -1 when
        /// not yet (the thread keeps trying).
        /// </summary>
        public int GizmoMQTTConnect(CommChannels chan, int chanIndex)
        {
            ChanRef = chan;
            ChanIndex = chanIndex;
            Broker = chan.TCPCommControl[chanIndex].Broker;
            // Rebuilt on each call so null or empty entries in the broker settings take no index.
            Topics.Clear();
            foreach (string t in Broker.SubScribeTopics)
            {
                if (t != null && t != string.Empty)
                {
                    Topics.Add(t);
                }
            }
            Running = true;
            Thread worker = new Thread(run);
            worker.IsBackground = true;
            worker.Start();
            // Returns as soon as the first attempt sets ConnectDone; a first failure sets it too,
            // so -1 may come back before 3 s while run goes on retrying.
            ConnectDone.WaitOne(3000);
            return Connected ? 0 : -1;
        }

        public void Disconnect()
        {
            // Clearing Running and setting StopEvent lets run leave its 5 s wait and stop instead
            // of reconnecting.
            Running = false;
            StopEvent.Set();
            try
            {
                if (Connected)
                {
                    // MQTT DISCONNECT, sent from the caller's thread, which is why write_packet
                    // locks; a failure is ignored because the socket is closed next anyway.
                    write_packet(0xE0, new byte[0]);
                }
            }
            catch (Exception)
            {
            }
            close();
        }

        /// <summary>
        /// Writes to the MQTT comm log, ignoring failures there, and also shows the text through
        /// GizmoXmitState.show.
        /// </summary>
        private void log(string text)
        {
            try
            {
                ChanRef.CommServ.write_commlog("MQTTCommLog", text);
            }
            catch (Exception)
            {
            }
            GizmoXmitState.show(ChanRef.CommServ, text);
        }

        private void close()
        {
            // Cleared first so GizmoMQTTConnect and Disconnect see the link as down; closing the
            // client also makes the reader thread's blocked read fail, which ends that thread.
            Connected = false;
            try
            {
                if (Client != null)
                {
                    Client.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Worker thread body: one connection per pass, from connect_broker through serve until an
        /// exception or Disconnect, then close and wait before the next pass.
        /// </summary>
        private void run()
        {
            while (Running)
            {
                try
                {
                    connect_broker();
                    // Only reached once the broker has accepted with CONNACK, since connect_broker
                    // throws otherwise.
                    Connected = true;
                    ConnectDone.Set();
                    log("Connected to broker " + Broker.BrokerURL + ":" + Broker.BrokerPort);
                    serve();
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    // Errors after Disconnect come from closing the socket and are not logged.
                    if (Running)
                    {
                        log("Broker " + Broker.BrokerURL + ":" + Broker.BrokerPort + ": " + ex.Message);
                    }
                }
                close();
                // Also set on failure so the first GizmoMQTTConnect call stops waiting.
                ConnectDone.Set();
                StopEvent.WaitOne(RECONNECT_TIME);
            }
        }

        /// <summary>
        /// MQTT string: two-byte big-endian length of the UTF-8 bytes, then the bytes; e.g. MQTT is
        /// written as 00 04 4D 51 54 54.
        /// </summary>
        private static void write_string(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.WriteByte((byte)(b.Length >> 8));
            s.WriteByte((byte)b.Length);
            s.Write(b, 0, b.Length);
        }

        /// <summary>
        /// Reverse of write_string on a received packet: reads the length at pos, decodes that many
        /// bytes and moves pos past them.
        /// </summary>
        private static string read_string(byte[] body, ref int pos)
        {
            int len = (body[pos] << 8) | body[pos + 1];
            string text = Encoding.UTF8.GetString(body, pos + 2, len);
            pos += 2 + len;
            return text;
        }

        /// <summary>
        /// Frames a packet as header byte, remaining length in 7-bit groups with the high bit set
        /// on all but the last, then the body; e.g. a 200-byte body gives length bytes C8 01 (72
        /// with the continue bit, then 1).
        /// </summary>
        private void write_packet(byte header, byte[] body)
        {
            MemoryStream pkt = new MemoryStream();
            pkt.WriteByte(header);
            int len = body.Length;
            do
            {
                byte d = (byte)(len % 128);
                len /= 128;
                pkt.WriteByte(len > 0 ? (byte)(d | 0x80) : d);
            }
            while (len > 0);
            pkt.Write(body, 0, body.Length);
            byte[] data = pkt.ToArray();
            // Keeps whole packets from interleaving when Disconnect writes while the worker thread
            // does.
            lock (SendLock)
            {
                NetStream.Write(data, 0, data.Length);
                NetStream.Flush();
            }
        }

        /// <summary>
        /// One whole packet: the header byte, then the body.
        /// </summary>
        private static byte[] read_packet(Stream s)
        {
            // Header and length bytes are read one ReadByte at a time; end of stream at any point
            // means the broker closed the connection.
            int header = s.ReadByte();
            if (header < 0)
            {
                throw new IOException("Connection closed by broker");
            }
            int len = 0, mult = 1, d;
            do
            {
                d = s.ReadByte();
                if (d < 0)
                {
                    throw new IOException("Connection closed by broker");
                }
                // Decodes the remaining length; e.g. C8 01 gives 72 + 1*128 = 200.
                len += (d & 0x7F) * mult;
                mult *= 128;
            }
            while ((d & 0x80) != 0);
            // The length bytes are not kept, so in the result the body starts at index 1.
            byte[] pkt = new byte[len + 1];
            pkt[0] = (byte)header;
            int got = 0;
            // Read may return fewer bytes than asked, so it loops until the whole body is in.
            while (got < len)
            {
                int n = s.Read(pkt, 1 + got, len - got);
                if (n <= 0)
                {
                    throw new IOException("Connection closed by broker");
                }
                got += n;
            }
            return pkt;
        }

        /// <summary>
        /// Packet identifiers run 1 to 65535; on the wrap from 65535 to 0 it moves to 1, as 0 is
        /// not a valid identifier.
        /// </summary>
        private ushort next_id()
        {
            if (++PacketId == 0)
            {
                PacketId = 1;
            }
            return PacketId;
        }

        private void connect_broker()
        {
            Client = new TcpClient();
            // The connect attempt is bounded at 5 s through the wait handle.
            IAsyncResult ar = Client.BeginConnect(Broker.BrokerURL, Broker.BrokerPort, null, null);
            if (!ar.AsyncWaitHandle.WaitOne(5000))
            {
                throw new IOException("No answer from the broker");
            }
            Client.EndConnect(ar);
            Stream stream = Client.GetStream();
            // TLS is used only when a CA file is set; a client certificate is added only when its
            // file is set as well.
            if (Broker.BrokerCertFile != null && Broker.BrokerCertFile != string.Empty)
            {
                X509Certificate2 ca = new X509Certificate2(Broker.BrokerCertFile);
                SslStream ssl = new SslStream(stream, false, (o, cert, chain, errors) => check_broker_cert(ca, cert, errors));
                X509CertificateCollection clientCerts = new X509CertificateCollection();
                if (Broker.RENMEZACertFile != null && Broker.RENMEZACertFile != string.Empty)
                {
                    clientCerts.Add(new X509Certificate2(Broker.RENMEZACertFile, Broker.RENMEZACertPassword));
                }
                // TLS 1.2 only, no revocation check, with the broker URL as the expected server
                // name.
                ssl.AuthenticateAsClient(Broker.BrokerURL, clientCerts, SslProtocols.Tls12, false);
                stream = ssl;
            }
            NetStream = stream;

            MemoryStream body = new MemoryStream();
            write_string(body, "MQTT");
            body.WriteByte(4);                      // protocol level 3.1.1
            byte flags = 0x02;                      // clean session
            if (Broker.UserName != null && Broker.UserName != string.Empty)
            {
                // 0x80 marks a user name and 0x40 a password; each string is appended below, after
                // the client id, only when its flag is set.
                flags |= 0x80;
            }
            if (Broker.Password != null && Broker.Password != string.Empty)
            {
                flags |= 0x40;
            }
            body.WriteByte(flags);
            // Keep-alive as a two-byte big-endian number of seconds: 0 then 60.
            body.WriteByte(0);
            body.WriteByte(KEEP_ALIVE);
            // A null client id is sent as an empty string.
            write_string(body, Broker.RENMEZAClientID ?? "");
            if ((flags & 0x80) != 0)
            {
                write_string(body, Broker.UserName);
            }
            if ((flags & 0x40) != 0)
            {
                write_string(body, Broker.Password);
            }
            write_packet(0x10, body.ToArray());

            // The CONNACK wait is bounded at 5 s; 0 afterwards means no timeout, so the reader
            // thread can block between messages.
            Client.ReceiveTimeout = 5000;
            byte[] connack = read_packet(NetStream);
            Client.ReceiveTimeout = 0;
            // CONNACK is type 2 with the return code in its second body byte, index 2 here; any
            // nonzero code is a refusal.
            if ((connack[0] >> 4) != 2 || connack.Length < 3)
            {
                throw new IOException("No CONNACK from the broker");
            }
            if (connack[2] != 0)
            {
                throw new IOException("Broker refused the connection, code " + connack[2]);
            }
        }

        /// <summary>
        /// Accepts a certificate with no policy errors; with only chain errors it rebuilds the
        /// chain with the configured CA added and unknown roots allowed, and accepts only when the
        /// chain's last element has the CA's thumbprint. Any other error, such as a name mismatch,
        /// rejects.
        /// </summary>
        private static bool check_broker_cert(X509Certificate2 ca, X509Certificate cert, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
            {
                return true;
            }
            if (errors != SslPolicyErrors.RemoteCertificateChainErrors)
            {
                return false;
            }
            X509Chain chain = new X509Chain();
            chain.ChainPolicy.ExtraStore.Add(ca);
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
            if (!chain.Build(new X509Certificate2(cert)))
            {
                return false;
            }
            X509ChainElement root = chain.ChainElements[chain.ChainElements.Count - 1];
            return root.Certificate.Thumbprint == ca.Thumbprint;
        }

        /// <summary>
        /// Runs one connection: starts a reader thread, subscribes, then polls every 20 ms to
        /// handle received packets, publish queued output and ping, until Running is cleared or the
        /// reader reports the connection closed.
        /// </summary>
        private void serve()
        {
            Closed = false;
            // Packets left over from a previous connection are dropped.
            Packets.Clear();
            // Captured so this reader keeps reading this connection's stream even after NetStream
            // is replaced by a reconnect.
            Stream stream = NetStream;
            Thread reader = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        byte[] pkt = read_packet(stream);
                        lock (Packets)
                        {
                            Packets.Enqueue(pkt);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Any read error, including the socket being closed by close, ends the reader and
                // flags the connection as lost.
                Closed = true;
            });
            reader.IsBackground = true;
            reader.Start();

            if (Topics.Count > 0)
            {
                // One SUBSCRIBE for all filters with a fresh packet id; the reply's return codes
                // come back in the same order.
                MemoryStream body = new MemoryStream();
                ushort id = next_id();
                body.WriteByte((byte)(id >> 8));
                body.WriteByte((byte)id);
                foreach (string t in Topics)
                {
                    write_string(body, t);
                    body.WriteByte(1);              // QoS 1
                }
                // 0x82 is SUBSCRIBE, whose fixed-header flags must be 0010.
                write_packet(0x82, body.ToArray());
            }

            Stopwatch ping = Stopwatch.StartNew();
            while (Running)
            {
                // Read before draining, so packets the reader queued before it stopped are still
                // handled before the reconnect.
                bool wasClosed = Closed;
                while (true)
                {
                    byte[] pkt;
                    lock (Packets)
                    {
                        if (Packets.Count == 0)
                        {
                            break;
                        }
                        pkt = Packets.Dequeue();
                    }
                    handle_packet(pkt);
                }
                if (wasClosed)
                {
                    throw new IOException("Connection to the broker lost");
                }
                send_queued();
                // Pings after half the keep-alive, 30000 ms, whether or not other packets were
                // sent.
                if (ping.ElapsedMilliseconds > KEEP_ALIVE * 500)
                {
                    write_packet(0xC0, new byte[0]);
                    ping.Restart();
                }
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Dispatches on the type in the header's high nibble: SUBACK is checked for refused
        /// filters, PUBLISH is acknowledged and passed on, every other type is ignored.
        /// </summary>
        private void handle_packet(byte[] pkt)
        {
            int type = pkt[0] >> 4;
            if (type == 9)
            {
                // The SUBACK body is a two-byte packet id then one return code per filter, so the
                // code at index i belongs to Topics[i - 3]; 0x80 means failure.
                for (int i = 3; i < pkt.Length; i++)
                {
                    if (pkt[i] == 0x80)
                    {
                        log("Broker refused subscription to " + Topics[i - 3]);
                    }
                }
                return;
            }
            if (type != 3)
            {
                return;                             // PUBACK, PINGRESP
            }
            // QoS sits in bits 1-2 of the header; a packet id follows the topic only when QoS is
            // above 0.
            int qos = (pkt[0] >> 1) & 3;
            int pos = 1;
            string topic = read_string(pkt, ref pos);
            if (qos > 0)
            {
                // Answers QoS 1 with PUBACK (0x40) and QoS 2 with PUBREC (0x50), echoing the
                // packet id.
                write_packet((byte)(qos == 1 ? 0x40 : 0x50), new byte[] { pkt[pos], pkt[pos + 1] });
                pos += 2;
            }
            string payload = Encoding.UTF8.GetString(pkt, pos, pkt.Length - pos);
            handle_message(topic, payload);
        }

        /// <summary>
        /// MQTT topic filter match, with + and # wildcards.
        /// </summary>
        public static bool topic_match(string filter, string topic)
        {
            // Compares level by level: # matches the rest, + matches any one level; e.g. a/+/c and
            // a/# both match a/b/c, but a/+ does not, since the level counts differ.
            string[] f = filter.Split('/');
            string[] t = topic.Split('/');
            for (int i = 0; i < f.Length; i++)
            {
                if (f[i] == "#")
                {
                    return true;
                }
                if (i >= t.Length || (f[i] != "+" && f[i] != t[i]))
                {
                    return false;
                }
            }
            return f.Length == t.Length;
        }

        /// <summary>
        /// Finds the sensor for a received message and hands it the JSON, remembering the topic so
        /// output goes back to the same device.
        /// </summary>
        private void handle_message(string topic, string payload)
        {
            Sensor_Data sd = ChanRef.CommServ.SensorData;
            string[] levels = topic.Split('/');
            if (Array.IndexOf(TopicSuffix, levels[levels.Length - 1]) >= 0)
            {
                return;                             // a request this client published
            }
            // -1 when no filter matches the topic.
            int topicKey = Topics.FindIndex(f => topic_match(f, topic));
            int index = -1;
            // With at least four levels the device id, owner and group are taken from the end of
            // the topic, e.g. own/grp/17/data passes 17, own, grp; otherwise, or when that finds
            // nothing, the id is read from the payload.
            if (levels.Length >= 4)
            {
                index = sd.find_sensor_by_id(levels[levels.Length - 2], levels[levels.Length - 4], levels[levels.Length - 3]);
            }
            if (index < 0)
            {
                index = sd.find_sensor_by_id(GizmoXmitState.json_gizmo_id(payload));
            }
            if (index < 0)
            {
                log("Unknown Gizmo on " + topic + ": " + payload);
                return;
            }
            if (!payload.TrimStart().StartsWith("{"))
            {
                log("Not JSON on " + topic + ": " + payload);
                return;
            }
            _SENSOR_SHADOW s = sd.SData[index];
            SensorLink link;
            if (!Links.TryGetValue(s, out link))
            {
                link = new SensorLink();
                link.Sensor = s;
                Links[s] = link;
            }
            // Topics shorter than four levels rebuild the base from the sensor's owner, group and
            // id text.
            link.TopicBase = (levels.Length >= 4) ? string.Join("/", levels, 0, levels.Length - 1)
                : (s.SensorOwner + "/" + s.SensorGroup + "/" + sd.get_sensor_id_text(s));
            link.LastHeard.Restart();
            log(topic + ": " + payload);
            // The transmit state hears of the reply before the message is stored.
            link.Xmit.reply_received(s);
            sd.put_json_in(s, payload, 0, topicKey);
        }

        /// <summary>
        /// Publishes the next queued message of each sensor heard from while it listens (its
        /// Inter-Message Timeout after its last message), and the retries.
        /// </summary>
        private void send_queued()
        {
            Sensor_Data sd = ChanRef.CommServ.SensorData;
            foreach (SensorLink link in Links.Values)
            {
                _SENSOR_SHADOW s = link.Sensor;
                // The listen window is the sensor's Inter-Message Timeout, read as a 16-bit value
                // from its memory image, plus one second; e.g. 10 s gives 11000 ms.
                int listenMs = 1000 * BitConverter.ToUInt16(s.Data, s.SensorClass.get_memory_offset(s.SensorClass.get_map_index("Inter-Message Timeout (sec)"))) + 1000;
                // get_send decides whether anything goes out now, told whether the device is still
                // within its window; null means nothing for this sensor.
                _JSON_OUT_DATA_ARRAY slot = link.Xmit.get_send(s, sd, link.LastHeard.ElapsedMilliseconds < listenMs);
                if (slot == null)
                {
                    continue;
                }
                // topicKey picks the suffix and falls back to write outside 0-4; e.g. 2 publishes
                // to own/grp/17/config.
                string topic = link.TopicBase + "/" + TopicSuffix[(slot.topicKey >= 0 && slot.topicKey < TopicSuffix.Length) ? slot.topicKey : 0];
                MemoryStream body = new MemoryStream();
                write_string(body, topic);
                ushort id = next_id();
                body.WriteByte((byte)(id >> 8));
                body.WriteByte((byte)id);
                byte[] payload = Encoding.UTF8.GetBytes(slot.DataPacks);
                body.Write(payload, 0, payload.Length);
                // The broker's PUBACK for this is ignored in handle_packet.
                write_packet(0x32, body.ToArray());  // PUBLISH QoS 1
                log("Published " + topic + ": " + slot.DataPacks);
            }
        }
    }
}

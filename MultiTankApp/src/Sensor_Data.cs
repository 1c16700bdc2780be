/*
 * Keeps the sensor table in memory and in a binary file beside the executable, and routes received
 * messages and send requests to each sensor's protocol driver. The constructor builds a scratch
 * record and every result slot. get_sensor_count or read_sensor_data_file then sizes SData and
 * fills it, and write_sensor_data_file writes the same fields back in the same order. Received
 * text goes into a sensor's JsonCommIn ring through put_json_in, and pac_rec_process hands that
 * sensor to its driver to parse. The tank lookups join a sensor to a tank by trimmed sensor name
 * through CServ.MTApp.MTData, so CServ must be set before any lookup.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MultiTankApp
{
    /// <summary>
    /// The sensor store: the live sensors (SData), their file, the lists the sensor screens show,
    /// the queue of parsed readings and the sensor/tank lookups.
    /// </summary>
    public class Sensor_Data
    {
        /// <summary>
        /// Upper bound for the count read from the file; a count outside 0..100 is clamped rather
        /// than used to size SData.
        /// </summary>
        public const int MAX_SENSORS = 100;
        /// <summary>
        /// Size of ResultQueue; the constructor creates all 65 slots, so no slot is ever null.
        /// </summary>
        public const int MAX_RESULTS = 65;
        /// <summary>
        /// Joined to Application.StartupPath by FilePath, so the file is read and written beside
        /// the executable, not in the working directory.
        /// </summary>
        public const string SENSOR_FILE = "Gizmo_Sensors.dat";

        public CommService CServ;
        /// <summary>
        /// Starts as an empty array, not null, so read_sensor_data_file can test SData.Length
        /// before init_sensor has run.
        /// </summary>
        public _SENSOR_SHADOW[] SData = new _SENSOR_SHADOW[0];
        /// <summary>
        /// Number of SData entries in use; it can be smaller than SData.Length, so the writer and
        /// find_sensor_by_id take the minimum of the two.
        /// </summary>
        public int SensorCount;
        /// <summary>
        /// Scratch record built with index 0; it is not one of the SData entries.
        /// </summary>
        public _SENSOR_SHADOW WorkData;

        public _RESULT_QUEUE[] ResultQueue = new _RESULT_QUEUE[MAX_RESULTS];
        public int ResultQInIndex;
        public int ResultQOutIndex;

        // index = TCPCommControl.ChanType
        public string[] ChanTypeList = { "MQTT Broker Client", "Gizmo TCP Listener", "SP Data Server", "Gizmo TCP TLS Listener" };
        // index = _SENSOR_SHADOW.IDType and TCPCommControl.ChanControl
        public string[] SensorIDList = { "Gizmo ID", "IMEI" };
        /// <summary>
        /// Length of the shown id for each SensorIDList entry; get_sensor_id_text only uses entry
        /// 0, so 4 of the 8 stored SensorID bytes are shown.
        /// </summary>
        public int[] SensorIDLength = { 4, 8 };
        // index = _SENSOR_SHADOW.Protocol; only the Gizmo JSON driver exists
        public string[] ProtocolTypeList = { "Gizmo JSON" };
        // index = _SENSOR_SHADOW.SensorCommType (status bits 4-6)
        public string[] SensorCommTypeNameList = { "MQTT_Broker", "MQTT_Fleet", "Local Host", "Local Host with TLS", "Comm Type 4", "Comm Type 5", "Comm Type 6", "Comm Type 7" };

        public Sensor_Data(CommService locServ)
        {
            CServ = locServ;
            // new_sensor also attaches a driver, so WorkData is usable from construction on.
            WorkData = new_sensor(0);
            for (int i = 0; i < MAX_RESULTS; i++)
            {
                ResultQueue[i] = new _RESULT_QUEUE();
            }
        }

        /// <summary>
        /// Creates every CommIn, CommOut and JSON slot, so the ring code can write into slot fields
        /// without null checks. String fields start as "" and the packet timeout and retry count
        /// take the JSON driver's defaults.
        /// </summary>
        private _SENSOR_SHADOW new_sensor(int index)
        {
            _SENSOR_SHADOW s = new _SENSOR_SHADOW();
            for (int i = 0; i < _SENSOR_SHADOW.MAX_MESSAGES; i++)
            {
                s.CommIn[i] = new _IN_DATA_ARRAY();
                s.CommOut[i] = new _OUT_DATA_ARRAY();
            }
            for (int i = 0; i < _SENSOR_SHADOW.MAX_JSON_MESSAGES; i++)
            {
                s.JsonCommIn[i] = new _JSON_IN_DATA_ARRAY();
                s.JsonCommOut[i] = new _JSON_OUT_DATA_ARRAY();
            }
            s.SensorName = "";
            s.SensorIMEI = "";
            s.SensorOwner = "";
            s.SensorGroup = "";
            s.SensorIndex = index;
            s.PacTimeout = Gizmo_JSON_Sensor.PAC_TIMEOUT;
            s.PacRetryCount = Gizmo_JSON_Sensor.PAC_RETRY_COUNT;
            // Called last, so the record already has its index and defaults when it gets its
            // driver.
            set_sensor_class(s);
            return s;
        }

        private string FilePath
        {
            get { return Path.Combine(Application.StartupPath, SENSOR_FILE); }
        }

        /// <summary>
        /// Reads only the sensor count of the sensor file into SensorCount (0 without a file).
        /// </summary>
        public int get_sensor_count()
        {
            // Reset before the try, so a missing file and a failed read both leave 0.
            SensorCount = 0;
            try
            {
                if (File.Exists(FilePath))
                {
                    using (BinaryReader freader = new BinaryReader(File.Open(FilePath, FileMode.Open, FileAccess.Read)))
                    {
                        // Clamps a damaged count, for example -5 to 0 and 250 to 100.
                        SensorCount = Math.Min(Math.Max(freader.ReadInt32(), 0), MAX_SENSORS);
                    }
                }
            }
            catch (Exception)
            {
                SensorCount = 0;
            }
            return SensorCount;
        }

        /// <summary>
        /// Sizes SData to count, keeping the existing entries; new entries are fully created.
        /// </summary>
        public void init_sensor(int count)
        {
            int old = (SData == null) ? 0 : SData.Length;
            // Array.Resize keeps the first min(old, count) entries and drops the rest. The loop
            // only creates entries from old upward, so existing records and their drivers survive
            // a grow.
            Array.Resize(ref SData, count);
            for (int i = old; i < count; i++)
            {
                SData[i] = new_sensor(i);
            }
        }

        public bool read_sensor_data_file()
        {
            try
            {
                if (!File.Exists(FilePath))
                {
                    return false;
                }
                using (BinaryReader freader = new BinaryReader(File.Open(FilePath, FileMode.Open, FileAccess.Read)))
                {
                    int count = Math.Min(Math.Max(freader.ReadInt32(), 0), MAX_SENSORS);
                    // SData only grows here. If the file holds fewer sensors than SData, the extra
                    // entries stay but lie beyond SensorCount.
                    if (SData.Length < count)
                    {
                        init_sensor(count);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        _SENSOR_SHADOW s = SData[i];
                        s.SensorName = freader.ReadString();
                        s.SensorOwner = freader.ReadString();
                        s.SensorGroup = freader.ReadString();
                        s.SensorType = freader.ReadInt32();
                        s.SensorCommType = freader.ReadByte();
                        // Skips the stored SensorIndex; the index is taken from the position i, so
                        // each record always matches its slot.
                        freader.ReadInt32();
                        s.SensorIndex = i;
                        s.TankLink = freader.ReadInt32();
                        s.CommChan = freader.ReadInt32();
                        s.SensorTAGID = freader.ReadInt32();
                        s.IDType = freader.ReadByte();
                        s.Protocol = freader.ReadByte();
                        s.PacTimeout = freader.ReadInt32();
                        s.PacRetryCount = freader.ReadInt32();
                        s.SensorIMEI = freader.ReadString();
                        // These fixed blocks must be exactly 8 and MAX_SENSOR_DATA bytes, as the
                        // writer writes them, or every later field and sensor would be read out of
                        // place.
                        freader.ReadBytes(8).CopyTo(s.SensorID, 0);
                        freader.ReadBytes(_SENSOR_SHADOW.MAX_SENSOR_DATA).CopyTo(s.Data, 0);
                        // Keeps an existing driver of the right kind, so re-reading the file does
                        // not reset its state.
                        set_sensor_class(s);
                    }
                    // Set only after every record has been read. A read that fails midway returns
                    // false with SensorCount unchanged, although the records before the failure
                    // have already been overwritten.
                    SensorCount = count;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool write_sensor_data_file()
        {
            try
            {
                // FileMode.Create truncates an existing file, so a write that fails midway returns
                // false and leaves a partial file.
                using (BinaryWriter fwriter = new BinaryWriter(File.Open(FilePath, FileMode.Create)))
                {
                    // Guards against SensorCount being larger than the array.
                    int count = Math.Min(SensorCount, SData.Length);
                    fwriter.Write(count);
                    for (int i = 0; i < count; i++)
                    {
                        _SENSOR_SHADOW s = SData[i];
                        // Renumbers the record to its position, matching the reader's use of i.
                        s.SensorIndex = i;
                        // Null strings are written as "", because BinaryWriter.Write(string)
                        // throws on null.
                        fwriter.Write(s.SensorName ?? "");
                        fwriter.Write(s.SensorOwner ?? "");
                        fwriter.Write(s.SensorGroup ?? "");
                        fwriter.Write(s.SensorType);
                        // The field order from here on must mirror read_sensor_data_file exactly;
                        // moving or adding a field here needs the same change there.
                        fwriter.Write(s.SensorCommType);
                        fwriter.Write(s.SensorIndex);
                        fwriter.Write(s.TankLink);
                        fwriter.Write(s.CommChan);
                        fwriter.Write(s.SensorTAGID);
                        fwriter.Write(s.IDType);
                        fwriter.Write(s.Protocol);
                        fwriter.Write(s.PacTimeout);
                        fwriter.Write(s.PacRetryCount);
                        fwriter.Write(s.SensorIMEI ?? "");
                        // Writes exactly 8 and MAX_SENSOR_DATA bytes; an array shorter than that
                        // throws, and the catch turns the throw into false.
                        fwriter.Write(s.SensorID, 0, 8);
                        fwriter.Write(s.Data, 0, _SENSOR_SHADOW.MAX_SENSOR_DATA);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Links the driver for the sensor's protocol; an existing driver of that kind is kept,
        /// since it holds the sensor's update flags and waveform state.
        /// </summary>
        public void set_sensor_class(_SENSOR_SHADOW s)
        {
            if (!(s.SensorClass is Gizmo_JSON_Sensor))
            {
                s.SensorClass = new Gizmo_JSON_Sensor(this);
            }
        }

        public string pac_rec_process(int sensorIndex)
        {
            // The index is not range-checked; the driver parses the sensor's received data and its
            // string result is returned unchanged.
            return SData[sensorIndex].SensorClass.parse_rec_pac(SData[sensorIndex]);
        }

        /// <summary>
        /// Queues a write of count map rows starting at the row named firstName.
        /// </summary>
        public int xmit_queue_process(int sensorIndex, int reqCntrl, int count, string firstName)
        {
            iSensorControl sc = SData[sensorIndex].SensorClass;
            // Resolves the first row's position by name. The loop then joins the DataRef of count
            // consecutive rows, each followed by a comma, so count 2 gives "A,B," for rows A and
            // B.
            int first = sc.get_map_index(firstName);
            string names = "";
            for (int k = 0; k < count; k++)
            {
                names += sc.fill_map_record(first + k).DataRef + ",";
            }
            return sc.build_send_pac(SData[sensorIndex], reqCntrl, count, names);
        }

        private static bool same_name(string a, string b)
        {
            // Compares trimmed names, and a blank name never matches, so a sensor and a tank that
            // both have empty names are not linked; " T1 " matches "T1".
            return (a ?? "").Trim() == (b ?? "").Trim() && (a ?? "").Trim() != "";
        }

        public int get_sensor_index_by_tank_index(int tankIndex)
        {
            MTTankDataDef mtData = CServ.MTApp.MTData;
            if (tankIndex < 0 || tankIndex >= mtData.TankCount)
            {
                return -1;
            }
            // Searches only the first SensorCount entries, and the first match wins.
            for (int s = 0; s < SensorCount; s++)
            {
                if (same_name(SData[s].SensorName, mtData.TankSetup[tankIndex].SensorName))
                {
                    return s;
                }
            }
            return -1;
        }

        public int get_sensor_index_by_tankname(string tankName, out int sensorIndex)
        {
            MTTankDataDef mtData = CServ.MTApp.MTData;
            sensorIndex = -1;
            for (int t = 0; t < mtData.TankCount; t++)
            {
                // Tank names are compared exactly, without trimming. The first tank with that name
                // decides, and the result is also returned through sensorIndex, which is -1 when
                // no tank or no sensor matches.
                if (mtData.TankSetup[t].TankName == tankName)
                {
                    sensorIndex = get_sensor_index_by_tank_index(t);
                    break;
                }
            }
            return sensorIndex;
        }

        public int get_tank_name_by_sensorname(string sensorName, out string tankName)
        {
            MTTankDataDef mtData = CServ.MTApp.MTData;
            tankName = "";
            for (int t = 0; t < mtData.TankCount; t++)
            {
                // The first tank whose sensor name matches wins; its index is returned and its
                // name comes back through tankName.
                if (same_name(mtData.TankSetup[t].SensorName, sensorName))
                {
                    tankName = mtData.TankSetup[t].TankName;
                    return t;
                }
            }
            return -1;
        }

        public int get_tankIndex_by_sensorIndex(int sensorIndex)
        {
            string tankName;
            // Checked against SData.Length rather than SensorCount.
            if (sensorIndex < 0 || sensorIndex >= SData.Length)
            {
                return -1;
            }
            return get_tank_name_by_sensorname(SData[sensorIndex].SensorName, out tankName);
        }

        /// <summary>
        /// Modbus CRC-16 (init 0xFFFF, poly 0xA001), returned with its bytes swapped so that
        /// storing the high byte first gives Modbus wire order.
        /// </summary>
        public UInt16 calc_CRC(byte[] buf, int len)
        {
            UInt16 crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= buf[i];
                for (int b = 0; b < 8; b++)
                {
                    crc = ((crc & 1) != 0) ? (UInt16)((crc >> 1) ^ 0xA001) : (UInt16)(crc >> 1);
                }
            }
            // Swaps the two bytes: a CRC of 0x1234 is returned as 0x3412, so writing the high byte
            // first puts 0x34, the CRC's low byte, on the wire first.
            return (UInt16)((crc << 8) | (crc >> 8));
        }

        /// <summary>
        /// The id a device gives for this sensor: the IMEI for IDType 1, else the hex of the
        /// shown SensorID bytes (e.g. 5C027209).
        /// </summary>
        public string get_sensor_id_text(_SENSOR_SHADOW s)
        {
            if (s.IDType == 1)
            {
                return (s.SensorIMEI ?? "").Trim();
            }
            // BitConverter gives "5C-02-72-09" in upper case; removing the dashes gives the
            // device's text form.
            return BitConverter.ToString(s.SensorID, 0, SensorIDLength[0]).Replace("-", "");
        }

        /// <summary>
        /// Index of the sensor with this device id (and, when given, MQTT owner and group); -1 if
        /// none.
        /// </summary>
        public int find_sensor_by_id(string deviceId, string owner = null, string group = null)
        {
            // Takes the array reference once, so an init_sensor call that swaps in a new array
            // cannot change it during the loop.
            _SENSOR_SHADOW[] locData = SData;
            for (int i = 0; i < Math.Min(SensorCount, locData.Length); i++)
            {
                // The device id is compared case-insensitively after trimming, while owner and
                // group must match exactly; a null owner or group matches any value.
                if (string.Equals(get_sensor_id_text(locData[i]), (deviceId ?? "").Trim(), StringComparison.OrdinalIgnoreCase) &&
                    (owner == null || owner == (locData[i].SensorOwner ?? "")) &&
                    (group == null || group == (locData[i].SensorGroup ?? "")))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Puts one received message into the sensor's JsonCommIn ring for CommWatch to parse.
        /// The slot is filled before the index moves on.
        /// </summary>
        public void put_json_in(_SENSOR_SHADOW s, string text, int commError, int topicKey)
        {
            // Locking the ring array keeps two writers on different threads from taking the same
            // slot. Nothing here checks the reader's position, so when the reader falls behind a
            // full ring overwrites unread slots.
            lock (s.JsonCommIn)
            {
                _JSON_IN_DATA_ARRAY slot = s.JsonCommIn[s.CIInIndex];
                slot.DataPacks = text;
                // Counts characters, not encoded bytes.
                slot.ByteCount = text.Length;
                slot.CommError = commError;
                slot.topicKey = topicKey;
                // Wraps to 0 after the last slot; with N slots, index N-1 moves to 0.
                s.CIInIndex = (s.CIInIndex + 1) % _SENSOR_SHADOW.MAX_JSON_MESSAGES;
            }
        }
    }
}

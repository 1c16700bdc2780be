using System;
using System.Diagnostics;

#region record _IN_DATA_ARRAY

namespace MultiTankApp
{
    public class _IN_DATA_ARRAY
    {
        /// <summary>
        /// Sized to match _SENSOR_SHADOW.MAX_PACK_LENGTH (270); a received frame longer than that
        /// does not fit.
        /// </summary>
        public byte[] DataPacks = new byte[_SENSOR_SHADOW.MAX_PACK_LENGTH]; // Modbus frame pieces
        public int ByteCount;    // Index of last byte received
        public int CommError;    // Return error code from iSensorData
        public int RequestReg;   // which request (if any) for current data packet
    }
}
#endregion

#region record _OUT_DATA_ARRAY

namespace MultiTankApp
{
    public class _OUT_DATA_ARRAY
    {
        public int ByteCount;       // size in bytes
        public int RetryCountDown;  // decrements on each cycle, when it reaches zero SimpleQueing checks the pings
        public int TimeOutTime;     // Time when this entry was sent
        public int CommError;    // Return error code from iSensorData
        public int RequestReg;   // which request (if any) for current data packet
        /// <summary>
        /// Same 270-byte size as the incoming buffer, so one frame can move between the two without
        /// resizing.
        /// </summary>
        public byte[] DataPacks = new byte[_SENSOR_SHADOW.MAX_PACK_LENGTH]; // Modbus frame
    }
}

#endregion

#region For MQTT data queues

namespace MultiTankApp
{
    public class _JSON_IN_DATA_ARRAY
    {
        public string DataPacks;
        public int ByteCount;    // Index of last byte received
        public int CommError;    // Return error code from iSensorData
        public int topicKey;
    }
}

namespace MultiTankApp
{
    public class _JSON_OUT_DATA_ARRAY
    {
        public string DataPacks;
        public int ByteCount;       // size in bytes
        public int RetryCountDown;  // decrements on each cycle, when it reaches zero SimpleQueing checks the pings
        public int ConnectTimeout;
        public int CommError;    // Return error code from iSensorData
        public int topicKey;
    }
}
#endregion

#region _ADAPTIVE_TIME

namespace MultiTankApp
{
    public class _ADAPTIVE_TIME
    {
        public int ATStartTime;
        public int ATFillTime;
        public int ATSleepInterval;
        public int ATDayofWeek;
        public float ATFillTarget;
        public float ATFillTolerance;
    }
}

#endregion

#region _SENSOR_SHADOW structure

namespace MultiTankApp
{
    public class _SENSOR_SHADOW
    {

        public const int MAX_SP_DATA_LINKS = 10;
        public const int MAX_SENSORS = 100;

        public const int MAX_SENSOR_DATA = 384;
        public const int MAX_WAVEFORM_SIZE = 2048;
        public const int MAX_HISTORY_RECORDS = 250;
        public const int MAX_HISTORY_SIZE = 6000;

        public const int MAX_MESSAGES = 36;
        public const int MAX_JSON_MESSAGES = 36;
        public const int MAX_PACK_LENGTH = 270;
        public const int MAX_ADAPTIVE_TIME_CONFIGS = 4;
        public iSensorControl SensorClass;
        public string SensorName;

        public int SensorType;
        public int SensorIndex;
        public int TankLink;        // virtual Tank number
        public int CommChan;       // Pointer to CommChannels
        public byte[] SensorID = new byte[8]; // Generic ID number for IDType
        public byte Protocol;
        public byte SensorCommType;
        public byte IDType;
        public int ConnectStatus;
        public int SensorTAGID;
        public string SensorIMEI;
        public string SensorOwner;
        public string SensorGroup;
        public int PacTimeout;
        public int PacRetryCount;
        public byte PingRequest;
        public byte PingReturnStatus;
        public int HistoryCount; // Count of Historical Records stored in History Meory total count of records
        public int HistoryIndex; // Count of Historical Records stored in History Meory  current record count to retrieve
        /// <summary>
        /// One count for each of the four waveform columns in Waveform.
        /// </summary>
        public int[] WaveformCount = new int[4];  // number of waveforms stored

        //*********************** SP  Data Links
        public byte[] SPDataLink = new byte[MAX_SP_DATA_LINKS];

        
        // **************memory area*******************
        public byte[] Data = new byte[MAX_SENSOR_DATA];
        /// <summary>
        /// Four waveform buffers side by side: the second index picks the waveform (0 to 3,
        /// matching WaveformCount and WFBaseLine), the first is the sample position up to
        /// MAX_WAVEFORM_SIZE.
        /// </summary>
        public byte[,] Waveform = new byte[MAX_WAVEFORM_SIZE, 4];
        public byte[] History = new byte[MAX_HISTORY_SIZE];
        public int ReadingCount;
        public byte LastEventType;

        public byte LastTemperature;

        public float fltLastBatteryVolts;

        public float fltLastTemperature;

        public float LastRange;
        public int LastRSSI;

        public DateTime LastTime;
        public DateTime LastComm;
        public UInt16 LastStatus;
        public int RENMEZARevision;
        public byte LastSigStrength;
        public byte LastPingUsed;
        public byte[] WFBaseLine = new byte[4];

        /// <summary>
        /// Only the array of references is created here; every slot starts null until an
        /// _IN_DATA_ARRAY is assigned to it.
        /// </summary>
        public _IN_DATA_ARRAY[] CommIn = new _IN_DATA_ARRAY[MAX_MESSAGES];
        public _OUT_DATA_ARRAY[] CommOut = new _OUT_DATA_ARRAY[MAX_MESSAGES];

        // dual queues for incoming and outgoing serial ports, these are index pointers into the queues
        public int COInIndex;
        /// <summary>
        /// The in and out index pairs walk the CommIn and CommOut rings of MAX_MESSAGES slots, so
        /// an index has to wrap back to 0 after 35 to stay inside the arrays.
        /// </summary>
        public int COOutIndex;
        public int CIInIndex;
        public int CIOutIndex;

        public byte[] holding1 = new byte[24];


        /// <summary>
        /// Like CommIn and CommOut, these MQTT queues start as arrays of null slots and hold
        /// MAX_JSON_MESSAGES entries each.
        /// </summary>
        public _JSON_IN_DATA_ARRAY[] JsonCommIn = new _JSON_IN_DATA_ARRAY[MAX_JSON_MESSAGES];
        public _JSON_OUT_DATA_ARRAY[] JsonCommOut = new _JSON_OUT_DATA_ARRAY[MAX_JSON_MESSAGES];

    }
}
#endregion

namespace MultiTankApp
{
    /// <summary>
    /// Marked serializable so a sensor's settings image can be saved and reloaded apart from the
    /// live _SENSOR_SHADOW.
    /// </summary>
    [Serializable]
    public class CONFIG_TEMPLATE
    {
        /// <summary>
        /// Must stay equal to _SENSOR_SHADOW.MAX_SENSOR_DATA, since Data here is a copy of the
        /// sensor memory image of the same length.
        /// </summary>
        public const int MAX_SENSOR_DATA = 384;
        public const int MAX_PACK_LENGTH = 270;

        public int SensorType;
        public byte[] Data = new byte[MAX_SENSOR_DATA];
        public string SensorOwner;
        public string SensorGroup;
        public int RENMEZARevision;
    }
}

#region _xmit_queue _result_queue 

namespace MultiTankApp
{
    public class _RESULT_QUEUE
    {
        public int CommError;
        public int SensorIndex;
        public float Range;
        public float Temperature;
        public float BatteryVoltage;
        public int TargetStrength;
        public int RSSI;
        public int TankLink;
        public DateTime LastTime;
        public int EventTime;
        public UInt16 EventStatus;
        public byte EventType;

    }
    public class _XMIT_QUEUE
    {
        public int CommError;
        public int SensorIndex;
        public int MessageIndex;
        public int RetryCount;
        public int TimeOutTime;
        /// <summary>
        /// Stays null until it is assigned; only the reference is declared here.
        /// </summary>
        public System.Diagnostics.Stopwatch stopwatch;
    }
}
#endregion

#region CNTRL_MAP
namespace MultiTankApp
{
    /// <summary>
    /// One entry ties a settings field at MemoryOffset in the sensor Data image to a screen
    /// control, its limits, its default and its JSON label.
    /// </summary>
    public class CNTRL_MAP         // replacement for SensorMap
    {
        public string DataRef;
        public int MemoryOffset;
        public int DataType;
        public int Conversion;       // Requires a conversion function
        public int ControlType;

        public string cboValueList;
        public float LowLimit;
        public float HiLimit;
        public string Default;
        public int TargetReg;
        public int FuncCode;
        public bool ReadOnly;
        public string JsonLabel;
        public int JsonArraySize;
        public byte UpdateFlag;

        /// <summary>
        /// Only stores the arguments; it does not check that memOffset falls inside the 384-byte
        /// Data image or that loLim is at most hiLim.
        /// </summary>
        public CNTRL_MAP(string refStr, int memOffset, int datatype, int convType, int controlType, string cboList, float loLim, float hiLim, string valDefault, int targetReg, int funcCode, Boolean readOnly, string jsonLabel, int jsonArraySize, byte update)
        {
                DataRef = refStr;
                MemoryOffset = memOffset;
                DataType = datatype;
                Conversion = convType;
                ControlType = controlType;

                cboValueList = cboList;
                LowLimit = loLim;
                HiLimit = hiLim;
                Default = valDefault;
                TargetReg = targetReg;
                FuncCode = funcCode;
                ReadOnly = readOnly;
                JsonLabel = jsonLabel;
                JsonArraySize = jsonArraySize;
                UpdateFlag = update;
        }
    }
}
#endregion

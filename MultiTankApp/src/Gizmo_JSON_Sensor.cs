/*
 * Converts between a tank sensor's JSON messages and a flat byte image of its settings and
 * readings, all driven by one table whose rows give each value's byte layout, scaling, limits and
 * JSON label. The constructor lays the rows out in table order to build a register-to-offset
 * lookup, and reads and writes of sData.Data find their bytes through it. Outgoing requests and
 * writes become JSON text and go into the sensor's 36-slot outbound ring, with a timeout taken
 * from the stored inter-message setting; comm types 2 and 3 also get an Action field.
 * parse_rec_pac takes the next reply from the inbound ring and writes each labelled value back
 * into the byte image. It then turns event bytes into result-queue records, or gathers waveform
 * samples across replies. History reads go out instead as 8-byte register-read frames with a CRC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GizmoPrintUtility;
using System.Diagnostics;

namespace MultiTankApp
{
    /// <summary>
    /// The table, the offset lookup and the waveform capture fields are all instance state, so
    /// UpdateFlag marks and a half-received waveform carry over between calls on the same instance.
    /// </summary>
    public class Gizmo_JSON_Sensor: iSensorControl
    {
        /// <summary>
        /// Comma-separated choice lists held in rows' cboValueList; the table uses OperatingMode,
        /// OffOnSelect, GainList and OverrideMode, and get_event_types hands out EventTypes.
        /// </summary>
        public static string OperatingMode = "Wake and Report,Report on Delayed Count,Wake and Catch up";
        public static string EventTypes = "--,Wake,Delayed,Catch up,Alarm,Ovr Done,Timeout,Ovr Sample,Prov,Request";
        public static string OverrideMode = "No Override,Fill,Empty,Fast Sample";
        public static string ModelList = "M5110-95kHz,M5110-150kHz,M5110-25kHz";
        public static string OffOnSelect = "Off,On";
        public static string GainList = "Low,High";
        public static string DisableEnableList = "Disable,Enable";
        public static string HostSecureType = "None,TLS";
        public static string HostProtocol = "JSON,Modbus RTU";



        /// <summary>
        /// Both are counted once in the constructor and returned by get_DisplaySize and
        /// get_ConfigSize; they cover only the rows above the Event header.
        /// </summary>
        public int DisplayMapLength = 0;
        public int MapConfigLength = 0;

        /// <summary>
        /// The owning sensor collection, used here for the result queue, tank lookups, the CRC
        /// routine, the app's tank data and its e-mail sender.
        /// </summary>
        public Sensor_Data pSensor;
        public const int PAC_TIMEOUT = 100;
        public const int PAC_RETRY_COUNT = 3;
        /// <summary>
        /// Besides being returned by get_history_event_size, this is used by parse_rec_pac as the
        /// byte distance from Report Type to the history index within the Event bytes.
        /// </summary>
        public const int HIST_EVENT_SIZE = 22;
        public const int INITIAL_REQUEST_REG = 145;
        public const int LAST_CONFIG_REG = 1105;
        public const double WAVEFORM_SAMPLE_TIME = 26.0;
        
        public CNTRL_MAP MapRecord;

        /// <summary>
        /// Each row ties one value to a label, DataType (byte layout), Conversion (text scaling),
        /// ControlType, choice list, LowLimit and HiLimit, default text, TargetReg, FuncCode,
        /// read-only flag, JSON label, JSON array length and UpdateFlag. DataType 30 rows head a
        /// section and take no bytes, and for string rows (DataType 6) LowLimit is the byte length.
        /// Row order matters: init_data_dictionary assigns byte offsets in this order,
        /// parse_rec_pac writes JSON array elements into consecutive rows, and the constructor's
        /// counts stop at the Event header.
        /// </summary>
        public CNTRL_MAP[] ControlMap = {
        new CNTRL_MAP("Sensor Info",                        0,  30, 0,  16, null,          5,    0,           " ",       0,     0,  true,   "SensorInfo", 0, 0),
        new CNTRL_MAP("Model Number",                       0,  6,  0,  1,  null,          16,   0,           "",        769,   3,  true,   "Model", 0, 0),
        new CNTRL_MAP("Serial Number",                      0,  5,  0,  1,  null,          0,    1000000000,  "0",       777,   3,  true,   "SN", 0, 0),
        new CNTRL_MAP("Gizmo Firmware Version",             0,  8,  8,  1,  null,          0,    10000000000, "0",       779,   3,  true,   "SensorFmwrVer", 0, 0),
        new CNTRL_MAP("Gizmo Hardware Version",             0,  6,  0,  1,  null,          2,    0,           "0",       780,   3,  true,   "SensorPCBVer", 0, 0),
        new CNTRL_MAP("Radio Firmware Version",             0,  8,  8,  1,  null,          0,    10000000000, "0",       781,   3,  true,   "RadioFmwrVer", 0, 0),
        new CNTRL_MAP("Radio Hardware Version",             0,  6,  0,  0,  null,          1,    0,           "0",       782,   3,  true,   "RadioPCBVer", 0, 0),
        new CNTRL_MAP("Gizmo Time Last Update",             0,  5,  13, 0,  null,          0,    4294967296,  "0",       783,   3,  true,   "SensorTime", 0, 0),
        new CNTRL_MAP("History Max Storage",                0,  3,  0,  0,  null,          0,    0,           "250",     785,   3,  true,   "", 0, 0),
        new CNTRL_MAP("Radio Type",                         0,  3,  0,  0,  null,          0,    0,           "0",       791,   3,  true,   "RadioType", 0, 0),
        new CNTRL_MAP("Product Status",                     0,  3,  0,  0,  null,          0,    0,           "0",       792,   3,  true,   "", 0, 0),
        new CNTRL_MAP("Error Indication",                   0,  3,  0,  0,  null,          0,    0,           "0",       793,   3,  true,   "ErrorIndication", 0, 0),
        new CNTRL_MAP("Sensor ID",                          0,  6,  0,  0,  null,          16,   0,           " ",       794,   4,  true,   "GizmoID", 0, 0),
        
        new CNTRL_MAP("Operation Control",                  0,  30, 0,  16, null,          9,    0,           " ",       0,     0,  true,   "OpsControl", 0, 0),
        new CNTRL_MAP("Sleep Time",                         0,  5,  0,  1,  null,          0,    16777215,    "3600",    817,   3,  false,  "SleepInterval", 0, 0),
        new CNTRL_MAP("Operating Mode",                     0,  2,  0,  3,  OperatingMode, 0,    6,           "0",       819,   3,  false,  "OpMode", 0, 0),
        new CNTRL_MAP("Operating Condition",                0,  2,  0,  0,  null,          0,    6,           "0",       820,   3,  false,  "OpConditions", 0, 0),
        new CNTRL_MAP("Time Zone (from UTC)",               0,  12, 0,  0,  null,          -24,  24,          "-5",      821,   3,  false,  "TimeZone", 0, 0),
        new CNTRL_MAP("Low Alarm (inch)",                   0,  8,  0,  1,  null,          0,    660,         "15.0",    822,   3,  false,  "AlarmLow", 0, 0),
        new CNTRL_MAP("High Alarm (inch)",                  0,  8,  0,  1,  null,          0,    660,         "85.0",    824,   3,  false,  "AlarmHigh", 0, 0),
        new CNTRL_MAP("Unit Description",                   0,  6,  0,  4,  null,          32,   0,           "Abcdefg", 826,   3,  false,  "Description", 0, 0),
        new CNTRL_MAP("Network Connect Timeout (sec)",      0,  3,  0,  1,  null,          5,    300,         "60.0",    842,   3,  false,  "RadioConnectTO", 0, 0),
        new CNTRL_MAP("Inter-Message Timeout (sec)",        0,  3,  0,  1,  null,          0,    360,         "5",       843,   3,  false,  "InterMessageTO", 0, 0),
        new CNTRL_MAP("Provisioning Timeout (sec)",         0,  3,  0,  1,  null,          5,    660,         "180.0",   844,   3,  false,  "ProvisioningTO", 0, 0),
        new CNTRL_MAP("Radio Power Mode",                   0,  2,  0,  0,  null,          0,    1,           "0",       845,   3,  false,  "RadioPower", 0, 0),
        new CNTRL_MAP("Sensor ID Tag",                      0,  2,  0,  0,  null,          0,    247,         "0",       848,   3,  true,   "", 0, 0),
        new CNTRL_MAP("Delayed Report Count",               0,  2,  0,  1,  null,          1,    110,         "8",       849,   3,  false,  "ReportCount", 0, 0),
        new CNTRL_MAP("Measurement Control",                0,  30, 0,  16, null,          4,    0,           " ",       0,     0,  true,   "MeasureControl", 0, 0),
        new CNTRL_MAP("Max Pings",                          0,  2,  0,  1,  null,          1,    4,           "4",       1025,  3,  false,  "MaxPings", 0, 0),
        new CNTRL_MAP("Preset Temp (Off/On)",               0,  2,  0,  2,  OffOnSelect,   0,    1,           "0",       1026,  3,  false,  "PresetTempOffOn", 0, 0),
        new CNTRL_MAP("Preset Temp Value (°C)",             0,  8,  0,  1,  null,          -20,  70,          "0",       1027,  3,  false,  "PresetTempValue", 0, 0),
        new CNTRL_MAP("Distance Calibration (inch)",        0,  8,  0,  0,  null,          0,    6,           "0",       1030,  3,  true,   "", 0, 0),
        new CNTRL_MAP("Temperature Calibration Offset (°C)", 0, 8,  0,  1,  null,          -50,  50,          "0",       1032,  3,  true,   "TempCal", 0, 0),
        new CNTRL_MAP("Ping 1",                             0,  30, 0,  16, null,          12,   0,           " ",       0,     0,  true,   "Ping1", 0, 0),
        new CNTRL_MAP("Ping 1 TX Cycles ",                  0,  2,  0,  1,  null,          0,    25,          "1",       1041,  3,  false,  "TxCycles_1", 0, 0),
        new CNTRL_MAP("Ping 1 TX Power (Hi/Lo)",            0,  2,  0,  2,  GainList,      0,    1,           "0",       1042,  3,  false,  "TxHiPwrEnable_1", 0, 0),
        new CNTRL_MAP("Ping 1 Blanking Range (inch)",       0,  8,  0,  1,  null,          0,    240,         "2.000",   1043,  3,  false,  "BlankRange_1", 0, 0),
        new CNTRL_MAP("Ping 1 Gain Switch Range (inch)",    0,  8,  0,  1,  null,          0,    288,         "240.000", 1045,  3,  false,  "GainSwitch_1", 0, 0),
        new CNTRL_MAP("Ping 1 End of Range (inch)",         0,  8,  0,  1,  null,          0,    288,         "288.000", 1047,  3,  false,  "EndOfRange_1", 0, 0),
        new CNTRL_MAP("Ping 1 Threshold #1 (%)",            0,  2,  0,  1,  null,          1,    100,         "75",      1049,  3,  false,  "Threshold_1A", 4, 0),
        new CNTRL_MAP("Ping 1 Threshold #2 (%)",            0,  2,  0,  1,  null,          1,    100,         "65",      1050,  3,  false,  "Threshold_1B", 0, 0),
        new CNTRL_MAP("Ping 1 Threshold #3 (%)",            0,  2,  0,  1,  null,          1,    100,         "55",      1051,  3,  false,  "Threshold_1C", 0, 0),
        new CNTRL_MAP("Ping 1 Threshold #4 (%)",            0,  2,  0,  1,  null,          1,    100,         "40",      1052,  3,  false,  "Threshold_1D", 0, 0),
        new CNTRL_MAP("Ping 1 Thresh Switch #1 to #2 (inch)", 0, 8, 0,  1,  null,          0,    240,         "48.000",  1053,  3,  false,  "ThreshDistance_1A", 3, 0),
        new CNTRL_MAP("Ping 1 Thresh Switch #2 to #3 (inch)", 0, 8, 0,  1,  null,          0,    240,         "96.000",  1055,  3,  false,  "ThreshDistance_1B", 0, 0),
        new CNTRL_MAP("Ping 1 Thresh Switch #3 to #4 (inch)", 0, 8, 0,  1,  null,          0,    240,         "144.000", 1057,  3,  false,  "ThreshDistance_1C", 0, 0),
        
        new CNTRL_MAP("Ping 2",                             0,  30, 0,  16, null,          12,   0,           " ",       0,     0,  true,   "Ping2", 0, 0),
        new CNTRL_MAP("Ping 2 TX Cycles ",                  0,  2,  0,  1,  null,          0,    25,          "1",       1073,  3,  false,  "TxCycles_2", 0, 0),
        new CNTRL_MAP("Ping 2 TX Power (Hi/Lo)",            0,  2,  0,  2,  GainList,      0,    1,           "0",       1074,  3,  false,  "TxHiPwrEnable_2", 0, 0),
        new CNTRL_MAP("Ping 2 Blanking Range (inch)",       0,  8,  0,  1,  null,          0,    240,         "2.000",   1075,  3,  false,  "BlankRange_2", 0, 0),
        new CNTRL_MAP("Ping 2 Gain Switch Range (inch)",    0,  8,  0,  1,  null,          0,    288,         "240.000", 1077,  3,  false,  "GainSwitch_2", 0, 0),
        new CNTRL_MAP("Ping 2 End of Range (inch)",         0,  8,  0,  1,  null,          0,    288,         "288.000", 1079,  3,  false,  "EndOfRange_2", 0, 0),
        new CNTRL_MAP("Ping 2 Threshold #1 (%)",            0,  2,  0,  1,  null,          1,    100,         "85",      1081,  3,  false,  "Threshold_2A", 4, 0),
        new CNTRL_MAP("Ping 2 Threshold #2 (%)",            0,  2,  0,  1,  null,          1,    100,         "70",      1082,  3,  false,  "Threshold_2B", 0, 0),
        new CNTRL_MAP("Ping 2 Threshold #3 (%)",            0,  2,  0,  1,  null,          1,    100,         "55",      1083,  3,  false,  "Threshold_2C", 0, 0),
        new CNTRL_MAP("Ping 2 Threshold #4 (%)",            0,  2,  0,  1,  null,          1,    100,         "40",      1084,  3,  false,  "Threshold_2D", 0, 0),
        new CNTRL_MAP("Ping 2 Thresh Switch #1 to #2 (inch)", 0, 8, 0,  1,  null,          0,    240,         "48.000",  1085,  3,  false,  "ThreshDistance_2A", 3, 0),
        new CNTRL_MAP("Ping 2 Thresh Switch #2 to #3 (inch)", 0, 8, 0,  1,  null,          0,    240,         "96.000",  1087,  3,  false,  "ThreshDistance_2B", 0, 0),
        new CNTRL_MAP("Ping 2 Thresh Switch #3 to #4 (inch)", 0, 8, 0,  1,  null,          0,    240,         "144.000", 1089,  3,  false,  "ThreshDistance_2C", 0, 0),
        
        new CNTRL_MAP("Ping 3",                             0,  30, 0,  16, null,          12,   0,           " ",       0,     0,  true,   "Ping3", 0, 0),
        new CNTRL_MAP("Ping 3 TX Cycles ",                  0,  2,  0,  1,  null,          0,    25,          "1",       1105,  3,  false,  "TxCycles_3", 0, 0),
        new CNTRL_MAP("Ping 3 TX Power (Hi/Lo)",            0,  2,  0,  2,  GainList,      0,    1,           "0",       1106,  3,  false,  "TxHiPwrEnable_3", 0, 0),
        new CNTRL_MAP("Ping 3 Blanking Range (inch)",       0,  8,  0,  1,  null,          0,    240,         "2.000",   1107,  3,  false,  "BlankRange_3", 0, 0),
        new CNTRL_MAP("Ping 3 Gain Switch Range (inch)",    0,  8,  0,  1,  null,          0,    288,         "240.000", 1109,  3,  false,  "GainSwitch_3", 0, 0),
        new CNTRL_MAP("Ping 3 End of Range (inch)",         0,  8,  0,  1,  null,          0,    288,         "288.000", 1111,  3,  false,  "EndOfRange_3", 0, 0),
        new CNTRL_MAP("Ping 3 Threshold #1 (%)",            0,  2,  0,  1,  null,          1,    100,         "75",      1113,  3,  false,  "Threshold_3A", 4, 0),
        new CNTRL_MAP("Ping 3 Threshold #2 (%)",            0,  2,  0,  1,  null,          1,    100,         "65",      1114,  3,  false,  "Threshold_3B", 0, 0),
        new CNTRL_MAP("Ping 3 Threshold #3 (%)",            0,  2,  0,  1,  null,          1,    100,         "55",      1115,  3,  false,  "Threshold_3C", 0, 0),
        new CNTRL_MAP("Ping 3 Threshold #4 (%)",            0,  2,  0,  1,  null,          1,    100,         "40",      1116,  3,  false,  "Threshold_3D", 0, 0),
        new CNTRL_MAP("Ping 3 Thresh Switch #1 to #2 (inch)", 0, 8, 0,  1,  null,          0,    240,         "48.000",  1117,  3,  false,  "ThreshDistance_3A", 3, 0),
        new CNTRL_MAP("Ping 3 Thresh Switch #2 to #3 (inch)", 0, 8, 0,  1,  null,          0,    240,         "96.000",  1119,  3,  false,  "ThreshDistance_3B", 0, 0),
        new CNTRL_MAP("Ping 3 Thresh Switch #3 to #4 (inch)", 0, 8, 0,  1,  null,          0,    240,         "144.000", 1121,  3,  false,  "ThreshDistance_3C", 0, 0),
        
        new CNTRL_MAP("Ping 4",                             0,  30, 0,  16, null,          12,   0,           " ",       0,     0,  true,   "Ping4", 0, 0),
        new CNTRL_MAP("Ping 4 TX Cycles ",                  0,  2,  0,  1,  null,          0,    25,          "1",       1137,  3,  false,  "TxCycles_4", 0, 0),
        new CNTRL_MAP("Ping 4 TX Power (Hi/Lo)",            0,  2,  0,  2,  GainList,      0,    1,           "0",       1138,  3,  false,  "TxHiPwrEnable_4", 0, 0),
        new CNTRL_MAP("Ping 4 Blanking Range (inch)",       0,  8,  0,  1,  null,          0,    240,         "2.000",   1139,  3,  false,  "BlankRange_4", 0, 0),
        new CNTRL_MAP("Ping 4 Gain Switch Range (inch)",    0,  8,  0,  1,  null,          0,    288,         "240.000", 1141,  3,  false,  "GainSwitch_4", 0, 0),
        new CNTRL_MAP("Ping 4 End of Range (inch)",         0,  8,  0,  1,  null,          0,    288,         "288.000", 1143,  3,  false,  "EndOfRange_4", 0, 0),
        new CNTRL_MAP("Ping 4 Threshold #1 (%)",            0,  2,  0,  1,  null,          1,    100,         "85",      1145,  3,  false,  "Threshold_4A", 4, 0),
        new CNTRL_MAP("Ping 4 Threshold #2 (%)",            0,  2,  0,  1,  null,          1,    100,         "75",      1146,  3,  false,  "Threshold_4B", 0, 0),
        new CNTRL_MAP("Ping 4 Threshold #3 (%)",            0,  2,  0,  1,  null,          1,    100,         "65",      1147,  3,  false,  "Threshold_4C", 0, 0),
        new CNTRL_MAP("Ping 4 Threshold #4 (%)",            0,  2,  0,  1,  null,          1,    100,         "45",      1148,  3,  false,  "Threshold_4D", 0, 0),
        new CNTRL_MAP("Ping 4 Thresh Switch #1 to #2 (inch)", 0, 8, 0,  1,  null,          0,    240,         "48.000",  1149,  3,  false,  "ThreshDistance_4A", 3, 0),
        new CNTRL_MAP("Ping 4 Thresh Switch #2 to #3 (inch)", 0, 8, 0,  1,  null,          0,    240,         "96.000",  1151,  3,  false,  "ThreshDistance_4B", 0, 0),
        new CNTRL_MAP("Ping 4 Thresh Switch #3 to #4 (inch)", 0, 8, 0,  1,  null,          0,    240,         "144.000", 1153,  3,  false,  "ThreshDistance_4C", 0, 0),
        
        new CNTRL_MAP("Waveform Ping",                      0,  30, 0,  0,  null,          0,    0,           " ",       0,     0,  true,   "WaveformPing", 0, 0),
        new CNTRL_MAP("Waveform Ping Select (1-4)",         0,  2,  0,  0,  null,          1,    5,           "1",       1169,  3,  false,  "WFPing", 0, 0),

        new CNTRL_MAP("Fill - Empty Mode",                  0,  30, 0,  16, null,          4,    0,           " ",       2049,  0,  true,   "FillEmpty", 0, 0),
        new CNTRL_MAP("Override Start Time",                0,  5,  0,  0,  null,          0,    86400,       "0",       1281,  3,  true,   "OverrideStart", 0, 0),
        new CNTRL_MAP("Override Mode",                      0,  2,  0,  2,  OverrideMode,  0,    3,           "0",       1283,  3,  true,   "OverrideMode", 0, 0),
        new CNTRL_MAP("Override Target Range (inch)",       0,  8,  0,  0,  null,          0,    660,         "0",       1284,  3,  true,   "OverrideTarget", 0, 0),
        new CNTRL_MAP("Override Rate (sec)",                0,  3,  0,  1,  null,          0,    600,         "30",      1286,  3,  true,   "OverrideRate", 0, 0),
        new CNTRL_MAP("Override Timeout (sec)",             0,  3,  0,  1,  null,          0,    36000,       "600",     1287,  3,  true,   "OverrideTimeout", 0, 0),
        new CNTRL_MAP("Override Target Level (inch)",       0,  8,  0,  1,  null,          0,    660,         "60",      1288,  3,  true,   "", 0, 0),
        
        new CNTRL_MAP("Event",                              0,  30, 0,  16, null,          0,    0,           " ",       0,     0,  true,   "Event", 11, 0),
        new CNTRL_MAP("Report Type",                        0,  2,  0,  0,  null,          0,    255,         "0",       4097,  4,  true,   "Type", 0, 0),
        new CNTRL_MAP("Event Time",                         0,  5,  0,  0,  null,          0,    4500000000,  "0",       4098,  4,  true,   "EventTime", 0, 0),
        new CNTRL_MAP("Range",                              0,  8,  0,  0,  null,          0,    1000,        "0",       4100,  4,  true,   "Range", 0, 0),
        new CNTRL_MAP("Temperature",                        0,  8,  0,  0,  null,          -100, 1000,        "0",       4102,  4,  true,   "Temp", 0, 0),
        new CNTRL_MAP("Battery Voltage",                    0,  8,  0,  0,  null,          0,    100,         "0",       4104,  4,  true,   "Volts", 0, 0),
        new CNTRL_MAP("Radio RSSI",                         0,  2,  0,  0,  null,          -255, 255,         "0",       4106,  4,  true,   "RSSI", 0, 0),
        new CNTRL_MAP("Event Ping Used",                    0,  2,  0,  0,  null,          1,    4,           "1",       4107,  3,  false,  "PingUsed", 0, 0),
        new CNTRL_MAP("Status",                             0,  3,  14, 0,  null,          0,    65535,       "0",       4108,  4,  true,   "Status", 0, 0),
        new CNTRL_MAP("Signal Strength",                    0,  2,  0,  0,  null,          0,    100,         "0",       4109,  4,  true,   "SigStrength", 0, 0),
        new CNTRL_MAP("History Block Start Index",          0,  3,  0,  0,  null,          0,    255,         "0",       4110,  4,  false,  "LastEventIndex", 0, 0),
        new CNTRL_MAP("History Record Count",               0,  3,  0,  0,  null,          0,    255,         "0",       4111,  4,  false,  "EventCount", 0, 0),
        new CNTRL_MAP("Diag",                               0,  2,  0,  0,  null,          0,    100,         "0",       4112,  4,  true,   "Diag", 0, 0),

        new CNTRL_MAP("History Report",                     0,  30, 0,  16, null,          0,    0,           " ",       4129,  0,  true,   "HistoryDetails", 1, 0),
        new CNTRL_MAP("History Start Index",                0,  3,  0,  0,  null,          0,    0,           "0",       4129,  4,  true,   "RequestIndex", 0, 0),
        new CNTRL_MAP("History Request Count",              0,  3,  0,  0,  null,          0,    0,           "0",       4130,  4,  true,   "RequestCount", 0, 0),
        new CNTRL_MAP("History Packet Count",               0,  3,  0,  0,  null,          0,    0,           "0",       4131,  4,  true,   "PacketCount", 0, 0),
        
        new CNTRL_MAP("Waveform Report",                    0,  30, 0,  16, null,          0,    0,           " ",       8193,  0,  true,   "WaveformDetails", 5, 0),
        new CNTRL_MAP("Waveform Ping Used",                 0,  2,  0,  0,  null,          1,    4,           "1",       8193,  3,  false,  "WFPingUsed", 0, 0),
        new CNTRL_MAP("Range (inch)",                       78, 8,  0,  0,  null,          -40,  200,         "0",       8194,  3,  false,  "WFRange", 0, 0),
        new CNTRL_MAP("Temperature (degC)",                 78, 8,  0,  0,  null,          -40,  200,         "0",       8196,  3,  false,  "WFTemp", 0, 0),
        new CNTRL_MAP("Status",                             0,  2,  0,  0,  null,          0,    0,           "0",       8198,  4,  true,   "WFStatus", 0, 0),
        new CNTRL_MAP("Sample Rate",                        0,  8,  0,  0,  null,          0,    0,           "0",       8199,  4,  true,   "WFSampleRate", 0, 0),
        new CNTRL_MAP("Sample Count",                       0,  3,  0,  0,  null,          0,    0,           "0",       8201,  4,  true,   "WFSampleCount", 0, 0),
        new CNTRL_MAP("Base Line",                          0,  2,  0,  0,  null,          0,    0,           "0",       8202,  4,  true,   "WFBase", 0, 0),
        new CNTRL_MAP("Packet Count",                       0,  2,  0,  0,  null,          0,    0,           "0",       8203,  4,  true,   "WFPacketCount", 0, 0),
        new CNTRL_MAP("Batter Volts",                       0,  8,  0,  0,  null,          0,    0,           "0",       8205,  4,  true,   "BatV", 0, 0),
        new CNTRL_MAP("Packets Out",                        0,  2,  0,  0,  null,          0,    0,           "0",       8207,  4,  true,   "PacketsOut", 0, 0),
        
        new CNTRL_MAP("Waveform Data",                      0,  30, 0,  16, null,          0,    0,           " ",       8209,  0,  true,   "WaveformData", 1, 0),
        new CNTRL_MAP("Sample Index",                       0,  3,  0,  0,  null,          0,    0,           "0",       8209,  4,  true,   "WFSampleIndex", 0, 0),
        new CNTRL_MAP("Waveform Blocks",                    0,  2,  0,  0,  null,          0,    0,           "0",       8210,  4,  true,   "WFData", 0, 0),
        
        new CNTRL_MAP("WakeupNotice",                       176, 15, 0, 0,  null,          0,    0,           " ",       32769, 3,  true,   "", 0, 0),
        
        new CNTRL_MAP("Set Factory Defaults",               254, 3, 0,  0,  null,          0,    0,           " ",       6,     5,  false,  "", 0, 0),
        new CNTRL_MAP("Clear History",                      254, 3, 0,  0,  null,          0,    0,           " ",       7,     5,  false,  "", 0, 0),
        new CNTRL_MAP("Reset Sensor",                       254, 3, 0,  0,  null,          0,    0,           " ",       8,     5,  false,  "", 0, 0),
        new CNTRL_MAP("Gizmo Firmware Update",              254, 3, 0,  0,  null,          0,    0,           " ",       9,     5,  false,  "", 0, 0),
        new CNTRL_MAP("Radio Firmware Update",              254, 3, 0,  0,  null,          0,    0,           " ",       10,    5,  false,  "", 0, 0),

        new CNTRL_MAP("place holder",                       255, 2, 0,  0,  null,          0,    0,           " ",       0,     3,  true,   "", 0, 0)
    };




        /// <summary>
        /// Waveform capture state kept across parse_rec_pac calls: WavePing is the 1-based ping
        /// whose column of sData.Waveform receives samples, WaveIndex the next sample position, and
        /// WaveTotalCount the number of samples expected.
        /// </summary>
        private int WavePing;
        private int WaveIndex;
        private int WaveTotalCount;
        /// <summary>
        /// Upper limit on the events asked for in one history frame by build_history_block_req.
        /// </summary>
        private const int MAX_EVENTS_PER_PACK = 20;

        /// <summary>
        /// Maps a row's TargetReg to its byte offset in sData.Data; filled once by
        /// init_data_dictionary.
        /// </summary>
        private Dictionary<int, int> OffsetLookup = new Dictionary<int, int>();

        private double WaveFormSize = 1000000;

        /// <summary>
        /// Field initializers have already built the table when this body runs, so the counting
        /// loop and the offset lookup both see every row.
        /// </summary>
        public Gizmo_JSON_Sensor(Sensor_Data locClass)
        {
            pSensor = locClass;
            for (int i = 0; i < ControlMap.Length; i++)
            {
                // Counting stops at the first row labelled Event. MapConfigLength therefore covers
                // every row above it, and DisplayMapLength counts those of them with a nonzero
                // ControlType, section headers included.
                if (ControlMap[i].DataRef == "Event")
                    break;
                MapConfigLength++;
                if (ControlMap[i].ControlType != 0)
                    DisplayMapLength++;
            }
            // Offset lookups depend on this table, and the constructor is its only caller.
            init_data_dictionary();//create translate table
            WaveFormSize = 1200;

        }
        public string get_event_types()
        {
            return EventTypes;
        }

        //============================= Gizmo interface

        private void init_data_dictionary()
        {
            int i;

            // Walks the table in row order. Each row gets the running byte total as its offset,
            // and the total then grows by the row's width, so the image is packed with no gaps.
            int tmpOffset = 0;
            for (i = 0;  i < ControlMap.Length; i++)
            {
                // Section headers (DataType 30) take no bytes and get no lookup entry.
                if (ControlMap[i].DataType >= 20)
                    continue;
                // Dictionary.Add throws ArgumentException if two non-header rows share a
                // TargetReg. Example: Model Number (string, LowLimit 16) gets offset 0, Serial
                // Number (uint32) gets 16 and Gizmo Firmware Version (float) gets 20.
                OffsetLookup.Add(ControlMap[i].TargetReg, tmpOffset);
                switch(ControlMap[i].DataType)
                {
                    case 1:
                    case 2:
                    case 12:
                        tmpOffset += 1;
                        break;
                    case 3:
                        tmpOffset += 2;
                        break;
                    case 4:
                    case 5:
                    case 8:
                    case 10:
                        tmpOffset += 4;
                        break;
                    case 6:
                        // A string's width is its LowLimit; Unit Description starts at 74 and
                        // takes 32 bytes, which puts Network Connect Timeout at 106.
                        tmpOffset += (int)ControlMap[i].LowLimit;
                        break;
                    case 15:
                    case 16:
                        tmpOffset += 16;
                        break;
                    case 13:
                    case 14:
                        tmpOffset += 8;
                        break;
                }
            }
        }
         
        public int get_reg(int index)
        {
            return ControlMap[index].TargetReg;
        }

        /// <summary>
        /// Rows that share a register share an offset, so the History Report header resolves to
        /// History Start Index's bytes. A negative index gives -1, and a register missing from the
        /// lookup, such as the Fill - Empty Mode header's 2049, throws KeyNotFoundException.
        /// </summary>
        public int get_memory_offset(int index)
        {
            if (index >= 0)
                return OffsetLookup[ControlMap[index].TargetReg];
           return -1;
        }
        /// <summary>
        /// The result is the row's byte width from init_data_dictionary halved and rounded up. A
        /// one-byte or uint16 row gives 1, a four-byte row 2, an eight-byte row 4 and a
        /// sixteen-byte row 8.
        /// </summary>
        public int get_data_reg_count(int index)
        {
            int returnBytes = -1;

            switch (ControlMap[index].DataType)
            {
                case 1:
                case 2:
                case 12:
                    returnBytes = 1;
                    break;
                case 3:
                    returnBytes = 1;
                    break;
                case 4:
                case 5:
                case 8:
                case 10:
                    returnBytes = 2;
                    break;
                case 15:
                case 16:
                    returnBytes = 8;
                    break;
                case 13:
                case 14:
                    returnBytes = 4;
                    break;
                // Only the two named string rows get a count, with Unit Description's 32 bytes
                // giving 16; any other string row keeps -1.
                case 6:
                    if (ControlMap[index].DataRef == "Sensor MAC")
                        returnBytes = 3;
                    if (ControlMap[index].DataRef == "Unit Description")
                        returnBytes = 16;
                    break;
            }

            return returnBytes;
        }

        public float get_threshold_value(int locIndex)
        {
            return 0.0f;
        }


        public int get_last_config_reg()
        {
            return LAST_CONFIG_REG;

        }
        public double get_waveform_timebase()
        {
            return WAVEFORM_SAMPLE_TIME;
        }

        /// <summary>
        /// Masks the first stored byte of the Event section's Status with whichStat; whichStat
        /// 0x04, for example, returns 4 when that bit is set and 0 otherwise. The name lookup
        /// returns the first Status row, which is the Event one and not the Waveform Report one.
        /// </summary>
        public int get_sensor_status(byte []srcData, int whichStat)
        {
            int offset = get_memory_offset(get_map_index("Status"));
            return (srcData[offset] & whichStat);
        }

        public int get_initial_request_reg()
        {
            return INITIAL_REQUEST_REG;
        }

        /// <summary>
        /// Builds a new record on each call from the row's fields and keeps it in MapRecord,
        /// replacing the previous one; the returned record is separate from the table row.
        /// </summary>
        public CNTRL_MAP fill_map_record(int locNdx)
        {
            MapRecord = new CNTRL_MAP("", 0, 0, 0, 0, "", 0, 0, "", 0, 0, false, "", 0, 0);
            MapRecord.DataRef = ControlMap[locNdx].DataRef;
            MapRecord.DataType = ControlMap[locNdx].DataType;
            MapRecord.Conversion = ControlMap[locNdx].Conversion;
            MapRecord.ControlType = ControlMap[locNdx].ControlType;
            MapRecord.cboValueList = ControlMap[locNdx].cboValueList;
            MapRecord.LowLimit = ControlMap[locNdx].LowLimit;
            MapRecord.HiLimit = ControlMap[locNdx].HiLimit;
            MapRecord.Default = ControlMap[locNdx].Default;
            MapRecord.TargetReg = ControlMap[locNdx].TargetReg;
            MapRecord.FuncCode= ControlMap[locNdx].FuncCode;
            MapRecord.ReadOnly = ControlMap[locNdx].ReadOnly;
            MapRecord.JsonLabel = ControlMap[locNdx].JsonLabel;
            MapRecord.JsonArraySize= ControlMap[locNdx].JsonArraySize;
            MapRecord.UpdateFlag = ControlMap[locNdx].UpdateFlag;
            return (MapRecord);
        }

        /// <summary>
        /// Clears the mark that set_json_value puts on a row when a reply writes it.
        /// </summary>
        public void clear_updateflag(int index)
        {
            ControlMap[index].UpdateFlag = 0;
        }

        /// <summary>
        /// Parses text into the row's stored form and writes it at the row's offset in destData,
        /// handing the number back in workd so set_json_value can range-check it. Returns 0 on
        /// success and -1 on a rejected time or a parse failure.
        /// </summary>
        public int convert_string_to_bytes(string value, byte[] destData, int mapIndex, out double workd)
        {

            int returnCode = 0;
            workd = 0;
            byte[] bytes = new byte[4];


            int offset = get_memory_offset(mapIndex);

            // Strings bypass conversion and limits. Unit Description is zero-filled over its 32
            // bytes first so a shorter new text leaves none of the old one, and at most 32
            // characters are copied; other strings copy the whole encoded text. This branch comes
            // before the try, so its exceptions reach the caller.
            if (ControlMap[mapIndex].DataType == 6) // string type
            {
                if (ControlMap[mapIndex].DataRef == "Unit Description")
                {
                    for (int i = 0; i < 32; i++) // clear the target bytes
                        destData[offset + i] = 0x00;
                    int xLen = value.Length;
                    if (xLen > 32)
                        xLen = 32;
                    Buffer.BlockCopy(Encoding.UTF8.GetBytes(value), 0, destData, offset, xLen);
                }
                else
                    Buffer.BlockCopy(Encoding.UTF8.GetBytes(value), 0, destData, offset, value.Length);
                return (0);
            }

            try
            {
                // The Conversion code scales the text into the stored number, and
                // convert_bytes_to_string divides by the same factor when reading back. Code 1
                // multiplies by 1000, so "2.5" becomes 2500; code 10 multiplies by 10 and code 6
                // by 128. Codes 4 and 5 multiply by 2000 and 1000, rounded half away from zero, so
                // "1.23456" under code 4 becomes 2469.
                switch (ControlMap[mapIndex].Conversion)
                {       // conversion types
                    case 8:
                        workd = (Convert.ToDouble(value));
                        break;
                    case 13:
                        workd = Double.Parse(value);
                        break;
                    case 14:
                        {
                            // Code 14 drops the first two characters and reads the rest as hex, so
                            // "0x1F" gives 31; the Event Status row uses this code.
                            int value32 = Convert.ToInt32(value.Substring(2), 16);
                            workd = value32;
                            break;
                        }
                    case 1:
                        workd = (Double.Parse(value) * 1000);
                        break;
                    case 10:
                        workd = (Double.Parse(value) * 10);
                        break;
                    // Code 9 stores temperature in steps of 0.58651 degrees starting at -50, so 0
                    // °C becomes about 85.25; reading back multiplies by 0.58651 and subtracts 50.
                    case 9:   // for temperature with 2/3C resolution
                        workd = ((Double.Parse(value) + 50) / .58651);
                        break;
                    case 4:
                        workd = (Math.Round(Double.Parse(value) * 2000, MidpointRounding.AwayFromZero));
                        break;
                    case 5:
                        workd = (Math.Round(Double.Parse(value) * 1000, MidpointRounding.AwayFromZero));
                        break;
                    case 6:
                        workd = (Double.Parse(value) * 128);
                        break;
                    default:
                        workd = Double.Parse(value);
                        break;
                    // Code 3 reads a duration written as "days/hh:mm:ss", "hh:mm:ss" or a bare day
                    // count and stores the total in seconds. Days above 366, hours above 23,
                    // minutes or seconds above 59, or an empty leading part set returnCode to -1
                    // and workd to 0.
                    case 3:       // populate uint32 with seconds
                        {
                            uint days = 0, hours = 0, mins = 0, seconds = 0, combine;
                            string[] dhms = { "0", "0", "0", "0" };
                            string[] words = value.Split('/');

                            if (value.Contains("/") && value.Contains(":"))
                            {
                                if (words[0].Length > 0)
                                {
                                    days = uint.Parse(words[0]);
                                    if (days < 0 || days > 366)
                                    {
                                        returnCode = -1;
                                        workd = (0);
                                    }
                                    if (words.Length == 2)
                                        dhms = words[1].Split(':');
                                }
                                else
                                    returnCode = -1;

                            }
                            else if (value.Contains(":"))
                            {
                                // Without a day part, "05:30" splits into hours and minutes only,
                                // giving 5*3600 + 30*60 = 19800.
                                dhms = value.Split(':');
                            }
                            else
                            {
                                // With neither separator the whole text is a day count, so "90"
                                // stores 90*86400 = 7776000 seconds.
                                words = value.Split('/');
                                if (words[0].Length > 0)
                                {
                                    days = uint.Parse(words[0]);
                                    if (days < 0 || days > 366)
                                    {
                                        returnCode = -1;
                                        workd = (0);
                                    }
                                    if (words.Length == 2)
                                        dhms = words[1].Split(':');
                                }
                                else
                                    returnCode = -1;
                            }

                            if (returnCode < 0)
                            {
                                workd = 0;
                            }
                            else
                            {
                                // Hours, minutes and seconds are read in that order, each only
                                // when present, so a missing part stays 0.
                                if (dhms.Length < 4)
                                {
                                    if (dhms.Length > 0)
                                    {
                                        if (dhms[0].Length > 0)
                                        {
                                            hours = uint.Parse(dhms[0]);
                                            if (hours < 0 || hours > 23)
                                            {
                                                returnCode = -1;
                                            }
                                        }
                                        else
                                            returnCode = -1;
                                    }
                                    if (dhms.Length > 1)
                                    {
                                        if (dhms[0].Length > 0)
                                        {
                                            mins = uint.Parse(dhms[1]);
                                            if (mins < 0 || mins > 59)
                                            {
                                                returnCode = -1;
                                            }
                                        }
                                        else
                                            returnCode = -1;
                                    }
                                    if (dhms.Length > 2)
                                    {
                                        if (dhms[0].Length > 0)
                                        {
                                            seconds = uint.Parse(dhms[2]);
                                            if (seconds < 0 || seconds > 59)
                                            {
                                                returnCode = -1;
                                            }
                                        }
                                        else
                                            returnCode = -1;
                                    }
                                }
                                if (returnCode < 0)
                                    workd = (0);
                                else
                                {
                                    // Example: "2/03:04:05" gives 2*86400 + 3*3600 + 4*60 + 5 =
                                    // 183845.
                                    combine = (uint)(days * 86400 + hours * 3600 + mins * 60 + seconds);
                                    workd = (Math.Round((double)combine));
                                }
                            }
                        }
                        break;
                }

                // A rejected time returns here, before any byte is written.
                if (returnCode < 0)
                {
                    return returnCode;
                }

                // The number is stored at the row's offset with BitConverter, in the width
                // init_data_dictionary reserved. A DataType with no case here, such as 15, writes
                // nothing and still returns 0.
                switch (ControlMap[mapIndex].DataType)
                {
                    case 12:  // single byte
                        // Example: TimeZone -5 becomes Int32 -5 and then Byte 251, which
                        // convert_bytes_to_string's type 12 case reads back as SByte -5.
                        Buffer.BlockCopy(BitConverter.GetBytes((Byte)(Int32)workd), 0, destData, offset, 1);
                        break;
                    case 2:  // unit8 single byte
                        Buffer.BlockCopy(BitConverter.GetBytes((Byte)(Int32)workd), 0, destData, offset, 1);
                        break;
                    case 3:   // uint16
                        Buffer.BlockCopy(BitConverter.GetBytes((UInt16)workd), 0, destData, offset, 2);
                        break;
                    case 5:   // uint32
                    case 10:
                        Buffer.BlockCopy(BitConverter.GetBytes((UInt32)workd), 0, destData, offset, 4);
                        break;
                    case 8:    // float32
                        Buffer.BlockCopy(BitConverter.GetBytes((float)workd), 0, destData, offset, 4);
                        break;

                }
                returnCode = 0;
            }
            catch
            {
                // Any parse or format exception becomes -1; one example is a negative number given
                // to uint.Parse inside a time.
                returnCode = -1;
            }

            return returnCode;
        }

        /// <summary>
        /// Reads a row's bytes starting at locOffset and formats them as text, undoing
        /// convert_string_to_bytes's scaling. Returns 0, or -1 with the exception message as the
        /// text.
        /// </summary>
        public int convert_bytes_to_string(byte[] value, int locOffset, int mapIndex, out string locStr)
        {
            int returnCode = 0;
            locStr = ("");
            double workd = 0;
            try
            {
                // DataType decides how the bytes are read; a type with no case here leaves workd
                // at 0 before formatting.
                switch (ControlMap[mapIndex].DataType)
                {       // translate to number depending on data type
                    case 12:  // int8 single byte signed
                        workd = (SByte)value[locOffset];
                        break;
                    case 2:  // unit8 single byte
                        workd = value[locOffset];
                        break;
                    case 3:   // uint16
                        workd = BitConverter.ToUInt16(value, locOffset);
                        break;
                    case 5:    // uint32
                        workd = BitConverter.ToUInt32(value, locOffset);
                        break;
                    case 8:    // float32
                        workd = BitConverter.ToSingle(value, locOffset);
                        break;

                    case 6:    // string
                        {
                            int len = 0;
                            // A string ends at its first zero byte or after LowLimit bytes, so a
                            // Unit Description of "Abcdefg" followed by zeros reads back as those
                            // 7 characters.
                            for (len = 0; len < (int)ControlMap[mapIndex].LowLimit; len++)
                                if (value[locOffset + len] == 0)
                                    break;
                            locStr = Encoding.UTF8.GetString(value, locOffset, len);
                        }
                        return (0);
                    default:
                        break;

                }

                switch (ControlMap[mapIndex].Conversion)
                { // conversion type
                    // Code 13 ignores the stored bytes and reports the host's current UTC time as
                    // whole seconds since 2000-01-01, so Gizmo Time Last Update always shows the
                    // host clock.
                    case 13:
                        {
                            TimeSpan ts_diff = DateTime.UtcNow.Subtract(new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                            locStr = ((int)ts_diff.TotalSeconds).ToString();
                        }
                        break;
                    case 10:
                        locStr = (workd / 10.0).ToString("#0.0");
                        break;
                    case 1:
                        locStr = (workd / 1000.0).ToString("#0");
                        break;
                    case 2:
                        locStr = (workd / 1000.0).ToString("#0.0");
                        break;
                    case 4:
                        locStr = (workd / 2000.0).ToString("#0.0000");
                        break;
                    case 5:
                        locStr = (workd / 1000.0).ToString("#0.000");
                        break;
                    case 6:
                        locStr = (workd / 128.0).ToString("#0.0");
                        break;
                    case 8:
                        locStr = workd.ToString("0.00");
                        break;
                    case 9:   // for temperature with 2/3C resolution
                        locStr = (workd * .58651f - 50.0).ToString("#0.0");
                        break;
                    case 3:
                        {
                            workd = Math.Round(workd);
                            // Whole days come first as "d/" and the rest as hh:mm:ss. 183845 gives
                            // "2/03:04:05", while 3600 gives "01:00:00" with no day part.
                            if (workd >= 86400)
                            {
                                locStr = Math.Floor(workd / 86400).ToString("#0/");
                                workd = workd % 86400;
                            }

                            locStr = locStr + TimeSpan.FromSeconds(workd).ToString(@"hh\:mm\:ss");

                        }
                        break;
                    // Code 7 leaves the text empty.
                    case 7:
                        break;
                    // With no listed code, a float keeps at most one decimal ("#0.#", so 15.0
                    // shows as 15) and an integer shows whole.
                    default:
                        if (ControlMap[mapIndex].DataType == 8)
                            locStr = workd.ToString("#0.#");
                        else
                            locStr = workd.ToString("#0");
                        break;
                }
            }
            catch (Exception e)
            {
                // The exception message becomes the output text, so the caller gets -1 together
                // with that message.
                locStr = e.Message.ToString();
                returnCode = -1;

            }
            return returnCode;
        }


        public void queue_general_message(_SENSOR_SHADOW sData, int topicKey, int locValue)
        {
        }

        /// <summary>
        /// Asks for stored history; a count of 10 from index 240 gives {"History":{"RequestCount":
        /// 10,"RequestIndex": 240}}. It is queued under topic 4, which queue_data_togo marks as a
        /// Request for comm types 2 and 3.
        /// </summary>
        public void queue_history_request(_SENSOR_SHADOW sData, int topicKey, int locCount, int locIndex)
        {
            string locStr = "";

            locStr = "{\"History\":{\"RequestCount\": " + locCount +
                ",\"RequestIndex\": " + locIndex + "}}" ;
            queue_data_togo(sData, locStr, 4);
        }

        /// <summary>
        /// Topic 2 asks the sensor for its configuration, and queue_data_togo looks for this exact
        /// "Config":{} text to give it a longer timeout.
        /// </summary>
        public void queue_config_req(_SENSOR_SHADOW sData)
        {
            queue_data_togo(sData, "{\"Config\":{}}", 2);
        }

        public int set_recover_sensor(_SENSOR_SHADOW sData)
        {
            // nothing to do

            return 0;
        }
        public int clear_sensor_status(_SENSOR_SHADOW sData)
        {
            // nothing to do

            return 0;
        }
        /// <summary>
        /// Asks for one ping's waveform; ping 2 gives {"WaveformPing":{"WFPing": 2}} under topic 3.
        /// </summary>
        public void queue_waveform_req(_SENSOR_SHADOW sData, int whichPing)
        {
            // PingReturnStatus tracks the request: 0 here, 128 once parse_rec_pac stores
            // WFPingUsed or WFBase, and the ping number once every sample has arrived.
            sData.PingReturnStatus = 0;

            string locStr;
            int mapIndex = get_map_index("Waveform Ping Select (1-4)");

            locStr = @"{""WaveformPing"":{""" + ControlMap[mapIndex].JsonLabel + @""": ";

            locStr += (whichPing.ToString() + "}}");
            queue_data_togo(sData, locStr, 3);
        }
        
        public int get_DisplaySize()
        {
            return DisplayMapLength;
        }
        public int get_ConfigSize()
        {
            return MapConfigLength;
        }
        public int get_total_MapSize()
        {
            return ControlMap.Length;
        }
        /// <summary>
        /// Returns the first row whose DataRef equals targRef, or -1; for a label used twice, such
        /// as Status, the earlier Event row wins.
        /// </summary>
        public int get_map_index(string targRef)
        {
            for (int i = 0; i < ControlMap.Length; i++)
            {
                if (ControlMap[i].DataRef == targRef)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Same scan with a substring test, so "Alarm" finds Low Alarm (inch) before High Alarm
        /// (inch).
        /// </summary>
        public int get_map_contains_index(string targRef)
        {
            for (int i = 0; i < ControlMap.Length; i++)
            {
                if (ControlMap[i].DataRef.Contains(targRef))
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns the first row with that register. Section headers come before their members, so
        /// 4129 returns the History Report header rather than History Start Index, and 0 returns
        /// the Sensor Info header.
        /// </summary>
        public int get_map_index(int targReg)
        {
            for (int i = 0; i < ControlMap.Length; i++)
            {
                if (ControlMap[i].TargetReg == targReg)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Exact JsonLabel match, first row wins; -1 when none matches.
        /// </summary>
        public int get_map_index_by_JSON_label(string targRef)
        {
            for (int i = 0; i < ControlMap.Length; i++)
            {
                if (ControlMap[i].JsonLabel == targRef)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Finds the row for a label read from a reply. The scan ends at the first row whose
        /// TargetReg exceeds 12288, the WakeupNotice row, so that row and the command rows after it
        /// are never matched. Rows with an empty JsonLabel never match either, since parse_rec_pac
        /// drops empty labels before calling.
        /// </summary>
        private int find_text_index(string locStr, out int sectionSize)
        {
            sectionSize = 0;

            if (locStr == "ReportCount")
                sectionSize = 2;
            for (int i = 0; i < 1000; i++)
            {
                if (i == 38)
                    sectionSize = 11;
                if (ControlMap[i].TargetReg > 12288)
                    return -1;
                if (ControlMap[i].JsonLabel == locStr)
                {
                    sectionSize = ControlMap[i].JsonArraySize;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the text between the first two double quotes, or empty when the token has fewer
        /// than two. The token "Range": 12.5 gives Range, and a value token "Tank A" gives Tank A.
        /// </summary>
        private string get_next_section_or_label(string locStr, char target)
        {
            string returnString = string.Empty;
            int x, y;

            if ((x = (locStr.IndexOf('"', 0))) >= 0)
            {
                x++;
                if ((y = locStr.IndexOf('"', x)) > 0)
                {
                    returnString = locStr.Substring(x, y - x);
                    return returnString;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes one received value into the row at index di and marks the row for update. A
        /// numeric value that does not convert returns -1 and leaves the row as it was. One
        /// outside LowLimit to HiLimit returns -1 without setting the flag, but by then
        /// convert_string_to_bytes has already written the bytes. A string is cut to the row's
        /// LowLimit length.
        /// </summary>
        private int set_json_value(int di, string value, _SENSOR_SHADOW sData)
        {
            double workd;
            byte[] work = new byte[8];

            int os = get_memory_offset(di);

            if (ControlMap[di].DataType != 6)
            {
                if (convert_string_to_bytes(value, sData.Data, di, out workd) < 0)
                    return -1;

                if (workd < ControlMap[di].LowLimit || workd > ControlMap[di].HiLimit)
                    return -1;

                // The mark stays set until clear_updateflag resets it, and fill_map_record copies
                // it out with the rest of the row.
                ControlMap[di].UpdateFlag = 1;

            }
            else   // we have string, test for length
            {
                // Zero-filling all 32 bytes keeps a shorter new description from ending in the
                // tail of the old one.
                if (ControlMap[di].DataRef == "Unit Description")   // clean 
                    for (int i = 0; i < 32; i++)
                        sData.Data[os + i] = 0;
                int howlong = value.Length;
                // The text is cut to LowLimit characters, for example 16 for Sensor ID, before its
                // encoded bytes are copied.
                if (howlong > (int)ControlMap[di].LowLimit)
                    howlong = (int)ControlMap[di].LowLimit;
                Buffer.BlockCopy(Encoding.UTF8.GetBytes(value.Substring(0,howlong)),0, sData.Data, os, howlong);
                ControlMap[di].UpdateFlag = 1;
            }
            return 0;
        }

        /// <summary>
        /// Consumes the next reply in the sensor's inbound ring and applies it. Returns an empty
        /// string on success, otherwise an error message followed by the raw reply text.
        /// </summary>
        public string parse_rec_pac(_SENSOR_SHADOW sData)
        {
            int i, j, x;
            int s = 0, e = 0;
            string[] words;
            string inStr = string.Empty;
            string savStr, DateDisplay;
            string quotedStr;
            string wordMinusSection;
            int locIndex, sectionPlaceTracker, sectionSize;
            bool gotEvent = false;
            bool gotWaveform = false;
            bool workingConfig = false;
            int loopCount = 1;

            // Both start true, so no e-mail goes out for a reply without an Event label or from a
            // sensor that has no tank.
            bool noNeedAlarmEmail = true;
            bool noNeedWarningEmail = true;
            // Splitting on line breaks, commas, braces and ] leaves tokens such as "Range": 12.5,
            // each holding one label and value; a label that opens an object, such as "Event":,
            // becomes a token of its own.
            char[] delimitersArray = new char[] { '\r', '\n', ',', '{', '}', ']' };

            // result_data is the free slot at ResultQInIndex. Each processed event fills it,
            // advances the index and moves result_data on to the next slot.
            _RESULT_QUEUE result_data = pSensor.ResultQueue[pSensor.ResultQInIndex];

            // The read index is taken and advanced before parsing, wrapping at 36, so a reply that
            // fails is not read again.
            int iBack = sData.CIOutIndex;
            // will need resend if no response

            sData.CIOutIndex++;
            if (sData.CIOutIndex == 36)
            {
                sData.CIOutIndex = 0;
            }

            try
            {
                inStr = sData.JsonCommIn[iBack].DataPacks;

                // A negative CommError or empty text is thrown to the catch below, which returns
                // "CommError n reported in string," with the reply appended.
                if (sData.JsonCommIn[iBack].CommError < 0 || inStr == string.Empty)
                {
                    throw new Exception("CommError " + sData.JsonCommIn[iBack].CommError.ToString());
                }

                loopCount = 1;
                gotEvent = false;
                workingConfig = false;
                i = s = 0;

                // A reply that carries TotalEvents holds several events, one per object, and is
                // parsed one object at a time; any other reply is parsed in a single pass.
                if(inStr.Contains("Event"))
                {
                    gotEvent = true;
                    if (inStr.Contains("TotalEvents"))
                    {
                        // Skipping 13 characters passes the 11 letters of TotalEvents, its closing
                        // quote and the colon. The count runs up to the next comma, so
                        // "TotalEvents": 3, gives 3, since int.Parse allows the leading space.
                        savStr = inStr.Substring(inStr.IndexOf("TotalEvents") + 13);
                        int xp = savStr.IndexOf(",");
                        loopCount = int.Parse(savStr.Substring(0, xp));
                        workingConfig = true;

                    }
                }


            }
            catch (Exception e1)
            {
                savStr = e1.Message + " reported in string,";
                if (inStr != string.Empty)
                    savStr += inStr;
                else
                    savStr += "Unknown return";
                return savStr;
            }

            // Each pass writes one event's values into sData.Data and then, if an event was seen,
            // appends one result record built from those bytes.
            for (; loopCount > 0; loopCount--)
            {

                try
                {
                    if (workingConfig)
                    {
                        // Takes the text from i up to the next closing brace and moves i past it,
                        // so each pass sees one event object.
                        s = inStr.Substring(i).IndexOf("}") + i;
                        words = inStr.Substring(i, s-i).Split(delimitersArray);
                        i = s+1;
                    }
                    else
                    {
                        words = inStr.Split(delimitersArray);
                    }
                    for (j = 0; j < words.Length; j++)
                    {
                        // Tokens without a quoted label, such as bare array elements, are skipped
                        // here.
                        savStr = get_next_section_or_label(words[j], '"');
                        if (savStr == string.Empty)
                            continue;
                        // The row is found by its JSON label. Section headers (DataType 30) matter
                        // only for Event; every other row takes the value after the colon.
                        if ((locIndex = find_text_index(savStr, out sectionSize)) >= 0)
                        {
                            switch (ControlMap[locIndex].DataType)
                            {
                                case 30:
                                    if (savStr == "Event")
                                    {
                                        gotEvent = true;
                                        // Both flags are read from the tank's stored event when
                                        // the Event label appears, before this reply's values are
                                        // queued. An alarm or low-battery e-mail goes out only
                                        // when that stored event was not already in the same
                                        // state.
                                        // A sensor that no tank names has no stored event.
                                        int eventTank = pSensor.get_tankIndex_by_sensorIndex(sData.SensorIndex);
                                        if (eventTank < 0)
                                            break;
                                        noNeedAlarmEmail = pSensor.CServ.MTApp.MTData.SensorEvent[eventTank].EventType == MultiTankApp.EVENT_TYPE_ALARM;
                                        noNeedWarningEmail = pSensor.CServ.MTApp.MTData.SensorEvent[eventTank].BatteryVoltage < pSensor.CServ.MTApp.MTData.TankSetup[sData.TankLink].BatteryThresh;
                                        break;
                                    }
                                    break;


                                default:
                                    wordMinusSection = savStr;

                                    // The value is everything after the first colon, so a time
                                    // such as 1/02:00:00 keeps its own colons.
                                    if ((sectionPlaceTracker = words[j].IndexOf(':', 0)) >= 0)
                                    {
                                        sectionPlaceTracker++;
                                        savStr = words[j].Substring(sectionPlaceTracker);
                                        // An array fills consecutive rows starting at the labelled
                                        // one, so "Threshold_1A": [75, 65, 55, 40] sets
                                        // Threshold_1A through Threshold_1D. The later elements
                                        // are the tokens that follow, and the empty token left by
                                        // ] ends the loop.
                                        if ((x = (savStr.IndexOf('[', 0))) >= 0)
                                        {
                                            x++;
                                            savStr = savStr.Substring(x);
                                            for (; ; )
                                            {
                                                if (savStr == string.Empty)
                                                    break;
                                                savStr = savStr.TrimStart(' ');
                                                // Once WFSampleIndex has been seen in this reply,
                                                // array elements are waveform samples stored as
                                                // bytes at WaveIndex in the WavePing column, not map
                                                // rows. WFSampleIndex must therefore come before the
                                                // data, and WFPingUsed must already have set
                                                // WavePing in this or an earlier reply.
                                                if (gotWaveform)   // swallow them fast
                                                {
                                                    sData.Waveform[WaveIndex++,WavePing-1] = byte.Parse(savStr);
                                                }
                                                else
                                                {
                                                    set_json_value(locIndex, savStr, sData);
                                                }
                                                j++; locIndex++;
                                                savStr = words[j];
                                            }
                                        }
                                        else if((quotedStr = get_next_section_or_label(savStr, '"')) != string.Empty)
                                        {
                                            // A quoted value is stored without its quotes.
                                            set_json_value(locIndex, quotedStr, sData);
                                        }
                                        else
                                        {

                                            // A bare value is stored after its leading spaces are
                                            // dropped. set_json_value's result is not checked, so
                                            // one rejected value does not stop the rest of the
                                            // reply.
                                            savStr = savStr.TrimStart(' ');
                                            set_json_value(locIndex, savStr, sData);
                                        }
                                        // These checks run after the value is stored, so they read
                                        // the new bytes; WFPingUsed picks the sample column for
                                        // data that follows.
                                        if (wordMinusSection == "WFPingUsed")
                                        {
                                            WavePing = sData.Data[get_memory_offset(get_map_index("Waveform Ping Used"))];
                                            sData.PingReturnStatus = 128;
                                        }
                                        if (wordMinusSection == "WFBase")
                                        {
                                            // The base line is kept per ping, at index WavePing-1.
                                            sData.WFBaseLine[WavePing - 1] = sData.Data[get_memory_offset(get_map_index("Base Line"))];
                                            sData.PingReturnStatus = 128;
                                        }
                                        // The sample start and expected total are read from the
                                        // bytes just stored. As fields they carry over to later
                                        // replies, so one waveform may arrive spread over several
                                        // replies.
                                        if (wordMinusSection == "WFSampleIndex")
                                        {
                                            gotWaveform = true;
                                            WaveIndex = BitConverter.ToUInt16(sData.Data, get_memory_offset(get_map_index("Sample Index")));
                                            WaveTotalCount = BitConverter.ToUInt16(sData.Data, get_memory_offset(get_map_index("Sample Count")));
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception e1)
                {
                    savStr = e1.Message + " while processing,";
                    if (inStr != string.Empty)
                        savStr += inStr;
                    else
                        savStr += "Unknown return";
                    return (savStr);
                }

                // Once the samples reach the expected total, the count is saved for that ping and
                // PingReturnStatus changes from 128 to the ping number, for example 2.
                if (gotWaveform)
                {
                    if (WaveIndex >= WaveTotalCount)
                    {
                        sData.WaveformCount[WavePing-1] = WaveTotalCount;
                        // now ready for busy message
                        sData.PingReturnStatus = (byte)(WavePing);
                    }
                }
                else if (gotEvent)
                {
                    try
                    {
                        int location;
                        // Event values are read at fixed distances from Report Type that match the
                        // widths laid out by init_data_dictionary: Event Time +1, Range +5,
                        // Temperature +9, Battery Voltage +13, RSSI +17, ping +18, Status +19,
                        // signal strength +21, history index +22 and record count +24.
                        if ((location = get_memory_offset(get_map_index("Report Type"))) != 0) // we only look at Event in this branch
                        {
                            sData.ReadingCount++;
                            result_data.SensorIndex = sData.SensorIndex;
                            result_data.EventType = sData.Data[location];
                            sData.LastEventType = result_data.EventType;
                            // The device's time plus MMSATZSeconds is counted from 2000-01-01 UTC;
                            // 86400 with a zero offset gives 2000-01-02 00:00.
                            result_data.EventTime = BitConverter.ToInt32(sData.Data, location + 1) + (int)pSensor.CServ.MMSATZSeconds;
                            UInt16 statusWord;
                            DateTime polltime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            polltime = polltime.AddSeconds(result_data.EventTime);
                            sData.LastTime = polltime;
                            result_data.LastTime = polltime;
                            result_data.Range = BitConverter.ToSingle(sData.Data, location + 5);
                            sData.LastRange = result_data.Range;
                            result_data.Temperature = BitConverter.ToSingle(sData.Data, location + 9);
                            sData.fltLastTemperature = result_data.Temperature;
                            result_data.BatteryVoltage = BitConverter.ToSingle(sData.Data, location + 13);
                            sData.fltLastBatteryVolts = result_data.BatteryVoltage;
                            // RSSI is signed, so the byte 0xC4 reads as -60.
                            sbyte stemp = (sbyte)sData.Data[location + 17];
                            sData.LastRSSI = stemp;
                            result_data.RSSI = sData.LastRSSI;
                            sData.LastPingUsed = sData.Data[location + 18];
                            // Bits 4 to 6 of Status give SensorCommType and are cleared from the
                            // kept status, so 0x0125 gives comm type 2 and status 0x0105. Comm
                            // types 2 and 3 make later outgoing messages carry an Action field.
                            statusWord = BitConverter.ToUInt16(sData.Data, location + 19);
                            sData.SensorCommType = (byte)((statusWord >> 4) & 0x07);
                            sData.LastStatus = (UInt16)(statusWord & 0xFF0F);
                            result_data.EventStatus = sData.LastStatus;
                            sData.LastSigStrength = sData.Data[location + 21];

                            sData.HistoryIndex = BitConverter.ToUInt16(sData.Data, location + HIST_EVENT_SIZE);
                            sData.HistoryCount = BitConverter.ToUInt16(sData.Data, location + 24);

                            result_data.TankLink = sData.TankLink;
                            // The result queue wraps after 65 slots.
                            pSensor.ResultQInIndex++;
                            if (pSensor.ResultQInIndex == 65)
                            {
                                pSensor.ResultQInIndex = 0;
                            }
                            result_data = pSensor.ResultQueue[pSensor.ResultQInIndex];
                        }
                    }
                    catch (Exception e1)
                    {
                        savStr = "Event process error " + e1.Message.ToString();
                        return savStr;
                    }
                }
            }
            
            // These checks use the values left by the last pass, so when a reply holds several
            // events only the last one's type and voltage are tested.
            if (gotEvent)
            {
                if (sData.LastEventType == MultiTankApp.EVENT_TYPE_ALARM && pSensor.CServ.MTApp.email != null && !noNeedAlarmEmail)
                {
                    string locTankName;
                    pSensor.get_tank_name_by_sensorname(sData.SensorName, out locTankName);
                    pSensor.CServ.MTApp.email.SendAlarm(sData.SensorName, locTankName);
                }
                if (sData.fltLastBatteryVolts < pSensor.CServ.MTApp.MTData.TankSetup[sData.TankLink].BatteryThresh && pSensor.CServ.MTApp.email != null && !noNeedWarningEmail)
                {
                    string locTankName;
                    pSensor.get_tank_name_by_sensorname(sData.SensorName, out locTankName);
                    pSensor.CServ.MTApp.email.SendWarning(sData.SensorName, locTankName);
                }
 
            }
            // An empty string tells the caller the reply was applied.
            return string.Empty;
        }
        
        /// <summary>
        /// Reads a row's bytes at its offset and formats them with convert_bytes_to_string; that
        /// call's return code is not checked.
        /// </summary>
        private string get_json_value(_SENSOR_SHADOW sData, int mapIndex)
        {
            string locStr = "";
            int os;

            os = get_memory_offset(mapIndex);
            convert_bytes_to_string(sData.Data, os, mapIndex, out locStr);

            return locStr;
        }

        /// <summary>
        /// Builds a write message from the stored values and queues it.
        /// </summary>
        public int build_send_pac(_SENSOR_SHADOW sData, int topicKey, int mapCount, string dataRef)
        {
            int i, mapIndex, jsonIndex;
            string locStr = "";

            // Only topicKey 0 builds a write; any other key queues {"empty":{}}.
            if (topicKey == 0)
            {
                // dataRef lists DataRef names separated by commas, and the first mapCount of them
                // are sent. "Sleep Time,Operating Mode" with mapCount 2 and stored values 3600 and
                // 0 gives {"SleepInterval": 3600,"OpMode": 0}.
                string[] words = dataRef.Split(',');
                // Comm types 2 and 3, taken from the event status bits in parse_rec_pac, get a
                // leading "Action":"Write" field.
                if (sData.SensorCommType == 2 || sData.SensorCommType == 3)
                    locStr = "{\"Action\":\"Write\",";
                else
                    locStr = "{";
                for (i = 0; i < mapCount; i++)
                {
                    if (words[i].Length > 0)
                    {
                        mapIndex = get_map_index(words[i]);
                        locStr = locStr + "\"" + ControlMap[mapIndex].JsonLabel + "\": ";
                        jsonIndex = ControlMap[mapIndex].JsonArraySize;
                        // String values are quoted, and numbers go in exactly as
                        // convert_bytes_to_string formats them.
                        if (ControlMap[mapIndex].DataType == 6) // string type
                        {
                            locStr = locStr + "\"" + get_json_value(sData, mapIndex) + "\"";
                        }
                        else
                        {
                            locStr += get_json_value(sData, mapIndex);
                        }
                        if (i < mapCount - 1)
                            locStr = locStr + ",";
                    }
                }
                locStr += "}";

            }
            else
                locStr = "{\"empty\":{}}";

            queue_data_togo(sData, locStr, topicKey);

            return (0);
        }

        /// <summary>
        /// Places one JSON message in the next outbound slot with its length and a timeout, then
        /// advances the ring index, wrapping at 36.
        /// </summary>
        public int queue_data_togo(_SENSOR_SHADOW sData, string locStr, int topicKey)
        {

            // For comm types 2 and 3 an Action field replaces the opening brace: topic 1 adds
            // "Command" and topics 2 to 4 add "Request", so {"Config":{}} becomes
            // {"Action":"Request","Config":{}}.
            if (sData.SensorCommType == 2 || sData.SensorCommType == 3)
            {
                if (topicKey == 1)
                    locStr = "{\"Action\":\"Command\"," + locStr.Substring(1);
                if (topicKey == 2 || topicKey == 3 || topicKey == 4)
                    locStr = "{\"Action\":\"Request\"," + locStr.Substring(1);
                sData.JsonCommOut[sData.COInIndex].topicKey = 7;
            }
            else
            {
                sData.JsonCommOut[sData.COInIndex].topicKey = topicKey;
            }

            sData.JsonCommOut[sData.COInIndex].DataPacks = locStr;
            sData.JsonCommOut[sData.COInIndex].ByteCount = locStr.Length;
            sData.JsonCommOut[sData.COInIndex].topicKey = topicKey;

            // The inter-message timeout row is read as a uint16 number of seconds and turned into
            // milliseconds.
            int intertime = WaveIndex = BitConverter.ToUInt16(sData.Data, get_memory_offset(get_map_index("Inter-Message Timeout (sec)")));
            intertime *= 1000;

            sData.JsonCommOut[sData.COInIndex].RetryCountDown = 1;
            if (topicKey == 3)
                sData.JsonCommOut[sData.COInIndex].ConnectTimeout = intertime * 3;
            // The config check still matches after the Action prefix. With a 5-second
            // inter-message timeout, a config request gets 15000 ms and any other message 6000 ms.
            if (locStr.Contains("\"Config\":{}"))
            {
                sData.JsonCommOut[sData.COInIndex].ConnectTimeout = intertime * 3;
            }
            else
                sData.JsonCommOut[sData.COInIndex].ConnectTimeout = intertime + 1000;
            sData.JsonCommOut[sData.COInIndex].RetryCountDown = 2;

            sData.COInIndex++;
            if (sData.COInIndex == 36)
            {
                sData.COInIndex = 0;
            }

            return 0;
        }

        /// <summary>
        /// Frame template reused for every history request: address, function 3, start register
        /// high and low, register count high and low, then the CRC high and low.
        /// </summary>
        byte[] HistoryRequest = new byte[] { 0, 0x03, 0x01, 0x04, 0x00, 0x04, 0x00, 0x00 };

        /// <summary>
        /// Splits a history read into frames of at most MAX_EVENTS_PER_PACK events, four registers
        /// each, wrapping to the start of storage at history_size, and queues the frames in the
        /// CommOut ring.
        /// </summary>
        public void build_history_block_req(_SENSOR_SHADOW sData, int locIndex)
        {
            int req_count, req_start, packet_chunk;
            int offset;
            int history_size;
            int read_index = 0;
            int send_count = 0;

            // The request parameters come from sData.Data at locIndex, one byte each: count at +2,
            // start index at +3 and storage size at +4.
            sbyte stemp = (sbyte)sData.Data[locIndex];
            offset = stemp;
            req_count = sData.Data[locIndex + 2];
            req_start = sData.Data[locIndex + 3];
            history_size = sData.Data[locIndex + 4];
            packet_chunk = req_count;
            // Example with count 30, start 240 and size 250. First frame: 30 exceeds 20, but
            // 240+20 reaches 250, so it reads the 10 events up to the end at register 5056 and the
            // start wraps to 0. Second frame: 20 remain and 0+20 is below 250, so it reads 20
            // events from register 4096.
            while (req_count > 0)
            {
                // The register comes from the start before it is advanced; event n begins at 4096
                // + 4n.
                read_index = req_start * 4 + 4096;
                if (req_count > MAX_EVENTS_PER_PACK)
                {
                    if (req_start + MAX_EVENTS_PER_PACK >= history_size)
                    {
                        packet_chunk = history_size - req_start;
                        req_start = 0;
                    }
                    else
                    {
                        packet_chunk = MAX_EVENTS_PER_PACK;
                        req_start += MAX_EVENTS_PER_PACK;
                    }
                }
                else
                {
                    if ((req_start + req_count) >= history_size)
                    {
                        packet_chunk = history_size - req_start;
                        req_start = 0;
                    }
                    else
                    {
                        packet_chunk = req_count;
                        req_start += req_count;
                    }
                }

                // Each event takes four registers, so 20 events ask for 80.
                send_count = packet_chunk * 4;

                // Protocol 2 uses address 0; any other protocol sends the sensor's tag ID.
                if (sData.Protocol == 2)
                {
                    HistoryRequest[0] = 0x00;
                }
                else
                {
                    HistoryRequest[0] = (byte)sData.SensorTAGID;
                }

                HistoryRequest[1] = 0x03;
                HistoryRequest[2] = (byte)(read_index >> 8);
                HistoryRequest[3] = (byte)read_index;
                HistoryRequest[4] = (byte)(send_count >> 8);
                HistoryRequest[5] = (byte)send_count;
                req_count -= packet_chunk;
                // The CRC covers the first six bytes and is stored high byte first.
                UInt16 xCRC = pSensor.calc_CRC(HistoryRequest, 6);

                HistoryRequest[6] = (byte)(xCRC >> 8);
                HistoryRequest[7] = (byte)xCRC;

                // The frame is copied into the slot's own buffer because the template is rebuilt
                // on the next pass.
                Buffer.BlockCopy(HistoryRequest, 0, sData.CommOut[sData.COInIndex].DataPacks, 0, 8);

                sData.CommOut[sData.COInIndex].ByteCount = 8;
                sData.CommOut[sData.COInIndex].RetryCountDown = 1;
                sData.CommOut[sData.COInIndex].TimeOutTime = 1000;
                sData.CommOut[sData.COInIndex].RequestReg = read_index;

                // Shares COInIndex with queue_data_togo, which fills JsonCommOut at the same
                // index.
                sData.COInIndex++;
                if (sData.COInIndex == 36)
                {
                    sData.COInIndex = 0;
                }
            }


        }

        public int get_history_event_size()
        {
            return HIST_EVENT_SIZE;
        }

        /// <summary>
        /// Formats the current Event bytes as one comma-separated log line, or returns the column
        /// header when getHeader is true; any exception returns "Catch " with its message instead.
        /// </summary>
        public string get_event_log_text(_SENSOR_SHADOW sData, int dataIndex, bool getHeader)
        {
            try
            {
                byte tByte;
                int offset;
                string logText;

                if (getHeader)
                    return (   "LogTime,Sensor,Type,EventTime,Range,Temp deg C,Battery V,RSSI,Sensitivty,Error,Ping,History,Diag ");
                offset = get_memory_offset(get_map_index("Report Type"));

                // LogTime is the host's local clock. The event time below is built the same way
                // parse_rec_pac builds it, but shown as time of day only.
                logText = DateTime.Now.ToString("HH\\:mm\\:ss") + ",";
                logText += sData.SensorName + ",";
                tByte = sData.Data[offset];
                logText += tByte.ToString() + ",";

                DateTime polltime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                int x32 = BitConverter.ToInt32(sData.Data, offset + 1) + (int)pSensor.CServ.MMSATZSeconds;
                polltime = polltime.AddSeconds(x32);
                logText += (polltime.ToString("HH\\:mm\\:ss") + ",");

                // Range, temperature and battery voltage are the three floats at +5, +9 and +13.
                logText += BitConverter.ToSingle(sData.Data, offset + 5).ToString() + ",";
                logText += BitConverter.ToSingle(sData.Data, offset + 9).ToString() + ",";
                logText += (BitConverter.ToSingle(sData.Data, offset + 13)).ToString() + ",";

                // RSSI is read as a signed byte, as in parse_rec_pac.
                sbyte stemp = (sbyte)sData.Data[offset + 17];
                logText += stemp.ToString() + ",";

                // The Sensitivty column holds the signal strength byte at +21, Error holds the
                // first Status byte at +19 as two hex digits, and Ping holds the byte at +18.
                tByte = sData.Data[offset + 21];
                logText += tByte.ToString() + ",";
                tByte = sData.Data[offset + 19];
                logText += tByte.ToString("X2") + ",";

                tByte = sData.Data[offset + 18];
                logText += tByte.ToString() + ",";

                // History is the uint16 history index at +22, and Diag is the byte at +26.
                logText += BitConverter.ToUInt16(sData.Data, offset + 22).ToString() + ",";

                tByte = sData.Data[offset + 26];
                logText += tByte.ToString() + ",";

                return (logText);
            }
            catch( Exception e)
            {
                string inStr = e.Message.ToString();
                   return("Catch " + inStr);
            }
        }

    }
}

using System;

namespace MultiTankApp
{
    /// <summary>
    /// Marked Serializable so a sensor record can be written out whole by the binary formatter;
    /// every field type used here must stay serializable for that to keep working.
    /// </summary>
    [Serializable]

    public class WFSensorData
    {
        /// <summary>
        /// Holds the model-specific implementation, so callers reach register maps and packet
        /// building through this record without knowing the concrete sensor class.
        /// </summary>
        public iSensorControl SensorClass;                  // Direct access to the interface for this sensor model
        public int RENMEZARevision;                //RENMEZA Modified Software Protocol Revision
        public string SensorName;                   //This is the configurable and displayed name of the device
        public int SensorType;                      //Numeric ID of Sensor Type, A650Ultallent (12) is default, but range is now 1 to 50, see "All_Sensor_Names" array in Tank_Sensor_List for definitions
        public int SensorIndex;                     //The index enumrotion of all sensors added by user, this is what is saved at PC file and in Logger file for Home Sensor
        /// <summary>
        /// Fixed at 8 bytes as carried in packets and logs; code that copies an ID in must supply
        /// exactly this length or the array is replaced.
        /// </summary>
        public byte[] SensorID = new byte[8];       //86 Bit Binary Array compressed format, as is in packets, exists in logs, and displayed as Base36 encoded, Binary 1, 0, and Binary (Null Data), derrived from IMEI or sEID in Config
        public byte Protocol;                       //Currently 1 for GSM mode, 2 for IRIDIUM mode, as is transmitted in packets.
        public int SensorTAGID;                     //Configurable by user, this the optional scan Tag ID of device, which does not even need to be sent.
        public byte IDType;                         //byte (1 or 0): 1 means use 86BIT Sensor ID to ID Sensor, 0 means use 14bit SensorTagID.
                                                    //string value of IMEI, which may or may not be used, but can be used to alert server about defective SID
        public string SensorIMEI;
        public string SensorOwner;                  //These are configuration items that are read and saved to each Sensor file locally only currently.
        public string SensorGroup;                  //These exact contents are not sent to server, but used in clear_update_flag if needed.
        public float fltLastBatteryVolts;           //Last calculated battery voltage from raw bytes
        public float fltLastTemperature;            // Last Calculated temperatures as device Hardware dependant, used in my A,B,C series temperature algorithm
        public double WFSampleRate;                 //Wave form data Delta-Time, explicitly calculated in BaseControl initClass or by attached devices, will be in config_json in database.
        public float LastRange;                     //Last Waveform Interpreted actual range of the last (slowest) waveform stored in this object
        public DateTime LastTime;                  //Last time as stored in the device, or the PC if explicitely recording old data and cannot trust device.
        public ushort LastStatus;                    // Last device status bits, use composition function Sensor_control.get_device_status_string()
        public byte PingRequest;                     //Sent down in the ping_request command index to notify device which ping is recovered (1 to 4) 
        public byte PingReturnStatus;                //Sent up by the device if a waveform recovery is completed, shows the status of the recovery.
        /// <summary>
        /// First index selects the row: row 0 holds the levels read from the device, rows 1 to 3
        /// hold the locally calculated choices; second index runs 0 to 3.
        /// </summary>
        public byte[,] Treshhold = new byte[4, 4];   //These are Treshold shift control values, which apply to A4440/50/A650 devices uniquely:
                                                     //Treshold[0, 0], [0, 1], [0, 2], [0, 3], are the current hardware shift levels, localized from Treshhold[1->3] below
                                                     //read directly form the device.
                                                     //Treshold[1->3, 0] are three possible shift thresholds for ping1 on the device, which are calculated locally from the
                                                     //drill-string composition of the tank also configured locally.                                                
                                                     // The threshold selections are calculated and set by the PC on the way up, and actively used on the way down when configured.
        public float[,] TreshholdTime = new float[4, 3]; //times of shift threshold, not currently used actively but is configurable from the PC.   
        /// <summary>
        /// These four per-waveform text arrays and the numeric arrays below all use index 0 to 3
        /// for the same waveform slot, so they must stay the same length.
        /// </summary>
        public string[] TXPwrTxt = new string[4];        //the four transmit power level, 1 to 6, supported for all devices: see TXPWR_1 to _6, and DELAYED_TXPWR_6
                                                         // Note: NEVER use level 4, the power amp cannot handle it (old or new hardware both) permanent damage occurs.
        public string[] TXCyclesTxt = new string[4];     //Transmit sine wave count per waveform, configurable values in enumeration (not all are consumer viable)
        public string[] GainSwitchTxt = new string[4];   //Gain setting of the reciever on the Tracer, using the transmit board gain controller, now called the Gain Switch.
                                                         // This only applies to A4440/50 and the A650 series TRACERs.
        public float[] EndofRange = new float[4];        //The waveform times are set by the Tim initializtion sequence and Gain settings, this type enum, this is the end of all waveforms
                                                         // accoring to the A650/A4440 documents, and are formuata driven from the Scottplot package to the RENMEZA documents.
        public int[] WaveformCount = new int[4];        //How many bytes of each waveform were sent in this packet and are currently valid in this object
        public byte[] WFBaseLine = new byte[4];         //Waveform encoding base lines (one per wawveform in effect)
        /// <summary>
        /// Each waveform row is allocated at full size up front, so one record always holds 4 by
        /// 2048 bytes, 8192 bytes, whatever the packet delivered.
        /// </summary>
        public byte[,] Waveform = new byte[4, MAX_WAVEFORM_SIZE];  //The data itself.
        /// <summary>
        /// Constants are static, so this can size the field initialiser above even though it is
        /// declared after it.
        /// </summary>
        public const int MAX_WAVEFORM_SIZE = 2048;      //the maximum point count of any waveform in this horrible soft system.
    }
}

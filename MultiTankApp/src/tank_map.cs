using System;
using System.Linq;
using System.Windows.Forms;

namespace MultiTankApp
{
    /// <summary>
    /// A struct, so copies taken from a list are independent; changing a field of a copy does not
    /// change the stored entry.
    /// </summary>
    public struct TANK_SENSOR_LIST                  //Make a collection of the User configuration for tanks, and sensors. Persistant values, but NOT packed in any files.
    {
        public string TankName;                     //User configurable tank name as identified in a SINGLE instance of this program, not in file.
        public string SensorName;                   //User configurable sensor name as identified in a SINGLE instance of this program.
        public int TankIndex;                       //SINGLE instance list index of tank from above list
        public int SensorType;                      // RENMEZA model number of sensor attached A660 = 12
        public int SensorIndex;                     // SINGLE instance list index of sensor from above list
    }

    /// <summary>
    /// Contract each sensor model implements; callers drive every model through these members, so a
    /// new model must supply all of them.
    /// </summary>
    public interface iSensorControl
    {
        /// <summary>
        /// Takes a map index, not a device register number; get_reg and get_map_index convert
        /// between the two.
        /// </summary>
        CNTRL_MAP fill_map_record(int ndx);             // Get all fields of a sensor register 
        int get_DisplaySize();                  // How many fields are displayed from Device Shadow Array
        int get_ConfigSize();                   // How many fields are configurable? Is < get_TotalMapSize
        int get_total_MapSize();                // How many fields are saved to history, logged to disk and use for perameter of change (< get_DisplaySize)
        /// <summary>
        /// Overloaded on argument type: a string argument looks up by reference name, an int by
        /// register number, so passing a numeric string selects the name lookup.
        /// </summary>
        int get_map_index(string targRef);
        int get_map_contains_index(string targRef);
        int get_map_index(int targReg);
        int get_memory_offset(int index);
        int get_map_index_by_JSON_label(string targRef);
        float get_threshold_value(int locIndex);
        /// <summary>
        /// Takes the shadow record and returns text; the model-specific layout of the received
        /// record is decoded here.
        /// </summary>
        string parse_rec_pac(_SENSOR_SHADOW sData);             // Sensor Dependant!! Should translate record_buf into MappedData array of same length as with types as managed in CNTRL_MAP.cntrl_map_fill_record()
        //override the build_send_pac for each sensor type with parameters sensor data passed by reference, request (READ or WRTE), and sub-command if apropriate.
        int build_send_pac(_SENSOR_SHADOW sData, int reqCnrl, int command, string dataRef);
        void build_history_block_req(_SENSOR_SHADOW sData, int locIndex); // SENSOR DEPENDANT, Change in concrete class   (or bool in connection if not available)
        double get_waveform_timebase();                      // So we know how to set the receive buffer sample time
        int get_initial_request_reg();          // What configuration register to start at (NOT Mapunit Index)
        /// <summary>
        /// Zero tells the caller not to read history yet.
        /// </summary>
        int get_history_event_size();           // Records in the sensor history records in read event, 0 means don't read (yet).
        string get_event_log_text(_SENSOR_SHADOW sData, int dataIndex, bool getHeader);  // Logging (days) history event packets
        int get_data_reg_count(int index);    // Number of data bytes to write in the burst write transfer
        int get_last_config_reg();
        int get_reg(int index);                                          // Look up the Register number by Map index value (or get event record size at the end of the list)
        /// <summary>
        /// whichPing selects the waveform slot; it matches PingRequest, which the device expects as
        /// 1 to 4.
        /// </summary>
        void queue_waveform_req(_SENSOR_SHADOW sData, int whichPing);               // INteraction: Make this room waveform request happen on schedule
        void queue_config_req(_SENSOR_SHADOW sData);
        void queue_history_request(_SENSOR_SHADOW sData, int topicKey, int locCount, int locIndex); //Bring Event Logs form Sensor
        void queue_general_message(_SENSOR_SHADOW sData, int locSleep, int locWake);
        int set_recover_sensor(_SENSOR_SHADOW sData);
        int clear_sensor_status(_SENSOR_SHADOW sData);
        /// <summary>
        /// The return value reports the conversion; the numeric result is also handed back through
        /// workd for callers that need the parsed number.
        /// </summary>
        int convert_string_to_bytes(string value, byte[] destData, int mapIndex, out double workd);     // Convert text to value for TX
        int convert_bytes_to_string(byte[] value, int locOffset, int mapIndex, out string locStr);          // Convert Value to Text for Display
        string get_event_types();       // For the UI string of known events
        int queue_data_togo(_SENSOR_SHADOW sData, string locStr, int topicKey);
        void clear_updateflag(int index);
        int get_sensor_status(byte[] srcData, int whichStat);
    }

}

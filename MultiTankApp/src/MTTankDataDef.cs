/*
 * Holds the tank configuration table and the latest sensor reading for each tank, and moves both
 * between memory and files in the application's startup folder. The constructor loads the text
 * setup file (tank definitions, display selections, poll time, about text) into TankSetup, then
 * loads the binary last-events file into SensorEvent. Both arrays use the same slot index for the
 * same tank, so adding, deleting or reading a tank must touch both together. Each saved reading
 * rewrites the binary file and appends one row to a CSV event log. Unit codes stored per tank
 * choose the conversion factors and unit labels used in the log and by the application.
 */
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace MultiTankApp
{
    [Serializable()]
    public class MTTankDataDef
    {
        /// <summary>
        /// One latest reading per tank slot, filled by save_sensor_event, kept in the same order as
        /// TankSetup and written field by field to the binary last-events file.
        /// </summary>
        public struct SENSOR_EVENT
        {
            /// <summary>
            /// Set to 1 when save_sensor_event stores a reading; reset to 0 when the binary file is
            /// missing at load.
            /// </summary>
            public int EventAvailable;
            public int CommError;
            public int SensorIndex;
            public double Range;
            public double Temperature;
            public double BatteryVoltage;
            public int TargetStrength;
            public double Level;
            public double Volume;
            public double Percent;
            public int RSSI;
            /// <summary>
            /// Persisted through DateTime.ToBinary/FromBinary, so its Kind survives a save and
            /// reload.
            /// </summary>
            public DateTime LastTime;
            /// <summary>
            /// Seconds since 2000-01-01 00:00:00 UTC; update_history_log turns it into the CSV time
            /// column.
            /// </summary>
            public int EventTime;
            public byte EventType;
        }

        /// <summary>
        /// One tank's settings: the first 21 fields come in order from a comma-separated Tank line,
        /// and TankCapacity and TankStatus are computed when the line is parsed.
        /// </summary>
        public struct TANK_DEFS
        {
            public String TankName;
            public String Contents;
            public String SensorName;
            /// <summary>
            /// Level unit code 0, 1 or 2, used to index MeasFactors and to choose in, ft or M.
            /// </summary>
            public Int32 TankMeasrureUnits;
            /// <summary>
            /// Volume unit code 0, 1 or 2, used to index VolFactors and to choose gal, l or SCF.
            /// </summary>
            public Int32 TankVolUnits;
            /// <summary>
            /// Matches TT_VERT_CYLDR, TT_HOZ_CYLDR or TT_RECTANGLE; only TT_RECTANGLE changes the
            /// capacity formula.
            /// </summary>
            public Int32 TankType;
            public double TankDiameterWidth;
            public double TankLengthHeight;
            public double TankDepth;
            public double TankLevelMin;
            public double RangeAtLevelMin;
            public double TankLevelMax;
            public double RangeAtLevelMax;
            public double TankAlarmMin;
            public double TankAlarmMax;
            public Boolean AlarmEnable;
            public double TankWarningMin;
            public double TankWarningMax;
            public Boolean WarningEnable;

            public double BatteryThresh;
            public Int32  AlarmOn;
            /// <summary>
            /// Derived by calculate_tank_capacity in SetTankData and never read from the setup
            /// file.
            /// </summary>
            public double TankCapacity;
            /// <summary>
            /// TS_OK or TS_RANGE_ERROR; SetTankData resets it to TS_OK, and it is written as the
            /// last CSV column.
            /// </summary>
            public Int32  TankStatus;

        }

        public int MaxTanks { get { return MAX_TANKS; } }
        /// <summary>
        /// Fixed size of both TankSetup and SensorEvent; TankCount must stay at or below it or slot
        /// writes throw.
        /// </summary>
        public const int MAX_TANKS = 50;

        /// <summary>
        /// Only slots 0 to TankCount-1 hold live tanks.
        /// </summary>
        public TANK_DEFS[] TankSetup = new TANK_DEFS[MAX_TANKS];
        public String AboutStr {get; set;}
     

        /// <summary>
        /// Three values loaded from the DC1, DC2 and DC3 setup lines and written back in the same
        /// order.
        /// </summary>
        public int[] DisplaySel = new int[3];        
        public int TankCount { get; set; }
        public int PollTime { get; set; }

        /// <summary>
        /// Parallel to TankSetup: SensorEvent[i] is the last reading for TankSetup[i].
        /// </summary>
        public SENSOR_EVENT[] SensorEvent = new SENSOR_EVENT[MAX_TANKS];
        public int TotalSensorCount;
        /// <summary>
        /// Working copy that SetTempTank fills from one TankSetup slot.
        /// </summary>
        public TANK_DEFS TempTank;

        public bool MTDataStartError;

        /// <summary>
        /// read_app_setup must run first because read_sensor_events relies on TankCount when it
        /// builds a fresh events file.
        /// </summary>
        public MTTankDataDef(MultiTankApp locClass)
        {
            MTApp = locClass;
            read_app_setup();
            read_sensor_events();
        }

        /// <summary>
        /// Parses one Tank line body into slot index, for example "T1,Water,S1,1,0,2,10,20,30,..."
        /// gives feet, gallons and a rectangle of 10 by 20 by 30.
        /// </summary>
        public void SetTankData(int index, String tankdata)
        {
            // A plain comma split with no quoting, so a name containing a comma shifts every later
            // field, and fewer than 21 fields makes an indexing exception that read_app_setup
            // catches.
            string[] cB = tankdata.Split(',');

            // Name and contents are trimmed; SensorName is stored exactly as split.
            TankSetup[index].TankName = cB[0].Trim();
            TankSetup[index].Contents = cB[1].Trim();
            TankSetup[index].SensorName = cB[2];

            TankSetup[index].TankMeasrureUnits = Int32.Parse(cB[3]);
            TankSetup[index].TankVolUnits = Int32.Parse(cB[4]);

            TankSetup[index].TankType = Int32.Parse(cB[5]);

            TankSetup[index].TankDiameterWidth = Double.Parse(cB[6], CultureInfo.InvariantCulture);
            TankSetup[index].TankLengthHeight = Double.Parse(cB[7], CultureInfo.InvariantCulture);
            TankSetup[index].TankDepth = Double.Parse(cB[8], CultureInfo.InvariantCulture);
            TankSetup[index].TankLevelMin = Double.Parse(cB[9], CultureInfo.InvariantCulture);
            TankSetup[index].RangeAtLevelMin = Double.Parse(cB[10], CultureInfo.InvariantCulture);
            TankSetup[index].TankLevelMax = Double.Parse(cB[11], CultureInfo.InvariantCulture);
            TankSetup[index].RangeAtLevelMax = Double.Parse(cB[12], CultureInfo.InvariantCulture);
            TankSetup[index].TankAlarmMin = Double.Parse(cB[13], CultureInfo.InvariantCulture);
            TankSetup[index].TankAlarmMax = Double.Parse(cB[14], CultureInfo.InvariantCulture);
            // Boolean.Parse accepts "True"/"False" in any case, which is what write_app_setup
            // produces.
            TankSetup[index].AlarmEnable = Boolean.Parse(cB[15]);
            TankSetup[index].TankWarningMin = Double.Parse(cB[16], CultureInfo.InvariantCulture);
            TankSetup[index].TankWarningMax = Double.Parse(cB[17], CultureInfo.InvariantCulture);
            TankSetup[index].WarningEnable = Boolean.Parse(cB[18]);
            TankSetup[index].BatteryThresh = Double.Parse(cB[19], CultureInfo.InvariantCulture);
            TankSetup[index].AlarmOn = Int32.Parse(cB[20]);            
            // Capacity is recomputed on every parse, so changing dimensions means calling
            // SetTankData again.
            TankSetup[index].TankCapacity = calculate_tank_capacity(TankSetup[index].TankDiameterWidth,
                                                                        TankSetup[index].TankLengthHeight,
                                                                        TankSetup[index].TankDepth,
                                                                        TankSetup[index].TankType);
            TankSetup[index].TankStatus = TS_OK;
        }


        /// <summary>
        /// Removes a tank by moving every later slot in both arrays down by one, e.g. with
        /// TankCount 4 and index 1, slots 2 and 3 move into 1 and 2 while slot 3 keeps its old
        /// values.
        /// </summary>
        public void delete_tank(int index)
        {
            for (int i = index; i < (TankCount - 1); i++)
            {
                TankSetup[i].TankName = TankSetup[i + 1].TankName.Trim();
                TankSetup[i].Contents = TankSetup[i + 1].Contents.Trim();
                TankSetup[i].SensorName = TankSetup[i + 1].SensorName;
                TankSetup[i].TankMeasrureUnits = TankSetup[i + 1].TankMeasrureUnits;
                TankSetup[i].TankVolUnits = TankSetup[i + 1].TankVolUnits;
                TankSetup[i].TankType = TankSetup[i + 1].TankType;
                TankSetup[i].TankDiameterWidth = TankSetup[i + 1].TankDiameterWidth;
                TankSetup[i].TankLengthHeight = TankSetup[i + 1].TankLengthHeight;
                TankSetup[i].TankDepth = TankSetup[i + 1].TankDepth;
                TankSetup[i].TankLevelMin = TankSetup[i + 1].TankLevelMin;
                TankSetup[i].RangeAtLevelMin = TankSetup[i + 1].RangeAtLevelMin;
                TankSetup[i].TankLevelMax = TankSetup[i + 1].TankLevelMax;
                TankSetup[i].RangeAtLevelMax = TankSetup[i + 1].RangeAtLevelMax;
                TankSetup[i].TankAlarmMin = TankSetup[i + 1].TankAlarmMin;
                TankSetup[i].TankAlarmMax = TankSetup[i + 1].TankAlarmMax;
                TankSetup[i].AlarmEnable = TankSetup[i + 1].AlarmEnable;
                TankSetup[i].TankWarningMin = TankSetup[i + 1].TankWarningMin;
                TankSetup[i].TankWarningMax = TankSetup[i + 1].TankWarningMax;
                TankSetup[i].WarningEnable = TankSetup[i + 1].WarningEnable;
                TankSetup[i].BatteryThresh = TankSetup[i + 1].BatteryThresh;
                TankSetup[i].AlarmOn = TankSetup[i + 1].AlarmOn;
                TankSetup[i].TankCapacity = TankSetup[i + 1].TankCapacity;
                TankSetup[i].TankStatus = TankSetup[i + 1].TankStatus;
            }

            // The readings are moved with the same indexes so each reading stays paired with its
            // tank definition.
            for (int i = index; i < (TankCount - 1); i++)
            {
                SensorEvent[i].EventAvailable = SensorEvent[i + 1].EventAvailable;
                SensorEvent[i].Range = SensorEvent[i + 1].Range;
                SensorEvent[i].LastTime = SensorEvent[i + 1].LastTime;
                SensorEvent[i].EventTime = SensorEvent[i + 1].EventTime;                     
                SensorEvent[i].BatteryVoltage = SensorEvent[i + 1].BatteryVoltage;
                SensorEvent[i].Temperature = SensorEvent[i + 1].Temperature;
                SensorEvent[i].RSSI = SensorEvent[i + 1].RSSI;
                SensorEvent[i].TargetStrength = SensorEvent[i + 1].TargetStrength;
                SensorEvent[i].EventType = SensorEvent[i + 1].EventType;
                SensorEvent[i].SensorIndex = SensorEvent[i + 1].SensorIndex;
                SensorEvent[i].CommError = SensorEvent[i + 1].CommError;
                SensorEvent[i].Level = SensorEvent[i + 1].Level;
                SensorEvent[i].Volume = SensorEvent[i + 1].Volume;
                SensorEvent[i].Percent = SensorEvent[i + 1].Percent;                
            }



            // Rewrites the binary events file from the shifted SensorEvent array.
            write_sensor_events();
        }

        /// <summary>
        /// Copies the numeric settings of one tank, but not its name, contents, sensor name or
        /// enable flags, into TempTank.
        /// </summary>
        public void SetTempTank(int index)
        {
            this.TempTank.TankMeasrureUnits = this.TankSetup[index].TankMeasrureUnits;
            this.TempTank.TankVolUnits = this.TankSetup[index].TankVolUnits;
            this.TempTank.TankType = this.TankSetup[index].TankType;
            this.TempTank.TankDiameterWidth = this.TankSetup[index].TankDiameterWidth;
            this.TempTank.TankLengthHeight = this.TankSetup[index].TankLengthHeight;
            this.TempTank.TankDepth = this.TankSetup[index].TankDepth;
            this.TempTank.TankLevelMin = this.TankSetup[index].TankLevelMin;
            this.TempTank.RangeAtLevelMin = this.TankSetup[index].RangeAtLevelMin;
            this.TempTank.TankLevelMax = this.TankSetup[index].TankLevelMax;
            this.TempTank.RangeAtLevelMax = this.TankSetup[index].RangeAtLevelMax;
            this.TempTank.TankAlarmMin = this.TankSetup[index].TankAlarmMin;
            this.TempTank.TankAlarmMax = this.TankSetup[index].TankAlarmMax;
            this.TempTank.TankWarningMin = this.TankSetup[index].TankWarningMin;
            this.TempTank.TankWarningMax = this.TankSetup[index].TankWarningMax;
            this.TempTank.TankStatus = this.TankSetup[index].TankStatus;

            // The unit codes index the factor arrays directly, so a code outside 0 to 2 throws
            // here.
            MTApp.MFactor = MeasFactors[this.TempTank.TankMeasrureUnits];
            MTApp.VFactor = VolFactors[this.TempTank.TankVolUnits];
        }

        /// <summary>
        /// Resets the tank count, sets a 10 poll time and builds the default multi-line about text
        /// ending with an EndAbout line.
        /// </summary>
        public void set_app_defaults()
        {
            TankCount = 0;
            PollTime = 10;
 
            String LocAboutStr = "About:" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "Syrifen Multi-Sensor Application" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "Syrifen Products Corporation" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "100 Sample Rd, Springfield, ST 00000" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "www.tankmonitor.example" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "Technical Support" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "    555-0100" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "    support@tankmonitor.example" + Environment.NewLine;
            LocAboutStr = LocAboutStr + "EndAbout:" + Environment.NewLine;
            AboutStr = LocAboutStr;
        }

        /// <summary>
        /// Returns volume in the cube of whatever unit the dimensions are in; a rectangle uses all
        /// three dimensions, any other type uses a circular section and ignores depth.
        /// </summary>
        public double calculate_tank_capacity(double dia_width, double len_height, double depth, int tankType)
        {
            double cap;

            if (tankType == TT_RECTANGLE)
            {
                // Example: 10 by 30 by 20 gives 6000.
                cap = dia_width * depth * len_height;
                
            }

            else
            {
                // Diameter halved to a radius, then radius squared times pi times length: diameter
                // 10, length 100 gives 25 × π × 100 ≈ 7853.98.
                cap = dia_width / 2;
                cap = Math.Pow(cap, 2) * Math.PI * len_height;                 
            }

            return cap;
        }

        /// <summary>
        /// Reads the setup text file as lines of "Key:value", returning true only if the whole file
        /// was processed without an exception.
        /// </summary>
        public bool read_app_setup()
        {
            TextReader fptr = null;
            string[] switches;
            int copyPtr;
            int i;

            // PollTime and the About text start from their defaults, which the file may replace.
            set_app_defaults();
            // Tanks are always rebuilt from the file, so slots are refilled starting at 0.
            TankCount = 0;

            try 
            {
                fptr = new StreamReader(Application.StartupPath + "\\MTDataSetup.txt");

                 // Splitting on both CR and LF leaves an empty entry between the two characters of
                 // each CRLF pair, which the next check skips.
                 string[] splitarray = fptr.ReadToEnd().Split(new char[] { '\r', '\n' });

                for (copyPtr = 0; copyPtr < splitarray.Length; copyPtr++)
                {
                    // Blank lines and lines starting with "//" are ignored.
                    if ((splitarray[copyPtr] != "") && !splitarray[copyPtr].StartsWith("//"))
                    {
                        {
                            String tstr;
                            
                            // Splitting on ':' keeps only the text up to the next colon in
                            // switches[1].
                            switches = splitarray[copyPtr].Split(':');

                            tstr = switches[0];
                            switch (tstr)
                            {
                                case "PollTime":

                                    PollTime = int.Parse(switches[1]);
                                    break;

                                case "Tank":
                                    // Each Tank line fills the next free slot, so tank order on
                                    // disk is slot order in memory.
                                    SetTankData(TankCount, switches[1]);
                                    TankCount++;
                                    break;

                                // Collects following non-empty lines verbatim until one containing
                                // "EndAbout", or to the end of the file if none does.
                                case "About":

                                    AboutStr = "";
                                    i = copyPtr + 1;
                                    while (i < (splitarray.Length))
                                    {
                                        if (splitarray[i] != "")
                                        {
                                            if (splitarray[i].Contains("EndAbout"))
                                            {
                                                break;
                                            }

                                            AboutStr = AboutStr + splitarray[i] + Environment.NewLine;
                                        }
                                        i++;
                                    }

                                    // Setting copyPtr to the EndAbout line lets the for loop's
                                    // increment step past it instead of reading it as a key.
                                    copyPtr = i;                                    
                                    break;

                                case "DC1":

                                    DisplaySel[0] = int.Parse(switches[1]);
                                   break;

                                case "DC2":
                                    DisplaySel[1] = int.Parse(switches[1]);
                                    break;

                                case "DC3":
                                    DisplaySel[2] = int.Parse(switches[1]);
                                    break;
                            }


                        }
                    }
                }
                fptr.Close();

                return true;            
            }
            
            
            catch (Exception)
            {
                // A parse or file error lands here; tanks already parsed are kept.
                if (fptr != null)
                    fptr.Close();
 
                // With no tank read, defaults are installed and the setup file is rewritten with
                // them; otherwise only the partial load is reported.
                if (TankCount == 0)
                {
                    MessageBox.Show("Site Host File Error - Setting Default Tank Data", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    set_setup_defaults();                    
                }

                else
                {
                    MessageBox.Show("Site Host File Error - Partial read complete", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }
        }


        /// <summary>
        /// Rewrites the whole setup file from memory and returns false on any exception.
        /// </summary>
        public bool write_app_setup()
        {
            TextWriter fptr = null;
                        
            try
            {
                // append false truncates the existing file.
                fptr = new StreamWriter(Application.StartupPath + "\\MTDataSetup.txt", false);                

                // Only the DC and Tank lines are written, so on the next load PollTime and the
                // about text come from whatever set_app_defaults supplies.
                fptr.WriteLine("DC1:" + DisplaySel[0].ToString());
                fptr.WriteLine("DC2:" + DisplaySel[1].ToString());
                fptr.WriteLine("DC3:" + DisplaySel[2].ToString());

                for (UInt16 i = 0; i < TankCount; i++)
                {                    
                    // Fields are written in exactly the order SetTankData reads them, with doubles
                    // in invariant culture so the decimal point matches the parser.
                    fptr.WriteLine("Tank:" + TankSetup[i].TankName + "," + TankSetup[i].Contents + "," + TankSetup[i].SensorName + "," +
                                    TankSetup[i].TankMeasrureUnits.ToString() + "," +
                                    TankSetup[i].TankVolUnits.ToString() + "," +
                                    TankSetup[i].TankType.ToString() + "," +
                                    TankSetup[i].TankDiameterWidth.ToString(CultureInfo.InvariantCulture) + "," + TankSetup[i].TankLengthHeight.ToString(CultureInfo.InvariantCulture) + "," +
                                    TankSetup[i].TankDepth.ToString(CultureInfo.InvariantCulture) + "," + TankSetup[i].TankLevelMin.ToString(CultureInfo.InvariantCulture) + "," +
                                    TankSetup[i].RangeAtLevelMin.ToString(CultureInfo.InvariantCulture) + "," + TankSetup[i].TankLevelMax.ToString(CultureInfo.InvariantCulture) + "," +
                                    TankSetup[i].RangeAtLevelMax.ToString(CultureInfo.InvariantCulture) + "," + TankSetup[i].TankAlarmMin.ToString(CultureInfo.InvariantCulture) + "," +
                                    TankSetup[i].TankAlarmMax.ToString(CultureInfo.InvariantCulture) + "," + TankSetup[i].AlarmEnable.ToString() + "," +
                                    TankSetup[i].TankWarningMin.ToString(CultureInfo.InvariantCulture) + "," + TankSetup[i].TankWarningMax.ToString(CultureInfo.InvariantCulture) + "," +
                                    TankSetup[i].WarningEnable.ToString() + "," + TankSetup[i].BatteryThresh.ToString(CultureInfo.InvariantCulture) + "," +
                                    TankSetup[i].AlarmOn.ToString());
                }
                fptr.Close();

                return true;

            }
            
            catch
            {
                if (fptr != null)
                  fptr.Close();
                return false;
            }
        }

        /// <summary>
        /// Builds a one-tank default setup and saves it.
        /// </summary>
        public void set_setup_defaults()
        {
            set_app_defaults();

            DisplaySel[0] = 0;
            DisplaySel[1] = 1;
            DisplaySel[2] = 2;
            // Type 0 with diameter 10 and height 100 gives a capacity of about 7853.98 in the
            // setup's cube units.
            SetTankData(0 ,"Default, , ,0,0,0,10,100,0,0,100,100,0,0,100,False,0,100,False,3.8,0");

            TankCount = 1;
            // Persisting here means the next start finds a readable setup file.
            write_app_setup();
        }

        public const int TT_VERT_CYLDR = 0;
        public const int TT_HOZ_CYLDR = 1;
        public const int TT_RECTANGLE = 2;

        public const int TS_OK = 0;
        public const int TS_RANGE_ERROR = 1;

        /// <summary>
        /// Multipliers per level unit code, read by SetTempTank into the application's MFactor.
        /// </summary>
        private double[] MeasFactors = { 1.0, 0.08333333333333333, 0.0254000000259080 };     // Inches or Feet or Meters
        /// <summary>
        /// Multipliers per volume unit code, read by SetTempTank into the application's VFactor.
        /// </summary>
        private double[] VolFactors =  { 0.0043290    , 0.0163871     , 0.0005787049750289351 };        // Gallons or Liters or Cubic feet per cubic inch
        
        /// <summary>
        /// Converts a level given in inches to the tank's chosen level unit; a code other than 0 to
        /// 2 returns 0.
        /// </summary>
        public double apply_measr_units_comvert(int tLink, double value)
        {
            double retVal = 0;
          
            switch (TankSetup[tLink].TankMeasrureUnits)
            {
                // Level
                case 0:
                    retVal = value;
                    break;
                case 1:
                    // Example: 120 inches becomes 10 feet.
                    retVal = value / 12;
                    break;
                case 2:
                    // Dividing by inches per meter gives meters: 39.37 inches becomes about 1.0.
                    retVal = value / 39.37007870;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Converts a volume given in cubic inches to the tank's chosen volume unit; a code other
        /// than 0 to 2 returns 0.
        /// </summary>
        public double apply_volume_units_comvert(int tLink, double value)
        {
            double retVal = 0;
            switch (TankSetup[tLink].TankVolUnits)
            {
                // Volume
                case 0:
                    // Example: 1000 cubic inches gives about 4.33 gallons.
                    retVal = value * 0.00432900433;          // Gall
                    break;
                case 1:
                    retVal = value * 0.0163871;         // Liters
                    break;
                case 2:
                    retVal = value * 0.0005787049750289351;        // Cubic feet   
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Builds the level and volume label pair, e.g. feet and liters gives "ft / l"; an unknown
        /// code adds nothing for its half.
        /// </summary>
        public string get_units_text(int tLink)
        {
            string retStr = "";

            switch (TankSetup[tLink].TankMeasrureUnits)
            {
                // Level
                case 0:
                    retStr = "in";
                    break;
                case 1:
                    retStr = "ft";
                    break;
                case 2:
                    retStr = "M";
                    break;
            }

            switch (TankSetup[tLink].TankVolUnits)
            {
                // Volume
                case 0:
                    retStr += " / gal";
                    break;
                case 1:
                    retStr += " / l";
                    break;
                case 2:
                    retStr += " / SCF";
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Stores one new reading for tank slot tIndex, where locData holds level, volume and
        /// percent in that order.
        /// </summary>
        public void save_sensor_event(int tIndex, _RESULT_QUEUE copySrc, double[] locData)
        {
            SensorEvent[tIndex].EventAvailable = 1;
            SensorEvent[tIndex].Range = copySrc.Range;
            SensorEvent[tIndex].LastTime = copySrc.LastTime;
            SensorEvent[tIndex].EventTime = copySrc.EventTime;
      
            SensorEvent[tIndex].BatteryVoltage = copySrc.BatteryVoltage;
            SensorEvent[tIndex].Temperature = copySrc.Temperature;
            SensorEvent[tIndex].RSSI = copySrc.RSSI;
            SensorEvent[tIndex].TargetStrength = copySrc.TargetStrength;
            SensorEvent[tIndex].SensorIndex = copySrc.SensorIndex;
            SensorEvent[tIndex].CommError = copySrc.CommError;
            SensorEvent[tIndex].EventType = copySrc.EventType;

            SensorEvent[tIndex].Level = locData[0];
            SensorEvent[tIndex].Volume = locData[1];
            SensorEvent[tIndex].Percent = locData[2];

            // The binary file is rewritten before the log row is appended, so the last reading is
            // kept even if logging fails.
            write_sensor_events();

             update_history_log(tIndex);
        }

        /// <summary>
        /// Appends one CSV row for the tank's latest reading, falling back to a temp CSV when the
        /// log is held open elsewhere, and returns true only if the row reached the main log.
        /// </summary>
        private bool update_history_log(int tIndex)
        {
            bool retVal = false;
          
            int tokenError = 0;

            bool firstIndex = false;
            
            string textToGo;
            string FPath;

            FPath = Application.StartupPath + "\\RENMEZA_Events.csv";
            string tempFPath = Application.StartupPath + "\\TEMP_Events.csv";
            TextWriter fptr = null;
            TextReader fptr1 = null;
            string readTextToGo;

            DateTime LocDate;
            
            // EventTime counts seconds from this epoch, e.g. 86400 gives "01/02/00 00:00:00".
            LocDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            LocDate = LocDate.AddSeconds(SensorEvent[tIndex].EventTime);

            // Level and range are converted with the level unit, volume with the volume unit; the
            // "#.00" format prints zero as ".00".
            textToGo = LocDate.ToString("MM/dd/yy HH:mm:ss") + "," +            // Time 
                        TankSetup[tIndex].TankName + "," +                          // Tank name
                        apply_measr_units_comvert(tIndex, SensorEvent[tIndex].Level).ToString("#.00") + "," +     //Level
                        apply_volume_units_comvert(tIndex, SensorEvent[tIndex].Volume).ToString("#.00") + "," +     // Volume
                        SensorEvent[tIndex].Percent.ToString("#.00") + "," +                        // Percent
                        get_units_text(tIndex) + "," +                              // Units
                        MTApp.CommServ.SensorData.SData[SensorEvent[tIndex].SensorIndex].SensorName + "," +    // Sensor Name
                        apply_measr_units_comvert(tIndex, SensorEvent[tIndex].Range).ToString("#.00") + "," +       // Raw range value
                        SensorEvent[tIndex].BatteryVoltage.ToString("#.00") + "," +             // Battery Voltage
                        SensorEvent[tIndex].Temperature.ToString("#.00") + "," +               // Temperature 
                        SensorEvent[tIndex].RSSI.ToString() + "," +                              // Signal Strength                       
                        TankSetup[tIndex].TankStatus.ToString();                              // Tank Status (OK, or RangeError);


            try
            {
                // A new log starts with the column header, and HeaderCount starts its countdown to
                // the next repeated header.
                if (!System.IO.File.Exists(FPath))
                {
                    fptr = new StreamWriter(@FPath, true);                    
                    readTextToGo = "Time,Tank,Level,Volume,% Full,Units,Sensor,Range,Bat Volt,Temp,RSSI,TStatus";
                    fptr.WriteLine(readTextToGo);
                    HeaderCount = 25;
                }

                else
                {
                     fptr = new StreamWriter(@FPath, true);
                }
            }

            catch (IOException readExcept)
            {
                // When the log is locked by another process the row is appended to the temp CSV
                // instead and the user is asked to close the log.
                if (fptr != null)
                    fptr.Close();

                if (readExcept.Message.Contains("used by another"))
                {
                    System.IO.StreamWriter fptrTemp = new StreamWriter(tempFPath, true);
                    fptrTemp.WriteLine(textToGo);
                    fptrTemp.Close();                    
                    MTApp.CommServ.PopUps.popup_dialog("RENMEZA Event Log file is open, Please close the file", "Event File Error", 3000, true);
                }

                else
                {
                    MTApp.CommServ.PopUps.popup_dialog("RENMEZA Event Log File Error", "Event File Error", 3000, true);
                }

                return false;
            }

            try
            {
                // Rows parked in the temp CSV while the log was locked are copied into the log
                // ahead of the new row, then the temp file is deleted.
                if (System.IO.File.Exists(tempFPath))
                {
                    fptr1 = new StreamReader(tempFPath);

                    while ((readTextToGo = fptr1.ReadLine()) != null)
                    {
                        fptr.WriteLine(readTextToGo);
                    }

                    fptr1.Close();

                    System.IO.File.Delete(tempFPath);
                }
            }

            catch (IOException)
            {
                if (fptr != null)
                    fptr.Close();

                if (fptr1 != null)
                    fptr1.Close();

                MTApp.CommServ.PopUps.popup_dialog("File Create Error", "Event Temp file ERROR", 3000, true);
                return false;
            }

            try
            {
                // After a header HeaderCount is 25, so the 25th later call drops it to 0 and
                // writes the header again; when the log already existed at start the field is 0,
                // so the first row also gets a header.
                if ((--HeaderCount <= 0) || (firstIndex && (tokenError == 0)))
                {
                    readTextToGo = "Time,Tank,Level,Volume,% Full,Units,Sensor,Range,Bat Volt,Temp,RSSI,TStatus";
                    fptr.WriteLine(readTextToGo);
                    HeaderCount = 25;
                }

                fptr.WriteLine(textToGo);

                fptr.Close();
                retVal = true;
            }
            
            catch (IOException readExcept)
            {
                // A write failure closes both files and reports a lock or other error; the row is
                // not saved in this case.
                if (fptr != null)
                    fptr.Close();

                if (fptr1 != null)
                    fptr1.Close();

                if ((tokenError == 0) && (readExcept.Message.Contains("used by another")))
                {
                    tokenError++;
                    FPath = tempFPath;
                    MTApp.CommServ.PopUps.popup_dialog("RENMEZA Event Log file is open, Please close the file", "Event File Error", 3000, true);
                }

                else
                {
                    MTApp.CommServ.PopUps.popup_dialog("RENMEZA Event File Error", "Event File Error", 3000, true);
                }

                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Rewrites the binary last-events file: a 32-byte header holding TankCount, then one
        /// 81-byte record per tank in slot order.
        /// </summary>
        public bool write_sensor_events()
        {
            bool retVal = true;

            string FPath = Application.StartupPath + "\\Gizmo_Last_Events.dat";
            int i, j;
          
            const int HEADER_SIZE = 32;
            byte[] writeBuff = new byte[HEADER_SIZE];

            using (BinaryWriter fwriter = new BinaryWriter(File.Open(FPath, FileMode.Create)))
            {
                try
                {
                    // Four bytes of count plus 28 zero bytes make the 32-byte header that
                    // read_sensor_events skips.
                    fwriter.Write(TankCount);                   

                    for (j = 0; j < HEADER_SIZE; j++)
                        writeBuff[j] = 0;

                    fwriter.Write(writeBuff, 0, 28);


                    for (i = 0; i < TankCount; i++)
                    {
                        // Record order and types must match the reads in read_sensor_events
                        // exactly, since records carry no field markers.
                        fwriter.Write(SensorEvent[i].EventAvailable);
                        fwriter.Write(SensorEvent[i].Range);
                        fwriter.Write(SensorEvent[i].BatteryVoltage);
                        fwriter.Write(SensorEvent[i].Temperature);
                        fwriter.Write(SensorEvent[i].RSSI);
                        fwriter.Write(SensorEvent[i].TargetStrength);
                        fwriter.Write(SensorEvent[i].SensorIndex);
                        fwriter.Write(SensorEvent[i].CommError);
                        fwriter.Write(SensorEvent[i].Level);
                        fwriter.Write(SensorEvent[i].Volume);
                        fwriter.Write(SensorEvent[i].Percent);
                        fwriter.Write(SensorEvent[i].EventTime);
                        fwriter.Write(SensorEvent[i].EventType);

                        // Stored as a 64-bit ToBinary value so the date and its Kind round-trip.
                        Int64 tempVal =  SensorEvent[i].LastTime.ToBinary();
                      
                        fwriter.Write(tempVal);
                    }
                }

                catch
                {

                }

                finally
                {
                    fwriter.Close();
                }
            }

            return retVal;
        }

        const int EVENT_FILE_HEADER_SIZE = 32;
        
        /// <summary>
        /// Loads readings from the binary file and returns the record count, or -1 when the file is
        /// missing or a read fails.
        /// </summary>
        public int read_sensor_events()
        {
            int retVal = -1;
            
            string FPath = Application.StartupPath + "\\Gizmo_Last_Events.dat";            
            int i;
            int read_count = 0;

            read_count = 0;

            if ( System.IO.File.Exists(FPath))
            {
                using (BinaryReader fread = new BinaryReader(File.Open(FPath, FileMode.Open)))
                {
                    try
                    {
                        // The count in the header, not TankCount, decides how many records are
                        // read.
                        read_count = fread.ReadInt32();
                        fread.ReadBytes(28);
                        
                        for (i = 0; i < read_count; i++)
                        {
                            // Reads fields in the same order and widths as write_sensor_events
                            // writes them.
                            SensorEvent[i].EventAvailable = fread.ReadInt32();
                            SensorEvent[i].Range = fread.ReadDouble();
                            SensorEvent[i].BatteryVoltage = fread.ReadDouble();
                            SensorEvent[i].Temperature = fread.ReadDouble();
                            SensorEvent[i].RSSI = fread.ReadInt32();
                            SensorEvent[i].TargetStrength = fread.ReadInt32();
                            SensorEvent[i].SensorIndex = fread.ReadInt32();
                            SensorEvent[i].CommError = fread.ReadInt32();
                            SensorEvent[i].Level = fread.ReadDouble();
                            SensorEvent[i].Volume = fread.ReadDouble();
                            SensorEvent[i].Percent = fread.ReadDouble();
                            SensorEvent[i].EventTime = fread.ReadInt32();
                            SensorEvent[i].EventType = fread.ReadByte();

                            Int64 tvalInt64 = fread.ReadInt64();                           
                            SensorEvent[i].LastTime = DateTime.FromBinary(tvalInt64);                                                   
                        }

                        fread.Close();
                        retVal = read_count;
                    }

                    catch
                    {
                        if (fread != null)
                        {
                            fread.Close();
                        }

                        retVal = -1;
                    }
                }
            }

            else
            {
                // With no file, live slots are zeroed and a fresh file is written so later loads
                // find one.
                for (i = 0; i < TankCount; i++)
                {
                    SensorEvent[i].EventAvailable = 0;
                    SensorEvent[i].Range = 0;
                    SensorEvent[i].EventTime = 0;
                    SensorEvent[i].LastTime = DateTime.MinValue;
 
                    SensorEvent[i].BatteryVoltage = 0;
                    SensorEvent[i].Temperature = 0;
                    SensorEvent[i].RSSI = 0;
                    SensorEvent[i].TargetStrength = 0;
                    SensorEvent[i].EventType = 0;
                    SensorEvent[i].SensorIndex = 0;
                    SensorEvent[i].CommError = 0;
                    SensorEvent[i].Level = 0;
                    SensorEvent[i].Volume = 0;
                    SensorEvent[i].Percent = 0;                    
                }

                write_sensor_events();
            }

            return retVal;
        }

        /// <summary>
        /// Countdown of rows until update_history_log repeats the CSV header.
        /// </summary>
        int HeaderCount;

        private MultiTankApp MTApp;

       /// <summary>
       /// Appends text to a per-day log named after fileName and today's date, e.g. "Comm
       /// 031524.txt", ignoring IO errors.
       /// </summary>
       public void write_commlog(string fileName, string textToGo)
       {
           TextWriter fptr = null;

           string FPath = Application.StartupPath + "\\" + fileName + " " + DateTime.Now.ToString("MMddyy") + ".txt";
           string[] sendToken;

           int i;

           try
           {
               // Splitting on CR and removing LF means a trailing CRLF leaves an empty piece that
               // still gets its own time-stamped line.
               sendToken = textToGo.Split('\r');

               fptr = new StreamWriter(@FPath, true);
               for ( i = 0; i < sendToken.Length; i++)
               {
                   // Each piece is written as "HH:mm:ss -- text", e.g. "A\r\nB" gives two lines
                   // with the same time stamp.
                   FPath = DateTime.Now.ToString("HH:mm:ss") + " -- " + sendToken[i].Replace("\n", "");
                   fptr.WriteLine(FPath);
               }
           }

           catch (IOException)
           {

           }

           finally
           {
               if (fptr != null)
                   fptr.Close();
           }
       }
       
    }

}

using System;
using System.IO;

namespace MultiTankApp
{
    public partial class CommService
    {
        /// <summary>
        /// Consumer of the parsed readings (Sensor_Data.ResultQueue), run by CommWatch once the
        /// sensor's input is drained: each reading is stored for the tank of its sensor with its
        /// level, volume and percent (Gizmo_Last_Events.dat, RENMEZA_Events.csv) and pushed to
        /// the SP data clients linked to the sensor; the sensor's event goes to its event log.
        /// </summary>
        public void update_event_log_from_reading(int sensorIndex)
        {
            Sensor_Data sd = SensorData;
            MTTankDataDef mt = MTApp.MTData;

            write_sensor_event_log(sd.SData[sensorIndex]);
            while (sd.ResultQOutIndex != sd.ResultQInIndex)
            {
                _RESULT_QUEUE result = sd.ResultQueue[sd.ResultQOutIndex];
                sd.ResultQOutIndex = (sd.ResultQOutIndex + 1) % Sensor_Data.MAX_RESULTS;

                int tIndex = sd.get_tankIndex_by_sensorIndex(result.SensorIndex);
                if (tIndex < 0)
                {
                    continue;
                }
                double[] levelData = calc_level_volume_percent(tIndex, result.Range);
                mt.save_sensor_event(tIndex, result, levelData);

                DateTime eventTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(result.EventTime);
                send_SP_data(result.SensorIndex, eventTime.ToString("MM/dd/yy HH:mm:ss") + "," +
                    mt.apply_volume_units_comvert(tIndex, levelData[1]).ToString("#.00") + "," +
                    mt.apply_measr_units_comvert(tIndex, levelData[0]).ToString("#.00"));
            }
        }

        /// <summary>
        /// Level (inches), volume (cubic inches) and percent full for a range reading of tank
        /// tIndex: level = RangeAtLevelMin - range, as the override sets its target range. A range
        /// that gives no level inside the tank marks the tank TS_RANGE_ERROR.
        /// </summary>
        private double[] calc_level_volume_percent(int tIndex, double range)
        {
            MTTankDataDef mt = MTApp.MTData;
            MTTankDataDef.TANK_DEFS ts = mt.TankSetup[tIndex];
            double level = ts.RangeAtLevelMin - range;
            double height = (ts.TankType == MTTankDataDef.TT_HOZ_CYLDR) ? ts.TankDiameterWidth : ts.TankLengthHeight;
            double volume;

            mt.TankSetup[tIndex].TankStatus = (range <= 0 || level < 0 || level > height) ? MTTankDataDef.TS_RANGE_ERROR : MTTankDataDef.TS_OK;
            level = Math.Max(0, Math.Min(height, level));
            if (ts.TankType == MTTankDataDef.TT_RECTANGLE)
            {
                volume = ts.TankDiameterWidth * ts.TankDepth * level;
            }
            else if (ts.TankType == MTTankDataDef.TT_HOZ_CYLDR)
            {
                // area of the circle segment filled to the level, times the length
                double r = ts.TankDiameterWidth / 2;
                volume = (r * r * Math.Acos((r - level) / r) - (r - level) * Math.Sqrt(2 * r * level - level * level)) * ts.TankLengthHeight;
            }
            else
            {
                volume = Math.PI * Math.Pow(ts.TankDiameterWidth / 2, 2) * level;
            }
            double capacity = mt.calculate_tank_capacity(ts.TankDiameterWidth, ts.TankLengthHeight, ts.TankDepth, ts.TankType);
            double percent = (capacity > 0) ? volume / capacity * 100.0 : 0;

            return new double[] { level, volume, percent };
        }

        /// <summary>
        /// Appends the sensor's last event (get_event_log_text) to "SensorEventLog MMddyy.csv",
        /// with the header line when the file is new.
        /// </summary>
        private void write_sensor_event_log(_SENSOR_SHADOW sData)
        {
            string logPath = AppPath + @"\SensorEventLog " + DateTime.Now.ToString("MMddyy") + ".csv";
            try
            {
                bool newFile = !File.Exists(logPath);
                using (StreamWriter logFile = new StreamWriter(logPath, true))
                {
                    if (newFile)
                    {
                        logFile.WriteLine(sData.SensorClass.get_event_log_text(sData, 0, true));
                    }
                    logFile.WriteLine(sData.SensorClass.get_event_log_text(sData, 0, false));
                }
            }
            catch (IOException)
            {
            }
        }
    }
}

using System;

namespace MultiTankApp
{
    public partial class MultiTankApp
    {
        /// <summary>
        /// Time of the reading each tank's row and tile show, so only new readings are redrawn.
        /// </summary>
        private DateTime[] MonitorShownTime = new DateTime[MTTankDataDef.MAX_TANKS];
        private int[] MonitorShownEvent = new int[MTTankDataDef.MAX_TANKS];

        /// <summary>
        /// Periodic monitor update (tmrAppTimeBase, every 20 ms): a tank with a new stored reading
        /// gets its row and tile refreshed, and the footer status is set from all tanks.
        /// </summary>
        private void update_monitor()
        {
            if (MTData == null || tanks == null || txtTimeStamp == null)
            {
                return;
            }
            bool changed = false;
            for (int i = 0; i < MTData.TankCount && i < tanks.Count; i++)
            {
                MTTankDataDef.SENSOR_EVENT se = MTData.SensorEvent[i];
                if (se.EventAvailable != MonitorShownEvent[i] || se.LastTime != MonitorShownTime[i])
                {
                    update_tank_display(i);
                    MonitorShownEvent[i] = se.EventAvailable;
                    MonitorShownTime[i] = se.LastTime;
                    changed = true;
                }
            }
            if (changed)
            {
                set_system_status();
            }
        }
    }
}

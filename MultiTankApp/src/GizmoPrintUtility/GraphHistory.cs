using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MultiTankApp;

namespace GizmoPrintUtility
{
    /// <summary>
    /// Plots each tank's level over time from the history grid as it is currently filtered. There
    /// is one line per tank of the setup that has rows in the grid, its points in time order.
    /// </summary>
    public class GraphHistory : Form
    {
        private Chart chartHistory;
        private ChartRenderStandIn chartStandIn;

        public GraphHistory(DataGridView grid, MTTankDataDef.TANK_DEFS[] tanks)
        {
            Text = "Tank Level History";
            ClientSize = new Size(1000, 600);
            StartPosition = FormStartPosition.CenterScreen;

            // Mono's Chart cannot hold areas, series or points; ChartRenderStandIn draws there.
            if (ChartRenderStandIn.Needed)
            {
                chartStandIn = new ChartRenderStandIn() { Dock = DockStyle.Fill };
                Controls.Add(chartStandIn);
            }
            else
            {
                chartHistory = new Chart() { Dock = DockStyle.Fill, BackColor = Color.White };
                ChartArea chartArea = new ChartArea("History");
                chartArea.AxisX.Title = "Time";
                chartArea.AxisX.LabelStyle.Format = "MM/dd HH:mm";
                chartArea.AxisY.Title = "Level";
                chartHistory.ChartAreas.Add(chartArea);
                chartHistory.Legends.Add(new Legend("Default") { Docking = Docking.Top });
                chartHistory.Titles.Add(new Title("Tank Level History", Docking.Top, new Font("Microsoft Sans Serif", 12F, FontStyle.Bold), Color.Black));
                Controls.Add(chartHistory);
            }

            List<string> plotted = new List<string>();
            foreach (MTTankDataDef.TANK_DEFS tank in tanks)
            {
                List<DateTime> times = new List<DateTime>();
                List<double> levels = new List<double>();

                if (String.IsNullOrEmpty(tank.TankName) || plotted.Contains(tank.TankName))
                {
                    continue;
                }

                foreach (DataGridViewRow row in grid.Rows)
                {
                    DateTime time;
                    double level;

                    if (row.IsNewRow || !tank.TankName.Equals(Convert.ToString(row.Cells["Tank"].Value)))
                    {
                        continue;
                    }

                    // The grid holds the file's text: "MM/dd/yy HH:mm:ss" and levels such as ".50".
                    if (DateTime.TryParseExact(Convert.ToString(row.Cells["Time"].Value), "MM/dd/yy HH:mm:ss", CultureInfo.CurrentCulture, DateTimeStyles.None, out time) &&
                        Double.TryParse(Convert.ToString(row.Cells["Level"].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out level))
                    {
                        times.Add(time);
                        levels.Add(level);
                    }
                }

                if (times.Count == 0)
                {
                    continue;
                }
                plotted.Add(tank.TankName);

                // The file need not be in time order (history read back from a sensor is
                // appended after newer rows), so each line is handed over sorted by time.
                DateTime[] sortedTimes = times.ToArray();
                double[] sortedLevels = levels.ToArray();
                Array.Sort(sortedTimes, sortedLevels);
                times = new List<DateTime>(sortedTimes);
                levels = new List<double>(sortedLevels);

                if (chartStandIn != null)
                {
                    chartStandIn.AddLine(tank.TankName, times, levels);
                }
                else
                {
                    Series series = new Series(tank.TankName) { ChartType = SeriesChartType.Line, XValueType = ChartValueType.DateTime, BorderWidth = 2, ChartArea = "History" };
                    series.Points.DataBindXY(times, levels);
                    chartHistory.Series.Add(series);
                }
            }
        }
    }
}

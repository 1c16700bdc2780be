/*
 * Builds a temporary event log of 864 readings broken up by repeated header lines, then checks how
 * ReadCSV turns it into a DataTable, a tank filter list, and time-filtered and interval-thinned
 * tables. It also checks that GraphHistory and PrintApp work with such a table. Each test gets a
 * fresh directory from the constructor and loses it in Dispose, so tests that append back-dated
 * events change only their own copy. Rows are checked by parsing their Time string back with the
 * same format the writer used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GizmoPrintUtility;
using MultiTankApp;
using Xunit;

namespace Gizmo.Tests
{
    // The history screen over a RENMEZA_Events.csv laid out as MTTankDataDef.update_history_log
    // writes it: two tanks read every 10 minutes for 3 days, the header repeated every 25 rows.
    public class HistoryTests : IDisposable
    {
        private const string Header = "Time,Tank,Level,Volume,% Full,Units,Sensor,Range,Bat Volt,Temp,RSSI,TStatus";
        private static readonly DateTime Start = new DateTime(2026, 3, 1);
        /// <summary>
        /// A new GUID per instance keeps runs from sharing a file; xUnit creates one instance of
        /// the class for each test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "HistoryTests_" + Guid.NewGuid().ToString("N"));
        private readonly string path;

        public HistoryTests()
        {
            Directory.CreateDirectory(dir);
            path = Path.Combine(dir, "RENMEZA_Events.csv");
            List<string> lines = new List<string> { Header };
            // The counter is decremented before each data row, and at zero a header is written
            // first and the count restarts. So the repeated headers land before the 25th data row
            // and then after every further 25.
            int headerCount = 25;
            for (int i = 0; i < 3 * 144; i++)
            {
                foreach (string tank in new[] { "North Tank", "South Tank" })
                {
                    // South's 17-second offset puts its reading just after North's, which the
                    // inclusive-range test depends on.
                    DateTime t = Start.AddMinutes(10 * i).AddSeconds(tank == "North Tank" ? 0 : 17);
                    if (--headerCount <= 0)
                    {
                        lines.Add(Header);
                        headerCount = 25;
                    }
                    // Both tanks share i, so they get the same level in each slot; levels run from
                    // 0.5 to 89.5 and repeat every 90 slots.
                    lines.Add(Line(tank, t, i % 90 + 0.5));
                }
            }
            File.WriteAllLines(path, lines);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static string Line(string tank, DateTime time, double level)
        {
            // The "#.00" format drops the leading zero, so a level of 0.5 is written as ".50", and
            // the first test expects it back unchanged as a string.
            return time.ToString("MM/dd/yy HH:mm:ss") + "," + tank + "," + level.ToString("#.00") + ",1.00,50.00,in / gal,GZ-1,10.00,3.90,21.00,-60,0";
        }

        // Events read back from the sensors ("Get Sensor History") are appended after the newer ones.
        private void AppendBackDatedEvents()
        {
            File.AppendAllLines(path, new[] { Line("North Tank", Start.AddHours(-2), 7.5), Line("South Tank", Start.AddHours(-2).AddSeconds(17), 8.5),
                Line("North Tank", Start.AddHours(-1), 9.5), Line("South Tank", Start.AddHours(-1).AddSeconds(17), 10.5) });
        }

        private static DateTime TimeOf(DataRow row)
        {
            // A null provider means the current culture's date and time separators apply, the same
            // ones ToString used in Line on this thread.
            return DateTime.ParseExact((string)row["Time"], "MM/dd/yy HH:mm:ss", null);
        }

        [Fact]
        public void ViewHistory_ShowsEveryReadingWithoutTheRepeatedHeaders()
        {
            DataTable table = ReadCSV.createDataTable(path);

            Assert.Equal(Header.Split(','), table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // 432 ten-minute slots times two tanks give 864 rows, with none of the interleaved
            // header lines counted.
            Assert.Equal(2 * 3 * 144, table.Rows.Count);
            Assert.DoesNotContain(table.Rows.Cast<DataRow>(), r => (string)r["Time"] == "Time");
            Assert.Equal(".50", table.Rows[0]["Level"]);
        }

        [Fact]
        public void FilterBox_ListsTheTankNames()
        {
            // The history screen asks for column 2 and filters on it: the Tank column.
            Assert.Equal(new[] { "North Tank", "South Tank" }, ReadCSV.createFilterCategories(path, 2));
        }

        [Fact]
        public void Filters_TimeRangeIsInclusive_TankFilterKeepsThatTank()
        {
            // Covers day two only, with interval 0 and no tank filter; the last argument is the
            // filter column, as in the filter box test.
            DataTable day = ReadCSV.createDataTable(path, Start.AddDays(1), Start.AddDays(2), 0, null, 2);
            DataTable south = ReadCSV.createDataTable(path, Start, Start.AddDays(3), 0, "South Tank", 2);

            // North reads at 00:00 of both ends; South's 00:00:17 falls inside only on the first day.
            Assert.Equal(145 + 144, day.Rows.Count);
            Assert.All(day.Rows.Cast<DataRow>(), r => Assert.InRange(TimeOf(r), Start.AddDays(1), Start.AddDays(2)));
            // Over the whole three days, the South filter keeps all 432 South readings.
            Assert.Equal(3 * 144, south.Rows.Count);
            Assert.All(south.Rows.Cast<DataRow>(), r => Assert.Equal("South Tank", r["Tank"]));
        }

        [Fact]
        public void Interval_KeepsOneRowPerTankPerInterval_InAFileOutOfTimeOrder()
        {
            AppendBackDatedEvents();
            DataTable hourly = ReadCSV.createDataTable(path, Start.AddHours(-3), Start.AddDays(3), 60, null, 2);

            // For each tank, hourly slots from Start to 71:50 give 72 rows, and the two back-dated
            // readings at -2 h and -1 h bring it to 74; no reading falls at the upper bound of
            // Start plus three days.
            Assert.Equal(2 * (3 * 24 + 2), hourly.Rows.Count);
            foreach (IGrouping<object, DataRow> tank in hourly.Rows.Cast<DataRow>().GroupBy(r => r["Tank"]))
            {
                DateTime[] times = tank.Select(TimeOf).OrderBy(t => t).ToArray();
                // The times are sorted first, then every gap must be exactly one hour. This shows
                // the rows appended at the end of the file were thinned together with the rest.
                Assert.All(times.Skip(1).Zip(times, (t, previous) => t - previous), gap => Assert.Equal(TimeSpan.FromMinutes(60), gap));
            }
        }

        [Fact]
        public void Graph_HandsTheChartEachTanksLevelsInTimeOrder()
        {
            AppendBackDatedEvents();
            // Showing the host gives the grid a parent form, and the grid takes its binding
            // context from that form when it gets the table.
            using (Form host = new Form())
            {
                DataGridView grid = new DataGridView();
                host.Controls.Add(grid);
                host.Show();
                DataTable table = ReadCSV.createDataTable(path, Start.AddHours(-3), Start.AddHours(5), 0, null, 2);
                grid.DataSource = table;
                // Elements are assigned field by field in place, so TANK_DEFS is a value type and
                // every slot that isn't set has a null TankName.
                MTTankDataDef.TANK_DEFS[] tanks = new MTTankDataDef.TANK_DEFS[MTTankDataDef.MAX_TANKS];
                tanks[0].TankName = "North Tank";
                tanks[1].TankName = "East Tank";        // no rows: no line
                tanks[2].TankName = "South Tank";

                using (GraphHistory graph = new GraphHistory(grid, tanks))
                {
                    // Mono's Chart holds no series; GraphHistory hands its lines to ChartRenderStandIn.
                    object chart = typeof(GraphHistory).GetField("chartStandIn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(graph);
                    // Reads the private chartStandIn object and then, through handed, its private
                    // names, times and values lists.
                    Func<string, object> handed = name => chart.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
                    List<List<DateTime>> times = (List<List<DateTime>>)handed("times");
                    List<List<double>> levels = (List<List<double>>)handed("values");

                    Assert.Equal(new[] { "North Tank", "South Tank" }, (List<string>)handed("names"));
                    for (int i = 0; i < 2; i++)
                    {
                        // The expected series come from the table itself, filtered by tank and
                        // sorted by time, so each series must start with the back-dated readings.
                        DataRow[] rows = table.Rows.Cast<DataRow>().Where(r => (string)r["Tank"] == (i == 0 ? "North Tank" : "South Tank")).OrderBy(TimeOf).ToArray();
                        Assert.Equal(rows.Select(TimeOf), times[i]);
                        // Levels are stored as strings such as ".50" and parsed with the current
                        // culture for the comparison.
                        Assert.Equal(rows.Select(r => double.Parse((string)r["Level"])), levels[i]);
                    }
                }
            }
        }

        [Fact]
        public void Print_SendsTheTableToTheDefaultPrinterPageByPage()
        {
            // Needs a default printer (CUPS with cups-pdf in CI).
            DataTable table = ReadCSV.createDataTable(path, Start, Start.AddHours(10), 0, null, 2);

            using (PrintApp print = new PrintApp(table))
            {
                print.Show();
                // The Print button is found by its text and clicked on the shown form; afterwards
                // the form's only Label holds the outcome message.
                print.Controls.OfType<Button>().Single(b => b.Text == "Print").PerformClick();
                string status = print.Controls.OfType<Label>().Single().Text;

                Match sent = Regex.Match(status, @"^(\d+) page\(s\) sent to ");
                Assert.True(sent.Success, status);
                // The first ten hours hold 121 rows (61 North readings, counting 10:00, and 60
                // South); the assertion accepts 2 to 10 pages for them.
                Assert.InRange(int.Parse(sent.Groups[1].Value), 2, 10);
            }
        }
    }
}

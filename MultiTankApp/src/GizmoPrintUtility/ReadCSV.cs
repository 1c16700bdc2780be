using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace GizmoPrintUtility
{
    /// <summary>
    /// Reads the event history (RENMEZA_Events.csv, written by MTTankDataDef.update_history_log)
    /// into a DataTable. The first line names the columns; the same header line, which the
    /// writer repeats every 25 rows, is skipped wherever it occurs. Column numbers count from 1
    /// as in the header, so column 1 is Time and column 2 is Tank.
    /// </summary>
    public static class ReadCSV
    {
        // The Time column is written with LocDate.ToString("MM/dd/yy HH:mm:ss").
        private const string TimeFormat = "MM/dd/yy HH:mm:ss";

        public static DataTable createDataTable(string path)
        {
            return createDataTable(path, DateTime.MinValue, DateTime.MaxValue, 0, null, 0);
        }

        /// <summary>
        /// Keeps the rows whose time lies in [from, to]. With intervalMinutes above 0, a tank's
        /// row is kept only when it is at least that many minutes, before or after, from every row
        /// kept for the same tank, so each tank keeps one row per interval even where the file is
        /// not in time order (history read back from a sensor is appended after newer rows). With
        /// a filter, only rows whose column number filterColumn holds exactly that text are kept
        /// (null = no filter).
        /// </summary>
        public static DataTable createDataTable(string path, DateTime from, DateTime to, int intervalMinutes, string filter, int filterColumn)
        {
            DataTable table = new DataTable("RENMEZA_Events");
            Dictionary<string, List<DateTime>> kept = new Dictionary<string, List<DateTime>>();
            string header = null;

            foreach (string line in read_lines(path))
            {
                if (header == null)
                {
                    header = line;
                    foreach (string name in line.Split(','))
                    {
                        table.Columns.Add(name, typeof(string));
                    }
                    continue;
                }

                if (line == header || line.Trim().Length == 0)
                {
                    continue;
                }

                string[] fields = line.Split(',');
                DateTime time;

                if (!DateTime.TryParseExact(fields[0], TimeFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
                {
                    continue;
                }

                if (time < from || time > to)
                {
                    continue;
                }

                if (filter != null && (filterColumn < 1 || filterColumn > fields.Length || fields[filterColumn - 1] != filter))
                {
                    continue;
                }

                if (intervalMinutes > 0)
                {
                    string tank = fields.Length > 1 ? fields[1] : "";
                    List<DateTime> times;

                    if (!kept.TryGetValue(tank, out times))
                    {
                        kept[tank] = times = new List<DateTime>();
                    }
                    // times is kept sorted, so the nearest kept rows are the two beside this one.
                    int at = times.BinarySearch(time);
                    if (at >= 0)
                    {
                        continue;
                    }
                    at = ~at;
                    if ((at > 0 && (time - times[at - 1]).TotalMinutes < intervalMinutes) ||
                        (at < times.Count && (times[at] - time).TotalMinutes < intervalMinutes))
                    {
                        continue;
                    }
                    times.Insert(at, time);
                }

                DataRow row = table.NewRow();
                for (int i = 0; i < fields.Length && i < table.Columns.Count; i++)
                {
                    row[i] = fields[i];
                }
                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// The distinct values of column number column (counted from 1), in the order they first
        /// appear, for the history filter list.
        /// </summary>
        public static string[] createFilterCategories(string path, int column)
        {
            List<string> categories = new List<string>();
            string header = null;

            foreach (string line in read_lines(path))
            {
                if (header == null)
                {
                    header = line;
                    continue;
                }

                string[] fields = line.Split(',');

                if (line != header && line.Trim().Length > 0 && column >= 1 && column <= fields.Length && !categories.Contains(fields[column - 1]))
                {
                    categories.Add(fields[column - 1]);
                }
            }

            return categories.ToArray();
        }

        // The file is opened for reading while still allowing the app to append to it, so a
        // reading taken while the history is shown is not pushed into TEMP_Events.csv.
        private static IEnumerable<string> read_lines(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }
    }
}

/*
 * Drives the main form end to end through reflection. Each test clears the setup and data files
 * beside the executable, writes a three-tank setup, and creates and shows the form. It then
 * invokes the form's private handlers and reads its private controls and fields to check screen
 * text and saved files. Modal message boxes block the test thread, so AnswerMessageBox watches for
 * them from a second thread with xdotool and presses Return. Dispose closes the sensor service's
 * channels before disposing the service and the form. The collection attribute keeps these tests
 * from running in parallel, because they all share the same files in the startup directory.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using MainForm = MultiTankApp.MultiTankApp;

namespace Gizmo.Tests
{
    // The main window of 002, started on a setup file of three tanks (North linked to the sensor
    // the sensor service creates on a first start) and driven through its own handlers.
    [Collection("MultiTankApp")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Setup and data files are written next to the executable; the constructor and SetupFile
        /// both use this directory.
        /// </summary>
        private static readonly string Bin = Application.StartupPath;
        private static readonly string SetupFile = Path.Combine(Bin, "MTDataSetup.txt");
        /// <summary>
        /// DC1 to DC3 choose the three monitor columns, and the start test shows 0, 1 and 2 as
        /// Level, Volume and % Full. Field 7 of a tank line, counted after "Tank:", is the length
        /// or height in inches, which the save test checks.
        /// </summary>
        private const string Setup3 = "DC1:0\r\nDC2:1\r\nDC3:2\r\n" +
            "Tank:North Tank,Diesel,Default Sensor,0,0,0,48,120,0,0,120,120,0,10,110,True,20,100,True,3.8,0\r\n" +
            "Tank:South Tank,Water,Sensor 2,1,1,1,60,240,0,0,60,60,0,0,100,False,0,100,False,3.5,0\r\n" +
            "Tank:East Tank,Gasoline, ,0,2,2,36,48,72,0,48,48,0,0,48,False,0,48,False,3.8,0\r\n";
        private MainForm app;

        public MainFormTests()
        {
            // Each test starts without the setup, last-events or sensors file left behind by an
            // earlier test.
            foreach (string f in new[] { "MTDataSetup.txt", "Gizmo_Last_Events.dat", "Gizmo_Sensors.dat" })
                File.Delete(Path.Combine(Bin, f));
        }

        private void Start(string setup = Setup3)
        {
            // Null leaves the file absent, which the no-setup test needs in order to reach the
            // File Error box.
            if (setup != null)
                File.WriteAllText(SetupFile, setup);
            app = new MainForm();
            app.Show();
            // Processes the messages queued by Show before the test goes on.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // A test that never started the form has nothing to release.
            if (app == null)
                return;
            // The channels are closed and CloseApp is set before the service is disposed; the form
            // is disposed last.
            app.CommServ.CommChan.close_channels();
            app.CommServ.CloseApp = true;
            app.CommServ.Dispose();
            app.Dispose();
        }

        private object Call(string name, params object[] args)
        {
            // Finds instance methods whether public or not; an exception thrown by the handler
            // comes back wrapped in a TargetInvocationException.
            return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(app, args);
        }

        private T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(app);
        }

        private void Click(string handler)
        {
            // Passes a null sender; handlers that read their sender are called through Call with
            // the control instead.
            Call(handler, null, EventArgs.Empty);
        }

        private string[] TankLines()
        {
            // Skips the DC lines and returns only the tank lines, in file order.
            return File.ReadAllLines(SetupFile).Where(l => l.StartsWith("Tank:")).ToArray();
        }

        // Runs action; a message box with this title is answered with Return. Tells if one came.
        internal static bool AnswerMessageBox(Action action, string title)
        {
            bool seen = false, done = false;
            // Polling runs on a separate thread because a modal box blocks the thread running
            // action until the box is closed.
            Thread answer = new Thread(() =>
            {
                while (!done)
                {
                    // xdotool prints the ids of windows whose name matches the anchored title, and
                    // prints nothing when none does.
                    Process p = Process.Start(new ProcessStartInfo("xdotool", "search --name \"^" + title + "$\"") { UseShellExecute = false, RedirectStandardOutput = true });
                    string found = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (found.Trim() != "")
                    {
                        seen = true;
                        // xdotool key sends Return to whichever window has focus. Polling goes on
                        // afterwards, so later boxes with the same title are answered too.
                        Process.Start("xdotool", "key Return").WaitForExit();
                    }
                    Thread.Sleep(300);
                }
            });
            answer.Start();
            try
            {
                action();
            }
            finally
            {
                // The loop stops only after action returns or throws, and Join waits for the
                // current poll to finish before the result is read.
                done = true;
                answer.Join();
            }
            return seen;
        }

        [Fact]
        public void Start_ShowsTheSetupTanksOnTheSiteMonitor()
        {
            Start();

            Assert.Equal("Site Monitor", Get<Label>("lblScreenTitle").Text);
            Assert.Equal(new[] { "North Tank", "South Tank", "East Tank" }, Get<Label[]>("lblTankName").Take(3).Select(l => l.Text));
            // The tank count is shown as text, so it is compared with "3".
            Assert.Equal("3", Get<TextBox>("txtCurrentTankCount").Text);
            Assert.Equal(new[] { "Level", "Volume", "% Full" }, Get<Label[]>("lblTankHeader").Take(3).Select(l => l.Text));
        }

        [Fact]
        public void Start_WithoutSetupFile_WritesTheDefaultTank()
        {
            // A missing setup file brings up a File Error box; once that is answered, the form
            // writes a one-tank default setup.
            Assert.True(AnswerMessageBox(() => Start(null), "File Error"));

            Assert.Equal(new[] { "Tank:Default,, ,0,0,0,10,100,0,0,100,100,0,0,100,False,0,100,False,3.8,0" }, TankLines());
            Assert.Equal("1", Get<TextBox>("txtCurrentTankCount").Text);
        }

        [Fact]
        public void Close_FirstRequestOnlyAsksTheSensorServiceToClose()
        {
            Start();
            FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.UserClosing, false);

            // The handler is called directly with an args object that is not yet cancelled. It
            // must cancel the close and set only the service's close flag.
            Call("MultiTankApp_FormClosing", app, e);

            Assert.True(e.Cancel);
            Assert.True(app.CommServ.CloseApp);
        }

        [Fact]
        public void SaveTank_StoresTheEditInInchesInTheSetupFile()
        {
            Start();
            ComboBox name = Get<ComboBox>("cboTSName");
            Click("butTankSetup_Click");
            // Index 1 is South Tank. Setting SelectedIndex in code does not raise
            // SelectionChangeCommitted, so the handler is called by hand.
            name.SelectedIndex = 1;
            Click("cboTSName_SelectionChangeCommitted");

            Get<TextBox>("txtTSName").Text = "Pond";
            Get<TextBox>("txtTSLengthHeight").Text = "25";
            // The Leave handler runs as it would when a user tabs out, before Save is clicked.
            Click("txtTSLengthHeight_Leave");
            Click("butSaveTank_Click");

            // South Tank is in feet: 25 ft is stored as 300 inches.
            string[] fields = TankLines()[1].Substring(5).Split(',');
            Assert.Equal("Pond", fields[0]);
            // South is kept in feet, so 25 ft times 12 gives 300 inches in field 7.
            Assert.Equal(300.0, double.Parse(fields[7]), 6);
            Assert.Equal("Pond", Get<Label[]>("lblTankName")[1].Text);
        }

        [Fact]
        public void SaveTank_UnderACommaDecimalLocale_KeepsTheFileFields()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma. Saving North unchanged must still
            // write 3.8, not 3,8, so that commas stay field separators only.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Start();
                Click("butTankSetup_Click");
                Click("butSaveTank_Click");
            }
            finally
            {
                // The culture is restored before the asserts, so a failure cannot leave it set for
                // later tests on this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal("Tank:North Tank,Diesel,Default Sensor,0,0,0,48,120,0,0,120,120,0,10,110,True,20,100,True,3.8,0", TankLines()[0]);
        }

        [Fact]
        public void AddTank_AddsOneTankAndLeavesTheOthersAlone()
        {
            Start();
            Click("butTankSetup_Click");
            Click("butAddTank_Click");
            ComboBox type = Get<ComboBox>("cboTSType");
            type.SelectedIndex = MultiTankApp.MTTankDataDef.TT_RECTANGLE;
            // Setting SelectedIndex does not raise SelectionChangeCommitted, so the handler is
            // called explicitly with the combo as sender.
            Call("cboTSType_SelectionChangeCommitted", type, EventArgs.Empty);
            Get<TextBox>("txtTSName").Text = "West Tank";
            Click("butSaveTank_Click");

            string[] lines = TankLines();
            Assert.Equal(4, lines.Length);
            Assert.StartsWith("Tank:West Tank,", lines[3]);
            // In the whole line split on commas, index 5 is the sixth tank field: the new tank
            // gets 2 and North keeps 0.
            Assert.Equal("2", lines[3].Split(',')[5]);
            Assert.Equal("0", lines[0].Split(',')[5]);
            Assert.Equal("4", Get<TextBox>("txtCurrentTankCount").Text);
        }

        [Fact]
        public void DeleteTank_YesDeletes_NoKeeps_LastTankKept()
        {
            Start();
            Click("butTankSetup_Click");

            // Called with 0, the setup keeps all three tanks and no Error box appears.
            Assert.False(AnswerMessageBox(() => app.complete_DeleteTank(0), "Error"));
            Assert.Equal(3, TankLines().Length);

            app.complete_DeleteTank(1);
            // Two calls with 1 remove North and South, leaving only East.
            app.complete_DeleteTank(1);
            Assert.Equal(new[] { "East Tank" }, TankLines().Select(l => l.Substring(5).Split(',')[0]));

            // With one tank left, a further delete is refused with an Error box, and TankCount
            // stays 1.
            Assert.True(AnswerMessageBox(() => app.complete_DeleteTank(1), "Error"));
            Assert.Single(TankLines());
            Assert.Equal(1, app.MTData.TankCount);
        }

        [Fact]
        public void TankFields_ValueOutsideItsBoundsIsRefused()
        {
            Start();
            Click("butTankSetup_Click");
            TextBox height = Get<TextBox>("txtTSLengthHeight");
            // With the caret at the end, typing 9 would make 99999, beyond the field's bound. So
            // the key is refused with an Error box and marked Handled.
            height.Text = "9999";
            height.SelectionStart = 4;
            KeyPressEventArgs tooHigh = new KeyPressEventArgs('9');
            KeyPressEventArgs inside = new KeyPressEventArgs('0');

            Assert.True(AnswerMessageBox(() => Call("txtTSLengthHeight_KeyPress", height, tooHigh), "Error"));
            // Typing 0 after 12 gives 120, which is within the bound, so the key passes with no
            // box.
            height.Text = "12";
            height.SelectionStart = 2;
            Assert.False(AnswerMessageBox(() => Call("txtTSLengthHeight_KeyPress", height, inside), "Error"));
            // a minus typed in the middle, then a digit
            height.Text = "1-2";
            height.SelectionStart = 3;
            KeyPressEventArgs afterMinus = new KeyPressEventArgs('3');
            Assert.True(AnswerMessageBox(() => Call("txtTSLengthHeight_KeyPress", height, afterMinus), "Error"));
            Assert.True(afterMinus.Handled);
            // A negative value that reaches Leave is reported, the text is reset to 000, and the
            // stored height becomes 0.
            height.Text = "-5";
            Assert.True(AnswerMessageBox(() => Click("txtTSLengthHeight_Leave"), "Error"));

            Assert.True(tooHigh.Handled);
            Assert.False(inside.Handled);
            Assert.Equal("000", height.Text);
            Assert.Equal(0.0, app.MTData.TempTank.TankLengthHeight);
        }

        [Fact]
        public void Capacity_FollowsTheTankType()
        {
            Start();

            // Both cylinder types come out as π·(10/2)²·100 ≈ 7853.98 and leave the 20 unused; the
            // rectangle gives 10·20·100 = 20000.
            Assert.Equal(Math.PI * 25 * 100, app.MTData.calculate_tank_capacity(10, 100, 20, MultiTankApp.MTTankDataDef.TT_VERT_CYLDR), 6);
            Assert.Equal(Math.PI * 25 * 100, app.MTData.calculate_tank_capacity(10, 100, 20, MultiTankApp.MTTankDataDef.TT_HOZ_CYLDR), 6);
            Assert.Equal(10 * 20 * 100, app.MTData.calculate_tank_capacity(10, 100, 20, MultiTankApp.MTTankDataDef.TT_RECTANGLE), 6);
            // East Tank is a 36 x 72 x 48 inch rectangle shown in cubic feet.
            Get<ComboBox>("cboTSName").SelectedIndex = 2;
            Click("cboTSName_SelectionChangeCommitted");
            // 36·72·48 = 124416 cubic inches, and dividing by 1728 cubic inches per cubic foot
            // gives 72.0.
            Assert.Equal("72.0", Get<TextBox>("txtMaxVolume").Text);
        }

        [Fact]
        public void MonitorColumns_AtMostThree_SavedAsDC1ToDC3()
        {
            Start();
            Click("butTankSetup_Click");
            CheckBox[] boxes = Get<CheckBox[]>("chkSelDisplay");

            // All three columns are already checked (DC1 to DC3 = 0, 1, 2), so a fourth is refused
            // and its box stays unchecked.
            Call("chkSelDisplay_Click", boxes[MainForm.DU_Range], EventArgs.Empty);
            Assert.False(boxes[MainForm.DU_Range].Checked);
            // Unchecking % Full frees a slot, and Range then takes it, so DC3 is saved as 3.
            Call("chkSelDisplay_Click", boxes[MainForm.DU_Percent], EventArgs.Empty);
            Call("chkSelDisplay_Click", boxes[MainForm.DU_Range], EventArgs.Empty);
            // References to the old first row and first header are kept from before the rebuild,
            // so their disposal can be checked afterwards.
            Label oldRow = Get<Label[]>("lblTankName")[0], oldHeader = Get<Label[]>("lblTankHeader")[0];
            Click("butMonitor_Click");

            Assert.Equal(new[] { "DC1:0", "DC2:1", "DC3:3" }, File.ReadAllLines(SetupFile).Take(3));
            Assert.Equal("Range", Get<Label[]>("lblTankHeader")[2].Text);
            // The units label of the third column shows in, the unit for Range.
            Assert.Equal("in", Get<Label[]>("lblColUnits_3")[0].Text);
            // the monitor was rebuilt: the override list keeps its four columns, the old rows
            // and headers are gone
            Assert.Equal(4, Get<ListView>("sensorStatusList").Columns.Count);
            Assert.True(oldRow.IsDisposed);
            Assert.True(oldHeader.IsDisposed);
        }

        [Fact]
        public void SwitchDisplay_ShowsTheTilesSideBySide()
        {
            Start();

            // Switching shows one tile per tank in a panel with more than one column and changes
            // the button's label.
            Click("switchDisplayBut_Click");

            TableLayoutPanel tiles = Get<TableLayoutPanel>("monitorVisualPanel");
            Assert.True(tiles.Visible);
            Assert.Equal(3, tiles.Controls.Count);
            Assert.True(tiles.ColumnCount > 1);
            Assert.Equal("Switch to Text Display", Get<Button>("switchDisplayBut").Text);

            // North Tank at 10 percent: the fill is well below the content text.
            app.MTData.SensorEvent[0].EventAvailable = 1;
            app.MTData.SensorEvent[0].Percent = 10;
            app.update_tank_display(0);
            // lblTContent is private to the tile type, so it is read by reflection from the first
            // tile, which is North's.
            Control content = (Control)tiles.Controls[0].GetType().GetField("lblTContent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tiles.Controls[0]);
            Assert.Equal(System.Drawing.Color.White, content.BackColor);
        }

        [Fact]
        public void CustomTime_ConfirmedWithOK_ReleasesTheDialog()
        {
            Start();
            Form dialog = null;
            // Application.Idle is also raised while the modal dialog's loop is pumping, so the
            // open TimeSelectorDialog is caught there; ?? keeps the first one found.
            EventHandler grab = (s, e) => dialog = dialog ?? Application.OpenForms.OfType<GizmoPrintUtility.TimeSelectorDialog>().FirstOrDefault();
            Application.Idle += grab;
            try
            {
                // The Custom Time window is confirmed with Return; after that, the dialog caught
                // on Idle must already be disposed.
                Assert.True(AnswerMessageBox(() => Call("processSelectedTimeComboBox", "Custom Time"), "Custom Time"));
            }
            finally
            {
                // The handler is removed so that it does not outlive this test.
                Application.Idle -= grab;
            }
            Assert.True(dialog.IsDisposed);
        }

        private MultiTankApp._SENSOR_SHADOW SaveFillOverride()
        {
            Label north = Get<Label[]>("lblTankName")[0];
            // Clicking a tank's name on the monitor opens the fill-mode panel for that tank.
            Call("ExpandATEntry", north, EventArgs.Empty);
            Assert.True(Get<Panel>("panFillModeSet").Visible);
            // Mode index 1 is shown as Fill in the override list, as the test below checks.
            Get<ComboBox>("cboORMode").SelectedIndex = 1;
            Get<TextBox>("txtORTarget").Text = "60";
            Click("butFTSave_Click");
            // Returns the service's shadow of the sensor linked to tank 0, North.
            return app.CommServ.SensorData.SData[app.CommServ.SensorData.get_sensor_index_by_tank_index(0)];
        }

        [Fact]
        public void Override_SaveWritesTheSensorAndQueuesIt_RemoveAndCancel()
        {
            Start();

            MultiTankApp._SENSOR_SHADOW sensor = SaveFillOverride();

            MultiTankApp.iSensorControl sc = sensor.SensorClass;
            // The mode byte sits at the memory offset of the "Override Mode" map entry, and the
            // float that follows it starts one byte later.
            int offset = sc.get_memory_offset(sc.get_map_index("Override Mode"));
            Assert.Equal(1, sensor.Data[offset]);
            Assert.Equal(120f - 60f, BitConverter.ToSingle(sensor.Data, offset + 1));
            // Saving also queues an outgoing message with an OverrideMode data pack on the sensor.
            Assert.Contains(sensor.JsonCommOut, m => m.DataPacks != null && m.DataPacks.Contains("OverrideMode"));
            ListView list = Get<ListView>("sensorStatusList");
            // The new override row shows the tank, the mode Fill and the status PENDING, and the
            // panel is hidden again.
            Assert.Equal(new[] { "North Tank", "Fill", "PENDING" }, new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[2].Text, list.Items[0].SubItems[3].Text });
            Assert.False(Get<Panel>("panFillModeSet").Visible);

            list.Items[0].Selected = true;
            // Remove acts on the selected row, so the row is selected first; afterwards the list
            // is empty.
            Click("butRemoveSensor_Click");
            Assert.Empty(list.Items);
            // Reopening the panel for North and cancelling hides it again.
            Call("ExpandATEntry", Get<Label[]>("lblTankName")[0], EventArgs.Empty);
            Click("butATCancel_Click");
            Assert.False(Get<Panel>("panFillModeSet").Visible);
        }

        [Theory]
        [InlineData(7, "IN PROGRESS")]
        [InlineData(5, "COMPLETED")]
        [InlineData(6, "TIMEOUT")]
        [InlineData(4, "ALARM")]
        public void Override_StatusFollowsTheSensorsEventType(int eventType, string status)
        {
            Start();
            MultiTankApp._SENSOR_SHADOW sensor = SaveFillOverride();
            ListView list = Get<ListView>("sensorStatusList");

            // The sensor's last event is set one minute later than the time shown in the row
            // before the timer reads it.
            sensor.LastTime = DateTime.Parse(list.Items[0].SubItems[1].Text).AddMinutes(1);
            sensor.LastEventType = (byte)eventType;
            // One tick of the status timer turns the sensor's last event type into the row's
            // status text.
            Click("SensorStatusTimer_Tick");

            Assert.Equal(status, list.Items[0].SubItems[3].Text);
        }
    }
}

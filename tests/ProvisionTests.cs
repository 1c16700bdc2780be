/*
 * These tests run the provisioning program under Mono on an X display of their own, drive it
 * through xdotool by window names, and check what the Python device script prints, what saved .prv
 * files contain and what the program logs. ProvisionDisplay is the class fixture: it starts one
 * Xvfb for the class, and its Name goes into every xdotool call and into the program's DISPLAY.
 * Each test instance copies the program, its config and the Provision folder into a fresh temp
 * directory, so a setting changed by Configure or a file saved by one test doesn't reach another.
 * In AP tests the device script starts first because the program connects to it; the cell tests
 * start the program first. Tests wait with Window or Until, and Dispose kills both processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The tests drive Windows Forms under Mono, whose X11 driver shares one display connection among
// the program's UI threads: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gizmo.Tests
{
    // An X display of its own for the provisioning runs, so no other test's windows answer xdotool.
    public class ProvisionDisplay : IDisposable
    {
        public readonly string Name;
        private readonly Process xvfb;

        public ProvisionDisplay()
        {
            // Takes the first display number from 81 to 89 that has no lock file; First throws
            // InvalidOperationException if all nine are taken.
            int n = Enumerable.Range(81, 9).First(d => !File.Exists("/tmp/.X" + d + "-lock"));
            Name = ":" + n;
            // Standard error is redirected and never read, so the server's messages stay out of
            // the test output.
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", Name + " -screen 0 1280x1024x24") { UseShellExecute = false, RedirectStandardError = true });
            // Waits up to 100 × 100 ms = 10 s for the server's socket. Nothing fails here if it
            // never appears; the first xdotool call or Window then fails instead.
            for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + n); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            xvfb.Kill();
            xvfb.WaitForExit();
            File.Delete("/tmp/.X" + Name.Substring(1) + "-lock");     // a killed Xvfb leaves its lock, which would take the number
            File.Delete("/tmp/.X11-unix/X" + Name.Substring(1));
        }
    }

    // Each job of 001 run as its user runs it: GizmoProvision.exe under Mono, started with the
    // launcher's argument string, driven with xdotool, against the Gizmo stand-in
    // (stubs/gizmo_provisioning.py), which prints every provisioning object it receives.
    public class ProvisionTests : IClassFixture<ProvisionDisplay>, IDisposable
    {
        const string Imei = "356938035643809";
        /// <summary>
        /// The test output folder, which holds the program build copied into each run directory.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Stubs = Mailbox.Stubs;
        readonly string display;
        /// <summary>
        /// One directory per test instance, because xUnit creates a new instance for each test.
        /// </summary>
        readonly string run = Path.Combine(Path.GetTempPath(), "gp_job_" + Guid.NewGuid().ToString("N"));
        readonly string networks;
        Process gp, device;
        readonly StringBuilder deviceOut = new StringBuilder();

        public ProvisionTests(ProvisionDisplay d)
        {
            display = d.Name;
            Directory.CreateDirectory(Path.Combine(run, "Provision"));
            // Copies the executable with its .config and any other GizmoProvision.exe* files,
            // ProvSetup.txt and the System.*.dll libraries.
            foreach (string f in Directory.GetFiles(Bin).Where(f => Regex.IsMatch(Path.GetFileName(f), @"^(GizmoProvision\.exe.*|ProvSetup\.txt|System\..*\.dll)$")))
                File.Copy(f, Path.Combine(run, Path.GetFileName(f)));
            foreach (string f in Directory.GetFiles(Path.Combine(Bin, "Provision")))
                File.Copy(f, Path.Combine(run, "Provision", Path.GetFileName(f)));
            networks = Path.Combine(run, "networks.txt");
            // The networks list that Start passes to the program through GIZMO_WIFI_NETWORKS, one
            // name per line. The send tests expect "Office" as wifi_0, and the refresh test
            // rewrites this file.
            File.WriteAllText(networks, "Office\n");
            // Set before any run, to the same three-part loopback prefix that PcAddress picks its
            // address from.
            Configure("GizmoAPNetwork", "127.0.0");
        }

        public void Dispose()
        {
            // Either process can be null when a test never started it, for example a test that
            // never starts the device.
            foreach (Process p in new[] { gp, device })
                if (p != null && !p.HasExited)
                {
                    p.Kill();
                    p.WaitForExit();        // its ports are free for the next test
                }
        }

        void Configure(string setting, string value)
        {
            string config = Path.Combine(run, "GizmoProvision.exe.config");
            // The group captures everything up to the setting's opening <value> tag, and the rest
            // up to the next '<' becomes the new value. For example, <value>False</value> under
            // name="JSONProvData" becomes <value>True</value>. The setting name goes into the
            // pattern unescaped, and a setting that isn't found leaves the file unchanged.
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config),
                "(name=\"" + setting + "\" serializeAs=\"String\">\\s*<value>)[^<]*", "${1}" + value));
        }

        string X(string args)
        {
            var psi = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["DISPLAY"] = display;
            // Up to five runs. The fifth returns its output even if the display refused it, so a
            // persistent refusal shows up as empty output.
            for (int tries = 1; ; tries++)
                using (Process p = Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    bool refused = p.StandardError.ReadToEnd().Contains("Can't open display");     // Xvfb now and then refuses a connection
                    p.WaitForExit();
                    if (!refused || tries == 5)
                        return output;
                }
        }

        string[] Names()
        {
            // An empty name pattern matches every window, and getwindowname prints one name per
            // line, so each array element is one whole window title.
            return X("search --name \"\" getwindowname %@").Split('\n');
        }

        // Waits (at most 30 s) for a window whose name matches the pattern and returns its id.
        string Window(string pattern)
        {
            for (int i = 0; i < 60; i++)
            {
                // The first id on the first output line. It is empty when nothing matches, because
                // the split of empty output gives one empty string.
                string id = X("search --name \"" + pattern + "\"").Split('\n')[0];
                if (id != "")
                    return id;
                Thread.Sleep(500);
            }
            throw new Exception("no window " + pattern);
        }

        void Click(string pattern, int dx = 5, int dy = 5)
        {
            // dx and dy are offsets inside the found window. The default 5,5 hits a button's
            // corner, and larger offsets reach the entry box beside a label.
            X("mousemove --window " + Window(pattern) + " " + dx + " " + dy + " click 1");
            Thread.Sleep(500);
        }

        // Clicks until the window that the click opens is there (after a modal box closes, Mono
        // may drop the next click).
        void Press(string pattern, string opens)
        {
            // Waits up to 5 s for any earlier window of the same name to go, so an old box isn't
            // taken for the new one.
            for (int i = 0; i < 10 && X("search --name \"" + opens + "\"") != ""; i++)
                Thread.Sleep(500);      // the box the last click closed may still be going
            // At most four clicks, each followed by up to 5 s of waiting. Window then gives
            // another 30 s before it throws.
            for (int i = 0; i < 4 && X("search --name \"" + opens + "\"") == ""; i++)
            {
                Click(pattern);
                for (int j = 0; j < 10 && X("search --name \"" + opens + "\"") == ""; j++)
                    Thread.Sleep(500);
            }
            Window(opens);
        }

        void Type(string text)
        {
            // The text sits inside double quotes on the xdotool command line, so any quote or
            // backslash in it must arrive already escaped (see the owner test). Each key takes 40
            // ms.
            X("type --delay 40 \"" + text + "\"");
        }

        void Until(Func<bool> done, string what, int seconds = 60)
        {
            // Polls four times a second; the default 60 s gives 240 polls. The assert evaluates
            // done once more, so a late success still passes.
            for (int i = 0; i < seconds * 4 && !done(); i++)
                Thread.Sleep(250);
            Assert.True(done(), what);
        }

        // A loopback address the program can bind its side of the AP connection to (port 28050).
        static string PcAddress()
        {
            for (int x = 2; x < 255; x++)
            {
                try
                {
                    using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        s.Bind(new IPEndPoint(IPAddress.Parse("127.0.0." + x), 28050));
                    return "127.0.0." + x;
                }
                catch (SocketException)
                {
                }
            }
            throw new Exception("no free loopback address");
        }

        void StartDevice(string args)
        {
            // The args string picks the script's mode ("ap --count 1" or "cell --imei ..."), and
            // "--wait 40" is appended to every run.
            var psi = new ProcessStartInfo("/usr/bin/python3", Path.Combine(Stubs, "gizmo_provisioning.py") + " " + args + " --wait 40")
            { UseShellExecute = false, RedirectStandardOutput = true };
            device = Process.Start(psi);
            // The handler runs on a reader thread, so the builder is locked here and in
            // DeviceSaid. It is attached before BeginOutputReadLine so that no line is missed.
            device.OutputDataReceived += (s, e) => { lock (deviceOut) deviceOut.AppendLine(e.Data); };
            device.BeginOutputReadLine();
            // Only in AP mode does the script listen, and the program connects to it at once, so
            // the test must wait for the script's "listening" line before starting the program.
            if (args.StartsWith("ap"))
                Until(() => DeviceSaid("listening"), "the Gizmo stand-in listens");
        }

        bool DeviceSaid(string text)
        {
            lock (deviceOut)
                return deviceOut.ToString().Contains(text);
        }

        // Starts the program and answers its provisioning file dialog (Cancel reads the default).
        void Start(string arguments, string provFile = null)
        {
            // The working directory is the run copy, so the config, setup, Provision folder and
            // log files are all read and written there.
            var psi = new ProcessStartInfo("mono", "GizmoProvision.exe " + arguments) { WorkingDirectory = run, UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["DISPLAY"] = display;
            psi.EnvironmentVariables["GIZMO_WIFI_NETWORKS"] = networks;
            // Stubs comes first on PATH, so any tool the program starts by name is looked up there
            // before the system's.
            psi.EnvironmentVariables["PATH"] = Stubs + ":" + Environment.GetEnvironmentVariable("PATH");
            gp = Process.Start(psi);
            // Waits up to 30 s for the start-up file dialog's Cancel button, or stops early if
            // Mono has already exited.
            for (int i = 0; i < 60 && !gp.HasExited && X("search --name \"^Cancel$\"") == ""; i++)
                Thread.Sleep(500);
            if (gp.HasExited)      // Mono ends when Xvfb refuses its connection: once more
                gp = Process.Start(psi);
            Window("^Cancel$");
            Thread.Sleep(1000);
            if (provFile != null)
                Type(provFile);
            // When a file name was typed, Open takes it; otherwise Cancel leaves the default. It
            // clicks up to four times, waiting up to 5 s each time for the dialog to go.
            for (int i = 0; i < 4 && X("search --name \"^Cancel$\"") != ""; i++)
            {
                Click(provFile == null ? "^Cancel$" : "^Open$");
                for (int j = 0; j < 10 && X("search --name \"^Cancel$\"") != ""; j++)
                    Thread.Sleep(500);
            }
        }

        void Started()
        {
            // The settings tab's window name marks the point where the main form has finished
            // building.
            Window("^Provision AP & Topics Qualifiers$");
            Thread.Sleep(1000);
        }

        void Send(string button, string dialogTitle = "Write Gizmo JSON Provisioning File")
        {
            Press("^" + button + "$", "^" + dialogTitle + "$");
            // Each send first opens a dialog to write the provisioning file; cancelling it skips
            // the file.
            Click("^Cancel$");      // no file this time; the provisioning goes out anyway
        }

        void PrimaryTab()
        {
            string main = Window("^Gizmo Provisioning   Ver");
            // The tab is clicked at a fixed point, 274,184, so the window is first given a fixed
            // size that keeps that point on the tab; RootCA File then shows the primary tab is
            // open.
            X("windowsize " + main + " 1360 880");
            X("mousemove --window " + main + " 274 184 click 1");
            Window("^RootCA File$");
        }

        void SaveAs(string id)
        {
            // The ID entry is 200 px into its row. End followed by 15 BackSpace presses empties at
            // most 15 characters before the new id is typed.
            Click("^Gizmo Provision ID$", 200, 8);
            X("key End " + string.Join(" ", Enumerable.Repeat("BackSpace", 15)));
            Type(id);
            // Waits for the save dialog named after the new id, such as "Tank7.prv".
            Press("^Save Provision File$", "^" + id + "\\.prv$");
            Click("^Save$");
            // The .ctf file next to the .prv marks the end of the save; the checks that follow
            // read the .prv.
            Until(() => File.Exists(Path.Combine(run, "Provision", id + ".ctf")), "the provision file is saved");
        }

        string Log()
        {
            // Joins every *Log*.txt in the run directory, the GPServerLog files included; the
            // result is empty if there are none.
            return string.Concat(Directory.GetFiles(run, "*Log*.txt").Select(File.ReadAllText));
        }

        [Fact]
        public void StartsWithoutArgumentsAndBuildsTheProfileTabsFromTheDefaultFile()
        {
            Start("");
            Started();
            string[] shown = Names();
            // Contains on an array matches whole window names, not parts of them.
            Assert.Contains("Gizmo Provisioning AP Settings", shown);
            Assert.Contains("Enter AP SSID", shown);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SendAllDeliversEveryProvisioningObjectToTheGizmoAccessPoint(bool json)
        {
            Configure("JSONProvData", json ? "True" : "False");
            StartDevice("ap --count 1");
            // The argument string has four comma fields. The AP tests pass 1, the loopback address
            // and an SSID; the cell tests pass 2 with None for both.
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            Send("Provision Send All", json ? "Write Gizmo JSON Provisioning File" : "Write Gizmo Binary Provisioning File");
            Until(() => DeviceSaid("connection closed"), "the provisioning arrives");
            Assert.True(DeviceSaid("format " + (json ? "json" : "binary")));
            // The prov object must carry the SSID from the argument string, and "end of
            // provisioning" shows that the whole set arrived before the close.
            foreach (string o in new[] { "wifi_0 {\"ssid\": \"Office\"", "wifi_1 {", "host_0 {\"url\": \"\", \"port\": \"1883\"", "host_1 {",
                "prov {\"ssid\": \"Gizmo_4F2A11\", \"pass\": \"\", \"sec_mode\": \"0\", \"channel\": \"0\"}", "topic {\"device_owner\": \"\"", "end of provisioning" })
                Assert.True(DeviceSaid(o), o);
        }

        [Fact]
        public void ProvisionWiFiStationSendsOnlyTheStationNetwork()
        {
            StartDevice("ap --count 1");
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            Send("Provision WiFi Station");
            Until(() => DeviceSaid("connection closed"), "the provisioning arrives");
            // The trailing newline proves wifi_0 holds only ssid, pass and sec_mode.
            Assert.True(DeviceSaid("wifi_0 {\"ssid\": \"Office\", \"pass\": \"\", \"sec_mode\": \"0\"}\n"));
            Assert.False(DeviceSaid("host_0"));
        }

        [Fact]
        public void CellGizmoSendsItsImeiAndReceivesTheCellProvisioning()
        {
            Start("Tank1,2,None,None");
            StartDevice("cell --imei " + Imei);
            Window("^Gizmo IMEI$");
            // The IMEI arrives from the device script over the program's cell port. The extra 1.5
            // s lets the form take it in before the send.
            Until(() => Log().Contains("Receive:GizmoID:" + Imei), "the program reads the IMEI");
            Thread.Sleep(1500);
            Send("Provision Send All");
            Until(() => DeviceSaid("connection closed"), "the provisioning arrives");
            Assert.True(DeviceSaid("\"device_id\": \"" + Imei + "\""));
            Assert.True(DeviceSaid("topic {"));
            Assert.False(DeviceSaid("wifi_0"));
        }

        [Fact]
        public void SavedProvisionFileShowsItsValuesOnTheNextStart()
        {
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            Click("^Gizmo Owner$", 120, 8);
            Type("acme");
            X("key Tab");
            // The C# literal gives north \"2\"\\ on the command line, and xdotool's quoting
            // reduces that to the text in the comment.
            Type("north \\\"2\\\"\\\\");      // north "2"\
            SaveAs("Tank7");
            // In the saved JSON the quotes and the backslash are escaped again.
            Assert.Contains("\"topic\":{\"device_owner\" : \"acme\",\"device_group\" : \"north \\\"2\\\"\\\\\"}", File.ReadAllText(Path.Combine(run, "Provision", "Tank7.prv")));
            // The program is stopped so the second start reads the saved file through its open
            // dialog.
            gp.Kill();
            gp.WaitForExit();
            // A fixed address is enough here because this run never connects.
            Start("Tank1,1,127.0.0.2,Gizmo_4F2A11", "Tank7.prv");
            Started();
            string[] shown = Names();
            Assert.Contains("acme", shown);
            // The window name holds the raw text, unescaped.
            Assert.Contains("north \"2\"\\", shown);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChosenCertificateFileIsSentAsRootCA(bool tooLarge)
        {
            string cert = Path.Combine(run, "Gizmo Certs", "root.pem");
            Directory.CreateDirectory(Path.GetDirectoryName(cert));
            // tooLarge adds 300 lines of 64 'A's plus newline, 19,500 characters between the
            // markers.
            File.WriteAllText(cert, "-----BEGIN CERTIFICATE-----\nMIIBroot\n" + (tooLarge ? string.Concat(Enumerable.Repeat(new string('A', 64) + "\n", 300)) : "") + "-----END CERTIFICATE-----\n");
            StartDevice("ap --count 1");
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            PrimaryTab();
            Click("^RootCA File$", 135, 8);
            Window("^Select File$");
            Thread.Sleep(1000);
            Type(cert);
            X("key Return");
            Thread.Sleep(1000);
            Send("Provision Send All");
            Until(() => DeviceSaid("connection closed"), "the provisioning arrives");
            if (tooLarge)       // more than the send buffer holds: the failed send closes its connection
                Assert.False(DeviceSaid("no more data"));
            else
                Assert.True(DeviceSaid("\"root_ca\": \"-----BEGIN CERTIFICATE-----\\nMIIBroot\\n-----END CERTIFICATE-----\\n\""));
        }

        [Fact]
        public void MissingCertificateAndNoListeningGizmoAreReported()
        {
            string cert = Path.Combine(run, "gone.pem");
            // The file exists while it is chosen and is deleted before the send, so it is gone
            // when the program reads it.
            File.WriteAllText(cert, "x");
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            PrimaryTab();
            Click("^RootCA File$", 135, 8);
            Window("^Select File$");
            Thread.Sleep(1000);
            Type(cert);
            X("key Return");
            Thread.Sleep(1000);
            File.Delete(cert);
            // The send opens the error box first; the JSON file dialog follows once that box is
            // closed.
            Press("^Provision Send All$", "^OK$");
            Click("^OK$");          // "File error HostRootCA Error"
            Window("^Write Gizmo JSON Provisioning File$");
            Click("^Cancel$");
            // No device script runs in this test, so the connect fails and is logged.
            Until(() => Log().Contains("Catch on Connect"), "the failed connection is logged");
            Assert.Contains("Throw : HostRootCA Error", Log());
        }

        [Fact]
        public void ClearProvisionEmptiesTheFieldsAndCloseKeepsTheSetup()
        {
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            Click("^Gizmo Owner$", 120, 8);
            Type("acme");
            Click("^Clear Provision$");
            SaveAs("Cleared");
            string saved = File.ReadAllText(Path.Combine(run, "Provision", "Cleared.prv"));
            Assert.Contains("\"device_owner\" : \"\"", saved);
            Assert.Contains("\"port\" : \"0\"", saved);
            // Deleting the setup file makes the exact text checked after Close come only from what
            // the program writes on exit.
            File.Delete(Path.Combine(run, "ProvSetup.txt"));
            PrimaryTab();
            Click("^Close$");
            // Close must end the program within 20 s.
            Assert.True(gp.WaitForExit(20000));
            Assert.Equal("//Gizmo Provision Software setup\nLastSensor:ProvDefault\nLastPort:28050\n", File.ReadAllText(Path.Combine(run, "ProvSetup.txt")));
            Start("Tank1,1,127.0.0.2,Gizmo_4F2A11");
            Started();
            Assert.DoesNotContain("File Error", Names());     // read_setup took the written file
        }

        [Fact]
        public void RefreshListsTheNetworksTheAdapterNowReports()
        {
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            PrimaryTab();
            // Rewritten after start, so the new names can only appear through the refresh.
            File.WriteAllText(networks, "Warehouse\nShop\n");
            Click("^Select Network$", 262, 8);
            Click("^Select Network$", 140, 8);
            // Down then Return picks the first listed network, which the assert expects to be
            // "Warehouse".
            X("key Down Return");
            SaveAs("Nets");
            Assert.Contains("\"wifi_0\":{\"ssid\" : \"Warehouse\"", File.ReadAllText(Path.Combine(run, "Provision", "Nets.prv")));
        }

        [Fact]
        public void FieldChecksRefuseBadInputAndARedFieldStopsTheSave()
        {
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            PrimaryTab();
            Click("^Sensor IP$", 125, 8);
            Type("1..");            // a second dot in a row
            Click("^OK$");
            Click("^Security Key$", 125, 8);    // leaves "1." : not 4 values, the field turns red
            Click("^OK$");
            // Save must stop at the error box rather than open the file dialog.
            Press("^Save Provision File$", "^OK$");
            Click("^OK$");          // "Provision data hase errors"
            Assert.DoesNotContain("Write Gizmo JSON Provisioning File", Names());
            // Exactly one .prv file is left in the folder, so the refused save wrote nothing new.
            Assert.Single(Directory.GetFiles(Path.Combine(run, "Provision"), "*.prv"));
        }

        [Fact]
        public void LetterInAPortFieldIsRefusedAndTheDigitsGoOn()
        {
            Start("Tank1,1," + PcAddress() + ",Gizmo_4F2A11");
            Started();
            PrimaryTab();
            Click("^Host Port$", 125, 8);
            X("key End");
            // The letter is refused and the 4 is appended to the default port 1883, giving 18834.
            Type("x4");
            SaveAs("Port");
            Assert.Contains("\"host_0\":{\"url\" : \"\",\"port\" : \"18834\"", File.ReadAllText(Path.Combine(run, "Provision", "Port.prv")));
        }

        [Fact]
        public void ClearProvisionInCellModeEmptiesTheCellFields()
        {
            Start("Tank1,2,None,None");
            Window("^Gizmo IMEI$");
            Thread.Sleep(1000);
            Click("^Gizmo Owner$", 120, 8);
            Type("acme");
            Click("^Clear Provision$");
            SaveAs("CellCleared");
            Assert.Contains("\"topic\":{\"device_owner\" : \"\",\"device_group\" : \"\"}", File.ReadAllText(Path.Combine(run, "Provision", "CellCleared.prv")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UnreadableProvisionFileIsReportedAndEmptyProfilesAreShown(bool json)
        {
            Configure("JSONProvData", json ? "True" : "False");
            // Broken.prv is cut off in the middle of its JSON, and Broken.ctf sits beside it.
            File.WriteAllText(Path.Combine(run, "Provision", "Broken.prv"), "{\"provision\"");
            File.WriteAllText(Path.Combine(run, "Provision", "Broken.ctf"), "{}");
            using (FileStream other = File.Create(Path.Combine(run, "Provision", "Broken.dat")))     // a file of another program
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(other, new System.Collections.ArrayList { "ssid" });
            // The JSON run opens the cut-off .prv; the binary run opens the serialized list.
            Start("Tank1,1,127.0.0.2,Gizmo_4F2A11", json ? "Broken.prv" : "Broken.dat");
            if (json)
                Click("^OK$");          // "Provision data read error"
            Started();
            Click("^Clear Provision$");
            if (json)
            {
                SaveAs("Empty");
                Assert.Contains("\"topic\":{\"device_owner\" : \"\",\"device_group\" : \"\"}", File.ReadAllText(Path.Combine(run, "Provision", "Empty.prv")));
            }
            // Both modes log the same catch; the binary run also logs the message "Not a
            // provisioning type".
            Assert.Contains(json ? "here 8 : Catch" : "here 8 : Catch: Not a provisioning type", Log());
        }

        [Fact]
        public void CellPortInUseIsLoggedAndNotRetried()
        {
            // Holds port 28051 on every interface before the program starts. finally frees it even
            // when Window throws.
            var taken = new TcpListener(IPAddress.Any, 28051);
            taken.Start();
            try
            {
                Start("Tank1,2,None,None");
                Window("^Gizmo IMEI$");
                Thread.Sleep(3000);
            }
            finally
            {
                taken.Stop();
            }
            // Reads only the server's log files.
            string log = string.Concat(Directory.GetFiles(run, "GPServerLog*.txt").Select(File.ReadAllText));
            Assert.Contains("Comm Start Error", log);
            // Allows at most one "Listen Error", so a failed listen is not retried in a loop.
            Assert.True(Regex.Matches(log, "Listen Error").Count <= 1, "the accept loop ends");
        }
    }
}

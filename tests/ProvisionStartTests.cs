using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// The tests drive Windows Forms under Mono, whose X11 driver shares one display connection among
// the program's UI threads: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gizmo.Tests
{
    // Starts GizmoProvision.exe as its user does (under Mono, on an X display of its own), answers the
    // provisioning file dialog with Cancel and reads the window texts that the start shows.
    public class ProvisionStartTests
    {
        static string Display;

        static string Xdotool(string args)
        {
            var psi = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["DISPLAY"] = Display;
            var p = Process.Start(psi);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        static string[] WaitForWindow(string name)
        {
            for (int i = 0; i < 120; i++)
            {
                string[] names = Xdotool("search --name \"\" getwindowname %@").Split('\n');
                if (names.Contains(name))
                    return names;
                Thread.Sleep(500);
            }
            return new string[0];
        }

        internal static string[] StartProvision(string arguments, [System.Runtime.CompilerServices.CallerFilePath] string testFile = "")
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string run = Path.Combine(Path.GetTempPath(), "gp_start_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(run, "Provision"));
            foreach (string f in new[] { "GizmoProvision.exe", "GizmoProvision.exe.config", "ProvSetup.txt", "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll", "System.Runtime.CompilerServices.Unsafe.dll", "System.Numerics.Vectors.dll" })
                File.Copy(Path.Combine(bin, f), Path.Combine(run, f));
            foreach (string f in Directory.GetFiles(Path.Combine(bin, "Provision")))
                File.Copy(f, Path.Combine(run, "Provision", Path.GetFileName(f)));
            var xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1280x1024x24") { UseShellExecute = false, RedirectStandardOutput = true });
            Display = ":" + xvfb.StandardOutput.ReadLine();
            var psi = new ProcessStartInfo("mono", "GizmoProvision.exe " + arguments) { WorkingDirectory = run, UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["DISPLAY"] = Display;
            psi.EnvironmentVariables["PATH"] = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "stubs")) + ":" + Environment.GetEnvironmentVariable("PATH");
            using (Process gp = Process.Start(psi))
            {
                try
                {
                    Assert.NotEmpty(WaitForWindow("Cancel"));
                    Xdotool("mousemove --window " + Xdotool("search --name ^Cancel$").Split('\n')[0] + " 10 10 click 1");
                    WaitForWindow("Provision AP & Topics Qualifiers");
                    Thread.Sleep(2000);
                    return WaitForWindow("Provision AP & Topics Qualifiers");
                }
                finally
                {
                    gp.Kill();
                    xvfb.Kill();
                }
            }
        }

        [Fact]
        public void StartsWithoutArgumentsAndBuildsTheProfileTabsFromTheDefaultFile()
        {
            string[] shown = StartProvision("");
            Assert.Contains("Gizmo Provisioning AP Settings", shown);
            Assert.Contains("Enter AP SSID", shown);
        }

        [Fact]
        public void StartsWithTheLauncherArgumentsAndTakesTheGizmoAccessPoint()
        {
            string[] shown = StartProvision("Tank1,1,10.10.0.5,Gizmo_4F2A11");
            Assert.Contains("Gizmo Provisioning AP Settings", shown);
            Assert.Contains("Gizmo_4F2A11", shown);
        }
    }
}

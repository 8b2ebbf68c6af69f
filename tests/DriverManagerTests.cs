using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrisaTia;
using Xunit;

namespace Tests
{
    public class DriverManagerTests : IDisposable
    {
        private readonly string dpinst = Path.Combine(Stubs.Folder, "dpinst");
        private readonly string devcon = Path.Combine(Stubs.Folder, "devcon");
        private readonly string work = Path.Combine(Path.GetTempPath(), "zalrevia-tests", "drivers");
        private readonly string inf;

        public DriverManagerTests()
        {
            Directory.CreateDirectory(work);
            inf = Path.Combine(work, "evomouse5.inf");
            File.WriteAllText(inf, "[Version]\r\nSignature=\"$Windows NT$\"\r\n");
            // Cleanup also runs before the test, so leftovers from an aborted run cannot show up
            // in the listings.
            Cleanup();
        }

        public void Dispose()
        {
            Cleanup();
        }

        private static void Cleanup()
        {
            // File.Delete does not throw for a missing file, but the variable must be set.
            File.Delete(Environment.GetEnvironmentVariable("DEVCON_NODES"));
            foreach (string store in new[] { "/DriverStore/FileRepository/evomouse5.inf_stub", "/DRVStore/zalrevia-tests" })
                if (Directory.Exists(store)) Directory.Delete(store, true);
            // Innermost folder first, so removing FileRepository can leave DriverStore empty; a
            // folder is removed only when empty.
            foreach (string store in new[] { "/DriverStore/FileRepository", "/DriverStore", "/DRVStore" })
                if (Directory.Exists(store) && !Directory.EnumerateFileSystemEntries(store).Any()) Directory.Delete(store);
        }

        // The store folders come back as given, "\DriverStore", which MONO_IOMAP maps to "/DriverStore".
        private static string[] InstalledDriverFiles()
        {
            return DriverManager.GetInstalledDriverFiles().Select(file => file.Replace('\\', '/')).ToArray();
        }

        [Fact]
        public void DriverPackagesAreInstalledListedAndUninstalled()
        {
            Directory.CreateDirectory("/DRVStore/zalrevia-tests");
            File.WriteAllText("/DRVStore/zalrevia-tests/evomouse3.inf", "");
            File.WriteAllText("/DRVStore/zalrevia-tests/othermouse.inf", "");

            Assert.Equal(0, DriverManager.InstallDriver(dpinst, inf, true));
            // From DRVStore only evomouse3.inf is listed, not othermouse.inf.
            Assert.Equal(new[] { "/DriverStore/FileRepository/evomouse5.inf_stub/evomouse5.inf", "/DRVStore/zalrevia-tests/evomouse3.inf" },
                         InstalledDriverFiles());

            Assert.Equal(0, DriverManager.UninstallDriver(dpinst, inf));
            Assert.Equal(new[] { "/DRVStore/zalrevia-tests/evomouse3.inf" }, InstalledDriverFiles());
            // A second uninstall fails because the package is already gone.
            Assert.NotEqual(0, DriverManager.UninstallDriver(dpinst, inf));

            Assert.Equal(0, DriverManager.InstallDriver(dpinst, inf, false));
            Assert.Equal(2, DriverManager.GetInstalledDriverFiles().Length);
            // Installing from an inf that does not exist must give a nonzero result.
            Assert.NotEqual(0, DriverManager.InstallDriver(dpinst, Path.Combine(work, "missing.inf"), true));
        }

        [Fact]
        public void DeviceNodesAreCreatedAndDeleted()
        {
            const string hwid = @"HID\VID_1A7C&PID_0195";
            // Deleting a node that was never created returns false, and so does creating one from
            // a missing inf.
            Assert.False(DriverManager.DeleteDeviceNode(devcon, hwid));
            Assert.True(DriverManager.CreateDeviceNode(hwid, devcon, inf));
            Assert.Contains(hwid, File.ReadAllLines(Environment.GetEnvironmentVariable("DEVCON_NODES")));
            Assert.True(DriverManager.DeleteDeviceNode(devcon, hwid));
            Assert.False(DriverManager.DeleteDeviceNode(devcon, hwid));
            Assert.False(DriverManager.CreateDeviceNode(hwid, devcon, Path.Combine(work, "missing.inf")));
        }

        [Fact]
        public void RunProcessGivesTheExitCodeOnlyWhenWaiting()
        {
            Assert.Equal(3, DriverManager.RunProcess("/bin/sh", "-c \"exit 3\"", true));
            // Without waiting there is no exit code, so -1 comes back although the shell exits
            // with 3.
            Assert.Equal(-1, DriverManager.RunProcess("/bin/sh", "-c \"exit 3\"", false));
            // More output than a pipe holds.
            var chatty = Task.Run(() => DriverManager.RunProcess("/bin/sh", "-c \"head -c 200000 /dev/zero; exit 4\"", true));
            // The task and its timeout turn a deadlock on a full pipe into a failure instead of a
            // hang.
            Assert.True(chatty.Wait(10000));
            Assert.Equal(4, chatty.Result);
        }

        [Fact]
        public void KillClosesTheExecAndManagerWindowsOnly()
        {
            Process[] windows =
            {
                Stubs.StartWindow("Rentador1", "ZalreviaMouseExec"),
                Stubs.StartWindow("Rentador2", "ZalreviaMouseExec"),
                Stubs.StartWindow(Constants.MOUSE_MANAGER_WIN_TITLE),
                Stubs.StartWindow("Rentador3")
            };
            try
            {
                DriverManager.KillRentadorManagerAndExec();
                // The first three windows must each get WM_CLOSE and exit. The fourth, titled only
                // Rentador3, must stay open.
                foreach (Process closed in windows.Take(3))
                {
                    Assert.True(closed.WaitForExit(5000));
                    Assert.Equal("WM_CLOSE", closed.StandardOutput.ReadLine());
                }
                Assert.False(windows[3].WaitForExit(500));
                Assert.NotEqual(IntPtr.Zero, DriverManager.FindWindow(null, "Rentador3"));
            }
            finally
            {
                // Any window still running is killed, so a failed assertion leaves no processes
                // behind.
                foreach (Process window in windows) Stubs.End(window);
            }
        }
    }
}

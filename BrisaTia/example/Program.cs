using System;
using BrisaTia;
using Microsoft.Win32;

namespace BrisaTiaSetup
{
    /// <summary>
    /// The setup's part, as the product's setup calls BrisaTia:
    ///   BrisaTiaSetup.exe install DPINST DEVCON INF HWID
    ///   BrisaTiaSetup.exe uninstall DPINST DEVCON INF HWID
    /// </summary>
    internal static class Program
    {
        private const int Version = 5;
        private const string ProductCode = "{5E0C6A1F-2B7D-4C39-9E1A-7D3F2B6C8A41}";

        private static int Main(string[] args)
        {
            // Exactly five arguments are accepted: the verb, then the DPInst path, devcon path,
            // INF path and hardware ID. Any other shape exits with code 2.
            if (args.Length != 5 || (args[0] != "install" && args[0] != "uninstall"))
            {
                Console.Error.WriteLine("usage: BrisaTiaSetup.exe install|uninstall DPINST DEVCON INF HWID");
                return 2;
            }
            string dpinst = args[1], devcon = args[2], inf = args[3], hwid = args[4];

            if (args[0] == "uninstall")
            {
                // Removal runs in reverse of install: the device node first, then the driver
                // package, then the HKLM manager key.
                Console.WriteLine("device node removed: " + DriverManager.DeleteDeviceNode(devcon, hwid));
                Console.WriteLine("driver uninstalled, dpinst exit code " + DriverManager.UninstallDriver(dpinst, inf));
                Console.WriteLine("product key deleted: " + RegistryUtils.DeleteVersionFromRegistry());
                return 0;
            }

            Console.WriteLine("version recorded: " + RegistryUtils.SetVersionToRegistry(Version, ProductCode));
            Console.WriteLine("version " + RegistryUtils.GetVersionFromRegistry() + ", product code " + RegistryUtils.GetProductCodeFromRegistry());
            // Windows always has this key; a new user's registry under Mono may not.
            Registry.CurrentUser.CreateSubKey(@"Control Panel\Mouse").Close();
            // Migration reads Control Panel\Mouse without a null test, so the key created just
            // above must exist first.
            ButtonAssignment.MigrateButtonBindings();
            // Gives an empty string when the model 5 subkey or its MButton1 value is missing.
            Console.WriteLine("button bindings migrated, model 5 MButton1 = " + RegistryUtils.GetMouseButtonOption(Version, "MButton1"));
            // This is best effort and never throws, so install continues even when no window is
            // found.
            DriverManager.KillRentadorManagerAndExec();
            Console.WriteLine("manager and exec windows closed");
            // Passing true adds /q to the DPInst switches.
            Console.WriteLine("driver installed, dpinst exit code " + DriverManager.InstallDriver(dpinst, inf, true));
            // CreateDeviceNode takes the hardware ID before the devcon path, which is the reverse
            // of DeleteDeviceNode.
            Console.WriteLine("device node created: " + DriverManager.CreateDeviceNode(hwid, devcon, inf));
            foreach (string file in DriverManager.GetInstalledDriverFiles())
            {
                Console.WriteLine("installed driver file: " + file);
            }
            return 0;
        }
    }
}

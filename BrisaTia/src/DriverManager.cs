using System;
using System.Collections.Generic;
using CustomLogger;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace BrisaTia
{
    /// <summary>
    /// Runs the external driver tools and closes running manager windows.
    /// </summary>
    public class DriverManager
    {
        const uint WM_CLOSE = 0x10;


        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hwnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);


        /// <summary>
        /// Exceptions are discarded; the close is best effort, and a missing window gives a zero
        /// handle.
        /// </summary>
        public static void KillRentadorManagerAndExec()
        {
            try
            {
                // Close the ZalreviaMouseExec windows, then the window titled "Rentador Mouse Manager v5.61"
                Process[] execProcesses = Process.GetProcessesByName(Constants.ZALREVIA_EXE_PROCESS_NAME);
                
                int i=1;
                foreach(Process proc in execProcesses)
                {
                   // Window titles are the prefix plus a running number from 1, one for each
                   // process found, e.g. "Rentador1", "Rentador2".
                   string windowTitle = Constants.EME_PUBLIC_MAIN_WINDOW_NAME_PREFIX + i.ToString();
                   
                   SendMessage(FindWindow(null, windowTitle), WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                   i++;                    
                }

                SendMessage(FindWindow(null, Constants.MOUSE_MANAGER_WIN_TITLE), WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Returns -1 when not waiting, since no exit code exists yet.
        /// </summary>
        public static int RunProcess(string filename, string arguments, bool waitForExit)
        {
            int returnCode = -1;

            Process process = new Process();

            process.StartInfo.FileName = filename;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            // Output is redirected and read off as it comes, so a tool that writes a lot of output
            // can't fill the pipe and stall the wait.
            process.StartInfo.RedirectStandardOutput = true;

            process.Start();
            process.BeginOutputReadLine();

            if(waitForExit)
            {
                process.WaitForExit();
                returnCode = process.ExitCode;
                process.Close();
            }

            return returnCode;
        }

        // DPInst: installing driver 
        public static int InstallDriver(string dpinstPath, string infFilePath, bool isquietmode)
        {
            // The path is quoted so spaces in it survive as one argument.
            infFilePath = "\"" + infFilePath + "\"";
            string switches = "/a /f /lm /sw /path ";

            if(isquietmode)
            {
                // Same switches with /q added for quiet mode.
                switches = "/a /f /lm /sw /q /path ";
            }
            
            switches += infFilePath;

            return RunProcess(dpinstPath, switches, true);
        }

        // DPInst: Uninstall driver
        public static int UninstallDriver(string dpinstPath, string infFilePath)
        {           
            infFilePath = "\"" + infFilePath + "\"";
            string switches = "/q /u ";
            switches = switches + infFilePath + " /d";                              

            return RunProcess(dpinstPath, switches, true);
        }

        // devcon: create device node on Windows Device Manager
        public static bool CreateDeviceNode(string hardwareID, string devconPath, string infFilePath)
        {
            infFilePath = "\"" + infFilePath + "\"";
            string switches = "install " + infFilePath + " \"" + hardwareID + "\"";

            // Success is exit code 0, or 1 when a restart is needed; any other code returns false.
            int exitCode = RunProcess(devconPath, switches, true);
            return exitCode == 0 || exitCode == 1;
        }

        // devcon: remove device node on Windows Device Manager
        public static bool DeleteDeviceNode(string devconPath, string hardwareID)
        {
            string switches = "remove \"" + hardwareID + "\"";

            int exitCode = RunProcess(devconPath, switches, true);
            return exitCode == 0 || exitCode == 1;
        }

        public static string[] GetInstalledDriverFiles() // Used by Uninstaller
        {
            List<string> list = new List<string>();

            // check Win 7, 8 driver store
            string driverStoreFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.System) + @"\DriverStore";
            if (Directory.Exists(driverStoreFolder))
            {
                // Only .inf files starting with "evomouse" are collected, from every subfolder.
                string[] driverInfFiles = Directory.GetFiles(driverStoreFolder, "evomouse*.inf", SearchOption.AllDirectories);
                if (driverInfFiles != null && driverInfFiles.Length > 0)
                {
                    list.AddRange(driverInfFiles);
                }
            }

            // check Win XP driver store
            driverStoreFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.System) + @"\DRVStore";
            if (Directory.Exists(driverStoreFolder))
            {
                string[] driverInfFiles = Directory.GetFiles(driverStoreFolder, "evomouse*.inf", SearchOption.AllDirectories);
                if (driverInfFiles != null && driverInfFiles.Length > 0)
                {
                    list.AddRange(driverInfFiles);
                }
            }

            return list.ToArray();
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using BrisaTia;

namespace Tests
{
    /// <summary>
    /// Paths of the stand-ins in stubs/, and the window stand-in started and ended by a test.
    /// </summary>
    public static class Stubs
    {
        public static readonly string Folder = FindFolder();

        private static string FindFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Zalrevia.sln"))) dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "stubs");
        }

        /// <summary>
        /// Starts a window stand-in with the title and waits until FindWindow sees it.
        /// </summary>
        public static Process StartWindow(string title, string program = "window")
        {
            var start = new ProcessStartInfo(Path.Combine(Folder, "user32", program), "\"" + title + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            Process process = Process.Start(start);
            for (int i = 0; i < 100 && DriverManager.FindWindow(null, title) == IntPtr.Zero; i++) Thread.Sleep(50);
            return process;
        }

        public static void End(Process process)
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }
}

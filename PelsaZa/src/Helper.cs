using System;
using System.Runtime.InteropServices;
using BrisaTia;

namespace PelsaZa
{
    /// <summary>
    /// Talks to the running manager through its window.
    /// </summary>
    internal static class Helper
    {
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool PostMessage(IntPtr hwnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Posts the message to the manager's window; nothing happens when the manager isn't running.
        /// </summary>
        public static void PostMessageToEvoManager(int message, int wParam)
        {
            PostMessage(DriverManager.FindWindow(null, Constants.MOUSE_MANAGER_WIN_TITLE), (uint)message, (IntPtr)wParam, IntPtr.Zero);
        }
    }
}

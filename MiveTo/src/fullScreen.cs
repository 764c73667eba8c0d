/*
 * Hides the window found by class name through coredll's FindWindow as soon as an instance is
 * built, and restores it in the normal show state when Unload is called.
 */
using System;
using System.Runtime.InteropServices;

namespace MiveTo
{
    /// <summary>
    /// Hides the device's task bar while the program runs; Unload shows it again.
    /// </summary>
    public class fullScreen
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        private readonly IntPtr taskBar;

        public fullScreen()
        {
            taskBar = FindWindow("HHTaskBar", null);
            // A zero handle means no such window exists, so both the hide here and the show in
            // Unload are skipped.
            if (taskBar != IntPtr.Zero) ShowWindow(taskBar, SW_HIDE);
        }

        public void Unload()
        {
            if (taskBar != IntPtr.Zero) ShowWindow(taskBar, SW_SHOWNORMAL);
        }
    }
}

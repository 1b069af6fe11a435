using System;
using System.Runtime.InteropServices;

namespace SetupCustomAction
{
    /// <summary>
    /// The user32 functions that setup uses to find and hide the installer window.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// ShowWindow commands
        /// </summary>
        public enum SW
        {
            HIDE = 0,
            SHOW = 5
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}

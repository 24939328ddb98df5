/*
 * Wraps user32's ExitWindowsEx: Shutdown passes the method's EWX_ flags with reason 0 and returns
 * whether the call succeeded.
 */
using System.Runtime.InteropServices;

namespace Utils
{
    public static class ExitWindows
    {
        /// <summary>
        /// The EWX_ flags of ExitWindowsEx.
        /// </summary>
        public enum ShutdownMethod : uint
        {
            LogOff = 0
        }

        /// <summary>
        /// SetLastError lets a caller read Marshal.GetLastWin32Error after a false result.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ExitWindowsEx(ShutdownMethod flags, uint reason);

        public static bool Shutdown(ShutdownMethod method)
        {
            return ExitWindowsEx(method, 0);
        }
    }
}

using Microsoft.Win32;

namespace Tweaks.Tools
{
    /// <summary>
    /// Reads and stores the names and icons of the desktop items and the shell icons in the places Windows reads
    /// them from: per-user names and icons under HKCU Explorer\CLSID\{clsid} (the icon in its DefaultIcon key,
    /// under the value named by the row's value name, or the default value), shell icons under HKLM Explorer\Shell
    /// Icons, each a value named by its id. Icons are stored as "file,index".
    /// </summary>
    public static class Module2
    {
        private const string CUCLSIDKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\";
        private const string ShellIconsKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons";

        /// <summary>
        /// The name the user stored for the CLSID, or null when none is stored.
        /// </summary>
        public static string GetCUCLSIDName(string className)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(CUCLSIDKey + className))
            {
                return key == null ? null : key.GetValue("") as string;
            }
        }

        /// <summary>
        /// The stored icon of the shell icon id as { file, index }, or null when none is stored.
        /// </summary>
        public static string[] getShellIconInfo(string shellID)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ShellIconsKey))
            {
                return splitIconInfo(key == null ? null : key.GetValue(shellID) as string);
            }
        }

        /// <summary>
        /// The icon the user stored for the CLSID under valueName as { file, index }, or null when none is stored.
        /// </summary>
        public static string[] getCUCLSIDInfo(string valueName, string className)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(CUCLSIDKey + className + @"\DefaultIcon"))
            {
                return splitIconInfo(key == null ? null : key.GetValue(valueName) as string);
            }
        }

        public static void saveSystemIcon(string iconName, string className, string shellID, string valueName, string iconFile, string iconIndex)
        {
            if (shellID != "")
            {
                using (var key = Registry.LocalMachine.CreateSubKey(ShellIconsKey))
                {
                    key.SetValue(shellID, iconFile + "," + iconIndex);
                }
            }
            else if (className != "")
            {
                using (var key = Registry.CurrentUser.CreateSubKey(CUCLSIDKey + className + @"\DefaultIcon"))
                {
                    key.SetValue(valueName, iconFile + "," + iconIndex);
                }
            }
        }

        public static void delSystemIcon(string className, string shellID, string valueName)
        {
            if (shellID != "")
            {
                deleteValue(Registry.LocalMachine, ShellIconsKey, shellID);
            }
            else if (className != "")
            {
                deleteValue(Registry.CurrentUser, CUCLSIDKey + className + @"\DefaultIcon", valueName);
            }
        }

        /// <summary>
        /// Stores the user's name for the CLSID. A row with no CLSID has no name to store.
        /// </summary>
        public static void SaveSystemIconName(string className, string name)
        {
            if (className == "")
                return;
            using (var key = Registry.CurrentUser.CreateSubKey(CUCLSIDKey + className))
            {
                key.SetValue("", name);
            }
        }

        public static void DelSystemIconName(string className)
        {
            if (className != "")
            {
                deleteValue(Registry.CurrentUser, CUCLSIDKey + className, "");
            }
        }

        private static void deleteValue(RegistryKey root, string keyName, string valueName)
        {
            using (var key = root.OpenSubKey(keyName, true))
            {
                if (key != null)
                {
                    key.DeleteValue(valueName, false);
                }
            }
        }

        /// <summary>
        /// Splits "file,index" at its last comma; null when there is no such value.
        /// </summary>
        internal static string[] splitIconInfo(string value)
        {
            int comma = value == null ? -1 : value.LastIndexOf(',');
            if (comma < 0)
                return null;
            return new[] { value.Substring(0, comma), value.Substring(comma + 1) };
        }
    }
}

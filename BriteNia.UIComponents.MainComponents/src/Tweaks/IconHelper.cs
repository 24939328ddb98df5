using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Tweaks
{
    public static class IconHelper
    {
        public enum IconSize
        {
            ICON_LARGE = 1
        }

        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int ExtractIconEx(string file, int index, out IntPtr largeIcon, IntPtr smallIcons, int icons);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, ref SHFILEINFO info, int infoSize, uint flags);

        /// <summary>
        /// Shows the shell's icon picker on iconPath and iconIndex, which it changes to the pick. Returns 0 when cancelled.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int PickIconDlg(IntPtr owner, StringBuilder iconPath, int iconPathSize, ref int iconIndex);

        /// <summary>
        /// Extracts the large icon at index (a negative index is a resource id) from file, after expanding its
        /// %variables%. Returns null when no icon comes back.
        /// </summary>
        public static Icon ExtractIcons(string file, int index)
        {
            IntPtr icon;
            if (ExtractIconEx(Environment.ExpandEnvironmentVariables(file), index, out icon, IntPtr.Zero, 1) == 0 || icon == IntPtr.Zero)
                return null;
            return Icon.FromHandle(icon);
        }

        /// <summary>
        /// The icon the shell shows for path.
        /// </summary>
        public static Icon GetDefaultIcon(string path, IconSize size, string extension)
        {
            var info = new SHFILEINFO();
            uint flags = SHGFI_ICON | (size == IconSize.ICON_LARGE ? SHGFI_LARGEICON : SHGFI_SMALLICON);
            SHGetFileInfo(path, 0, ref info, Marshal.SizeOf(info), flags);
            if (info.hIcon == IntPtr.Zero)
                return null;
            return Icon.FromHandle(info.hIcon);
        }
    }
}

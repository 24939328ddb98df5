using System.Runtime.InteropServices;
using System.Text;

namespace Tweaks
{
    public static class GetResourceStringFromFile
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern int SHLoadIndirectString(string source, StringBuilder output, int outputSize, System.IntPtr reserved);

        /// <summary>
        /// Loads the string resource id of file, or "" when it has none.
        /// </summary>
        public static string GetResourceStringFromF(string file, int id)
        {
            var text = new StringBuilder(1024);
            if (SHLoadIndirectString("@" + file + ",-" + id, text, text.Capacity, System.IntPtr.Zero) != 0)
                return "";
            return text.ToString();
        }
    }
}

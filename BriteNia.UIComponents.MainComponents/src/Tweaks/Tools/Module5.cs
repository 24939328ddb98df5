/*
 * Fills a list view with file extensions whose type names a DefaultIcon. Each HKCR extension key
 * leads to its type's key, whose "file,index" icon is split, extracted and appended to the shared
 * image list.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace Tweaks.Tools
{
    public static class Module5
    {
        /// <summary>
        /// Adds a row for each file extension whose type has a DefaultIcon "file,index": the extension, its type and
        /// that icon.
        /// </summary>
        public static void GetFileType(ListView listView, ImageList imageList)
        {
            foreach (string extension in Registry.ClassesRoot.GetSubKeyNames())
            {
                // Only keys that start with a dot are extensions, so type and CLSID keys are
                // skipped.
                if (!extension.StartsWith("."))
                    continue;
                string fileType = Registry.ClassesRoot.OpenSubKey(extension).GetValue("") as string;
                var iconKey = string.IsNullOrEmpty(fileType) ? null : Registry.ClassesRoot.OpenSubKey(fileType + @"\DefaultIcon");
                // The value is split at its last comma, so "%SystemRoot%\a.dll,-3" gives the file
                // and -3, a resource id.
                string[] iconInfo = Module2.splitIconInfo(iconKey == null ? null : iconKey.GetValue("") as string);
                int index;
                // Icons with a non-numeric index, such as "%1", give no row.
                if (iconInfo == null || !int.TryParse(iconInfo[1], out index))
                    continue;
                var item = new ListViewItem(new[] { extension, fileType });
                var icon = IconHelper.ExtractIcons(iconInfo[0], index);
                if (icon != null)
                {
                    imageList.Images.Add(icon);
                    // The icon was appended last, so its index is Count - 1. A row whose icon
                    // fails to load is still added, without an image.
                    item.ImageIndex = imageList.Images.Count - 1;
                }
                listView.Items.Add(item);
            }
        }
    }
}

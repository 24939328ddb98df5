using System.Drawing;

namespace BriteNia.UIComponents.Utils
{
    public static class BitmapManager
    {
        /// <summary>
        /// Loads the image embedded under this name, such as "app.ok-blue.png".
        /// </summary>
        public static Image GetImage(string name)
        {
            return new Bitmap(typeof(BitmapManager).Assembly.GetManifestResourceStream(name));
        }
    }
}

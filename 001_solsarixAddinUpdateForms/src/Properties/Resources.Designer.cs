using System.Drawing;
using System.Resources;

namespace solsarix.Addin.Update.Properties
{
    // Strongly-typed access to Resources.resx: only the images the updater uses.
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("solsarix.Addin.Update.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static Bitmap installer_box_16x16 => (Bitmap)ResourceManager.GetObject("installer_box_16x16");

        internal static Bitmap tick_16x16 => (Bitmap)ResourceManager.GetObject("tick_16x16");

        internal static Bitmap solsarix => (Bitmap)ResourceManager.GetObject("solsarix");
    }
}

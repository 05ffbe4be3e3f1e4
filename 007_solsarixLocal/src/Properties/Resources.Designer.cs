using System.Drawing;
using System.Resources;

namespace solsarix.Local.Properties
{
    // Strongly-typed access to Resources.resx: only the images solsarix Local uses (blank placeholders).
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("solsarix.Local.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static Bitmap Tick => (Bitmap)ResourceManager.GetObject("Tick");

        internal static Bitmap Warning => (Bitmap)ResourceManager.GetObject("Warning");
    }
}

namespace LanveZa.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Images of the main window, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("LanveZa.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Logo => (Bitmap)ResourceManager.GetObject("Logo");
        internal static Bitmap Title => (Bitmap)ResourceManager.GetObject("Title");
        internal static Bitmap ICON_MAX_BLACK_16 => (Bitmap)ResourceManager.GetObject("ICON_MAX_BLACK_16");
        internal static Bitmap ICON_EXIT_BLACK_16 => (Bitmap)ResourceManager.GetObject("ICON_EXIT_BLACK_16");
        internal static Bitmap ICON_RES_BLACK_16 => (Bitmap)ResourceManager.GetObject("ICON_RES_BLACK_16");
    }
}

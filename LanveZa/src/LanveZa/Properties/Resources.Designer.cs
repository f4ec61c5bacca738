namespace LanveZa.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap ICON_EXIT_BLACK_16
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("ICON_EXIT_BLACK_16", resourceCulture);
            }
        }

        internal static Bitmap ICON_MAX_BLACK_16
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("ICON_MAX_BLACK_16", resourceCulture);
            }
        }

        internal static Bitmap ICON_RES_BLACK_16
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("ICON_RES_BLACK_16", resourceCulture);
            }
        }

        internal static Bitmap Logo
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Logo", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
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

        internal static Bitmap Title
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Title", resourceCulture);
            }
        }
    }
}

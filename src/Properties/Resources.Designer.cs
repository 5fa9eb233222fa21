namespace SelriVel.UI.MailPreview.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly-typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SelriVel.UI.MailPreview.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap no_preview_available
        {
            get
            {
                return (Bitmap)ResourceManager.GetObject("no_preview_available");
            }
        }
    }
}

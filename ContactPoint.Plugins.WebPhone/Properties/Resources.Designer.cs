namespace ContactPoint.Plugins.WebPhone.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("ContactPoint.Plugins.WebPhone.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// A blank placeholder image.
        /// </summary>
        internal static Bitmap asterisk
        {
            get { return (Bitmap)ResourceManager.GetObject("asterisk", Culture); }
        }

        internal static string ButtonText
        {
            get { return ResourceManager.GetString("ButtonText", Culture); }
        }
    }
}

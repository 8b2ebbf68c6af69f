namespace PelsaZa.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx: the Play and Stop button images.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelsaZa.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap play
        {
            get { return (Bitmap)ResourceManager.GetObject("play", Culture); }
        }

        internal static Bitmap stop
        {
            get { return (Bitmap)ResourceManager.GetObject("stop", Culture); }
        }
    }
}

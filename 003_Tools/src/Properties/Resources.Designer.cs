namespace Tools.Properties
{
    /// <summary>
    /// Obrázky knižnice (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Tools.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Animovaný obrázok nekonečného priebehu.</summary>
        internal static global::System.Drawing.Bitmap progress
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("progress"); }
        }
    }
}

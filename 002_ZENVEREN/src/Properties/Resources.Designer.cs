namespace ZENVEREN.Properties
{
    /// <summary>
    /// Obrázky terminálu (Properties/Resources.resx).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("ZENVEREN.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Obrázok úvodnej obrazovky terminálu.</summary>
        public static global::System.Drawing.Bitmap SplashScreenTerminal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SplashScreenTerminal"); }
        }
    }
}

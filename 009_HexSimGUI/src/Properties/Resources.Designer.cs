namespace HexSimGUI.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("HexSimGUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// The narrow grid layout picture of the create workspace dialogs.
        /// </summary>
        internal static global::System.Drawing.Bitmap Narrow_1a
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Narrow_1a", resourceCulture))); }
        }

        /// <summary>
        /// The wide grid layout picture of the create workspace dialogs.
        /// </summary>
        internal static global::System.Drawing.Bitmap Wide_1
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Wide_1", resourceCulture))); }
        }
    }
}

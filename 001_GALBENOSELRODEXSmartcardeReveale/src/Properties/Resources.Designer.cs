namespace GALBENO.SELRODEX.Smartcard.eRevealer.Properties
{
    /// <summary>
    /// Strongly-typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("GALBENO.SELRODEX.Smartcard.eRevealer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap greenarrows
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("greenarrows", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Alert16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Alert16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap OK16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OK16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Wheel_Red
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Wheel_Red", resourceCulture); }
        }

        internal static System.Drawing.Bitmap CardReader
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CardReader", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Printer32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Printer32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Printer_Picture32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Printer_Picture32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BH_SC_SELRODEX32x32Ok
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BH_SC_SELRODEX32x32Ok", resourceCulture); }
        }

        internal static System.Drawing.Bitmap gcclogo32x49
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gcclogo32x49", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Save32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Save32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Save32ok
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Save32ok", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Move_Down__Arrow_24
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Move_Down__Arrow_24", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ajax_loader_bert
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ajax_loader_bert", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Settings_Edit16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Settings_Edit16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Connected16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Connected16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap SELRODEX_GCC_LOGO_Transparent
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SELRODEX_GCC_LOGO_Transparent", resourceCulture); }
        }
    }
}

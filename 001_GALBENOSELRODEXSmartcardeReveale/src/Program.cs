using System;
using System.Windows.Forms;

namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc
{
    static class Program
    {
        /// <summary>
        /// Configures log4net from the application's config file (it names the log file that
        /// Tools > Open Log File opens) and runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SCViewverForm());
        }
    }
}

using System;
using System.Windows.Forms;

namespace solsarix.Addin.Update
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: logs through the log4net section of the
        /// exe's config (logger "Update", the suite's Log.txt) and shows the Updater as a dialog
        /// (its Cancel button closes it through DialogResult).
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (var updater = new Forms.Updater())
            {
                updater.ShowDialog();
            }
        }
    }
}

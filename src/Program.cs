using System;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: the sign-in window, from which every tool
        /// form is opened.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormLogin());
        }

        /// <summary>
        /// Reads a string of Properties/Resources by its name.
        /// </summary>
        public static string GetResString(string name)
        {
            return Properties.Resources.ResourceManager.GetString(name, Properties.Resources.Culture);
        }
    }
}

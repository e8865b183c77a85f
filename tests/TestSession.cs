using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CRMAdminDashboard.Tests
{
    /// <summary>
    /// Starts each test on a fresh copy of the stand-in organization, with a main window to log
    /// to, and signs in as the program does.
    /// </summary>
    public static class TestSession
    {
        public const string PASSWORD = "Pass@word1";

        public static FormLogin NewMainWindow()
        {
            CrmOrganization.Reset();
            return new FormLogin();
        }

        public static HelperLogin SignIn(string user = "administrator")
        {
            string url = "localhost";
            return HelperLogin.LoginIntranet(ref url, "Fabrikam", "FABRIKAM", user, PASSWORD);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static string Log(FormLogin main)
        {
            return Find<TextBox>(main, "txtLog").Text;
        }
    }
}

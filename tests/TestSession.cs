using System;
using System.Collections.Generic;
using System.Linq;
using CRMAdminDashboard.CrmSvc;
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

        /// <summary>
        /// Signs in through the main window's own fields and Log In button.
        /// </summary>
        public static FormLogin SignInMainWindow(string user = "administrator")
        {
            FormLogin main = NewMainWindow();
            main.Show();
            Find<TextBox>(main, "txtServer").Text = "localhost";
            Find<TextBox>(main, "txtOrganization").Text = "Fabrikam";
            Find<TextBox>(main, "txtDomain").Text = "FABRIKAM";
            Find<TextBox>(main, "txtUser").Text = user;
            Find<TextBox>(main, "txtPassword").Text = PASSWORD;
            Find<Button>(main, "btnLogin").PerformClick();
            Assert.Contains("Logged in.", Log(main));
            return main;
        }

        /// <summary>
        /// Presses a tool button of the signed-in main window and returns the form it opened.
        /// </summary>
        public static T OpenTool<T>(FormLogin main, string button) where T : Form
        {
            Find<Button>(main, button).PerformClick();
            return main.OwnedForms.OfType<T>().Single();
        }

        public static void Click(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
        }

        /// <summary>
        /// Creates a role in a unit through the service, with privileges given as name, depth pairs.
        /// </summary>
        public static SystemRole CreateRole(CachingCrmService svc, string name, string unit, params object[] privileges)
        {
            BusinessUnit bu = BusinessUnit.GetAllBusinessUnits(svc).Single(b => b.Name == unit);
            Guid id = svc.Create(new role { name = name, businessunitid = new Lookup { type = "businessunit", Value = bu.Id } });
            Dictionary<string, SystemPrivilege> byName = new HelperCompareRoles(svc).AllPrivilegesByName;
            AddPrivilegesRoleRequest request = new AddPrivilegesRoleRequest { RoleId = id, Privileges = new RolePrivilege[privileges.Length / 2] };
            for (int i = 0; i < privileges.Length; i += 2)
            {
                request.Privileges[i / 2] = new RolePrivilege { PrivilegeId = byName[(string)privileges[i]].Id, Depth = (PrivilegeDepth)privileges[i + 1] };
            }
            svc.Execute(request);
            svc.InvalidateCache();
            return new SystemRole((role)svc.Retrieve("role", id, SystemRole.SystemRoleColumnSet), svc);
        }

        /// <summary>Answers the business unit dialog: the units named stay checked (all when none are named).</summary>
        public static Action<Form> ChooseUnits(params string[] units)
        {
            return dialog =>
            {
                CheckedListBox list = Find<CheckedListBox>(dialog, "chkBUs");
                for (int i = 0; i < list.Items.Count; i++)
                {
                    list.SetItemChecked(i, units.Length == 0 || units.Contains(list.Items[i].ToString()));
                }
                Dialogs.Press("OK")(dialog);
            };
        }

        public static void Select(ListBox list, params string[] items)
        {
            list.ClearSelected();
            for (int i = 0; i < list.Items.Count; i++)
            {
                list.SetSelected(i, items.Contains(list.Items[i].ToString()));
            }
        }

        public static string TempFile(string extension)
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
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

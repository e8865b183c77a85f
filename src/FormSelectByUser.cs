/*
 * Lists the users passing the hierarchy's current filter and exposes the one chosen. OK stays
 * disabled until a user is selected, and double-clicking a selected user accepts as OK does.
 */
using System;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Lets the user pick one user of the hierarchy's current filter.
    /// </summary>
    public partial class FormSelectByUser : Form
    {
        public SystemUser SelectedUser
        {
            // Null when nothing is selected, since casting a null item gives null.
            get { return (SystemUser)lstUsers.SelectedItem; }
        }

        public FormSelectByUser(string help, RoleUserHierarchy rUHierarchy)
        {
            InitializeComponent();
            lblHelp.Text = help;
            foreach (SystemUser user in rUHierarchy.FilteredUsers.Values)
            {
                lstUsers.Items.Add(user);
            }
            btnOK.Enabled = false;
        }

        private void lstUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lstUsers.SelectedItem != null;
        }

        private void lstUsers_DoubleClick(object sender, EventArgs e)
        {
            if (lstUsers.SelectedItem != null)
            {
                // Setting DialogResult closes the dialog just as the OK button does.
                DialogResult = DialogResult.OK;
            }
        }
    }
}

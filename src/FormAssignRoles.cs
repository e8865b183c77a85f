/*
 * Hosts the role-assignment screen. Each button handler sets a wait cursor, usually disables its
 * own button, and hands the current list selections to the HelperAssignRoles created in the
 * constructor, restoring things in a finally block. EnableControls decides which controls show
 * from the list contents and selections. It runs after construction, on every selection change and
 * after each action that can reload or reselect the lists. The static log methods write to the
 * text box of the most recently constructed form, optionally mirroring to FormLogin's log.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Lists users and roles of the chosen business units and adds, removes or copies role
    /// assignments through HelperAssignRoles, which writes its results to the text box at the
    /// bottom.
    /// </summary>
    public partial class FormAssignRoles : Form, IUtilityForm
    {
        #region Form Declarations

        /// <summary>
        /// Resource keys looked up through Program.GetResString on load; the same strings sit in
        /// the designer as placeholder text until then.
        /// </summary>
        private const string RES_ASSIGNFORM_FORMHELP = "RES_ASSIGNFORM_FORMHELP";
        private const string RES_ASSIGNFORM_ADDHELP = "RES_ASSIGNFORM_ADDHELP";
        private const string RES_ASSIGNFORM_REMOVEHELP = "RES_ASSIGNFORM_REMOVEHELP";
        private const string RES_ASSIGNFORM_MAKELIKEHELP = "RES_ASSIGNFORM_MAKELIKEHELP";

        /// <summary>
        /// Static so the static WriteLog and ClearLog can reach it. Only the constructor sets it,
        /// so those methods need a form constructed first, and each new form redirects all logging
        /// to its own box.
        /// </summary>
        private static TextBox _logWindow;
        /// <summary>
        /// True only while ParentClose runs, telling FormAssignRoles_FormClosed not to force a
        /// logout.
        /// </summary>
        private bool _closeFromParent;
        private HelperAssignRoles _helper;

        #endregion

        #region Class Constructor

        public FormAssignRoles(CachingCrmService svcHandle)
        {
            InitializeComponent();

            _helper = new HelperAssignRoles(svcHandle);

            // The lists are still empty here, so all actions start hidden.
            EnableControls();

            // The index is passed to the helper as the selection mode: 0 is union, 1 is
            // intersection, following the designer item order.
            cbSelectMode.SelectedIndex = 0;

            _logWindow = txtOutput;
        }

        #endregion

        #region Common Form Functions

        //Force close of this window from the parent window only.
        public void ParentClose()
        {
            // The flag must be raised before Close, because FormClosed fires inside that call, and
            // lowered afterwards so a later user close still logs out.
            _closeFromParent = true;
            Close();
            _closeFromParent = false;
        }

        /// <summary>
        /// Goes through Form.Close without raising the flag, so a close through the interface
        /// forces a logout like any user close.
        /// </summary>
        void IUtilityForm.Close()
        {
            Close();
        }

        public static void WriteLog(bool logInMain, string msg)
        {
            // No line break is added; callers supply their own, as the exception overload does
            // with two.
            _logWindow.AppendText(msg);
            if (logInMain)
            {
                FormLogin.WriteLog(msg);
            }
        }

        public static void WriteLog(bool logInMain, Exception ex)
        {
            // The box is cleared first so the formatted exception appears alone rather than after
            // earlier output.
            ClearLog();
            WriteLog(logInMain, FormLogin.FormatException(ex) + Environment.NewLine + Environment.NewLine);
        }

        public static void ClearLog()
        {
            _logWindow.Clear();
        }

        private void FormAssignRoles_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close not started by ParentClose logs the whole session out.
            if (!_closeFromParent)
            {
                ((FormLogin)Owner).ForceLogout();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Form Initialization

        private void FormAssignRoles_Load(object sender, EventArgs e)
        {
            // Replaces the designer placeholders with resource text; until Load runs, these
            // controls show the raw keys.
            lblHelpForm.Text = Program.GetResString(RES_ASSIGNFORM_FORMHELP);
            btnAddRoles.Text = Program.GetResString(RES_ASSIGNFORM_ADDHELP);
            btnRemoveRoles.Text = Program.GetResString(RES_ASSIGNFORM_REMOVEHELP);
            btnMakeLike.Text = Program.GetResString(RES_ASSIGNFORM_MAKELIKEHELP);
        }

        /// <summary>
        /// Shared by both lists: refreshes both counters and the button visibility.
        /// </summary>
        private void lstSelectedIndexChanged(object sender, EventArgs e)
        {
            int usersCount = lstUsers.SelectedItems.Count;
            // Null empties the label, so the counter only shows while something is selected.
            if (usersCount == 0) { lblUsersSelected.Text = null; }
            else { lblUsersSelected.Text = usersCount + " selected"; }

            int rolesCount = lstRoles.SelectedItems.Count;
            if (rolesCount == 0) { lblRolesSelected.Text = null; }
            else { lblRolesSelected.Text = rolesCount + " selected"; }

            EnableControls();
        }

        #endregion

        #region Form Buttons

        private void btnGetUsersRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnGetUsersRoles.Enabled = false;
                _helper.GetUsersRoles(lstUsers, lstRoles);

                // A null BuFilter means no business-unit filter; otherwise the warning lists each
                // filtered unit by name.
                if (_helper.BuFilter != null)
                {
                    StringBuilder lblWarningText = new StringBuilder();
                    lblWarningText.Append("Warning! BU Filter ON (");
                    foreach (BusinessUnit b in _helper.BuFilter.Values)
                    {
                        lblWarningText.Append(b.Name + ", ");
                    }
                    // Trims the trailing separator: "A, B, " becomes "A, B" before the closing
                    // parenthesis.
                    lblWarningText.Length -= 2;
                    lblWarningText.Append(")");
                    lblWarning.Text = lblWarningText.ToString();
                }
                else
                {
                    lblWarning.Text = null;
                }
            }
            finally
            {
                // Runs even if loading throws, so the button comes back and the other controls
                // follow whatever the lists now hold.
                this.btnGetUsersRoles.Enabled = true;
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        private void btnDumpUsers_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnDumpUsers.Enabled = false;
                _helper.DumpUsersRoles();
            }
            finally
            {
                this.btnDumpUsers.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void btnDumpRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnDumpRoles.Enabled = false;
                _helper.DumpRolesUsers();
            }
            finally
            {
                this.btnDumpRoles.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void btnSelectRolesByUsers_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The selected users are copied into an ArrayList, so the helper gets a snapshot
                // typed as SystemUser rather than the live SelectedItems collection. The combo
                // index passes the union or intersection mode.
                _helper.SelectRolesByUsers(new ArrayList(lstUsers.SelectedItems).Cast<SystemUser>(), lstRoles, cbSelectMode.SelectedIndex);
            }
            finally
            {
                // The helper changes which roles are selected, so visibility is recomputed
                // afterwards.
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        private void btnSelectUsersByRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Mirror of the handler above: the selected roles drive which users become
                // selected in lstUsers.
                _helper.SelectUsersByRoles(new ArrayList(lstRoles.SelectedItems).Cast<SystemRole>(), lstUsers, cbSelectMode.SelectedIndex);
            }
            finally
            {
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        private void btnAddRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnAddRoles.Enabled = false;
                _helper.AddRoles(new ArrayList(lstUsers.SelectedItems).Cast<SystemUser>(), new ArrayList(lstRoles.SelectedItems).Cast<SystemRole>(), true);
            }
            finally
            {
                this.btnAddRoles.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void btnRemoveRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnRemoveRoles.Enabled = false;
                _helper.RemoveRoles(new ArrayList(lstUsers.SelectedItems).Cast<SystemUser>(), new ArrayList(lstRoles.SelectedItems).Cast<SystemRole>(), true);
            }
            finally
            {
                this.btnRemoveRoles.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void btnMakeLike_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnMakeLike.Enabled = false;
                // The role list itself is passed, not its selection, so the helper can read or
                // change it directly.
                _helper.MakeLike(new ArrayList(lstUsers.SelectedItems).Cast<SystemUser>(), lstRoles);
            }
            finally
            {
                this.btnMakeLike.Enabled = true;
                // Runs after MakeLike because that call receives the role list and can change its
                // selection.
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Visibility rules: with nothing loaded only Get and Close show. Selecting by users needs
        /// a user selection, selecting by roles a role selection; Add and Remove need both; Make
        /// Like needs users.
        /// </summary>
        private void EnableControls()
        {
            // Whether data is loaded is judged from the user list alone.
            bool loaded = lstUsers.Items.Count > 0;
            bool users = lstUsers.SelectedItems.Count > 0;
            bool roles = lstRoles.SelectedItems.Count > 0;

            lstUsers.Enabled = loaded;
            lblUsers.Enabled = loaded;
            lblUsersSelected.Visible = loaded;
            lstRoles.Enabled = loaded;
            lblRoles.Enabled = loaded;
            lblRolesSelected.Visible = loaded;
            btnDumpUsers.Visible = loaded;
            btnDumpRoles.Visible = loaded;

            // Example: one user and no roles selected shows the mode box, Select Roles by Users
            // and Make Like, but hides Add and Remove.
            cbSelectMode.Visible = loaded && (users || roles);
            btnSelectRolesByUsers.Visible = loaded && users;
            btnSelectUsersByRoles.Visible = loaded && roles;
            btnAddRoles.Visible = loaded && users && roles;
            btnRemoveRoles.Visible = loaded && users && roles;
            btnMakeLike.Visible = loaded && users;
        }

        #endregion
    }
}

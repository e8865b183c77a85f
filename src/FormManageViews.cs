/*
 * Lets the user pick a source user, list that user's views and act on them against chosen
 * destination users, with HelperManageViews doing the service work. Get Users fills the source and
 * destination lists; selecting a source user loads its views into lstViews, and the view-type
 * checkboxes and the view-format combo reload that list. Each action handler passes snapshots of
 * the current list selections to a helper method, and a true result from activate, deactivate,
 * delete or rename reloads the views by re-running the source-selection handler. EnableControls
 * runs after each list change and shows only the actions whose selections exist. The static log
 * methods write to this form's output box and optionally to the login form's log, and closing
 * stores the view-type selection in the settings object.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    public class FormManageViews : Form, IUtilityForm
    {
        #region Constants

        /// <summary>
        /// Key of the settings entry that holds the selected view types; it is read in Load and
        /// written back in FormClosed.
        /// </summary>
        private const string SETTING_QUERYTYPES = "QueryTypes";

        /// <summary>
        /// Resource keys looked up with Program.GetResString in Load to replace the designer's
        /// placeholder captions.
        /// </summary>
        private const string RES_VIEWSFORM_FORMHELP = "RES_VIEWSFORM_FORMHELP";
        private const string RES_VIEWSFORM_CLONEVIEW = "RES_VIEWSFORM_CLONEVIEW";
        private const string RES_VIEWSFORM_COMPARE = "RES_VIEWSFORM_COMPARE";
        private const string RES_VIEWSFORM_ACTIVATE = "RES_VIEWSFORM_ACTIVATE";
        private const string RES_VIEWSFORM_DEACTIVATE = "RES_VIEWSFORM_DEACTIVATE";
        private const string RES_VIEWSFORM_DELETE = "RES_VIEWSFORM_DELETE";

        #endregion Constants

        #region Private Variables

        /// <summary>
        /// Static, so it points at the output box of the most recently constructed instance; the
        /// static WriteLog and ClearLog methods need a form to have been constructed first.
        /// </summary>
        static private TextBox _logWindow;

        /// <summary>
        /// Set only for the duration of ParentClose so FormClosed can tell a parent-driven close
        /// from one started by the user.
        /// </summary>
        private bool _closeFromParent;
        /// <summary>
        /// Created in the constructor; every list load and action goes through it, and
        /// SelectedQueryTypes reads and writes its state directly.
        /// </summary>
        private HelperManageViews _helper;

        #endregion Private Variables

        #region Properties

        /// <summary>
        /// Delegates to the helper, so it is usable only after the constructor has created _helper.
        /// </summary>
        public uint SelectedQueryTypes
        {
            get { return _helper.SelectedQueryTypes; }
            set { _helper.SelectedQueryTypes = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Manage the personal views of users.
        /// </summary>
        /// <param name="svcHandle">Caching wrapper for the organization service.</param>
        public FormManageViews(CachingCrmService svcHandle)
        {
            // The designer code also wires the event handlers, so the SelectedIndex assignments
            // below raise SelectedIndexChanged.
            InitializeComponent();
            // Must come before the cbViewFormat assignment: that handler calls _helper.GetViews,
            // with no source user selected yet.
            _helper = new HelperManageViews(svcHandle);
            // All lists are empty here, so this hides or disables every dependent control.
            EnableControls();
            cbShowType.SelectedIndex = 0;
            cbOnExisting.SelectedIndex = 0;

            cbViewFormat.SelectedIndex = 0;
            HelperManageViews.QueryPrintFormat = cbViewFormat.SelectedIndex;

            _logWindow = txtOutput;
        }

        #endregion Constructor

        #region Form Methods

        /// <summary>
        /// Raising the flag around Close works because Close raises FormClosed before it returns,
        /// so the handler sees the flag still set and skips the logout.
        /// </summary>
        public void ParentClose()
        {
            _closeFromParent = true;
            Close();
            _closeFromParent = false;
        }

        /// <summary>
        /// Explicit interface member; the unqualified Close inside it resolves to Form.Close, not
        /// back to this method.
        /// </summary>
        void IUtilityForm.Close()
        {
            Close();
        }

        #region Log Window

        /// <summary>
        /// Add text to the log window (all on the current line).
        /// </summary>
        /// <param name="logInMain">Write to log window in main form.</param>
        /// <param name="msg">The text to add. Add newline at the end if needed.</param>
        static public void WriteLog(bool logInMain, string msg)
        {
            // Appends with no newline of its own, so callers supply line breaks themselves.
            _logWindow.AppendText(msg);
            if (logInMain)
            {
                FormLogin.WriteLog(msg);
            }
        }

        /// <summary>
        /// Clear the log window and write the formatted exception to it.
        /// </summary>
        /// <param name="logInMain">Write to log window in main form.</param>
        /// <param name="ex">The exception to write.</param>
        static public void WriteLog(bool logInMain, Exception ex)
        {
            // Only this form's box is cleared; with logInMain the formatted exception is appended
            // to the main log without clearing it.
            FormManageViews.ClearLog();
            WriteLog(logInMain, FormLogin.FormatException(ex) + Environment.NewLine + Environment.NewLine);
        }

        /// <summary>
        /// Clear the log window.
        /// </summary>
        static public void ClearLog()
        {
            _logWindow.Clear();
        }

        #endregion Log Window

        #endregion Form Methods

        #region Events Methods

        /// <summary>
        /// Form Initialization.
        /// Show users language specific strings.
        /// </summary>
        private void FormManageViews_Load(object sender, EventArgs e)
        {
            // Replaces the placeholder captions set in the designer code with the localized
            // resource strings.
            lblHelpForm.Text = Program.GetResString(FormManageViews.RES_VIEWSFORM_FORMHELP);
            btnCloneView.Text = Program.GetResString(FormManageViews.RES_VIEWSFORM_CLONEVIEW);
            btnCompareUsers.Text = Program.GetResString(FormManageViews.RES_VIEWSFORM_COMPARE);
            btnActivate.Text = Program.GetResString(FormManageViews.RES_VIEWSFORM_ACTIVATE);
            btnDeactivate.Text = Program.GetResString(FormManageViews.RES_VIEWSFORM_DEACTIVATE);
            btnDelete.Text = Program.GetResString(FormManageViews.RES_VIEWSFORM_DELETE);

            // The cast unboxes the settings value, so the setting must be stored as a uint or this
            // throws InvalidCastException.
            SelectedQueryTypes = (uint)Properties.Settings.Default[SETTING_QUERYTYPES];
            SavedQueryType.LoadList(chkQueryType, SelectedQueryTypes);
            // Attached after the list is loaded, so any check changes made while loading do not
            // reach the handler and trigger view reloads.
            chkQueryType.ItemCheck += new ItemCheckEventHandler(chkQueryType_ItemCheck);
        }

        /// <summary>
        /// Form is closed.
        /// </summary>
        private void FormManageViews_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stores the current selection in the settings object before the owner is told
            // anything.
            Properties.Settings.Default[SETTING_QUERYTYPES] = SelectedQueryTypes;
            // A close started by the user (Close button or window frame) logs out through the
            // owning login form; a close through ParentClose does not.
            if (!_closeFromParent)
            {
                (Owner as FormLogin).ForceLogout();
            }
        }

        /// <summary>
        /// Close form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Events Methods

        #region Control Methods

        private void lstFromUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The selection change passes true as the last argument, while the type-filter and
                // format reloads pass false.
                _helper.GetViews((SystemUser) lstFromUser.SelectedItem, lstViews, true);
            }
            finally
            {
                // Runs even if GetViews throws, so control visibility always matches what the
                // lists now hold.
                EnableControls();
                this.Cursor = Cursors.Default;
            }
        }

        private void lstViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the count label, for example "3 selected" for three views, and blanks it
            // when nothing is selected.
            int numSelected = lstViews.SelectedItems.Count;
            if (numSelected == 0)
            {
                lblViewsSelected.Text = null;
            }
            else
            {
                lblViewsSelected.Text = numSelected.ToString() + " selected";
            }
            EnableControls();
        }

        private void lstToUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            int numSelected = lstToUsers.SelectedItems.Count;
            if (numSelected == 0)
            {
                lblToUsersSelected.Text = null;
            }
            else
            {
                lblToUsersSelected.Text = numSelected.ToString() + " selected";
            }
            EnableControls();
        }

        private void btnGetUsers_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the duration of the call to block a second click, and re-enabled in
                // finally even when loading fails.
                btnGetUsers.Enabled = false;

                _helper.GetUsers(lstFromUser, lstToUsers);

                // A non-null BuFilter means the helper restricted the users to some business
                // units, and the warning names them.
                if (_helper.BuFilter != null)
                {
                    StringBuilder filterText = new StringBuilder();
                    filterText.Append("Warning! BU Filter ON (");
                    foreach (BusinessUnit bu in _helper.BuFilter.Values)
                    {
                        filterText.Append(bu.Name + ", ");
                    }
                    // Drops the trailing ", " after the last name, so units A and B give "Warning!
                    // BU Filter ON (A, B)".
                    filterText.Length -= 2;
                    filterText.Append(")");
                    lblWarning.Text = filterText.ToString();
                }
                else
                {
                    lblWarning.Text = null;
                }
            }
            finally
            {
                btnGetUsers.Enabled = true;
                EnableControls();
                this.Cursor = Cursors.Default;
            }
        }

        private void chkQueryType_ClientSizeChanged(object sender, EventArgs e)
        {
            // Rounds width / 3.1 to the nearest pixel so about three columns fit with some slack;
            // a 700-pixel client width gives 225.8 + 0.5, truncated to 226.
            chkQueryType.ColumnWidth = (int)(0.5 + chkQueryType.ClientSize.Width / 3.1);
        }

        private void chkQueryType_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's state changes, so the new state has to come from
            // e.NewValue rather than from the list itself.
            SelectedQueryTypes = SavedQueryType.CheckStatusChanged(SelectedQueryTypes,
                (SavedQueryType)chkQueryType.Items[e.Index], e.NewValue);
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _helper.GetViews((SystemUser) lstFromUser.SelectedItem, lstViews, false);
            }
            finally
            {
                EnableControls();
                this.Cursor = Cursors.Default;
            }
        }

        private void lstViews_DoubleClick(object sender, EventArgs e)
        {
            // Double-click reuses the Show View handler, so both go through the same path.
            btnShowQuery_Click(sender, e);
        }

        private void btnShowQuery_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnShowQuery.Enabled = false;

                // cast required to avoid type mismatch problems
                IEnumerable<UserQuery> list = lstViews.SelectedItems.Cast<UserQuery>();
                SystemUser user = (SystemUser) lstFromUser.SelectedItem;

                // cbShowType's index is passed as is: 0 "Show XML", 1 "Show Fetch (XML)", 2 "Show
                // Properties".
                _helper.ShowView(list, user.Id, cbShowType.SelectedIndex);
            }
            finally
            {
                btnShowQuery.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void btnCloneView_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnCloneView.Enabled = false;
                // Copying each selection into an ArrayList takes a snapshot, so changes the helper
                // makes to the list boxes cannot disturb the enumeration it is given.
                _helper.CloneViews(
                    (SystemUser) lstFromUser.SelectedItem, 
                    new ArrayList(lstViews.SelectedItems).Cast<UserQuery>(),
                    new ArrayList(lstToUsers.SelectedItems).Cast<SystemUser>(),
                    cbOnExisting.SelectedIndex);
            }
            finally
            {
                btnCloneView.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void cbViewFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the static format first so the reload below renders view names in the newly
            // chosen layout.
            HelperManageViews.QueryPrintFormat = cbViewFormat.SelectedIndex;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _helper.GetViews((SystemUser) lstFromUser.SelectedItem, lstViews, false);
            }
            finally
            {
                EnableControls();
                this.Cursor = Cursors.Default;
            }
        }

        private void btnCompareUsers_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnCompareUsers.Enabled = false;
                // Compares the source user with every selected destination user; no views are
                // involved.
                _helper.CompareUsers(
                    (SystemUser) lstFromUser.SelectedItem,
                    new ArrayList(lstToUsers.SelectedItems).Cast<SystemUser>());
            }
            finally
            {
                btnCompareUsers.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnActivate.Enabled = false;
                // True asks for activation of the selected views for each destination user; when
                // the helper reports true, the source user's views are reloaded.
                if (_helper.ActivateViewsForUsers(
                    new ArrayList(lstViews.SelectedItems).Cast<UserQuery>(),
                    new ArrayList(lstToUsers.SelectedItems).Cast<SystemUser>(), true))
                {
                    // The handler ignores sender and event args, so null is passed just to rerun
                    // the view reload and refresh the controls.
                    lstFromUser_SelectedIndexChanged(null, null);
                }
            }
            finally
            {
                btnActivate.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnDeactivate.Enabled = false;
                // Same path as Activate, with false requesting deactivation.
                if (_helper.ActivateViewsForUsers(
                    new ArrayList(lstViews.SelectedItems).Cast<UserQuery>(),
                    new ArrayList(lstToUsers.SelectedItems).Cast<SystemUser>(), false))
                {
                    lstFromUser_SelectedIndexChanged(null, null);
                }
             }
            finally
            {
                btnDeactivate.Enabled = true;
                this.Cursor = Cursors.Default;
             }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnDelete.Enabled = false;
                MessageBox.Show("Not yet implemented. This is a dangerous action. "
                    + "If you REALLY think that you need it let me know and I'll make this available.");
             }
            finally
            {
                btnDelete.Enabled = true;
                this.Cursor = Cursors.Default;
             }
        }

        private void activateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Unlike the buttons, the context-menu actions work on the source user's own views
                // and take no destination users.
                if (_helper.ActivateViews(
                    (SystemUser)lstFromUser.SelectedItem,
                    new ArrayList(lstViews.SelectedItems).Cast<UserQuery>(),
                    true))
                {
                    lstFromUser_SelectedIndexChanged(null, null);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void deactivateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (_helper.ActivateViews(
                    (SystemUser)lstFromUser.SelectedItem,
                    new ArrayList(lstViews.SelectedItems).Cast<UserQuery>(),
                    false))
                {
                    lstFromUser_SelectedIndexChanged(null, null);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (_helper.DeleteViews(
                    (SystemUser)lstFromUser.SelectedItem,
                    new ArrayList(lstViews.SelectedItems).Cast<UserQuery>()))
                {
                    lstFromUser_SelectedIndexChanged(null, null);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void renameViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Uses SelectedItem, the first selected view; the menu enables rename only when
                // exactly one view is selected.
                if (_helper.RenameView((SystemUser)lstFromUser.SelectedItem, 
                    (UserQuery)lstViews.SelectedItem))
                {
                    lstFromUser_SelectedIndexChanged(null, null);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// With one active and one inactive view selected, both Activate and Deactivate are
        /// enabled, Delete is enabled and Rename is not; with nothing selected, every item is
        /// disabled.
        /// </summary>
        private void mnuLstViews_Opening(object sender, CancelEventArgs e)
        {
            bool isActive, isInActive;
            int numSelected;
            GetViewSelectionInfo(out isActive, out isInActive, out numSelected);
            deactivateToolStripMenuItem.Enabled = isActive;
            activateToolStripMenuItem.Enabled = isInActive;
            deleteToolStripMenuItem.Enabled = (numSelected >= 1);
            renameViewToolStripMenuItem.Enabled = (numSelected == 1);
        }

        #endregion Control Methods

        #region Private Methods

        /// <summary>
        /// Enable/Disable (show/hide) controls based on form state.
        /// </summary>
        private void EnableControls()
        {
            // Visibility cascades: views need a populated source list, and the destination list is
            // enabled only when views are also listed.
            if (lstFromUser.Items.Count > 0)
            {
                lblHelpForm.Visible = true;
                lblFromUser.Enabled = true;
                lstFromUser.Enabled = true;
                if (lstViews.Items.Count > 0)
                {
                    cbViewFormat.Visible = true;
                    lstViews.Enabled = true;
                    lblViewsSelected.Visible = true;
                    if (lstToUsers.Items.Count > 0)
                    {
                        lblToUsers.Enabled = true;
                        lstToUsers.Enabled = true;
                        lblToUsersSelected.Visible = true;
                    }
                    else
                    {
                        lblToUsers.Enabled = false;
                        lstToUsers.Enabled = false;
                        lblToUsersSelected.Visible = false;
                    }
                }
                else
                {
                    cbViewFormat.Visible = false;
                    lstViews.Enabled = false;
                    lblViewsSelected.Visible = false;
                }

                // Show View needs selected views; Clone and its on-existing option also need
                // selected destination users.
                if (lstViews.SelectedItems.Count > 0)
                {
                    btnShowQuery.Visible = true;
                    cbShowType.Visible = true;
                    if (lstToUsers.SelectedItems.Count > 0)
                    {
                        btnCloneView.Visible = true;
                        lblOnExisting.Visible = true;
                        cbOnExisting.Visible = true;
                    }
                    else
                    {
                        btnCloneView.Visible = false;
                        lblOnExisting.Visible = false;
                        cbOnExisting.Visible = false;
                    }
                }
                else
                {
                    btnShowQuery.Visible = false;
                    cbShowType.Visible = false;
                    btnCloneView.Visible = false;
                    lblOnExisting.Visible = false;
                    cbOnExisting.Visible = false;
                }
            }
            else
            {
                lblHelpForm.Visible = false;
                lblFromUser.Enabled = false;
                lstFromUser.Enabled = false;
                cbViewFormat.Visible = false;
                lstViews.Enabled = false;
                lblViewsSelected.Visible = false;
                lblToUsers.Enabled = false;
                lstToUsers.Enabled = false;
                lblToUsersSelected.Visible = false;
                btnShowQuery.Visible = false;
                cbShowType.Visible = false;
                btnCloneView.Visible = false;
                lblOnExisting.Visible = false;
                cbOnExisting.Visible = false;
            }

            // This block and the next run whatever the source-list state, so they depend only on
            // the current selections.
            if (lstFromUser.SelectedItems.Count > 0 && lstToUsers.SelectedItems.Count > 0)
            {
                btnCompareUsers.Visible = true;
            }
            else
            {
                btnCompareUsers.Visible = false;
            }

            // Activate, Deactivate and Delete appear together, only when both views and
            // destination users are selected.
            if (lstViews.SelectedItems.Count > 0 && lstToUsers.SelectedItems.Count > 0)
            {
                btnActivate.Visible = true;
                btnDeactivate.Visible = true;
                btnDelete.Visible = true;
            }
            else
            {
                btnActivate.Visible = false;
                btnDeactivate.Visible = false;
                btnDelete.Visible = false;
            }
        }

        /// <summary>
        /// Counts the selected views and reports whether any is Active and whether any has another
        /// state, since anything not Active counts as inactive.
        /// </summary>
        private void GetViewSelectionInfo(out bool active, out bool inactive, out int numSelected)
        {
            active = false;
            inactive = false;
            numSelected = 0;

            foreach (UserQuery view in lstViews.SelectedItems.Cast<UserQuery>())
            {
                numSelected += 1;
                if (view.StateCode == UserQueryState.Active)
                {
                    active = true;
                }
                else
                {
                    inactive = true;
                }
            }
        }

        #endregion Private Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds components created with it, such as the views context menu, so Dispose releases
        /// them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ListBox lstToUsers;
        private System.Windows.Forms.ListBox lstViews;
        private System.Windows.Forms.ListBox lstFromUser;
        private System.Windows.Forms.Button btnGetUsers;
        private System.Windows.Forms.Label lblToUsers;
        private System.Windows.Forms.Label lblFromUser;
        private System.Windows.Forms.Label lblViewsSelected;
        private System.Windows.Forms.Label lblToUsersSelected;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.CheckedListBox chkQueryType;
        private System.Windows.Forms.Label lblQueryTypes;
        private System.Windows.Forms.Label lblHelpForm;
        private System.Windows.Forms.Button btnShowQuery;
        private System.Windows.Forms.ComboBox cbShowType;
        private System.Windows.Forms.Button btnCloneView;
        private System.Windows.Forms.ComboBox cbOnExisting;
        private System.Windows.Forms.Label lblOnExisting;
        private System.Windows.Forms.Button btnCompareUsers;
        private System.Windows.Forms.ComboBox cbViewFormat;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnDeactivate;
        private System.Windows.Forms.ContextMenuStrip mnuLstViews;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deactivateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ToolStripMenuItem renameViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when called from a finalizer, where managed components must not
            // be touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 12-column, 8-row table with equal column percentages; row 3 (the three lists)
        /// takes the leftover height and the other rows are fixed, with the output box in the last
        /// row. Every event handler is wired here, before the constructor sets combo indices.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManageViews));
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lstToUsers = new System.Windows.Forms.ListBox();
            this.lstViews = new System.Windows.Forms.ListBox();
            this.mnuLstViews = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deactivateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.renameViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lstFromUser = new System.Windows.Forms.ListBox();
            this.btnGetUsers = new System.Windows.Forms.Button();
            this.lblToUsers = new System.Windows.Forms.Label();
            this.lblFromUser = new System.Windows.Forms.Label();
            this.lblViewsSelected = new System.Windows.Forms.Label();
            this.lblToUsersSelected = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.chkQueryType = new System.Windows.Forms.CheckedListBox();
            this.lblQueryTypes = new System.Windows.Forms.Label();
            this.lblHelpForm = new System.Windows.Forms.Label();
            this.btnShowQuery = new System.Windows.Forms.Button();
            this.cbShowType = new System.Windows.Forms.ComboBox();
            this.btnCloneView = new System.Windows.Forms.Button();
            this.cbOnExisting = new System.Windows.Forms.ComboBox();
            this.lblOnExisting = new System.Windows.Forms.Label();
            this.btnCompareUsers = new System.Windows.Forms.Button();
            this.cbViewFormat = new System.Windows.Forms.ComboBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnDeactivate = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.mnuLstViews.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtOutput
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtOutput, 12);
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(3, 379);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(764, 94);
            this.txtOutput.TabIndex = 0;
            // 
            // btnClose
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnClose, 3);
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(579, 21);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(188, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close &Form";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 12;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.333335F));
            this.tableLayoutPanel1.Controls.Add(this.txtOutput, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 9, 1);
            this.tableLayoutPanel1.Controls.Add(this.lstToUsers, 8, 3);
            this.tableLayoutPanel1.Controls.Add(this.lstViews, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.lstFromUser, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnGetUsers, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblToUsers, 8, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblFromUser, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblViewsSelected, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblToUsersSelected, 10, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.chkQueryType, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblQueryTypes, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblHelpForm, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowQuery, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbShowType, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnCloneView, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.cbOnExisting, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblOnExisting, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnCompareUsers, 4, 6);
            this.tableLayoutPanel1.Controls.Add(this.cbViewFormat, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnActivate, 6, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnDeactivate, 8, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnDelete, 10, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(770, 476);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lstToUsers
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstToUsers, 4);
            this.lstToUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstToUsers.FormattingEnabled = true;
            this.lstToUsers.HorizontalScrollbar = true;
            this.lstToUsers.Location = new System.Drawing.Point(515, 75);
            this.lstToUsers.Name = "lstToUsers";
            this.lstToUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstToUsers.Size = new System.Drawing.Size(252, 147);
            this.lstToUsers.Sorted = true;
            this.lstToUsers.TabIndex = 2;
            this.lstToUsers.SelectedIndexChanged += new System.EventHandler(this.lstToUsers_SelectedIndexChanged);
            // 
            // lstViews
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstViews, 4);
            this.lstViews.ContextMenuStrip = this.mnuLstViews;
            this.lstViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstViews.FormattingEnabled = true;
            this.lstViews.HorizontalScrollbar = true;
            this.lstViews.Location = new System.Drawing.Point(259, 75);
            this.lstViews.Name = "lstViews";
            this.lstViews.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstViews.Size = new System.Drawing.Size(250, 147);
            this.lstViews.Sorted = true;
            this.lstViews.TabIndex = 3;
            this.lstViews.SelectedIndexChanged += new System.EventHandler(this.lstViews_SelectedIndexChanged);
            this.lstViews.DoubleClick += new System.EventHandler(this.lstViews_DoubleClick);
            // 
            // mnuLstViews
            // 
            this.mnuLstViews.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activateToolStripMenuItem,
            this.deactivateToolStripMenuItem,
            this.toolStripSeparator1,
            this.renameViewToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.mnuLstViews.Name = "mnuLstViews";
            this.mnuLstViews.Size = new System.Drawing.Size(180, 98);
            this.mnuLstViews.Opening += new System.ComponentModel.CancelEventHandler(this.mnuLstViews_Opening);
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.activateToolStripMenuItem.Text = "Activate View(s)...";
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // deactivateToolStripMenuItem
            // 
            this.deactivateToolStripMenuItem.Name = "deactivateToolStripMenuItem";
            this.deactivateToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.deactivateToolStripMenuItem.Text = "Deactivate View(s)...";
            this.deactivateToolStripMenuItem.Click += new System.EventHandler(this.deactivateToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // renameViewToolStripMenuItem
            // 
            this.renameViewToolStripMenuItem.Name = "renameViewToolStripMenuItem";
            this.renameViewToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.renameViewToolStripMenuItem.Text = "Rename View...";
            this.renameViewToolStripMenuItem.Click += new System.EventHandler(this.renameViewToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.deleteToolStripMenuItem.Text = "Delete View(s)...";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // lstFromUser
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstFromUser, 4);
            this.lstFromUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFromUser.FormattingEnabled = true;
            this.lstFromUser.HorizontalScrollbar = true;
            this.lstFromUser.Location = new System.Drawing.Point(3, 75);
            this.lstFromUser.Name = "lstFromUser";
            this.lstFromUser.Size = new System.Drawing.Size(250, 147);
            this.lstFromUser.Sorted = true;
            this.lstFromUser.TabIndex = 4;
            this.lstFromUser.SelectedIndexChanged += new System.EventHandler(this.lstFromUser_SelectedIndexChanged);
            // 
            // btnGetUsers
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnGetUsers, 3);
            this.btnGetUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnGetUsers.Location = new System.Drawing.Point(3, 21);
            this.btnGetUsers.Name = "btnGetUsers";
            this.btnGetUsers.Size = new System.Drawing.Size(186, 24);
            this.btnGetUsers.TabIndex = 5;
            this.btnGetUsers.Text = "&Get Users / Clear Cache...";
            this.btnGetUsers.UseVisualStyleBackColor = true;
            this.btnGetUsers.Click += new System.EventHandler(this.btnGetUsers_Click);
            // 
            // lblToUsers
            // 
            this.lblToUsers.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblToUsers, 2);
            this.lblToUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblToUsers.Location = new System.Drawing.Point(515, 48);
            this.lblToUsers.Name = "lblToUsers";
            this.lblToUsers.Size = new System.Drawing.Size(122, 24);
            this.lblToUsers.TabIndex = 6;
            this.lblToUsers.Text = "Destination User(s)";
            this.lblToUsers.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblFromUser
            // 
            this.lblFromUser.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblFromUser, 2);
            this.lblFromUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFromUser.Location = new System.Drawing.Point(3, 48);
            this.lblFromUser.Name = "lblFromUser";
            this.lblFromUser.Size = new System.Drawing.Size(122, 24);
            this.lblFromUser.TabIndex = 8;
            this.lblFromUser.Text = "Source User";
            this.lblFromUser.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblViewsSelected
            // 
            this.lblViewsSelected.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblViewsSelected, 2);
            this.lblViewsSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblViewsSelected.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblViewsSelected.Location = new System.Drawing.Point(387, 48);
            this.lblViewsSelected.Name = "lblViewsSelected";
            this.lblViewsSelected.Size = new System.Drawing.Size(122, 24);
            this.lblViewsSelected.TabIndex = 9;
            this.lblViewsSelected.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblToUsersSelected
            // 
            this.lblToUsersSelected.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblToUsersSelected, 2);
            this.lblToUsersSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblToUsersSelected.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblToUsersSelected.Location = new System.Drawing.Point(643, 48);
            this.lblToUsersSelected.Name = "lblToUsersSelected";
            this.lblToUsersSelected.Size = new System.Drawing.Size(124, 24);
            this.lblToUsersSelected.TabIndex = 10;
            this.lblToUsersSelected.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblWarning, 12);
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWarning.Location = new System.Drawing.Point(3, 236);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(764, 16);
            this.lblWarning.TabIndex = 11;
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkQueryType
            // 
            this.chkQueryType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.chkQueryType.CheckOnClick = true;
            this.tableLayoutPanel1.SetColumnSpan(this.chkQueryType, 11);
            this.chkQueryType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkQueryType.FormattingEnabled = true;
            this.chkQueryType.Location = new System.Drawing.Point(67, 255);
            this.chkQueryType.MultiColumn = true;
            this.chkQueryType.Name = "chkQueryType";
            this.chkQueryType.Size = new System.Drawing.Size(700, 77);
            this.chkQueryType.TabIndex = 12;
            this.chkQueryType.ClientSizeChanged += new System.EventHandler(this.chkQueryType_ClientSizeChanged);
            // 
            // lblQueryTypes
            // 
            this.lblQueryTypes.AutoSize = true;
            this.lblQueryTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblQueryTypes.Location = new System.Drawing.Point(3, 252);
            this.lblQueryTypes.Name = "lblQueryTypes";
            this.lblQueryTypes.Size = new System.Drawing.Size(58, 84);
            this.lblQueryTypes.TabIndex = 13;
            this.lblQueryTypes.Text = "View Types";
            this.lblQueryTypes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHelpForm
            // 
            this.lblHelpForm.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblHelpForm, 12);
            this.lblHelpForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHelpForm.Location = new System.Drawing.Point(3, 0);
            this.lblHelpForm.Name = "lblHelpForm";
            this.lblHelpForm.Size = new System.Drawing.Size(764, 18);
            this.lblHelpForm.TabIndex = 14;
            this.lblHelpForm.Text = "RES_ASSIGNFORM_FORMHELP";
            this.lblHelpForm.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnShowQuery
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnShowQuery, 2);
            this.btnShowQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowQuery.Location = new System.Drawing.Point(259, 21);
            this.btnShowQuery.Name = "btnShowQuery";
            this.btnShowQuery.Size = new System.Drawing.Size(122, 24);
            this.btnShowQuery.TabIndex = 15;
            this.btnShowQuery.Text = "&Show View";
            this.btnShowQuery.UseVisualStyleBackColor = true;
            this.btnShowQuery.Click += new System.EventHandler(this.btnShowQuery_Click);
            // 
            // cbShowType
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cbShowType, 2);
            this.cbShowType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbShowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbShowType.FormattingEnabled = true;
            this.cbShowType.Items.AddRange(new object[] {
            "Show XML",
            "Show Fetch (XML)",
            "Show Properties"});
            this.cbShowType.Location = new System.Drawing.Point(387, 21);
            this.cbShowType.Name = "cbShowType";
            this.cbShowType.Size = new System.Drawing.Size(122, 21);
            this.cbShowType.TabIndex = 16;
            // 
            // btnCloneView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnCloneView, 2);
            this.btnCloneView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCloneView.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCloneView.Location = new System.Drawing.Point(3, 339);
            this.btnCloneView.Name = "btnCloneView";
            this.btnCloneView.Size = new System.Drawing.Size(122, 34);
            this.btnCloneView.TabIndex = 17;
            this.btnCloneView.Text = "RES_VIEWSFORM_CLONEVIEW";
            this.btnCloneView.UseVisualStyleBackColor = true;
            this.btnCloneView.Click += new System.EventHandler(this.btnCloneView_Click);
            // 
            // cbOnExisting
            // 
            this.cbOnExisting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOnExisting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOnExisting.FormattingEnabled = true;
            this.cbOnExisting.Items.AddRange(new object[] {
            "Ask",
            "Skip (Ignore)",
            "Overwrite",
            "Create Copy"});
            this.cbOnExisting.Location = new System.Drawing.Point(195, 345);
            this.cbOnExisting.Name = "cbOnExisting";
            this.cbOnExisting.Size = new System.Drawing.Size(58, 21);
            this.cbOnExisting.TabIndex = 18;
            // 
            // lblOnExisting
            // 
            this.lblOnExisting.AutoSize = true;
            this.lblOnExisting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOnExisting.Location = new System.Drawing.Point(131, 336);
            this.lblOnExisting.Name = "lblOnExisting";
            this.lblOnExisting.Size = new System.Drawing.Size(58, 40);
            this.lblOnExisting.TabIndex = 19;
            this.lblOnExisting.Text = "On Existing View:";
            this.lblOnExisting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCompareUsers
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnCompareUsers, 2);
            this.btnCompareUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCompareUsers.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCompareUsers.Location = new System.Drawing.Point(259, 339);
            this.btnCompareUsers.Name = "btnCompareUsers";
            this.btnCompareUsers.Size = new System.Drawing.Size(122, 34);
            this.btnCompareUsers.TabIndex = 20;
            this.btnCompareUsers.Text = "RES_VIEWSFORM_COMPARE";
            this.btnCompareUsers.UseVisualStyleBackColor = true;
            this.btnCompareUsers.Click += new System.EventHandler(this.btnCompareUsers_Click);
            // 
            // cbViewFormat
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cbViewFormat, 2);
            this.cbViewFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbViewFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbViewFormat.FormattingEnabled = true;
            this.cbViewFormat.Items.AddRange(new object[] {
            "Type/Name/Status",
            "Name",
            "Type/Name",
            "Status/Name"});
            this.cbViewFormat.Location = new System.Drawing.Point(259, 51);
            this.cbViewFormat.Name = "cbViewFormat";
            this.cbViewFormat.Size = new System.Drawing.Size(122, 21);
            this.cbViewFormat.TabIndex = 21;
            this.cbViewFormat.SelectedIndexChanged += new System.EventHandler(this.cbViewFormat_SelectedIndexChanged);
            // 
            // btnActivate
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnActivate, 2);
            this.btnActivate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnActivate.Location = new System.Drawing.Point(387, 339);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(122, 34);
            this.btnActivate.TabIndex = 22;
            this.btnActivate.Text = "RES_VIEWSFORM_ACTIVATE";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnDeactivate
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnDeactivate, 2);
            this.btnDeactivate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDeactivate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDeactivate.Location = new System.Drawing.Point(515, 339);
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Size = new System.Drawing.Size(122, 34);
            this.btnDeactivate.TabIndex = 23;
            this.btnDeactivate.Text = "RES_VIEWSFORM_DEACTIVATE";
            this.btnDeactivate.UseVisualStyleBackColor = true;
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            // 
            // btnDelete
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.btnDelete, 2);
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.Location = new System.Drawing.Point(643, 339);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(124, 34);
            this.btnDelete.TabIndex = 24;
            this.btnDelete.Text = "RES_VIEWSFORM_DELETE";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // FormManageViews
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 476);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormManageViews";
            this.ShowInTaskbar = false;
            this.Text = "Manage Views and Local Data Groups";
            this.Load += new System.EventHandler(this.FormManageViews_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormManageViews_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.mnuLstViews.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}

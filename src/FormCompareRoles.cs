/*
 * Loads security roles into two sorted multi-select lists and runs actions on the chosen roles:
 * compare left against right, show privileges of the left roles, create an equivalent role,
 * subtract, select roles by user and save roles as XML. All role work goes to a HelperCompareRoles
 * built from the service handle given to the constructor. The form only disables the clicked
 * button, shows a wait cursor and clears both lists when a create or subtract action reports that
 * it completed. EnableControls runs after each load, selection change and list-clearing action, so
 * what is visible follows the list contents and selection counts. Closing the form yourself logs
 * the owner out, unless the close comes through ParentClose.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    public partial class FormCompareRoles : Form, IUtilityForm
    {
        #region Form Declarations

        /// <summary>
        /// These are resource keys passed to Program.GetResString in the Load handler. The designer
        /// sets the same strings as placeholder text, and that text stays on screen until Load
        /// replaces it.
        /// </summary>
        private const string RES_ROLESFORM_LSTHELP = "RES_ROLESFORM_LSTHELP";
        private const string RES_ROLESFORM_COMPAREHELP = "RES_ROLESFORM_COMPAREHELP";
        private const string RES_ROLESFORM_CREATEEQUIVHELP = "RES_ROLESFORM_CREATEEQUIVHELP";
        private const string RES_ROLESFORM_SHOWHELP = "RES_ROLESFORM_SHOWHELP";
        private const string RES_ROLESFORM_SUBTRACTHELP = "RES_ROLESFORM_SUBTRACTHELP";

        /// <summary>
        /// Static so that WriteLog and ClearLog need no instance. It points at the output box of
        /// the most recently constructed form, so a form must be constructed before either is
        /// called.
        /// </summary>
        private static TextBox _logWindow;
        /// <summary>
        /// True only while ParentClose is running. The FormClosed handler uses it to tell a close
        /// from the parent apart from a close by the user.
        /// </summary>
        private bool _closeFromParent;
        private HelperCompareRoles _helper; 
        #endregion

        #region Class Constructor

        public FormCompareRoles(CachingCrmService svcHandle)
        {
            // Must run before EnableControls and the SelectedIndex assignment, because both use
            // designer-created controls.
            InitializeComponent();

            _helper = new HelperCompareRoles(svcHandle);

            // The lists are still empty here, so this hides or disables everything except the Get
            // Roles and Close buttons.
            EnableControls();

            // Index 0 is "Output: Form". The raw index goes to the helper as the output mode,
            // following the item order: 0 form, 1 CSV, 2 XML.
            cbCompareMode.SelectedIndex = 0;

            _logWindow = txtOutput;
        }

        #endregion

        #region Common Form Functions
        //Force close of this window from the parent window only.
        public void ParentClose()
        {
            _closeFromParent = true;
            // Close raises FormClosed before it returns, so the handler sees the flag as true. The
            // flag is reset afterwards.
            Close();
            _closeFromParent = false;
        }

        /// <summary>
        /// Appends the text as is, so callers must add their own line breaks. When logInMain is
        /// true, the text is also sent to FormLogin.WriteLog.
        /// </summary>
        public static void WriteLog(bool logInMain, string msg)
        {
            _logWindow.AppendText(msg);
            if (logInMain)
            {
                FormLogin.WriteLog(msg);
            }
        }


        public static void WriteLog(bool logInMain, Exception ex)
        {
            // Clears the window first so the error replaces earlier output. Two line breaks follow
            // the formatted exception.
            ClearLog();
            WriteLog(logInMain, FormLogin.FormatException(ex) + Environment.NewLine + Environment.NewLine);
        }


        public static void ClearLog()
        {
            _logWindow.Clear();
        }

        private void FormCompareRoles_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close not made through ParentClose (the Close button, Escape through
            // CancelButton, or the window's close box) forces a logout on the owner. The owner
            // must therefore be a FormLogin.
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

        private void FormCompareRoles_Load(object sender, EventArgs e)
        {
            //Initialize text boxes with help & warnings
            lblHelpList.Text = Program.GetResString(RES_ROLESFORM_LSTHELP);
            // Button captions hold longer help text from resources, which is why these buttons sit
            // in the 62-pixel-high row.
            btnCompare.Text = Program.GetResString(RES_ROLESFORM_COMPAREHELP);
            btnCreateEquiv.Text = Program.GetResString(RES_ROLESFORM_CREATEEQUIVHELP);
            btnShowLeftPrivileges.Text = Program.GetResString(RES_ROLESFORM_SHOWHELP);
            btnSubtract.Text = Program.GetResString(RES_ROLESFORM_SUBTRACTHELP);

        }

        /// <summary>
        /// Both lists share this handler, so it recomputes both labels whichever list fired.
        /// Example: 3 left and 0 right selected gives "3 selected" on the left and a blank label on
        /// the right.
        /// </summary>
        private void lstSelectedIndexChanged(object sender, EventArgs e)
        {
            int lstLeftCount = lstLeft.SelectedItems.Count;
            if (lstLeftCount == 0) { lblLeftSelected.Text = null; }
            else { lblLeftSelected.Text = lstLeftCount + " selected"; }

            int lstRightCount = lstRight.SelectedItems.Count;
            if (lstRightCount == 0) { lblRightSelected.Text = null; }
            else { lblRightSelected.Text = lstRightCount + " selected"; }
            
            EnableControls();
        }

        #endregion

        #region Form Buttons

        private void btnGetRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                this.btnGetRoles.Enabled = false;
                // The helper fills both lists. The finally block re-enables the button and reruns
                // EnableControls even if this throws.
                _helper.GetRoles(lstLeft, lstRight);

                // A non-null BuFilter means a business-unit filter is active. The unit names are
                // listed in the warning and the dump button says it saves filtered roles.
                if (_helper.BuFilter != null)
                {
                    //Adding some informational text for warnings.
                    StringBuilder lblWarningText = new StringBuilder();
                    lblWarningText.Append("Warning! BU Filter ON (");
                    foreach (BusinessUnit b in _helper.BuFilter.Values)
                    {
                        lblWarningText.Append(b.Name + ", ");
                    }
                    // Drops the trailing ", " after the last name. Example: units A and B build
                    // "(A, B, ", which becomes "(A, B" before ")" is added.
                    lblWarningText.Length -= 2;
                    lblWarningText.Append(")");
                    lblWarning.Text = lblWarningText.ToString();
                    btnDumpRoles.Text = "&Save Filtered Roles as XML file...";
                }
                else
                {
                    lblWarning.Text = null;
                    btnDumpRoles.Text = "&Save All Roles as XML file...";
                }
            }
            finally
            {
                this.btnGetRoles.Enabled = true;
                EnableControls();
                Cursor = Cursors.Default;
            }

            
        }

        private void btnDumpRoles_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnDumpRoles.Enabled = false;
                // EnableControls is not called afterwards because saving does not change the lists
                // or selections.
                _helper.DumpAllRoles();
            }
            finally
            {
                this.btnDumpRoles.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnCompare.Enabled = false;
                // new ArrayList copies the selected items, and Cast is lazy. Every selected item
                // must therefore be a SystemRole, or the cast fails when the helper enumerates the
                // items.
                _helper.CompareRoles(new ArrayList(lstLeft.SelectedItems).Cast<SystemRole>(), new ArrayList(lstRight.SelectedItems).Cast<SystemRole>(), cbCompareMode.SelectedIndex);
            }
            finally
            {
                this.btnCompare.Enabled = true;
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        private void btnSelectUserLeft_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnSelectUserLeft.Enabled = false;
                SelectByUser(lstLeft);
            }
            finally { this.btnSelectUserLeft.Enabled = true; }
        }
        private void btnSelectUserRight_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnSelectUserRight.Enabled = false;
                SelectByUser(lstRight);
            }
            finally { this.btnSelectUserRight.Enabled = true; }
        }

        private void btnShowLeftPrivileges_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnShowLeftPrivileges.Enabled = false;

                _helper.ShowPrivileges(new ArrayList(lstLeft.SelectedItems).Cast<SystemRole>(), cbCompareMode.SelectedIndex);
            }
            finally
            {
                this.btnShowLeftPrivileges.Enabled = true;
                Cursor = Cursors.Default;
            }

        }

        private void btnCreateEquiv_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                this.btnCreateEquiv.Enabled = false;

                // The helper reads the left list itself. A false result leaves both lists and
                // their selections untouched.
                bool complete = _helper.CreateEquivalent(lstLeft);

                //Clear only if action was taken.
                if (complete)
                {
                    // After the lists are cleared, EnableControls in the finally block hides
                    // everything, so roles must be loaded again before the next action.
                    lstLeft.Items.Clear();
                    lstRight.Items.Clear();
                }

            }
            finally
            {
                this.btnCreateEquiv.Enabled = true;
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        private void btnSubtract_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnSubtract.Enabled = false;
                // Same contract as CreateEquivalent: a true result means both lists are cleared
                // and roles must be reloaded.
                bool complete = _helper.SubtractRoles(lstLeft, lstRight);

                //Clear only if action was taken.
                if (complete)
                {
                    lstLeft.Items.Clear();
                    lstRight.Items.Clear();
                }
            }
            finally
            {
                this.btnSubtract.Enabled = true;
                EnableControls();
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Only the left item count decides whether the panel is active. With at least one left
        /// role selected, the output mode and show-privileges controls appear. Compare and subtract
        /// also need a right selection, and create-equivalent needs two or more left selections.
        /// </summary>
        private void EnableControls()
        {
            if (lstLeft.Items.Count > 0)
            {
                lstLeft.Enabled = true;
                lblLeft.Enabled = true;
                lblLeftSelected.Visible = true;
                lstRight.Enabled = true;
                lblRight.Enabled = true;
                lblRightSelected.Visible = true;
                lblHelpList.Visible = true;

                //Show buttons
                if (lstLeft.SelectedItems.Count > 0)
                {
                    cbCompareMode.Visible = true;
                    btnShowLeftPrivileges.Visible = true;

                    // Example: 2 left and 0 right selected shows show-privileges and
                    // create-equivalent, but hides compare and subtract.
                    if (lstRight.SelectedItems.Count > 0)
                    {
                        btnCompare.Visible = true;
                        btnSubtract.Visible = true;
                    }
                    else
                    {
                        btnCompare.Visible = false;
                        btnSubtract.Visible = false;
                    }
                    if (lstLeft.SelectedItems.Count > 1)
                    {
                        btnCreateEquiv.Visible = true;
                    }
                    else
                    {
                        btnCreateEquiv.Visible = false;
                    }
                }
                else //If none are selected hide the trigger buttons
                {
                    btnCompare.Visible = false;
                    cbCompareMode.Visible = false;
                    btnShowLeftPrivileges.Visible = false;
                    btnSubtract.Visible = false;
                    btnCreateEquiv.Visible = false;
                }
                // The select-by-user and dump buttons depend only on roles being loaded, not on
                // any selection.
                this.btnSelectUserLeft.Visible = true;
                this.btnSelectUserRight.Visible = true;
                btnDumpRoles.Visible = true;
            }
            else //nothing is loaded.  Disable everything
            {
                lstLeft.Enabled = false;
                lblLeft.Enabled = false;
                lblLeftSelected.Visible = false;
                lstRight.Enabled = false;
                lblRight.Enabled = false;
                lblRightSelected.Visible = false;
                lblHelpList.Visible = false;
                cbCompareMode.Visible = false;
                btnCompare.Visible = false;
                btnCreateEquiv.Visible = false;
                btnSubtract.Visible = false;
                btnSelectUserLeft.Visible = false;
                btnSelectUserRight.Visible = false;
                btnShowLeftPrivileges.Visible = false;
                this.btnDumpRoles.Visible = false;
            }
        }

        private void SelectByUser(ListBox lstBox)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The helper changes the given list directly. The finally block restores the
                // cursor even if the helper throws.
                _helper.SelectByUser(lstBox);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }    
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Explicit interface member that calls Form.Close, so it also raises FormClosed and logs
        /// the owner out unless ParentClose set the flag.
        /// </summary>
        void IUtilityForm.Close()
        {
            Close();
        }
    }
}

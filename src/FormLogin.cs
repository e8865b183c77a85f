using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    /// <summary>
    /// The main window: signs in to the CRM server, keeps the session's log and opens the tool
    /// forms, which it owns and closes when the session ends.
    /// </summary>
    public partial class FormLogin : Form
    {
        #region Form Declarations

        /// <summary>
        /// Indexes of cbConnection's items, in the designer's order.
        /// </summary>
        private const int CONNECTION_INTRANET = 0;
        private const int CONNECTION_INTERNET = 1;
        private const int CONNECTION_LIVE = 2;

        private static TextBox _logWindow;
        private HelperLogin _login;
        private List<IUtilityForm> _toolForms = new List<IUtilityForm>();

        #endregion

        #region Class Constructor

        public FormLogin()
        {
            InitializeComponent();
            cbConnection.SelectedIndex = CONNECTION_INTRANET;
            _logWindow = txtLog;
            EnableControls();
        }

        #endregion

        #region Common Form Functions

        public static void WriteLog(string msg)
        {
            _logWindow.AppendText(msg);
        }

        public static void WriteLog(Exception ex)
        {
            WriteLog(FormatException(ex) + Environment.NewLine);
        }

        /// <summary>
        /// The message of the exception and of each inner one, with the detail a server sent in a
        /// SOAP fault.
        /// </summary>
        public static string FormatException(Exception ex)
        {
            StringBuilder text = new StringBuilder();
            for (Exception cur = ex; cur != null; cur = cur.InnerException)
            {
                text.Append(cur.Message + Environment.NewLine);
                SoapException soapEx = cur as SoapException;
                if (soapEx != null && soapEx.Detail != null && !string.IsNullOrEmpty(soapEx.Detail.InnerText))
                {
                    text.Append(soapEx.Detail.InnerText + Environment.NewLine);
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Closes the open tool forms and ends the session. A tool form calls it when the user
        /// closes it.
        /// </summary>
        public void ForceLogout()
        {
            // ParentClose leaves the list through the FormClosing handler, so a copy is walked.
            foreach (IUtilityForm toolForm in _toolForms.ToArray())
            {
                toolForm.ParentClose();
            }
            if (_login != null)
            {
                _login.Logout();
                _login = null;
            }
            EnableControls();
        }

        #endregion

        #region Form Buttons

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                btnLogin.Enabled = false;
                string url = txtServer.Text;
                switch (cbConnection.SelectedIndex)
                {
                    case CONNECTION_INTRANET:
                        _login = HelperLogin.LoginIntranet(ref url, txtOrganization.Text, txtDomain.Text, txtUser.Text, txtPassword.Text);
                        break;
                    case CONNECTION_INTERNET:
                        _login = HelperLogin.LoginInternet(ref url, txtOrganization.Text, txtDomain.Text, txtUser.Text, txtPassword.Text);
                        break;
                    default:
                        _login = HelperLogin.LoginLive(txtOrganization.Text, txtDomain.Text, txtUser.Text, txtPassword.Text);
                        break;
                }
                if (_login != null)
                {
                    txtServer.Text = url;
                }
            }
            finally
            {
                EnableControls();
                Cursor = Cursors.Default;
            }
        }

        private void btnLogout_Click(object sender, EventArgs e)
        {
            ForceLogout();
        }

        private void btnCompareRoles_Click(object sender, EventArgs e)
        {
            ShowToolForm(new FormCompareRoles(_login.SvcHandle));
        }

        private void btnAssignRoles_Click(object sender, EventArgs e)
        {
            ShowToolForm(new FormAssignRoles(_login.SvcHandle));
        }

        private void btnManageViews_Click(object sender, EventArgs e)
        {
            ShowToolForm(new FormManageViews(_login.SvcHandle));
        }

        private void cbConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Ends the session and keeps the settings the tool forms changed (the checked view types)
        /// for the next run.
        /// </summary>
        private void FormLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            ForceLogout();
            Properties.Settings.Default.Save();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens a tool form owned by this one; it leaves the list of open tool forms as it closes.
        /// </summary>
        private void ShowToolForm(Form toolForm)
        {
            toolForm.Owner = this;
            _toolForms.Add((IUtilityForm)toolForm);
            toolForm.FormClosing += delegate { _toolForms.Remove((IUtilityForm)toolForm); };
            toolForm.Show();
        }

        /// <summary>
        /// Signed out, the sign-in fields and Log In are offered; signed in, Log Out and the tools.
        /// The Live path has no server address to give.
        /// </summary>
        private void EnableControls()
        {
            bool signedIn = _login != null;
            cbConnection.Enabled = !signedIn;
            txtServer.Enabled = !signedIn && cbConnection.SelectedIndex != CONNECTION_LIVE;
            txtOrganization.Enabled = !signedIn;
            txtDomain.Enabled = !signedIn && cbConnection.SelectedIndex != CONNECTION_LIVE;
            txtUser.Enabled = !signedIn;
            txtPassword.Enabled = !signedIn;
            btnLogin.Enabled = !signedIn;
            btnLogout.Enabled = signedIn;
            btnCompareRoles.Enabled = signedIn;
            btnAssignRoles.Enabled = signedIn;
            btnManageViews.Enabled = signedIn;
        }

        #endregion
    }
}

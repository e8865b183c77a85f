namespace CRMAdminDashboard
{
    partial class FormLogin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogin));
            this.lblConnection = new System.Windows.Forms.Label();
            this.cbConnection = new System.Windows.Forms.ComboBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.txtOrganization = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnLogout = new System.Windows.Forms.Button();
            this.btnCompareRoles = new System.Windows.Forms.Button();
            this.btnAssignRoles = new System.Windows.Forms.Button();
            this.btnManageViews = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblConnection
            // 
            this.lblConnection.Location = new System.Drawing.Point(12, 15);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(90, 16);
            this.lblConnection.TabIndex = 0;
            this.lblConnection.Text = "&Connection:";
            // 
            // cbConnection
            // 
            this.cbConnection.Location = new System.Drawing.Point(108, 12);
            this.cbConnection.Name = "cbConnection";
            this.cbConnection.Size = new System.Drawing.Size(260, 20);
            this.cbConnection.TabIndex = 1;
            this.cbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConnection.FormattingEnabled = true;
            this.cbConnection.Items.AddRange(new object[] {
            "Intranet (Active Directory)",
            "Internet-facing (IFD)",
            "Windows Live (CRM Online)"});
            this.cbConnection.SelectedIndexChanged += new System.EventHandler(this.cbConnection_SelectedIndexChanged);
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(12, 43);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(90, 16);
            this.lblServer.TabIndex = 2;
            this.lblServer.Text = "&Server:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(108, 40);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(260, 20);
            this.txtServer.TabIndex = 3;
            // 
            // lblOrganization
            // 
            this.lblOrganization.Location = new System.Drawing.Point(12, 71);
            this.lblOrganization.Name = "lblOrganization";
            this.lblOrganization.Size = new System.Drawing.Size(90, 16);
            this.lblOrganization.TabIndex = 4;
            this.lblOrganization.Text = "O&rganization:";
            // 
            // txtOrganization
            // 
            this.txtOrganization.Location = new System.Drawing.Point(108, 68);
            this.txtOrganization.Name = "txtOrganization";
            this.txtOrganization.Size = new System.Drawing.Size(260, 20);
            this.txtOrganization.TabIndex = 5;
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(12, 99);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(90, 16);
            this.lblDomain.TabIndex = 6;
            this.lblDomain.Text = "&Domain:";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(108, 96);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(260, 20);
            this.txtDomain.TabIndex = 7;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(12, 127);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(90, 16);
            this.lblUser.TabIndex = 8;
            this.lblUser.Text = "&User Name:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(108, 124);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(260, 20);
            this.txtUser.TabIndex = 9;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 155);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(90, 16);
            this.lblPassword.TabIndex = 10;
            this.lblPassword.Text = "&Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(108, 152);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(260, 20);
            this.txtPassword.TabIndex = 11;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(384, 12);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(186, 24);
            this.btnLogin.TabIndex = 12;
            this.btnLogin.Text = "&Log In";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnLogout
            // 
            this.btnLogout.Location = new System.Drawing.Point(384, 42);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new System.Drawing.Size(186, 24);
            this.btnLogout.TabIndex = 13;
            this.btnLogout.Text = "Log &Out";
            this.btnLogout.UseVisualStyleBackColor = true;
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // btnCompareRoles
            // 
            this.btnCompareRoles.Location = new System.Drawing.Point(384, 96);
            this.btnCompareRoles.Name = "btnCompareRoles";
            this.btnCompareRoles.Size = new System.Drawing.Size(186, 24);
            this.btnCompareRoles.TabIndex = 14;
            this.btnCompareRoles.Text = "Compare and Create Security &Roles...";
            this.btnCompareRoles.UseVisualStyleBackColor = true;
            this.btnCompareRoles.Click += new System.EventHandler(this.btnCompareRoles_Click);
            // 
            // btnAssignRoles
            // 
            this.btnAssignRoles.Location = new System.Drawing.Point(384, 126);
            this.btnAssignRoles.Name = "btnAssignRoles";
            this.btnAssignRoles.Size = new System.Drawing.Size(186, 24);
            this.btnAssignRoles.TabIndex = 15;
            this.btnAssignRoles.Text = "&Assign Security Roles...";
            this.btnAssignRoles.UseVisualStyleBackColor = true;
            this.btnAssignRoles.Click += new System.EventHandler(this.btnAssignRoles_Click);
            // 
            // btnManageViews
            // 
            this.btnManageViews.Location = new System.Drawing.Point(384, 156);
            this.btnManageViews.Name = "btnManageViews";
            this.btnManageViews.Size = new System.Drawing.Size(186, 24);
            this.btnManageViews.TabIndex = 16;
            this.btnManageViews.Text = "&Manage Views...";
            this.btnManageViews.UseVisualStyleBackColor = true;
            this.btnManageViews.Click += new System.EventHandler(this.btnManageViews_Click);
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.Location = new System.Drawing.Point(12, 184);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(558, 280);
            this.txtLog.TabIndex = 24;
            this.txtLog.TabStop = false;
            // 
            // FormLogin
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 476);
            this.Controls.Add(this.lblConnection);
            this.Controls.Add(this.cbConnection);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblOrganization);
            this.Controls.Add(this.txtOrganization);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnLogout);
            this.Controls.Add(this.btnCompareRoles);
            this.Controls.Add(this.btnAssignRoles);
            this.Controls.Add(this.btnManageViews);
            this.Controls.Add(this.txtLog);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CRM Admin Dashboard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLogin_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.ComboBox cbConnection;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblOrganization;
        private System.Windows.Forms.TextBox txtOrganization;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnLogout;
        private System.Windows.Forms.Button btnCompareRoles;
        private System.Windows.Forms.Button btnAssignRoles;
        private System.Windows.Forms.Button btnManageViews;
        private System.Windows.Forms.TextBox txtLog;
    }
}

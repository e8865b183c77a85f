namespace CRMAdminDashboard
{
    partial class FormAssignRoles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAssignRoles));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHelpForm = new System.Windows.Forms.Label();
            this.btnGetUsersRoles = new System.Windows.Forms.Button();
            this.btnDumpUsers = new System.Windows.Forms.Button();
            this.btnDumpRoles = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblUsers = new System.Windows.Forms.Label();
            this.lblUsersSelected = new System.Windows.Forms.Label();
            this.lblRolesSelected = new System.Windows.Forms.Label();
            this.lblRoles = new System.Windows.Forms.Label();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.lstRoles = new System.Windows.Forms.ListBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnSelectRolesByUsers = new System.Windows.Forms.Button();
            this.cbSelectMode = new System.Windows.Forms.ComboBox();
            this.btnSelectUsersByRoles = new System.Windows.Forms.Button();
            this.btnAddRoles = new System.Windows.Forms.Button();
            this.btnRemoveRoles = new System.Windows.Forms.Button();
            this.btnMakeLike = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.lblHelpForm, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnGetUsersRoles, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDumpUsers, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnDumpRoles, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblUsers, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblUsersSelected, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblRolesSelected, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblRoles, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lstUsers, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lstRoles, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectRolesByUsers, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.cbSelectMode, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectUsersByRoles, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnAddRoles, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnRemoveRoles, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnMakeLike, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.txtOutput, 0, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblHelpForm
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblHelpForm, 4);
            this.lblHelpForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHelpForm.Name = "lblHelpForm";
            this.lblHelpForm.TabIndex = 0;
            this.lblHelpForm.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblHelpForm.Text = "RES_ASSIGNFORM_FORMHELP";
            // 
            // btnGetUsersRoles
            // 
            this.btnGetUsersRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnGetUsersRoles.Name = "btnGetUsersRoles";
            this.btnGetUsersRoles.TabIndex = 1;
            this.btnGetUsersRoles.Text = "&Get Users && Roles / Clear Cache...";
            this.btnGetUsersRoles.UseVisualStyleBackColor = true;
            this.btnGetUsersRoles.Click += new System.EventHandler(this.btnGetUsersRoles_Click);
            // 
            // btnDumpUsers
            // 
            this.btnDumpUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDumpUsers.Name = "btnDumpUsers";
            this.btnDumpUsers.TabIndex = 2;
            this.btnDumpUsers.Text = "Save &Users as XML file...";
            this.btnDumpUsers.UseVisualStyleBackColor = true;
            this.btnDumpUsers.Click += new System.EventHandler(this.btnDumpUsers_Click);
            // 
            // btnDumpRoles
            // 
            this.btnDumpRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDumpRoles.Name = "btnDumpRoles";
            this.btnDumpRoles.TabIndex = 3;
            this.btnDumpRoles.Text = "Save R&oles as XML file...";
            this.btnDumpRoles.UseVisualStyleBackColor = true;
            this.btnDumpRoles.Click += new System.EventHandler(this.btnDumpRoles_Click);
            // 
            // btnClose
            // 
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close &Form";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblUsers
            // 
            this.lblUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.TabIndex = 5;
            this.lblUsers.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblUsers.Text = "Users";
            // 
            // lblUsersSelected
            // 
            this.lblUsersSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUsersSelected.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblUsersSelected.Name = "lblUsersSelected";
            this.lblUsersSelected.TabIndex = 6;
            this.lblUsersSelected.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblRolesSelected
            // 
            this.lblRolesSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRolesSelected.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblRolesSelected.Name = "lblRolesSelected";
            this.lblRolesSelected.TabIndex = 7;
            this.lblRolesSelected.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblRoles
            // 
            this.lblRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRoles.Name = "lblRoles";
            this.lblRoles.TabIndex = 8;
            this.lblRoles.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lblRoles.Text = "Roles";
            // 
            // lstUsers
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstUsers, 2);
            this.lstUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstUsers.FormattingEnabled = true;
            this.lstUsers.IntegralHeight = false;
            this.lstUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstUsers.Sorted = true;
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.TabIndex = 9;
            this.lstUsers.SelectedIndexChanged += new System.EventHandler(this.lstSelectedIndexChanged);
            // 
            // lstRoles
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstRoles, 2);
            this.lstRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstRoles.FormattingEnabled = true;
            this.lstRoles.IntegralHeight = false;
            this.lstRoles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstRoles.Sorted = true;
            this.lstRoles.Name = "lstRoles";
            this.lstRoles.TabIndex = 10;
            this.lstRoles.SelectedIndexChanged += new System.EventHandler(this.lstSelectedIndexChanged);
            // 
            // lblWarning
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblWarning, 4);
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.TabIndex = 11;
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnSelectRolesByUsers
            // 
            this.btnSelectRolesByUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSelectRolesByUsers.Name = "btnSelectRolesByUsers";
            this.btnSelectRolesByUsers.TabIndex = 12;
            this.btnSelectRolesByUsers.Text = "Select Roles &by Users";
            this.btnSelectRolesByUsers.UseVisualStyleBackColor = true;
            this.btnSelectRolesByUsers.Click += new System.EventHandler(this.btnSelectRolesByUsers_Click);
            // 
            // cbSelectMode
            // 
            this.cbSelectMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSelectMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectMode.FormattingEnabled = true;
            this.cbSelectMode.Items.AddRange(new object[] {
            "Union",
            "Intersection"});
            this.cbSelectMode.Name = "cbSelectMode";
            this.cbSelectMode.TabIndex = 13;
            // 
            // btnSelectUsersByRoles
            // 
            this.btnSelectUsersByRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSelectUsersByRoles.Name = "btnSelectUsersByRoles";
            this.btnSelectUsersByRoles.TabIndex = 14;
            this.btnSelectUsersByRoles.Text = "Select Users by Role&s";
            this.btnSelectUsersByRoles.UseVisualStyleBackColor = true;
            this.btnSelectUsersByRoles.Click += new System.EventHandler(this.btnSelectUsersByRoles_Click);
            // 
            // btnAddRoles
            // 
            this.btnAddRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddRoles.Name = "btnAddRoles";
            this.btnAddRoles.TabIndex = 15;
            this.btnAddRoles.Text = "RES_ASSIGNFORM_ADDHELP";
            this.btnAddRoles.UseVisualStyleBackColor = true;
            this.btnAddRoles.Click += new System.EventHandler(this.btnAddRoles_Click);
            // 
            // btnRemoveRoles
            // 
            this.btnRemoveRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveRoles.Name = "btnRemoveRoles";
            this.btnRemoveRoles.TabIndex = 16;
            this.btnRemoveRoles.Text = "RES_ASSIGNFORM_REMOVEHELP";
            this.btnRemoveRoles.UseVisualStyleBackColor = true;
            this.btnRemoveRoles.Click += new System.EventHandler(this.btnRemoveRoles_Click);
            // 
            // btnMakeLike
            // 
            this.btnMakeLike.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMakeLike.Name = "btnMakeLike";
            this.btnMakeLike.TabIndex = 17;
            this.btnMakeLike.Text = "RES_ASSIGNFORM_MAKELIKEHELP";
            this.btnMakeLike.UseVisualStyleBackColor = true;
            this.btnMakeLike.Click += new System.EventHandler(this.btnMakeLike_Click);
            // 
            // txtOutput
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtOutput, 4);
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutput.Multiline = true;
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.TabStop = false;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.TabIndex = 18;
            // 
            // FormAssignRoles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(770, 520);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormAssignRoles";
            this.Text = "Assign Security Roles";
            this.Load += new System.EventHandler(this.FormAssignRoles_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAssignRoles_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblHelpForm;
        private System.Windows.Forms.Button btnGetUsersRoles;
        private System.Windows.Forms.Button btnDumpUsers;
        private System.Windows.Forms.Button btnDumpRoles;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblUsers;
        private System.Windows.Forms.Label lblUsersSelected;
        private System.Windows.Forms.Label lblRolesSelected;
        private System.Windows.Forms.Label lblRoles;
        private System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.ListBox lstRoles;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Button btnSelectRolesByUsers;
        private System.Windows.Forms.ComboBox cbSelectMode;
        private System.Windows.Forms.Button btnSelectUsersByRoles;
        private System.Windows.Forms.Button btnAddRoles;
        private System.Windows.Forms.Button btnRemoveRoles;
        private System.Windows.Forms.Button btnMakeLike;
        private System.Windows.Forms.TextBox txtOutput;
    }
}

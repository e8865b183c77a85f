namespace CRMAdminDashboard
{
    partial class FormCompareRoles
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCompareRoles));
            this.lstLeft = new System.Windows.Forms.ListBox();
            this.lstRight = new System.Windows.Forms.ListBox();
            this.btnGetRoles = new System.Windows.Forms.Button();
            this.lblHelpList = new System.Windows.Forms.Label();
            this.btnCompare = new System.Windows.Forms.Button();
            this.cbCompareMode = new System.Windows.Forms.ComboBox();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSelectUserRight = new System.Windows.Forms.Button();
            this.btnSelectUserLeft = new System.Windows.Forms.Button();
            this.btnShowLeftPrivileges = new System.Windows.Forms.Button();
            this.btnCreateEquiv = new System.Windows.Forms.Button();
            this.btnSubtract = new System.Windows.Forms.Button();
            this.btnDumpRoles = new System.Windows.Forms.Button();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblRight = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblRightSelected = new System.Windows.Forms.Label();
            this.lblLeftSelected = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstLeft
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstLeft, 2);
            this.lstLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLeft.FormattingEnabled = true;
            this.lstLeft.IntegralHeight = false;
            this.lstLeft.Location = new System.Drawing.Point(3, 67);
            this.lstLeft.Name = "lstLeft";
            this.lstLeft.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstLeft.Size = new System.Drawing.Size(378, 154);
            this.lstLeft.Sorted = true;
            this.lstLeft.TabIndex = 3;
            this.lstLeft.SelectedIndexChanged += new System.EventHandler(this.lstSelectedIndexChanged);
            // 
            // lstRight
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstRight, 2);
            this.lstRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstRight.FormattingEnabled = true;
            this.lstRight.IntegralHeight = false;
            this.lstRight.Location = new System.Drawing.Point(387, 67);
            this.lstRight.Name = "lstRight";
            this.lstRight.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstRight.Size = new System.Drawing.Size(380, 154);
            this.lstRight.Sorted = true;
            this.lstRight.TabIndex = 4;
            this.lstRight.SelectedIndexChanged += new System.EventHandler(this.lstSelectedIndexChanged);
            // 
            // btnGetRoles
            // 
            this.btnGetRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnGetRoles.Location = new System.Drawing.Point(3, 21);
            this.btnGetRoles.Name = "btnGetRoles";
            this.btnGetRoles.Size = new System.Drawing.Size(186, 24);
            this.btnGetRoles.TabIndex = 0;
            this.btnGetRoles.Text = "&Get All Roles && Clear Cache..";
            this.btnGetRoles.UseVisualStyleBackColor = true;
            this.btnGetRoles.Click += new System.EventHandler(this.btnGetRoles_Click);
            // 
            // lblHelpList
            // 
            this.lblHelpList.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblHelpList, 4);
            this.lblHelpList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHelpList.Location = new System.Drawing.Point(3, 0);
            this.lblHelpList.Name = "lblHelpList";
            this.lblHelpList.Size = new System.Drawing.Size(764, 18);
            this.lblHelpList.TabIndex = 3;
            this.lblHelpList.Text = "RES_ROLESFORM_LSTHELP";
            this.lblHelpList.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnCompare
            // 
            this.btnCompare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCompare.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCompare.Location = new System.Drawing.Point(387, 273);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(186, 56);
            this.btnCompare.TabIndex = 10;
            this.btnCompare.Text = "RES_ROLESFORM_COMPAREHELP";
            this.btnCompare.UseVisualStyleBackColor = true;
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // cbCompareMode
            // 
            this.cbCompareMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbCompareMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCompareMode.FormattingEnabled = true;
            this.cbCompareMode.Items.AddRange(new object[] {
            "Output: Form",
            "Output: CSV file",
            "Output: XML file"});
            this.cbCompareMode.Location = new System.Drawing.Point(195, 243);
            this.cbCompareMode.Name = "cbCompareMode";
            this.cbCompareMode.Size = new System.Drawing.Size(186, 21);
            this.cbCompareMode.TabIndex = 6;
            // 
            // txtOutput
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtOutput, 4);
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutput.Location = new System.Drawing.Point(3, 335);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(764, 138);
            this.txtOutput.TabIndex = 12;
            this.txtOutput.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.txtOutput, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.cbCompareMode, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblHelpList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lstLeft, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnGetRoles, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lstRight, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnCompare, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectUserRight, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectUserLeft, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnShowLeftPrivileges, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnCreateEquiv, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnSubtract, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnDumpRoles, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblLeft, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblRight, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblRightSelected, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblLeftSelected, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(770, 476);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(579, 21);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(188, 24);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close &Form";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelectUserRight
            // 
            this.btnSelectUserRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSelectUserRight.Location = new System.Drawing.Point(579, 243);
            this.btnSelectUserRight.Name = "btnSelectUserRight";
            this.btnSelectUserRight.Size = new System.Drawing.Size(188, 24);
            this.btnSelectUserRight.TabIndex = 7;
            this.btnSelectUserRight.Text = "Select &Right Roles by User...";
            this.btnSelectUserRight.UseVisualStyleBackColor = true;
            this.btnSelectUserRight.Click += new System.EventHandler(this.btnSelectUserRight_Click);
            // 
            // btnSelectUserLeft
            // 
            this.btnSelectUserLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSelectUserLeft.Location = new System.Drawing.Point(3, 243);
            this.btnSelectUserLeft.Name = "btnSelectUserLeft";
            this.btnSelectUserLeft.Size = new System.Drawing.Size(186, 24);
            this.btnSelectUserLeft.TabIndex = 5;
            this.btnSelectUserLeft.Text = "Select &Left Roles by User...";
            this.btnSelectUserLeft.UseVisualStyleBackColor = true;
            this.btnSelectUserLeft.Click += new System.EventHandler(this.btnSelectUserLeft_Click);
            // 
            // btnShowLeftPrivileges
            // 
            this.btnShowLeftPrivileges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnShowLeftPrivileges.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnShowLeftPrivileges.Location = new System.Drawing.Point(195, 273);
            this.btnShowLeftPrivileges.Name = "btnShowLeftPrivileges";
            this.btnShowLeftPrivileges.Size = new System.Drawing.Size(186, 56);
            this.btnShowLeftPrivileges.TabIndex = 9;
            this.btnShowLeftPrivileges.Text = "RES_ROLESFORM_SHOWHELP";
            this.btnShowLeftPrivileges.UseVisualStyleBackColor = true;
            this.btnShowLeftPrivileges.Click += new System.EventHandler(this.btnShowLeftPrivileges_Click);
            // 
            // btnCreateEquiv
            // 
            this.btnCreateEquiv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCreateEquiv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCreateEquiv.Location = new System.Drawing.Point(3, 273);
            this.btnCreateEquiv.Name = "btnCreateEquiv";
            this.btnCreateEquiv.Size = new System.Drawing.Size(186, 56);
            this.btnCreateEquiv.TabIndex = 8;
            this.btnCreateEquiv.Text = "RES_ROLESFORM_CREATEEQUIVHELP";
            this.btnCreateEquiv.UseVisualStyleBackColor = true;
            this.btnCreateEquiv.Click += new System.EventHandler(this.btnCreateEquiv_Click);
            // 
            // btnSubtract
            // 
            this.btnSubtract.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSubtract.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSubtract.Location = new System.Drawing.Point(579, 273);
            this.btnSubtract.Name = "btnSubtract";
            this.btnSubtract.Size = new System.Drawing.Size(188, 56);
            this.btnSubtract.TabIndex = 11;
            this.btnSubtract.Text = "RES_ROLESFORM_SUBTRACTHELP";
            this.btnSubtract.UseVisualStyleBackColor = true;
            this.btnSubtract.Click += new System.EventHandler(this.btnSubtract_Click);
            // 
            // btnDumpRoles
            // 
            this.btnDumpRoles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDumpRoles.Location = new System.Drawing.Point(195, 21);
            this.btnDumpRoles.Name = "btnDumpRoles";
            this.btnDumpRoles.Size = new System.Drawing.Size(186, 24);
            this.btnDumpRoles.TabIndex = 1;
            this.btnDumpRoles.UseVisualStyleBackColor = true;
            this.btnDumpRoles.Click += new System.EventHandler(this.btnDumpRoles_Click);
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLeft.Location = new System.Drawing.Point(3, 48);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(186, 16);
            this.lblLeft.TabIndex = 13;
            this.lblLeft.Text = "Left Collection";
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblRight
            // 
            this.lblRight.AutoSize = true;
            this.lblRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRight.Location = new System.Drawing.Point(579, 48);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(188, 16);
            this.lblRight.TabIndex = 14;
            this.lblRight.Text = "Right Collection";
            this.lblRight.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblWarning, 4);
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWarning.Location = new System.Drawing.Point(3, 224);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(764, 16);
            this.lblWarning.TabIndex = 15;
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRightSelected
            // 
            this.lblRightSelected.AutoSize = true;
            this.lblRightSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRightSelected.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblRightSelected.Location = new System.Drawing.Point(387, 48);
            this.lblRightSelected.Name = "lblRightSelected";
            this.lblRightSelected.Size = new System.Drawing.Size(186, 16);
            this.lblRightSelected.TabIndex = 16;
            this.lblRightSelected.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblLeftSelected
            // 
            this.lblLeftSelected.AutoSize = true;
            this.lblLeftSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLeftSelected.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblLeftSelected.Location = new System.Drawing.Point(195, 48);
            this.lblLeftSelected.Name = "lblLeftSelected";
            this.lblLeftSelected.Size = new System.Drawing.Size(186, 16);
            this.lblLeftSelected.TabIndex = 17;
            this.lblLeftSelected.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // FormCompareRoles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(770, 476);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCompareRoles";
            this.Text = "Compare and Create Security Roles";
            this.Load += new System.EventHandler(this.FormCompareRoles_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCompareRoles_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lstLeft;
        private System.Windows.Forms.ListBox lstRight;
        private System.Windows.Forms.Button btnGetRoles;
        private System.Windows.Forms.Label lblHelpList;
        private System.Windows.Forms.Button btnCompare;
        private System.Windows.Forms.ComboBox cbCompareMode;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSelectUserRight;
        private System.Windows.Forms.Button btnSelectUserLeft;
        private System.Windows.Forms.Button btnShowLeftPrivileges;
        private System.Windows.Forms.Button btnCreateEquiv;
        private System.Windows.Forms.Button btnSubtract;
        private System.Windows.Forms.Button btnDumpRoles;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.Label lblRight;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Label lblRightSelected;
        private System.Windows.Forms.Label lblLeftSelected;
    }
}

/*
 * Collects a business unit and a trimmed role name, and enables OK only for names that are not
 * blank. On OK it checks the hierarchy's known roles before exposing NewRoleBU and NewRoleName and
 * closing the dialog, so the caller reads both only after an OK result.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Asks for the business unit and the name of a role to create. A name that a role of the
    /// chosen unit already has is refused and the dialog stays open.
    /// </summary>
    public partial class FormCreateRole : Form
    {
        private const string RES_CREATEROLE_DUPLICATE = "RES_CREATEROLE_DUPLICATE";
        private const string RES_CREATEROLE_DUPLICATE_TITLE = "RES_CREATEROLE_DUPLICATE_TITLE";

        private RoleUserHierarchy _rUHierarchy;

        public BusinessUnit NewRoleBU { get; private set; }
        public string NewRoleName { get; private set; }

        public FormCreateRole(RoleUserHierarchy rUHierarchy, CachingCrmService svcHandle)
        {
            InitializeComponent();
            _rUHierarchy = rUHierarchy;
            foreach (BusinessUnit bu in BusinessUnit.GetAllBusinessUnits(svcHandle))
            {
                cbBusinessUnit.Items.Add(bu);
            }
            // Needs at least one business unit: with none, index 0 is out of range and this
            // throws.
            cbBusinessUnit.SelectedIndex = 0;
            btnOK.Enabled = false;
        }

        private void txtRoleName_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = txtRoleName.Text.Trim().Length > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            BusinessUnit bu = (BusinessUnit)cbBusinessUnit.SelectedItem;
            string name = txtRoleName.Text.Trim();
            // Only roles of the same unit count, and case is ignored, so "Sales" clashes with an
            // existing "sales" there but not in another unit.
            if (_rUHierarchy.AllRoles.Values.Any(role => role.BusinessUnitId == bu.Id
                && string.Equals(role.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(Program.GetResString(RES_CREATEROLE_DUPLICATE), Program.GetResString(RES_CREATEROLE_DUPLICATE_TITLE),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NewRoleBU = bu;
            NewRoleName = name;
            // The properties are set before this, because setting DialogResult closes the modal
            // dialog.
            DialogResult = DialogResult.OK;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Lets the user choose the business units whose users and roles the lists show.
    /// </summary>
    public partial class FormSelectBUs : Form
    {
        /// <summary>
        /// The chosen units by id; null when every unit is chosen, so that no filter applies.
        /// </summary>
        public Dictionary<Guid, BusinessUnit> BuFilter { get; set; }

        public FormSelectBUs(CachingCrmService svcHandle)
        {
            InitializeComponent();
            foreach (BusinessUnit bu in BusinessUnit.GetAllBusinessUnits(svcHandle))
            {
                chkBUs.Items.Add(bu);
            }
        }

        private void FormSelectBUs_Load(object sender, EventArgs e)
        {
            // The checks start from the filter the caller set: all units when there is none.
            for (int i = 0; i < chkBUs.Items.Count; i++)
            {
                chkBUs.SetItemChecked(i, BuFilter == null || BuFilter.ContainsKey(((BusinessUnit)chkBUs.Items[i]).Id));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK closes the dialog itself, and only once a unit is checked, so an empty filter is
            // never handed back.
            if (chkBUs.CheckedItems.Count == 0)
            {
                return;
            }
            if (chkBUs.CheckedItems.Count == chkBUs.Items.Count)
            {
                BuFilter = null;
            }
            else
            {
                BuFilter = new Dictionary<Guid, BusinessUnit>();
                foreach (BusinessUnit bu in chkBUs.CheckedItems)
                {
                    BuFilter.Add(bu.Id, bu);
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}

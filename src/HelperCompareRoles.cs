/*
 * Drives the role comparison screen on top of a CachingCrmService: it fills two list boxes with
 * the roles left by a business unit filter, compares or lists the privileges of selected roles,
 * snapshots roles to XML and creates new roles from selections. Two lazily built caches are shared
 * by every operation, the privilege dictionaries and the RoleUserHierarchy; GetRoles resets both
 * along with the service cache, and role creation clears the hierarchy. Comparison output goes to
 * the FormCompareRoles log as text, CSV or XML depending on a mode number. Public operations catch
 * exceptions and write them to that log instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using static System.Environment;

using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    public class HelperCompareRoles : HelperBase
    {
        #region Constants

        /// <summary>
        /// Resource keys passed to Program.GetResString to fetch the prompt and title texts for the
        /// role creation dialogs.
        /// </summary>
        private const string RES_ROLESFORM_CREATEEQUIV = "RES_ROLESFORM_CREATEEQUIV";
        private const string RES_ROLESFORM_CREATEROLE_TITLE = "RES_ROLESFORM_CREATEROLE_TITLE";
        private const string RES_ROLESFORM_SUBTRACT1 = "RES_ROLESFORM_SUBTRACT1";
        private const string RES_ROLESFORM_SUBTRACT2 = "RES_ROLESFORM_SUBTRACT2";
        private const string RES_ROLESFORM_SUBTRACT3 = "RES_ROLESFORM_SUBTRACT3";
        private const string RES_ROLESFORM_SELECTBYUSER = "RES_ROLESFORM_SELECTBYUSER";

        #endregion Constants

        #region Member variables

        private CachingCrmService _svcHandle;
        private RoleUserHierarchy _rUHierarchy;
        /// <summary>
        /// The two privilege maps are filled together by GetAllPrivileges and reset to null
        /// together by GetRoles, so they always hold the same set of privileges.
        /// </summary>
        private Dictionary<Guid, SystemPrivilege> _allPrivilegesByGuid;
        private Dictionary<string, SystemPrivilege> _allPrivilegesByName;

        #endregion Member variables

        #region Properties

        /// <summary>
        /// Reading this goes through RUHierarchy, so it builds the hierarchy on first use.
        /// </summary>
        public Dictionary<Guid, BusinessUnit> BuFilter
        {
            get { return RUHierarchy.BuFilter; }
        }

        /// <summary>
        /// Reading either privilege property on first use runs the service request once and fills
        /// both maps, so the other property is ready afterwards without another call.
        /// </summary>
        public Dictionary<Guid, SystemPrivilege> AllPrivilegesByGuid
        {
            get
            {
                if (_allPrivilegesByGuid == null)
                {
                    GetAllPrivileges();
                }
                return _allPrivilegesByGuid;
            }
        }

        public Dictionary<string, SystemPrivilege> AllPrivilegesByName
        {
            get
            {
                if (_allPrivilegesByName == null)
                {
                    GetAllPrivileges();
                }
                return _allPrivilegesByName;
            }
        }

        /// <summary>
        /// Created on first access with the service handle; later resets call Clear on this
        /// instance rather than replacing it.
        /// </summary>
        public RoleUserHierarchy RUHierarchy
        {
            get
            {
                if (_rUHierarchy == null)
                {
                    _rUHierarchy = new RoleUserHierarchy(_svcHandle);
                }
                return _rUHierarchy;
            }
        }

        #endregion Properties

        #region Constructors

        public HelperCompareRoles(CachingCrmService svcHandle)
        {
            _svcHandle = svcHandle;
        }

        #endregion Constructors

        #region Main Methods

        /// <summary>
        /// Both boxes must be cleared and their selection reset before reloading, so no stale role
        /// objects remain selectable if the dialog is cancelled and nothing is added.
        /// </summary>
        public void GetRoles(ListBox lstLeft, ListBox lstRight)
        {
            // Clear Listboxes
            lstLeft.SelectedIndex = -1;
            lstLeft.Items.Clear();
            lstRight.SelectedIndex = -1;
            lstRight.Items.Clear();

            // Clear Business Unit and User buffer
            RUHierarchy.Clear();

            // Clear column set service cache to refresh privileges
            _svcHandle.InvalidateCache();

            // Clear All Privileges (re-generated when required)
            _allPrivilegesByGuid = null;
            _allPrivilegesByName = null;

            // Get Selected Roles
            try
            {
                FormSelectBUs sBUs = new FormSelectBUs(_svcHandle);
                // The dialog starts from the hierarchy's current filter; only an OK result writes
                // the edited filter back.
                sBUs.BuFilter = RUHierarchy.BuFilter;

                if (sBUs.ShowDialog() == DialogResult.OK)
                {
                    RUHierarchy.BuFilter = sBUs.BuFilter;

                    // FilteredRoles is read after the new filter is set, and the same role
                    // instance goes into both boxes.
                    foreach (SystemRole role in RUHierarchy.FilteredRoles.Values)
                    {
                        lstLeft.Items.Add(role);
                        lstRight.Items.Add(role);
                    }
                }
            }
            catch (Exception ex)
            {
                FormCompareRoles.WriteLog(true, ex);
            }
        }

        // Create a snapshot of all roles in the system
        public void DumpAllRoles()
        {
            try
            {
                Dictionary<Guid, SystemRole> allRolesWithPrivileges =
                        SystemRole.GetAllRoles(_svcHandle, AllPrivilegesByGuid, new AllColumns());

                List<SerializableRole> serRoles = new List<SerializableRole>();
                foreach (SystemRole role in allRolesWithPrivileges.Values)
                {
                    if (RUHierarchy.FilteredRoles.ContainsKey(role.Id))
                    {
                        SerializableRole serRole = new SerializableRole(_svcHandle, role, RUHierarchy, AllPrivilegesByGuid);
                        serRoles.Add(serRole);
                    }
                }

                // Dump file to Disk
                XmlSerializer serializer = new XmlSerializer(typeof(List<SerializableRole>));

                string fileName;
                // An empty file name means the save dialog was cancelled, so no success line is
                // logged.
                SaveXmlFile(serializer, serRoles, out fileName);
                if (!string.IsNullOrEmpty(fileName))
                {
                    FormCompareRoles.WriteLog(
                        true, string.Format("File [{0}] saved successfully." + Environment.NewLine, fileName));
                }
            }
            catch (Exception ex)
            {
                FormCompareRoles.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// mode 0 writes text, 1 writes CSV and 2 writes XML; any other value still computes the
        /// differences but produces no output.
        /// </summary>
        public void CompareRoles(
            IEnumerable<SystemRole> leftList, IEnumerable<SystemRole> rightList, int mode)
        {
            try
            {
                RoleDiffCollection differences = SystemRole.Compare(_svcHandle, AllPrivilegesByGuid, leftList, rightList);
                switch (mode)
                {
                    case 0:
                        CompareOutputTxt(differences);
                        break;
                    case 1:
                        CompareOutputCsv(differences);
                        break;
                    case 2:
                        CompareOutputXml(differences);
                        break;
                }
            }
            catch (Exception ex)
            {
                FormCompareRoles.WriteLog(true, ex);
            }
        }

        public void ShowPrivileges(IEnumerable<SystemRole> list, int mode)
        {
            try
            {
                // Same dispatch as CompareRoles but over one list; the output methods switch to
                // their single-set layout when RightRoles is null.
                RoleDiffCollection differences = SystemRole.Compare(_svcHandle, AllPrivilegesByGuid, list);
                switch (mode)
                {
                    case 0:
                        CompareOutputTxt(differences);
                        break;
                    case 1:
                        CompareOutputCsv(differences);
                        break;
                    case 2:
                        CompareOutputXml(differences);
                        break;
                }
            }
            catch (Exception ex)
            {
                FormCompareRoles.WriteLog(true, ex);
            }
        }

        #endregion Main Methods

        #region Miscellaneous Methods

        public void SelectByUser(ListBox lstBox)
        {
            // Not wrapped in try/catch, so failures in the dialog or the role lookup propagate to
            // the caller.
            FormSelectByUser fSU = new FormSelectByUser(Program.GetResString(RES_ROLESFORM_SELECTBYUSER), RUHierarchy);
            if (fSU.ShowDialog() == DialogResult.OK)
            {
                SystemUser user = fSU.SelectedUser;
                Dictionary<Guid, SystemRole> userRoles = user.GetRoles(_svcHandle, SystemRole.SystemRoleColumnSet);

                // Clearing first leaves only the chosen user's roles selected afterwards.
                lstBox.ClearSelected();
                for (int ind = 0; ind < lstBox.Items.Count; ind++)
                {
                    SystemRole lbrole = (SystemRole)lstBox.Items[ind];

                    // An entry is selected when any of the user's role ids is a key in that
                    // entry's DerivedRoles; the break stops after the first match because one is
                    // enough.
                    foreach (SystemRole role in userRoles.Values)
                    {
                        if (lbrole.DerivedRoles.ContainsKey(role.Id))
                        {
                            lstBox.SetSelected(ind, true);
                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns true only when a role was actually created; cancelling either dialog, answering
        /// No, or an exception (which is logged) returns false.
        /// </summary>
        public bool CreateEquivalent(ListBox listBox)
        {
            string roleName;
            BusinessUnit roleBU;
            try
            {
                if (CreateRoleDialog(out roleBU, out roleName))
                {
                    string promptMessage = Program.GetResString(RES_ROLESFORM_CREATEEQUIV);
                    string rolesList = NewLine + NewLine;
                    foreach (SystemRole role in listBox.SelectedItems)
                    {
                        rolesList += role.ToString() + NewLine;
                    }
                    rolesList += NewLine;

                    // Fills {0} of the resource prompt with the blank-line framed "[business unit]
                    // name" of the new role and {1} with the selected roles, one per line.
                    string msg = string.Format(promptMessage, 
                        string.Format("{0}{0}[{1}] {2}{0}{0}", "\r\n", roleBU.Name, roleName), rolesList);
                    if (MessageBox.Show(msg, Program.GetResString(RES_ROLESFORM_CREATEROLE_TITLE),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Create New Role
                        SystemRole.CreateEquivalentRole(
                            _svcHandle, roleName, roleBU, AllPrivilegesByName, AllPrivilegesByGuid,
                                listBox.SelectedItems.Cast<SystemRole>().ToList());
                        FormCompareRoles.WriteLog(true, string.Format(
                            "Role [{0}] {1} created successfully." + NewLine, roleBU.Name, roleName));

                        // Clearing the hierarchy drops cached roles so the new role can appear on
                        // the next load.
                        RUHierarchy.Clear();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                FormCompareRoles.WriteLog(true, ex);
            }
            return false;
        }

        /// <summary>
        /// Creates role C from the roles selected in the left box (collection A) and those selected
        /// in the right box (collection B) after the user confirms; returns the same true or false
        /// results as CreateEquivalent.
        /// </summary>
        public bool SubtractRoles(ListBox lstLeft, ListBox lstRight)
        {
            string roleName;
            BusinessUnit roleBU;
            try
            {
                if (CreateRoleDialog(out roleBU, out roleName))
                {
                    // The confirmation text lists the new role, then A and B in selection order,
                    // then the two resource explanations.
                    string msg = Program.GetResString(RES_ROLESFORM_SUBTRACT1) + NewLine + NewLine +
                        "New Role (C):" + NewLine + NewLine +
                        string.Format(
                        "[{0}] {1}{2}{2}Collection A:{2}{2}",
                        roleBU.Name, roleName, NewLine);

                    foreach (SystemRole rolLeft in lstLeft.SelectedItems)
                    {
                        msg += rolLeft.ToString() + NewLine;
                    }

                    msg += NewLine + "Collection B:" + NewLine + NewLine;
                    foreach (SystemRole rolRight in lstRight.SelectedItems)
                    {
                        msg += rolRight.ToString() + NewLine;
                    }

                    msg += NewLine + Program.GetResString(RES_ROLESFORM_SUBTRACT2) + NewLine;
                    msg += Program.GetResString(RES_ROLESFORM_SUBTRACT3) + NewLine;
                    msg += NewLine + "Proceed?";

                    if (MessageBox.Show(msg, Program.GetResString(RES_ROLESFORM_CREATEROLE_TITLE),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SystemRole.CreateSubtractionRole(
                            _svcHandle, roleName, roleBU, AllPrivilegesByName, AllPrivilegesByGuid,
                                lstLeft.SelectedItems.Cast<SystemRole>().ToList(), lstRight.SelectedItems.Cast<SystemRole>().ToList());
                        FormCompareRoles.WriteLog(true, string.Format(
                            "Role [{0}] {1} created successfully." + NewLine, roleBU.Name, roleName));

                        RUHierarchy.Clear();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                FormCompareRoles.WriteLog(true, ex);
            }
            return false;
        }

        #endregion Miscellaneous Methods

        #region Private Methods

        /// <summary>
        /// Both maps are built in locals and assigned only at the end, so if the request fails, or
        /// Dictionary.Add throws on a repeated Id or PrivilegeName, the fields stay null and the
        /// next property access tries again.
        /// </summary>
        private void GetAllPrivileges()
        {
            RetrievePrivilegeSetRequest privReq = new RetrievePrivilegeSetRequest();
            RetrievePrivilegeSetResponse privResponse = (RetrievePrivilegeSetResponse)_svcHandle.Execute(privReq);

            Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid = new Dictionary<Guid, SystemPrivilege>();
            Dictionary<string, SystemPrivilege> allPrivilegesByName = new Dictionary<string, SystemPrivilege>();

            foreach (BusinessEntity privilege in privResponse.BusinessEntityCollection.BusinessEntities)
            {
                SystemPrivilege sysPriv = new SystemPrivilege((CrmSvc.privilege)privilege);
                allPrivilegesByGuid.Add(sysPriv.Id, sysPriv);
                allPrivilegesByName.Add(sysPriv.PrivilegeName, sysPriv);
            }

            _allPrivilegesByGuid = allPrivilegesByGuid;
            _allPrivilegesByName = allPrivilegesByName;
        }

        /// <summary>
        /// Writes a fixed-width table to the log. With RightRoles set it shows both role sets and a
        /// Left/Right layout; without it, one set under a Depth header. Rows with both depths set
        /// are depth differences and are listed first, then the rows set on one side only, each
        /// group sorted by its own comparer.
        /// </summary>
        private void CompareOutputTxt(RoleDiffCollection differences)
        {
            FormCompareRoles.ClearLog();
            if (differences.RightRoles != null)
            {
                FormCompareRoles.WriteLog(false, "Comparing:" + NewLine);
            }
            else
            {
                FormCompareRoles.WriteLog(false, "Roles:" + NewLine);
            }

            bool firstRole = true;
            // Only the first role gets the plain label; with roles A and B the lines read "
            // LEFT : A" and "    + LEFT : B".
            foreach (string roleName in differences.LeftRoles)
            {
                if (firstRole)
                {
                    FormCompareRoles.WriteLog(false, "      LEFT : ");
                    firstRole = false;
                }
                else
                {
                    FormCompareRoles.WriteLog(false, "    + LEFT : ");
                }
                FormCompareRoles.WriteLog(false, roleName + NewLine);
            }

            if (differences.RightRoles != null)
            {
                FormCompareRoles.WriteLog(false, "With:" + NewLine);
                firstRole = true;
                foreach (string roleName in differences.RightRoles)
                {
                    if (firstRole)
                    {
                        FormCompareRoles.WriteLog(false, "      RIGHT: ");
                        firstRole = false;
                    }
                    else
                    {
                        FormCompareRoles.WriteLog(false, "    + RIGHT: ");
                    }
                    FormCompareRoles.WriteLog(false, roleName + NewLine);
                }
            }

            if (differences.RightRoles != null)
            {
                FormCompareRoles.WriteLog(false, NewLine + "Differences:" + NewLine + NewLine);
                FormCompareRoles.WriteLog(false, "Left Right Privilege" + NewLine);
                FormCompareRoles.WriteLog(false, "---- ----- ---------------------------------------------" + NewLine);
            }
            else
            {
                FormCompareRoles.WriteLog(false, "Depth                        Privilege" + NewLine);
                FormCompareRoles.WriteLog(false, "---------------------------- ---------------------------------------------" + NewLine);
            }
            int numberDepth = 0;
            int numberLeft = 0, numberRight = 0;
            List<string> depths = new List<string>();
            foreach (RoleDiff differenceRow in differences.RoleDifferences)
            {
                // A row with both depths set means the privilege exists on both sides at different
                // depths; it is counted in numberDepth and kept out of the one-side list below.
                if (differenceRow.LeftPrivilegeDepth != null && differenceRow.RightPrivilegeDepth != null)
                {
                    numberDepth++;
                    depths.Add(differenceRow.ToStringTxt());
                }
            }
            depths.Sort(RoleDiff.CompareToStringTxt);

            List<string> differenceRows = new List<string>();
            foreach (RoleDiff differenceRow in differences.RoleDifferences)
            {
                if (differenceRow.LeftPrivilegeDepth != null && differenceRow.RightPrivilegeDepth != null)
                {
                    continue;
                }

                // A row with a left depth counts as left only; every other remaining row,
                // including one with both depths null, counts as right only.
                if (differenceRow.LeftPrivilegeDepth != null)
                {
                    numberLeft++;
                }
                else
                {
                    numberRight++;
                }

                // The formatting and the sort comparer must come from the same layout, so each
                // branch here is matched by the branch of the sort below.
                if (differences.RightRoles != null)
                {
                    differenceRows.Add(differenceRow.ToStringTxt());
                }
                else
                {
                    differenceRows.Add(differenceRow.ToStringOneSetTxt());
                }
            }
            if (differences.RightRoles != null)
            {
                differenceRows.Sort(RoleDiff.CompareToStringTxt);
            }
            else
            {
                differenceRows.Sort(RoleDiff.CompareToStringOneSetTxt);
            }

            // Depth differences always come before the one-side rows, so the two sorts order each
            // group separately rather than the whole table.
            IEnumerable<string> concatNames = depths.Concat(differenceRows);
            foreach (string row in concatNames)
            {
                FormCompareRoles.WriteLog(false, row + NewLine);
            }

            if (differences.RightRoles != null)
            {
                FormCompareRoles.WriteLog(false, "---- ----- -------------------------" + NewLine);
                FormCompareRoles.WriteLog(false, "Differences in depth: " + numberDepth + NewLine);
                FormCompareRoles.WriteLog(false, "    In left set only: " + numberLeft + NewLine);
                FormCompareRoles.WriteLog(false, "   In right set only: " + numberRight + NewLine);
            }
            else
            {
                FormCompareRoles.WriteLog(false, "---------------------------- ---------------------------------------------" + NewLine);
                // The single-set summary prints only numberLeft; rows counted as right are not
                // reported in this layout.
                FormCompareRoles.WriteLog(false, "Privileges: " + numberLeft + NewLine);
            }
            FormCompareRoles.WriteLog(false, "------------------------------------" + NewLine);
            // The legend is printed after both layouts.
            FormCompareRoles.WriteLog(false, "Key:  1U: User (Basic)" + NewLine);
            FormCompareRoles.WriteLog(false, "      2B: Business Unit (Local)" + NewLine);
            FormCompareRoles.WriteLog(false, "      3P: Parent: Child Business Units (Deep)" + NewLine);
            FormCompareRoles.WriteLog(false, "      4O: Organization (Global)" + NewLine);
        }

        /// <summary>
        /// Builds the same two row groups as the text output, with depth rows first, but as
        /// comma-separated lines. The header and rows go to the log and into outLog, whose content
        /// is then offered for saving. Cancelling the dialog writes no file, while the log keeps
        /// the rows.
        /// </summary>
        private void CompareOutputCsv(RoleDiffCollection differences)
        {
            FormCompareRoles.ClearLog();
            StringBuilder outLog = new StringBuilder();
            if (differences.RightRoles != null)
            {
                // The header is appended to outLog before the rows, so a saved file starts with
                // it.
                outLog.Append("Left Privilege,Right Privilege,Privilege Name,Privilege Name Long" + NewLine);
            }
            else
            {
                outLog.Append("Privilege,Privilege Name,Privilege Name Long" + NewLine);
            }
            FormCompareRoles.WriteLog(false, outLog.ToString());

            int numberDepth = 0;
            int numberLeft = 0, numberRight = 0;
            List<string> depths = new List<string>();
            foreach (RoleDiff differenceRow in differences.RoleDifferences)
            {
                if (differenceRow.LeftPrivilegeDepth != null && differenceRow.RightPrivilegeDepth != null)
                {
                    numberDepth++;
                    depths.Add(differenceRow.ToStringCsv());
                }
            }
            depths.Sort(RoleDiff.CompareToStringCsv);

            List<string> differenceRows = new List<string>();
            foreach (RoleDiff differenceRow in differences.RoleDifferences)
            {
                if (differenceRow.LeftPrivilegeDepth != null && differenceRow.RightPrivilegeDepth != null)
                {
                    continue;
                }

                if (differenceRow.LeftPrivilegeDepth != null)
                {
                    numberLeft++;
                }
                else
                {
                    numberRight++;
                }

                // Which formatting and comparer are used depends only on whether RightRoles is
                // set, as in the text output.
                if (differences.RightRoles != null)
                {
                    differenceRows.Add(differenceRow.ToStringCsv());
                }
                else
                {
                    differenceRows.Add(differenceRow.ToStringOneSetCsv());
                }
            }
            if (differences.RightRoles != null)
            {
                differenceRows.Sort(RoleDiff.CompareToStringCsv);
            }
            else
            {
                differenceRows.Sort(RoleDiff.CompareToStringOneSetCsv);
            }

            IEnumerable<string> concatDifferences = depths.Concat(differenceRows);
            foreach (string row in concatDifferences)
            {
                outLog.Append(row + NewLine);
                FormCompareRoles.WriteLog(false, row + NewLine);
            }

            var sf = new SaveFileDialog();
            sf.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            sf.OverwritePrompt = true;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // Passing false to StreamWriter overwrites an existing file rather than appending
                // to it.
                using (var sw = new StreamWriter(sf.FileName, false))
                {
                    sw.Write(outLog.ToString());
                }
            }
        }

        /// <summary>
        /// The XML is shown in the log and then offered for saving; the success line is logged only
        /// when a file was saved.
        /// </summary>
        private void CompareOutputXml(RoleDiffCollection differences)
        {
            // One serializer serves both the log display and the file, so the shown and saved XML
            // come from the same serialization settings.
            XmlSerializer serializer = new XmlSerializer(typeof(RoleDiffCollection));
            FormCompareRoles.ClearLog();
            FormCompareRoles.WriteLog(false, IndentXml(serializer, differences) + NewLine);

            // Dump file to Disk
            string fileName;
            SaveXmlFile(serializer, differences, out fileName);
            if (!string.IsNullOrEmpty(fileName))
            {
                FormCompareRoles.WriteLog(true, string.Format(
                    "File [{0}] saved successfully." + NewLine, fileName));
            }
        }

        /// <summary>
        /// Shows the new role dialog and returns its business unit and name only on OK; on cancel
        /// both out values are null and callers read them only when true is returned.
        /// </summary>
        private bool CreateRoleDialog(out BusinessUnit roleBU, out string roleName)
        {
            FormCreateRole crForm = new FormCreateRole(RUHierarchy, _svcHandle);
            if (crForm.ShowDialog() == DialogResult.OK)
            {
                roleBU = crForm.NewRoleBU;
                roleName = crForm.NewRoleName;
                return true;
            }

            roleBU = null;
            roleName = null;
            return false;
        }

        #endregion Private Methods
    }
}

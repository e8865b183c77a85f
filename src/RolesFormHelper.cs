/*
 * Drives the roles form's server-side work. It loads roles, privileges, users and business units
 * through the CRM service, fills list boxes and dialogs with them, and writes comparisons and role
 * dumps to the form's log and to files the user picks. Privileges are cached in two dictionaries,
 * one keyed by GUID and one by name; both are filled together on first access and dropped by
 * GetRoles, so the next read fetches them again. Comparison and creation calls pass the selected
 * SystemRole items and these dictionaries to SystemRole's static methods. Comparison results go to
 * a text, CSV or XML writer chosen by an integer mode. Every public method except SelectByUser
 * catches exceptions and sends them to RolesForm.WriteLog instead of rethrowing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Helper class for the Roles form
    /// </summary>
    public class RolesFormHelper
    {
        //copy of the service handle for convenience
        private CrmService _svcHandle;
        //local copies of all privileges, because we use it frequently
        private Dictionary<Guid, SystemPrivilege> _allPrivilegesByGuid;
        /// <summary>
        /// Both caches are null until GetAllPrivileges fills them in one pass, and they are always
        /// assigned together, so when one is null the other is too.
        /// </summary>
        private Dictionary<string, SystemPrivilege> _allPrivilegesByName;

        //these are for resource strings
        private const string RES_ROLESFORM_CREATEEQUIV = "RES_ROLESFORM_CREATEEQUIV";
        /// <summary>
        /// These are keys passed to Program.GetResString. CREATEEQUIV is used as a format string
        /// with two arguments, the target role and the source role list, and the CREATEROLE title
        /// heads both confirmation boxes.
        /// </summary>
        private const string RES_ROLESFORM_CREATEROLE_TITLE = "RES_ROLESFORM_CREATEROLE_TITLE";
        private const string RES_ROLESFORM_SUBTRACT1 = "RES_ROLESFORM_SUBTRACT1";
        private const string RES_ROLESFORM_SUBTRACT2 = "RES_ROLESFORM_SUBTRACT2";
        private const string RES_ROLESFORM_SUBTRACT3 = "RES_ROLESFORM_SUBTRACT3";

        /// <summary>
        /// Gets a dictionary of all privileges of this CRM instance, indexed by GUID
        /// </summary>
        public Dictionary<Guid, SystemPrivilege> AllPrivilegesByGuid
        {
            get
            {
                // Either property triggers a fetch that fills both dictionaries, so reading
                // AllPrivilegesByGuid first also readies AllPrivilegesByName without a second
                // server call.
                if (_allPrivilegesByGuid == null)
                {
                    GetAllPrivileges();
                }
                return _allPrivilegesByGuid;
            }
        }

        /// <summary>
        /// Gets a dictionary of all privileges of this CRM instance, indexed by privilege name
        /// </summary>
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
        /// Default constructor
        /// </summary>
        /// <param name="svcHandle">A reference to the service handle</param>
        public RolesFormHelper(CrmService svcHandle)
        {
            // Only the handle is stored here; no server call happens until a privilege property or
            // a public method needs data.
            _svcHandle = svcHandle;
        }

        /// <summary>
        /// Gets all available roles on the CRM and populates the provided list boxes
        /// </summary>
        /// <param name="lstLeft">Left (A) list box reference</param>
        /// <param name="lstRight">Right (B) list box reference</param>
        public void GetRoles(ListBox lstLeft, ListBox lstRight)
        {
            // Both boxes receive the same SystemRole instances, so the A and B selections draw
            // from one role list.
            lstLeft.Items.Clear();
            lstRight.Items.Clear();

            //we need to refresh this data, because the roles may have changed
            _allPrivilegesByGuid = null;
            _allPrivilegesByName = null;

            try
            {
                // Because the caches were just cleared, GetAllRoles, which reads
                // AllPrivilegesByGuid for each role, triggers a fresh privilege fetch before
                // building the list.
                foreach (SystemRole thisRole in GetAllRoles(SystemRole.SystemRoleColumnSet))
                {
                    lstLeft.Items.Add(thisRole);
                    lstRight.Items.Add(thisRole);
                }
            }
            catch (Exception ex)
            {
                // GetAllRoles builds its whole list before this loop adds anything, so a failed
                // fetch leaves both boxes empty. The exception is only logged.
                RolesForm.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Performs a comparison and dumps the output
        /// </summary>
        /// <param name="leftList">Left (A) list box items reference</param>
        /// <param name="rightList">Right (B) list box items reference</param>
        /// <param name="mode">Output mode (Text, CSV, XML)</param>
        public void CompareRoles(IEnumerable<SystemRole> leftList, IEnumerable<SystemRole> rightList, int mode)
        {
            try
            {
                // AllPrivilegesByGuid is read here, so the first comparison after GetRoles also
                // pays for the privilege fetch.
                RoleDiffCollection output = SystemRole.Compare(_svcHandle, AllPrivilegesByGuid, leftList, rightList);

                // A mode outside the three DumpMode values matches no case, so the comparison is
                // computed but nothing is written.
                switch (mode)
                {
                    case (int)RolesForm.DumpMode.Text:
                        CompareOutputTxt(output);
                        break;
                    case (int)RolesForm.DumpMode.CSV:
                        CompareOutputCsv(output);
                        break;
                    case (int)RolesForm.DumpMode.XML:
                        CompareOutputXml(output);
                        break;
                }
            }
            catch (Exception ex)
            {
                RolesForm.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Shows the privileges granted by a set of roles
        /// </summary>
        /// <param name="list">The list of roles to show privileges for</param>
        /// <param name="mode">The output format to use</param>
        public void ShowPrivileges(IEnumerable<SystemRole> list, int mode)
        {
            try
            {
                // This uses the single-list overload. The writers below switch to a one-set layout
                // whenever the result's RightRoles is null.
                RoleDiffCollection output = SystemRole.Compare(_svcHandle, AllPrivilegesByGuid, list);

                switch (mode)
                {
                    case (int)RolesForm.DumpMode.Text:
                        CompareOutputTxt(output);
                        break;
                    case (int)RolesForm.DumpMode.CSV:
                        CompareOutputCsv(output);
                        break;
                    case (int)RolesForm.DumpMode.XML:
                        CompareOutputXml(output);
                        break;
                }
            }
            catch (Exception ex)
            {
                RolesForm.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Creates an equivalent role, optionally using a specified Business Unit 
        /// and Role name
        /// </summary>
        /// <param name="listBox">The list of roles to use to create the equivalent role</param>
        /// <returns>True if successful, false otherwise</returns>
        public bool CreateEquivalent(ListBox listBox)
        {
            string roleName;
            BusinessUnit bu;
            try
            {
                // CreateRoleDialog queries the server for every business unit before showing the
                // dialog. A cancel there returns false without further prompts.
                if (CreateRoleDialog(listBox, out bu, out roleName))
                {
                    //display are you sure box
                    string msg = Program.GetResString(RES_ROLESFORM_CREATEEQUIV);

                    // Lists every selected source role, one per line and framed by blank lines,
                    // for the second slot of the confirmation text.
                    string roleHdr = "\r\n\r\n";
                    foreach (SystemRole thisRole in listBox.SelectedItems)
                    {
                        roleHdr += thisRole.ToString() + System.Environment.NewLine;
                    }
                    roleHdr += "\r\n";

                    // For example, business unit Sales and role name Auditor give the first
                    // argument as "[Sales] Auditor" surrounded by blank lines.
                    string display = string.Format(msg, string.Format("\r\n\r\n[{0}] {1}\r\n\r\n", bu.Name, roleName), roleHdr);

                    if (MessageBox.Show(display, Program.GetResString(RES_ROLESFORM_CREATEROLE_TITLE),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The ArrayList copies the current selection so Cast can yield SystemRole
                        // items, and any other item type would throw InvalidCastException when
                        // enumerated. Both privilege dictionaries are passed, which loads them
                        // first if they are empty.
                        SystemRole.CreateEquivalentRole(_svcHandle, roleName, bu, AllPrivilegesByName, AllPrivilegesByGuid,
                            new ArrayList(listBox.SelectedItems).Cast<SystemRole>());
                        RolesForm.WriteLog(true, string.Format("Role [{0}] {1} created successfully\r\n.", bu.Name, roleName));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                RolesForm.WriteLog(true, ex);
            }
            // False covers a cancelled dialog, a No answer and any caught exception alike, so
            // callers cannot tell these apart.
            return false;
        }

        /// <summary>
        /// Subtracts one set of roles from another, optionally using a specified
        /// Business Unit and Role name
        /// </summary>
        /// <param name="lstLeft">Left (A) list box reference</param>
        /// <param name="lstRight">Right (B) list box reference</param>
        /// <returns>True if successful, false otherwise</returns>
        public bool SubtractRoles(ListBox lstLeft, ListBox lstRight)
        {
            string roleName;
            BusinessUnit bu;

            try
            {
                // Only the left box is handed to the dialog. The right box's selection is read
                // just for the message and the subtraction call.
                if (CreateRoleDialog(lstLeft, out bu, out roleName))
                {
                    //display are you sure box
                    string msg = Program.GetResString(RES_ROLESFORM_SUBTRACT1) + System.Environment.NewLine + System.Environment.NewLine;

                    // The message names the new role C and lists the A and B selections, then the
                    // two remaining resource strings, so the user sees both sets before
                    // confirming.
                    msg += "New Role (C):" + System.Environment.NewLine + System.Environment.NewLine +
                        "[" + bu.Name + "] " + roleName + System.Environment.NewLine + System.Environment.NewLine;

                    msg += "Collection A:" + System.Environment.NewLine + System.Environment.NewLine;
                    foreach (SystemRole thisRole in lstLeft.SelectedItems)
                    {
                        msg += thisRole.ToString() + System.Environment.NewLine;
                    }

                    msg += System.Environment.NewLine + "Collection B:" + System.Environment.NewLine + System.Environment.NewLine;
                    foreach (SystemRole thisRole in lstRight.SelectedItems)
                    {
                        msg += thisRole.ToString() + System.Environment.NewLine;
                    }

                    msg += System.Environment.NewLine + Program.GetResString(RES_ROLESFORM_SUBTRACT2) + System.Environment.NewLine;
                    msg += Program.GetResString(RES_ROLESFORM_SUBTRACT3) + System.Environment.NewLine;
                    msg += System.Environment.NewLine + "Proceed?";

                    if (MessageBox.Show(msg, Program.GetResString(RES_ROLESFORM_CREATEROLE_TITLE),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The argument order, left selection then right, matches the A then B
                        // labels shown in the message above.
                        SystemRole.CreateSubtractionRole(_svcHandle, roleName, bu, AllPrivilegesByName, AllPrivilegesByGuid,
                            new ArrayList(lstLeft.SelectedItems).Cast<SystemRole>(),
                            new ArrayList(lstRight.SelectedItems).Cast<SystemRole>());
                        RolesForm.WriteLog(true, string.Format("Role [{0}] {1} created successfully\r\n.", bu.Name, roleName));
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                RolesForm.WriteLog(true, ex);
            }
            return false;
        }

        /// <summary>
        /// Selects all roles associated with a particular user
        /// </summary>
        /// <param name="lstBox">List box to affect</param>
        public void SelectByUser(ListBox lstBox)
        {
            // Fetches every system user with the SystemUser column set in one RetrieveMultiple
            // call. Unlike the other public methods, this one catches no exceptions, so they reach
            // the caller.
            QueryExpression qeUsers = new QueryExpression();
            qeUsers.EntityName = EntityName.systemuser.ToString();
            qeUsers.ColumnSet = SystemUser.SystemUserColumnSet;

            SelectByUser suForm = new SelectByUser();

            BusinessEntityCollection response = _svcHandle.RetrieveMultiple(qeUsers);
            foreach (BusinessEntity thisEntity in response.BusinessEntities)
            {
                suForm.ListUsers.Items.Add(new SystemUser((systemuser)thisEntity, _svcHandle));
            }

            // The user's roles are read only on OK; a cancel leaves the box's selection untouched.
            if (suForm.ShowDialog() == DialogResult.OK)
            {
                SystemUser thisUser = (SystemUser)suForm.ListUsers.SelectedItem;
                List<Guid> lstRoles = thisUser.GetRoles(_svcHandle);
                // Clearing first makes the result exactly the chosen user's roles rather than
                // adding them to the previous selection.
                lstBox.ClearSelected();

                // Each list item is checked against every role GUID, so the cost is items times
                // roles. For example, 40 listed roles and 3 user roles give 120 comparisons, and
                // GUIDs with no matching item are ignored.
                for (int i = 0; i < lstBox.Items.Count; i++)
                {
                    SystemRole msg = (SystemRole)lstBox.Items[i];
                    foreach (Guid guid in lstRoles)
                    {
                        if (msg.Id.Equals(guid))
                        {
                            lstBox.SetSelected(i, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves each and every Role in the CRM system and dumps it as
        /// an XML document for the user to examine
        /// </summary>
        public void DumpAllRoles()
        {
            try
            {
                // AllColumns is used here rather than the narrower SystemRole column set from
                // GetRoles, so the dump carries every role attribute the service returns.
                List<SystemRole> fullList = GetAllRoles(new AllColumns());
                List<SerializableRole> lstSerial = new List<SerializableRole>();

                foreach (SystemRole thisRole in fullList)
                {
                    // Each role is converted, with the GUID privilege map, into SerializableRole,
                    // the type the XmlSerializer below is built for. The map is loaded on first
                    // use.
                    lstSerial.Add(new SerializableRole(thisRole, AllPrivilegesByGuid));
                }
                XmlSerializer serializer = new XmlSerializer(typeof(List<SerializableRole>));
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                saveFile.OverwritePrompt = true;

                // Cancelling the dialog discards the built list without any log entry.
                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    StreamWriter textWriter = null;
                    try
                    {
                        // Passing false for append truncates an existing file; the dialog's
                        // OverwritePrompt has already asked the user about replacing it.
                        textWriter = new StreamWriter(saveFile.FileName, false);
                        serializer.Serialize(textWriter, lstSerial);
                        RolesForm.WriteLog(true, string.Format("File [{0}] saved successfully.\r\n", saveFile.FileName));
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // The null check covers a StreamWriter constructor that threw, for example
                        // on an invalid path. The exception still reaches the outer catch and is
                        // logged.
                        if (textWriter != null)
                        {
                            textWriter.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RolesForm.WriteLog(true, ex);
            }
        }
        
        /// <summary>
        /// Gets all Roles on the system according to the requested columns
        /// </summary>
        /// <param name="columns">The columns to include in the resulting SystemRole objects</param>
        /// <returns>List of all system roles</returns>
        private List<SystemRole> GetAllRoles(ColumnSetBase columns)
        {
            // The column set decides which role attributes come back. Callers pass
            // SystemRole.SystemRoleColumnSet for listing and AllColumns for dumping.
            QueryExpression qeRoles = new QueryExpression();
            qeRoles.EntityName = EntityName.role.ToString();
            qeRoles.ColumnSet = columns;

            BusinessEntityCollection response = _svcHandle.RetrieveMultiple(qeRoles);
            List<SystemRole> lstRoles = new List<SystemRole>();

            foreach (BusinessEntity thisEntity in response.BusinessEntities)
            {
                // Each SystemRole receives AllPrivilegesByGuid, so this loop loads the privilege
                // caches if they are empty.
                lstRoles.Add(new SystemRole((role)thisEntity, _svcHandle, AllPrivilegesByGuid));
            }

            return lstRoles;
        }

        /// <summary>
        /// Read in all Privileges from the CRM instance
        /// </summary>
        private void GetAllPrivileges()
        {
            RetrievePrivilegeSetRequest rRequest = new RetrievePrivilegeSetRequest();
            // One Execute call returns the privilege set, which is then indexed two ways below.
            RetrievePrivilegeSetResponse rResponse = (RetrievePrivilegeSetResponse)_svcHandle.Execute(rRequest);

            Dictionary<Guid, SystemPrivilege> privGuid = new Dictionary<Guid, SystemPrivilege>();
            Dictionary<string, SystemPrivilege> privName = new Dictionary<string, SystemPrivilege>();

            foreach (BusinessEntity thisEntity in rResponse.BusinessEntityCollection.BusinessEntities)
            {
                SystemPrivilege priv = new SystemPrivilege((privilege)thisEntity);

                // Dictionary.Add throws ArgumentException on a duplicate GUID or name. Because the
                // fields are set only after the loop, such a failure leaves the previous caches,
                // or nulls, in place.
                privGuid.Add(priv.Id, priv);
                privName.Add(priv.PrivilegeName, priv);
            }

            // Assigning both fields only after a complete loop keeps the two caches consistent
            // with each other.
            _allPrivilegesByGuid = privGuid;
            _allPrivilegesByName = privName;
        }

        /// <summary>
        /// Dump the comparison as XML
        /// </summary>
        /// <param name="differences">The output to process</param>
        private void CompareOutputXml(RoleDiffCollection differences)
        {
            // The collection is serialized once into memory for the log and, if the user picks a
            // file, again to that file, so both hold the same XML.
            StringWriter textWriter = new StringWriter();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(RoleDiffCollection));
                serializer.Serialize(textWriter, differences);

                // The log is cleared before writing, so it shows only this comparison.
                RolesForm.ClearLog();
                RolesForm.WriteLog(false, textWriter.ToString() + System.Environment.NewLine);

                //display a save dialog
                SaveFileDialog saveFile = new SaveFileDialog();

                saveFile.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                saveFile.OverwritePrompt = true;
                if (saveFile.ShowDialog() == DialogResult.OK)
                {                    
                    using (StreamWriter writer = new StreamWriter(saveFile.FileName, false))
                    {
                        serializer.Serialize(writer, differences);
                    }
                }
            }
            finally
            {
                // Closing in finally runs even when serialization or the file write throws; the
                // exception then goes to the caller's catch.
                textWriter.Close();
            }
        }

        /// <summary>
        /// Dump the comparison as TXT
        /// </summary>
        /// <param name="differences">The output to process</param>
        private void CompareOutputTxt(RoleDiffCollection differences)
        {
            // The layout depends on RightRoles. A non-null value gives a two-set comparison with
            // Left and Right columns, while null gives a one-set listing with a Depth column.
            RolesForm.ClearLog();

            if (differences.RightRoles != null)
            {
                RolesForm.WriteLog(false, "Comparing:" + System.Environment.NewLine);
            }
            else
            {
                RolesForm.WriteLog(false, "Roles:" + System.Environment.NewLine);
            }

            // Only a set's first role gets a plain label and the rest get a plus sign. For
            // example, left roles X and Y print "      LEFT : X" then "    + LEFT : Y".
            bool blnFirst = true;
            foreach (string thisRole in differences.LeftRoles)
            {
                if (blnFirst)
                {
                    RolesForm.WriteLog(false, "      LEFT : ");
                    blnFirst = false;
                }
                else
                {
                    RolesForm.WriteLog(false, "    + LEFT : ");
                }
                RolesForm.WriteLog(false, thisRole + System.Environment.NewLine);
            }
            if (differences.RightRoles != null)
            {
                RolesForm.WriteLog(false, "With:" + System.Environment.NewLine);

                blnFirst = true;
                foreach (string thisRole in differences.RightRoles)
                {
                    if (blnFirst)
                    {
                        RolesForm.WriteLog(false, "      RIGHT: ");
                        blnFirst = false;
                    }
                    else
                    {
                        RolesForm.WriteLog(false, "    + RIGHT: ");
                    }
                    RolesForm.WriteLog(false, thisRole + System.Environment.NewLine);
                }
            }

            if (differences.RightRoles != null)
            {
                RolesForm.WriteLog(false, System.Environment.NewLine + "Differences:" + System.Environment.NewLine + System.Environment.NewLine);
                RolesForm.WriteLog(false, "Left Right Privilege" + System.Environment.NewLine);
                RolesForm.WriteLog(false, "---- ----- ---------------------------------------------" + System.Environment.NewLine);
            }
            else
            {
                RolesForm.WriteLog(false, "Depth                        Privilege" + System.Environment.NewLine);
                RolesForm.WriteLog(false, "---------------------------- ---------------------------------------------" + System.Environment.NewLine);
            }

            // Entries fall into three buckets. Both depths set counts as a depth difference, only
            // the left set counts as left-only, and anything else, including both null, counts as
            // right-only. For example, diffs {both, left, right} give intChanges 1, intChangedLeft
            // 1 and intChangedRight 1.
            int intChanges = 0, intChangedLeft = 0, intChangedRight = 0;
            List<string> lstDepthChanged = new List<string>();

            foreach (RoleDiff diff in differences.RoleDifferences)
            {
                if (diff.LeftPrivilegeDepth != null && diff.RightPrivilegeDepth != null)
                {
                    intChanges++;
                    // Depth-change lines always use the two-set ToStringTxt format, even in
                    // one-set mode.
                    lstDepthChanged.Add(diff.ToStringTxt());
                }
            }

            // Depth changes and one-sided entries are sorted separately, each with its own
            // comparer, so the two groups never interleave.
            lstDepthChanged.Sort(RoleDiff.CompareToStringTxt);

            List<string> lstDiffs = new List<string>();

            foreach (RoleDiff diff in differences.RoleDifferences)
            {
                if (
                    (diff.LeftPrivilegeDepth != null && diff.RightPrivilegeDepth != null)
                    )
                {
                    //skip changed depth items
                    continue;
                }

                if (diff.LeftPrivilegeDepth != null)
                {
                    intChangedLeft++;
                }
                else
                {
                    intChangedRight++;
                }

                // The row format follows the layout chosen from RightRoles, so each row lines up
                // with the header printed above.
                if (differences.RightRoles != null)
                {
                    lstDiffs.Add(diff.ToStringTxt());
                }
                else
                {
                    lstDiffs.Add(diff.ToStringOneSetTxt());
                }
            }

            if (differences.RightRoles != null)
            {
                lstDiffs.Sort(RoleDiff.CompareToStringTxt);
            }
            else
            {
                lstDiffs.Sort(RoleDiff.CompareToStringOneSetTxt);
            }

            // Concat keeps the depth-change block ahead of the one-sided block in the output.
            foreach (string output in lstDepthChanged.Concat(lstDiffs))
            {
                RolesForm.WriteLog(false, output + System.Environment.NewLine);
            }

            if (differences.RightRoles != null)
            {
                RolesForm.WriteLog(false, "---- ----- -------------------------" + System.Environment.NewLine);
                RolesForm.WriteLog(false, "Differences in depth: " + intChanges + System.Environment.NewLine);
                RolesForm.WriteLog(false, "    In left set only: " + intChangedLeft + System.Environment.NewLine);
                RolesForm.WriteLog(false, "   In right set only: " + intChangedRight + System.Environment.NewLine);
            }
            else
            {
                RolesForm.WriteLog(false, "---------------------------- ---------------------------------------------" + System.Environment.NewLine);
                // In one-set mode this total counts only entries whose left depth is set.
                RolesForm.WriteLog(false, "Privileges: " + intChangedLeft + System.Environment.NewLine);
            }

            RolesForm.WriteLog(false, "------------------------------------" + System.Environment.NewLine);
            // This legend is printed after every text dump, in both layouts.
            RolesForm.WriteLog(false, "Key:  1U: User (Basic)" + System.Environment.NewLine);
            RolesForm.WriteLog(false, "      2B: Business Unit (Local)" + System.Environment.NewLine);
            RolesForm.WriteLog(false, "      3P: Parent: Child Business Units (Deep)" + System.Environment.NewLine);
            RolesForm.WriteLog(false, "      4O: Organization (Global)" + System.Environment.NewLine);
        }

        /// <summary>
        /// Dump the comparison as CSV
        /// </summary>
        /// <param name="differences">The output to process</param>
        private void CompareOutputCsv(RoleDiffCollection differences)
        {
            // The StringBuilder collects the header and every row for the file, while the log
            // receives the same text piece by piece.
            RolesForm.ClearLog();

            StringBuilder sb = new StringBuilder();

            if (differences.RightRoles != null)
            {
                sb.Append("Left Privilege,Right Privilege,Privilege Name,Privilege Name Long" + System.Environment.NewLine);
            }
            else
            {
                sb.Append("Privilege,Privilege Name,Privilege Name Long" + System.Environment.NewLine);
            }
            // The header is logged now, before any rows are appended to sb, so it appears once at
            // the top of the log.
            RolesForm.WriteLog(false, sb.ToString());

            int intChanges = 0, intChangedLeft = 0, intChangedRight = 0;
            List<string> lstDepthChanged = new List<string>();

            // Bucketing, counting and ordering match CompareOutputTxt, using the CSV formatters
            // and comparers instead.
            foreach (RoleDiff diff in differences.RoleDifferences)
            {
                if (diff.LeftPrivilegeDepth != null && diff.RightPrivilegeDepth != null)
                {
                    intChanges++;
                    // ToStringCsv is used for depth changes in both modes.
                    lstDepthChanged.Add(diff.ToStringCsv());
                }
            }

            lstDepthChanged.Sort(RoleDiff.CompareToStringCsv);

            List<string> lstDiffs = new List<string>();
            foreach (RoleDiff diff in differences.RoleDifferences)
            {
                if (diff.LeftPrivilegeDepth != null && diff.RightPrivilegeDepth != null)
                {
                    continue;
                }

                if (diff.LeftPrivilegeDepth != null)
                {
                    intChangedLeft++;
                }
                else
                {
                    intChangedRight++;
                }

                if (differences.RightRoles != null)
                {
                    lstDiffs.Add(diff.ToStringCsv());
                }
                else
                {
                    lstDiffs.Add(diff.ToStringOneSetCsv());
                }
            }

            if (differences.RightRoles != null)
            {
                lstDiffs.Sort(RoleDiff.CompareToStringCsv);
            }
            else
            {
                lstDiffs.Sort(RoleDiff.CompareToStringOneSetCsv);
            }

            foreach (string output in lstDepthChanged.Concat(lstDiffs))
            {
                sb.Append(output + System.Environment.NewLine);
                RolesForm.WriteLog(false, output + System.Environment.NewLine);
            }

            //display a save dialog
            SaveFileDialog saveFile = new SaveFileDialog();

            saveFile.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            saveFile.OverwritePrompt = true;

            // If the user cancels, the rows exist only in the log.
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                // If Write throws, the file is still closed; the exception goes up to the caller's
                // catch.
                using (StreamWriter streamWriter = new StreamWriter(saveFile.FileName, false))
                {
                    streamWriter.Write(sb.ToString());
                }
            }
        }
       
        /// <summary>
        /// Creates a Role based on these roles
        /// </summary>
        private bool CreateRoleDialog(ListBox listBox, out BusinessUnit bu, out string roleName)
        {
            // Every business unit is fetched with all columns and offered in the dialog's list.
            // The chosen unit and the typed role name are returned through the out parameters.
            CreateRole crDialog = new CreateRole(listBox);
            QueryExpression qeBu = new QueryExpression();
            qeBu.EntityName = EntityName.businessunit.ToString();
            qeBu.ColumnSet = new AllColumns();

            BusinessEntityCollection response = _svcHandle.RetrieveMultiple(qeBu);
            foreach (BusinessEntity thisEntity in response.BusinessEntities)
            {
                crDialog.ListBUs.Items.Add(new BusinessUnit((businessunit)thisEntity, _svcHandle));
            }

            if (crDialog.ShowDialog() == DialogResult.OK)
            {
                bu = (BusinessUnit)crDialog.ListBUs.SelectedItem;
                roleName = crDialog.RoleName;
                return true;
            }
            else
            {
                // Out parameters must be assigned on every path, so a cancel sets both to null
                // alongside the false result.
                bu = null;
                roleName = null;
                return false;
            }
        }
    }
}

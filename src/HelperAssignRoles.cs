/*
 * Fills the user and role ListBoxes from a business-unit-filtered RoleUserHierarchy, selects list
 * items by the union or intersection of memberships, and sends assign and remove requests through
 * the CachingCrmService. The lazily built hierarchy and the service cache are shared state, and
 * each completed top-level change clears both so later reads reach the server. AddRoles and
 * RemoveRoles run either from the UI, with checks and confirmation, or with topLevel false from
 * MakeLike. MakeLike adds a template user's roles, inverts the role selection and removes the
 * rest. Errors go to the form's log, except where AddRoles rethrows for MakeLike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Provides methods and properties to be used with FormAssignRoles
    /// </summary>
    public class HelperAssignRoles : HelperBase
    {
        /// <summary>
        /// Resource keys, not message text: each is passed to Program.GetResString. The cross-BU
        /// text is formatted with the role, the user and the user's business unit name as {0}, {1}
        /// and {2}.
        /// </summary>
        private const string RES_ASSIGNFORM_CROSSBU = "RES_ASSIGNFORM_CROSSBU";
        private const string RES_ASSIGNFORM_CROSSBU_TITLE = "RES_ASSIGNFORM_CROSSBU_TITLE";
        /// <summary>
        /// The three ADDCONFIRM parts are the text before the role list, the text before the user
        /// list and the closing question that OperationConfirm lays out; the REMOVECONFIRM and
        /// MAKELIKECONFIRM sets follow the same pattern.
        /// </summary>
        private const string RES_ASSIGNFORM_ADDCONFIRM1 = "RES_ASSIGNFORM_ADDCONFIRM1";
        private const string RES_ASSIGNFORM_ADDCONFIRM2 = "RES_ASSIGNFORM_ADDCONFIRM2";
        private const string RES_ASSIGNFORM_ADDCONFIRM3 = "RES_ASSIGNFORM_ADDCONFIRM3";
        private const string RES_ASSIGNFORM_ADDCONFIRM_TITLE = "RES_ASSIGNFORM_ADDCONFIRM_TITLE";
        private const string RES_ASSIGNFORM_REMOVECONFIRM1 = "RES_ASSIGNFORM_REMOVECONFIRM1";
        private const string RES_ASSIGNFORM_REMOVECONFIRM2 = "RES_ASSIGNFORM_REMOVECONFIRM2";
        private const string RES_ASSIGNFORM_REMOVECONFIRM3 = "RES_ASSIGNFORM_REMOVECONFIRM3";
        private const string RES_ASSIGNFORM_REMOVECONFIRM_TITLE = "RES_ASSIGNFORM_REMOVECONFIRM_TITLE";
        /// <summary>
        /// Formatted with the user as {0} when RemoveRole is about to take a user's only remaining
        /// role.
        /// </summary>
        private const string RES_ASSIGNFORM_REMOVELAST = "RES_ASSIGNFORM_REMOVELAST";
        private const string RES_ASSIGNFORM_REMOVELAST_TITLE = "RES_ASSIGNFORM_REMOVELAST_TITLE";
        private const string RES_ASSIGNFORM_SELECTBYUSER = "RES_ASSIGNFORM_SELECTBYUSER";
        private const string RES_ASSIGNFORM_MAKELIKECONFIRM1 = "RES_ASSIGNFORM_MAKELIKECONFIRM1";
        private const string RES_ASSIGNFORM_MAKELIKECONFIRM2 = "RES_ASSIGNFORM_MAKELIKECONFIRM2";
        private const string RES_ASSIGNFORM_MAKELIKECONFIRM3 = "RES_ASSIGNFORM_MAKELIKECONFIRM3";
        private const string RES_ASSIGNFORM_MAKELIKECONFIRM_TITLE = "RES_ASSIGNFORM_MAKELIKECONFIRM_TITLE";

        /// <summary>
        /// Every CRM request and lookup in this class goes through this one wrapper, and its cache
        /// is invalidated after each completed change.
        /// </summary>
        private CachingCrmService _svcHandle;
        /// <summary>
        /// Built on first access by RUHierarchy; Clear() empties it but keeps the instance, so the
        /// BU filter set on it stays until replaced.
        /// </summary>
        private RoleUserHierarchy _rUHierarchy;
        /// <summary>
        /// Gets the BuFilter for the contained RoleUserHierarchy
        /// </summary>
        public Dictionary<Guid, BusinessUnit> BuFilter { get { return RUHierarchy.BuFilter; } }
        /// <summary>
        /// Gets a RoleUserHierarchy based on user or role selection
        /// </summary>
        public RoleUserHierarchy RUHierarchy
        {
            get
            {
                // Lazy creation means BuFilter and the other members can be used before
                // GetUsersRoles has ever run.
                if (_rUHierarchy == null)
                {
                    _rUHierarchy = new RoleUserHierarchy(_svcHandle);
                }
                return _rUHierarchy;
            }
        }

        /// <summary>
        /// Initializes the class instance
        /// </summary>
        /// <param name="svcHandle"> The CrmService wrapper instance</param>
        public HelperAssignRoles(CachingCrmService svcHandle)
        {
            _svcHandle = svcHandle;
        }

        /// <summary>
        /// Gets all users and roles based on BU filter selection
        /// </summary>
        /// <param name="lstUsers"> The users ListBox object</param>
        /// <param name="lstRoles"> The roles ListBox object</param>
        public void GetUsersRoles(ListBox lstUsers, ListBox lstRoles)
        {
            // Both lists are emptied before the dialog, so a cancelled dialog or an exception
            // leaves them empty rather than showing data from the old filter.
            lstUsers.SelectedIndex = -1;
            lstUsers.Items.Clear();
            lstRoles.SelectedIndex = -1;
            lstRoles.Items.Clear();
            // Dropping the hierarchy's contents and the service cache first makes the lists
            // reflect the server as it is now, not results cached before earlier changes.
            this.RUHierarchy.Clear();
            _svcHandle.InvalidateCache();
            try
            {
                FormSelectBUs frmBU = new FormSelectBUs(_svcHandle);
                // The dialog starts from the current filter, so reopening it shows the previous
                // business unit choice.
                frmBU.BuFilter = this.RUHierarchy.BuFilter;
                if (frmBU.ShowDialog() == DialogResult.OK)
                {
                    // The new filter must be stored before FilteredUsers and FilteredRoles are
                    // read, since those are taken from the hierarchy under its current filter.
                    this.RUHierarchy.BuFilter = frmBU.BuFilter;
                    foreach (SystemUser user in this.RUHierarchy.FilteredUsers.Values)
                    {
                        // The SystemUser and SystemRole objects themselves are the list items;
                        // later methods cast Items and SelectedItems back to these types and match
                        // them by Id.
                        lstUsers.Items.Add(user);
                    }
                    foreach (SystemRole role in this.RUHierarchy.FilteredRoles.Values)
                    {
                        lstRoles.Items.Add(role);
                    }
                }
            }
            catch (Exception ex)
            {
                FormAssignRoles.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Dumps the contained RoleUserHierarchy filtered users and their roles to a xml file
        /// </summary>
        public void DumpUsersRoles()
        {
            try
            {
                // Every user is fetched with all columns and then narrowed to those the hierarchy
                // currently lists under its filter, so the file holds full records only for the
                // users the form shows.
                Dictionary<Guid, SystemUser> allUsers = SystemUser.GetAllUsers(_svcHandle, new AllColumns());
                List<SerializableUser> serUsers = new List<SerializableUser>();
                foreach (SystemUser user in allUsers.Values)
                {
                    if (this.RUHierarchy.FilteredUsers.ContainsKey(user.Id))
                    {
                        serUsers.Add(new SerializableUser(_svcHandle, user));
                    }
                }
                XmlSerializer serializer = new XmlSerializer(typeof(List<SerializableUser>));
                string path;
                // SaveXmlFile writes the list and reports the chosen path; a null or empty path
                // logs nothing.
                SaveXmlFile(serializer, serUsers, out path);
                if (!string.IsNullOrEmpty(path))
                {
                    FormAssignRoles.WriteLog(true, String.Format("File [{0}] saved successfully.{1}", path, Environment.NewLine));
                }
            }
            catch (Exception ex)
            {
                FormAssignRoles.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Dumps the contained RoleUserHierarchy filtered roles and their users to a xml file
        /// </summary>
        public void DumpRolesUsers()
        {
            try
            {
                Dictionary<Guid, SystemRole> allRoles = SystemRole.GetAllRoles(_svcHandle, null, new AllColumns());
                List<SerializableRole> serRoles = new List<SerializableRole>();
                foreach (SystemRole role in allRoles.Values)
                {
                    // Each role is wrapped first, because its Users collection is what decides
                    // whether it is written out.
                    SerializableRole serRole = new SerializableRole(_svcHandle, role, this.RUHierarchy);
                    // A null filter means no business unit restriction, so any role with at least
                    // one user is kept; otherwise the role's own business unit must also be in the
                    // filter.
                    if (this.RUHierarchy.BuFilter == null)
                    {
                        if (serRole.Users.Count > 0)
                        {
                            serRoles.Add(serRole);
                        }
                    }
                    else
                    {
                        if ((serRole.Users.Count > 0) && this.RUHierarchy.BuFilter.ContainsKey(role.BusinessUnitId))
                        {
                            serRoles.Add(serRole);
                        }
                    }
                }
                XmlSerializer serializer = new XmlSerializer(typeof(List<SerializableRole>));
                string path;
                SaveXmlFile(serializer, serRoles, out path);
                if (!string.IsNullOrEmpty(path))
                {
                    FormAssignRoles.WriteLog(true, String.Format("File [{0}] saved successfully.{1}", path, Environment.NewLine));
                }
            }
            catch (Exception ex)
            {
                FormAssignRoles.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Selects roles from users
        /// </summary>
        /// <param name="selectedUsers"> The users that to select their roles</param>
        /// <param name="lstRoles"> The list of roles</param>
        /// <param name="mode">0= Union, 1=Intersection</param>
        public void SelectRolesByUsers(IEnumerable<SystemUser> selectedUsers, ListBox lstRoles, int mode)
        {
            try
            {
                // Earlier selections are cleared, so the result replaces rather than extends what
                // the user had selected.
                lstRoles.ClearSelected();
                Dictionary<Guid, SystemRole> finalRoles = null;
                // Any mode other than 0 is treated as intersection. finalRoles starts null, and
                // the first user seeds it in both modes; for example, users holding {A,B} and
                // {B,C} give {A,B,C} for union and {B} for intersection.
                if (mode == 0)
                {
                    foreach (SystemUser user in selectedUsers)
                    {
                        finalRoles = RolesUnion(finalRoles, user);
                    }
                }
                else
                {
                    foreach (SystemUser user in selectedUsers)
                    {
                        finalRoles = RolesIntersection(finalRoles, user);
                    }
                }
                // Roles are matched to list items by Id, not by reference, so a role counts only
                // if it appears among the listed items; roles outside the current BU filter stay
                // unselected.
                for (int iLst = 0; iLst < lstRoles.Items.Count; iLst++)
                {
                    SystemRole lstRole = (SystemRole)lstRoles.Items[iLst];
                    foreach (Guid rootRoleId in finalRoles.Keys)
                    {
                        if (lstRole.Id.Equals(rootRoleId))
                        {
                            lstRoles.SetSelected(iLst, true);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FormAssignRoles.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Selects users from roles
        /// </summary>
        /// <param name="selectedRoles"> The roles that to select their users</param>
        /// <param name="lstUsers"> The list of users</param>
        /// <param name="mode">0= Union, 1=Intersection</param>
        public void SelectUsersByRoles(IEnumerable<SystemRole> selectedRoles, ListBox lstUsers, int mode)
        {
            try
            {
                // Mirrors SelectRolesByUsers: selection is reset, any mode other than 0 means
                // intersection, and the first role seeds the set.
                lstUsers.ClearSelected();
                Dictionary<Guid, SystemUser> finalUsers = null;
                if (mode == 0)
                {
                    foreach (SystemRole role in selectedRoles)
                    {
                        finalUsers = UsersUnion(finalUsers, role);
                    }
                }
                else
                {
                    foreach (SystemRole role in selectedRoles)
                    {
                        finalUsers = UsersIntersection(finalUsers, role);
                    }
                }
                // Users found for the roles but absent from the list are simply not selected;
                // matching is by Id.
                for (int i = 0; i < lstUsers.Items.Count; i++)
                {
                    SystemUser listUser = (SystemUser)lstUsers.Items[i];
                    foreach (Guid boundUserId in finalUsers.Keys)
                    {
                        if (listUser.Id.Equals(boundUserId))
                        {
                            lstUsers.SetSelected(i, true);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FormAssignRoles.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Adds roles to users
        /// </summary>
        /// <param name="selectedUsers"> The users that to add roles to</param>
        /// <param name="selectedRoles"> The roles to add</param>
        /// <param name="topLevel">True for operations with UI, false for operations from back-end code</param>
        /// <returns> The number of roles added to the users</returns>
        public int AddRoles(IEnumerable<SystemUser> selectedUsers, IEnumerable<SystemRole> selectedRoles, bool topLevel)
        {
            // Counts each user-role pair actually assigned; for example, 3 users and 2 roles with
            // one pair already owned gives 5.
            int addedOk = 0;
            try
            {
                // Only UI calls check business units and ask for confirmation; MakeLike runs these
                // checks itself before calling with topLevel false.
                if (topLevel)
                {
                    if (!this.RolesCheck(selectedUsers, selectedRoles))
                    {
                        return 0;
                    }
                    if (!this.OperationConfirm(selectedUsers, selectedRoles, RES_ASSIGNFORM_ADDCONFIRM1, RES_ASSIGNFORM_ADDCONFIRM2, RES_ASSIGNFORM_ADDCONFIRM3, RES_ASSIGNFORM_ADDCONFIRM_TITLE))
                    {
                        return 0;
                    }
                }
                foreach (SystemUser user in selectedUsers)
                {
                    // The user's current roles are fetched once per user and used to skip roles
                    // already owned; AddRole does not add to this dictionary.
                    Dictionary<Guid, SystemRole> userRoles = user.GetRoles(_svcHandle, SystemRole.SystemRoleColumnSet);
                    foreach (SystemRole selRole in selectedRoles)
                    {
                        // The role actually assigned is the one FindRoleByBU returns for the
                        // user's business unit, not necessarily the selected role object itself.
                        SystemRole assignRole = selRole.FindRoleByBU(user.BusinessUnitId);
                        if (assignRole == null)
                        {
                            // A missing BU copy aborts the whole batch through the catch below,
                            // which returns 0 even if some users already received roles before the
                            // failure, or hands the error on to MakeLike.
                            throw new ApplicationException("Role " + selRole.ToString() + " cannot be found");
                        }
                        if (this.AddRole(user, userRoles, assignRole))
                        {
                            addedOk++;
                        }
                    }
                }
                if (topLevel)
                {
                    // The counts use Count() on the enumerables, so they are enumerated again
                    // after the loop.
                    FormAssignRoles.WriteLog(true, String.Format("{0} users selected,", selectedUsers.Count()));
                    FormAssignRoles.WriteLog(true, String.Format(" {0} roles selected,", selectedRoles.Count()));
                    FormAssignRoles.WriteLog(true, String.Format(" {0} roles added.{1}{1}", addedOk, Environment.NewLine));
                    // Clearing the hierarchy and the service's cache drops the cached user and
                    // role data and answers, so the next lookup and request reach the server and
                    // reflect the changes just made; only topLevel calls do this, and MakeLike
                    // clears both once at the end.
                    this.RUHierarchy.Clear();
                    _svcHandle.InvalidateCache();
                }
                return addedOk;
            }
            catch (Exception ex)
            {
                // MakeLike must not go on to remove roles when the template's could not be given.
                if (!topLevel)
                {
                    throw;
                }
                FormAssignRoles.WriteLog(true, ex);
                return 0;
            }
        }

        /// <summary>
        /// Removes roles from users
        /// </summary>
        /// <param name="selectedUsers"> The users that to remove roles from</param>
        /// <param name="selectedRoles"> The roles to remove</param>
        /// <param name="topLevel">True for operations with UI, false for operations from back-end code</param>
        /// <returns> The number of roles removed from the users</returns>
        public int RemoveRoles(IEnumerable<SystemUser> selectedUsers, IEnumerable<SystemRole> selectedRoles, bool topLevel)
        {
            // Counts user-role pairs actually removed; pairs the user does not hold are logged and
            // not counted.
            int removedOk = 0;
            Dictionary<Guid, SystemRole> userRoles;
            SystemRole removeRole;
            try
            {
                if (topLevel)
                {
                    // WhoAmI gives the id of the account the service runs as; if that user is
                    // among the selection, nothing is removed at all, not even from the other
                    // users.
                    WhoAmIResponse whoAmI = (WhoAmIResponse)_svcHandle.Execute(new WhoAmIRequest());
                    foreach (SystemUser user in selectedUsers)
                    {
                        if (whoAmI.UserId.Equals(user.Id))
                        {
                            MessageBox.Show("Cannot remove roles from the current user.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return 0;
                        }
                    }
                    if (!this.OperationConfirm(selectedUsers, selectedRoles, RES_ASSIGNFORM_REMOVECONFIRM1, RES_ASSIGNFORM_REMOVECONFIRM2, RES_ASSIGNFORM_REMOVECONFIRM3, RES_ASSIGNFORM_REMOVECONFIRM_TITLE))
                    {
                        return 0;
                    }
                }
                foreach (SystemUser user in selectedUsers)
                {
                    // Fetched once per user; RemoveRole deletes each removed role from this
                    // dictionary so the last-role check later in the same user's loop sees the
                    // shrinking count.
                    userRoles = user.GetRoles(_svcHandle, SystemRole.SystemRoleColumnSet);
                    foreach (SystemRole selRole in selectedRoles)
                    {
                        // Unlike AddRoles, a selected role with no version for the user's business
                        // unit is skipped without error.
                        removeRole = selRole.FindRoleByBU(user.BusinessUnitId);
                        if (removeRole != null)
                        {
                            if (this.RemoveRole(user, userRoles, removeRole, topLevel))
                            {
                                removedOk++;
                            }
                        }
                    }
                }
                if (topLevel)
                {
                    FormAssignRoles.WriteLog(true, String.Format("{0} users selected,", selectedUsers.Count()));
                    FormAssignRoles.WriteLog(true, String.Format(" {0} roles selected,", selectedRoles.Count()));
                    FormAssignRoles.WriteLog(true, String.Format(" {0} role assignments removed.{1}{1}", removedOk, Environment.NewLine));
                    this.RUHierarchy.Clear();
                    _svcHandle.InvalidateCache();
                }
                return removedOk;
            }
            catch (Exception ex)
            {
                // Also reached when the last-role prompt is cancelled: the whole batch stops and
                // returns 0, though removals already sent for earlier pairs stay on the server.
                FormAssignRoles.WriteLog(true, ex);
                return 0;
            }
        }

        /// <summary>
        /// Replaces selected roles with the roles from a single selected user
        /// </summary>
        /// <param name="selectedUsers"> The users that to modify their roles</param>
        /// <param name="lstRoles"> The list of roles</param>
        public void MakeLike(IEnumerable<SystemUser> selectedUsers, ListBox lstRoles)
        {
            int addedCount;
            int removedCount;
            try
            {
                // The current account is rejected before the template dialog opens, so no choice
                // is asked for when the command cannot run.
                WhoAmIResponse whoAmI = (WhoAmIResponse)_svcHandle.Execute(new WhoAmIRequest());
                foreach (SystemUser user in selectedUsers)
                {
                    if (whoAmI.UserId.Equals(user.Id))
                    {
                        MessageBox.Show("Cannot use this command on the current user. Please remove yourself from the selected users' list.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                FormSelectByUser frmSelByUser = new FormSelectByUser(Program.GetResString(RES_ASSIGNFORM_SELECTBYUSER), this.RUHierarchy);
                if (frmSelByUser.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                SystemUser templateUser = frmSelByUser.SelectedUser;
                foreach (SystemUser user in selectedUsers)
                {
                    // The template user must not be a target, since its own roles are the source
                    // and would be part of what the removal step considers.
                    if (user.Id.Equals(templateUser.Id))
                    {
                        MessageBox.Show(String.Format("Cannot use this command on the template user.{0}{0}Please remove the template user ({1}) from the selected users' list.", Environment.NewLine, templateUser.ToStringShort()), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // Mode 0 with the single template user selects exactly the template's roles that
                // appear in the list, which then serve as the add set.
                this.SelectRolesByUsers(new SystemUser[] { templateUser }, lstRoles, 0);
                Dictionary<Guid, SystemRole> selRoles = new Dictionary<Guid, SystemRole>();
                // The selection is copied out because the list selection is inverted later; only
                // roles present in the current list can end up in selRoles.
                foreach (SystemRole role in lstRoles.SelectedItems)
                {
                    selRoles.Add(role.Id, role);
                }
                // With no template roles selected there is nothing to add, and continuing would
                // invert the selection into every listed role and remove them all.
                if (selRoles.Keys.Count == 0)
                {
                    MessageBox.Show(String.Format("The template user ({0}) has no roles assigned.", templateUser.ToStringShort()), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Business units and confirmation are checked here once for the whole command,
                // which is why the AddRoles and RemoveRoles calls below pass false.
                if (!this.RolesCheck(selectedUsers, selRoles.Values))
                {
                    return;
                }
                if (!this.OperationConfirm(selectedUsers, selRoles.Values, RES_ASSIGNFORM_MAKELIKECONFIRM1, RES_ASSIGNFORM_MAKELIKECONFIRM2, RES_ASSIGNFORM_MAKELIKECONFIRM3, RES_ASSIGNFORM_MAKELIKECONFIRM_TITLE))
                {
                    return;
                }
                // Roles are added before the selection is inverted: the selection built by
                // SelectRolesByUsers above must still hold exactly the template user's roles when
                // passed here, since selRoles is a separate copy but the removal set is derived
                // from the ListBox afterwards.
                addedCount = this.AddRoles(selectedUsers, selRoles.Values, false);
                // Inverting the selection turns it into the listed roles the template does not
                // hold; for example, with list items A, B, C and template roles A and C, only B is
                // selected for removal.
                for (int i = 0; i < lstRoles.Items.Count; i++)
                {
                    lstRoles.SetSelected(i, !lstRoles.GetSelected(i));
                }
                // topLevel is false here, so RemoveRole skips the last-role prompt and removes
                // every listed role not held by the template that the user owns.
                removedCount = this.RemoveRoles(selectedUsers, lstRoles.SelectedItems.Cast<SystemRole>(), false);
                // The selection is cleared at the end so the list does not show the removal set as
                // if it were a user choice.
                for (int i = 0; i < lstRoles.Items.Count; i++)
                {
                    lstRoles.SetSelected(i, false);
                }
                FormAssignRoles.WriteLog(true, String.Format("{0} users selected,", selectedUsers.Count()));
                FormAssignRoles.WriteLog(true, String.Format(" {0} roles selected,", selRoles.Keys.Count));
                FormAssignRoles.WriteLog(true, String.Format(" {0} roles added,{1}{1}", addedCount, Environment.NewLine));
                FormAssignRoles.WriteLog(true, String.Format(" {0} role assignments removed.{1}{1}", removedCount, Environment.NewLine));
                this.RUHierarchy.Clear();
                _svcHandle.InvalidateCache();
            }
            catch (Exception ex)
            {
                FormAssignRoles.WriteLog(true, ex);
            }
        }

        private Dictionary<Guid, SystemRole> RolesUnion(Dictionary<Guid, SystemRole> selectRoles, SystemUser user)
        {
            // Root roles from GetRootRoles are used rather than the user's raw roles, and they are
            // compared by Id with the list items in SelectRolesByUsers.
            Dictionary<Guid, SystemRole> userRootRoles = user.GetRootRoles(_svcHandle, this.RUHierarchy);
            // A null accumulator marks the first user; the same dictionary is then returned and
            // passed back in for each following user.
            if (selectRoles == null)
            {
                selectRoles = new Dictionary<Guid, SystemRole>();
            }
            foreach (SystemRole userRootRole in userRootRoles.Values)
            {
                // The ContainsKey check is needed because Dictionary.Add throws on a duplicate key
                // when two users share a role.
                if (!selectRoles.ContainsKey(userRootRole.Id))
                {
                    selectRoles.Add(userRootRole.Id, userRootRole);
                }
            }
            return selectRoles;
        }

        private Dictionary<Guid, SystemRole> RolesIntersection(Dictionary<Guid, SystemRole> selectRoles, SystemUser user)
        {
            Dictionary<Guid, SystemRole> userRootRoles = user.GetRootRoles(_svcHandle, this.RUHierarchy);
            // On the first user the set is seeded with all of that user's root roles; after that
            // it can only shrink.
            if (selectRoles == null)
            {
                selectRoles = new Dictionary<Guid, SystemRole>();
                foreach (SystemRole userRootRole in userRootRoles.Values)
                {
                    selectRoles.Add(userRootRole.Id, userRootRole);
                }
            }
            else
            {
                // Keys are enumerated from a copy because removing entries from a Dictionary while
                // enumerating it throws InvalidOperationException.
                Dictionary<Guid, SystemRole> temp = new Dictionary<Guid, SystemRole>(selectRoles);
                foreach (Guid selectRoleId in temp.Keys)
                {
                    if (!userRootRoles.ContainsKey(selectRoleId))
                    {
                        selectRoles.Remove(selectRoleId);
                    }
                }
            }
            return selectRoles;
        }

        private Dictionary<Guid, SystemUser> UsersUnion(Dictionary<Guid, SystemUser> selectUsers, SystemRole role)
        {
            // GetUsersDeep is given the hierarchy, so the users found depend on the hierarchy's
            // state and filter.
            Dictionary<Guid, SystemUser> roleUsers = role.GetUsersDeep(_svcHandle, this.RUHierarchy);
            if (selectUsers == null)
            {
                selectUsers = new Dictionary<Guid, SystemUser>();
            }
            foreach (SystemUser roleUser in roleUsers.Values)
            {
                if (!selectUsers.ContainsKey(roleUser.Id))
                {
                    selectUsers.Add(roleUser.Id, roleUser);
                }
            }
            return selectUsers;
        }

        private Dictionary<Guid, SystemUser> UsersIntersection(Dictionary<Guid, SystemUser> selectUsers, SystemRole role)
        {
            Dictionary<Guid, SystemUser> roleUsers = role.GetUsersDeep(_svcHandle, this.RUHierarchy);
            if (selectUsers == null)
            {
                // The first role's users are copied into a new dictionary, so the later removals
                // do not change the dictionary GetUsersDeep returned.
                selectUsers = new Dictionary<Guid, SystemUser>(roleUsers);
            }
            else
            {
                // Iterating a copy lets the loop remove users from selectUsers without
                // invalidating the enumeration.
                Dictionary<Guid, SystemUser> temp = new Dictionary<Guid, SystemUser>(selectUsers);
                foreach (SystemUser selectUser in temp.Values)
                {
                    if (!roleUsers.ContainsKey(selectUser.Id))
                    {
                        selectUsers.Remove(selectUser.Id);
                    }
                }
            }
            return selectUsers;
        }

        private bool RolesCheck(IEnumerable<SystemUser> selectedUsers, IEnumerable<SystemRole> selectedRoles)
        {
            foreach (SystemUser user in selectedUsers)
            {
                Guid userBUId = user.BusinessUnitId;
                foreach (SystemRole role in selectedRoles)
                {
                    // A role can be given to a user only if the user's business unit is among the
                    // role's DerivedBUs; checking every pair before any request means a mismatch
                    // stops the batch with no changes sent.
                    if (!role.DerivedBUs.Contains(userBUId))
                    {
                        // The first failing pair is reported and the check stops there, so one
                        // message appears even if several pairs fail.
                        MessageBox.Show(String.Format(Program.GetResString(RES_ASSIGNFORM_CROSSBU), role.ToString(), user.ToString(), user.BusinessUnitName), Program.GetResString(RES_ASSIGNFORM_CROSSBU_TITLE), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return true;
        }

        private bool AddRole(SystemUser user, Dictionary<Guid, SystemRole> userRoles, SystemRole role)
        {
            // An owned role is logged and skipped rather than resent, and the false result keeps
            // it out of the added count.
            if (userRoles.ContainsKey(role.Id))
            {
                FormAssignRoles.WriteLog(false, String.Format("User \"{0}\" already owns role \"{1}\".{2}", user.ToStringShort(), role.ToString(), Environment.NewLine));
                return false;
            }
            // One request per role keeps the count and the log exact per pair; a failing request
            // throws out of AddRoles' loop.
            AssignUserRolesRoleRequest assReq = new AssignUserRolesRoleRequest() { UserId = user.Id, RoleIds = new Guid[] { role.Id } };
            _svcHandle.Execute(assReq);
            FormAssignRoles.WriteLog(false, String.Format("Role \"{0}\" assigned to user \"{1}\".{2}", role.ToString(), user.ToStringShort(), Environment.NewLine));
            return true;
        }

        private bool RemoveRole(SystemUser user, Dictionary<Guid, SystemRole> userRoles, SystemRole role, bool topLevel)
        {
            // Removing a role the user does not hold sends no request and counts nothing.
            if (!userRoles.ContainsKey(role.Id))
            {
                FormAssignRoles.WriteLog(false, String.Format("User \"{0}\" does not own role \"{1}\".{2}", user.ToStringShort(), role.ToString(), Environment.NewLine));
                return false;
            }
            if (topLevel)
            {
                // The prompt appears only when the role being removed is the user's last one,
                // judged from the dictionary that earlier removals in this call have already
                // reduced.
                if (userRoles.Count == 1)
                {
                    DialogResult resp = MessageBox.Show(String.Format(Program.GetResString(RES_ASSIGNFORM_REMOVELAST), user.ToString()), Program.GetResString(RES_ASSIGNFORM_REMOVELAST_TITLE), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // No skips only this pair and the batch continues; Cancel throws so
                    // RemoveRoles stops the whole batch.
                    if (resp == DialogResult.No)
                    {
                        return false;
                    }
                    if (resp == DialogResult.Cancel)
                    {
                        throw new ApplicationException("Operation aborted.");
                    }
                }
            }
            RemoveUserRolesRoleRequest remReq = new RemoveUserRolesRoleRequest() { UserId = user.Id, RoleIds = new Guid[] { role.Id } };
            _svcHandle.Execute(remReq);
            FormAssignRoles.WriteLog(false, String.Format("Role \"{0}\" removed from user \"{1}\".{2}", role.ToString(), user.ToStringShort(), Environment.NewLine));
            // Keeping the dictionary in step with the server is what makes the Count check above
            // see roles removed earlier in the same call.
            userRoles.Remove(role.Id);
            return true;
        }

        private bool OperationConfirm(IEnumerable<SystemUser> selectedUsers, IEnumerable<SystemRole> selectedRoles, String res1, String res2, String res3, String resTitle)
        {
            // The message lists roles and then users, each under its own resource text with
            // tab-indented lines and blank lines between sections, ending with the closing text.
            StringBuilder strBld = new StringBuilder();
            strBld.AppendLine(Program.GetResString(res1));
            strBld.AppendLine();
            foreach (SystemRole role in selectedRoles)
            {
                strBld.AppendLine("\t" + role.ToString());
            }
            strBld.AppendLine();
            strBld.AppendLine(Program.GetResString(res2));
            strBld.AppendLine();
            foreach (SystemUser user in selectedUsers)
            {
                // Users are shown by FullName here, while the log elsewhere uses ToStringShort.
                strBld.AppendLine("\t" + user.FullName);
            }
            strBld.AppendLine();
            strBld.AppendLine(Program.GetResString(res3));
            // Only Yes confirms; No, or closing the box, leaves the caller to return without
            // sending any request.
            if (MessageBox.Show(strBld.ToString(), Program.GetResString(resTitle), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }
    }
}

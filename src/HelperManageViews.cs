/*
 * Backs the manage-views form. GetUsers fills the user lists from a business-unit filter and
 * GetViews lists a source user's views, while the other public methods show, clone, compare,
 * activate, delete or rename views and log through FormManageViews. Every server call on a user's
 * views goes through AsUser, which sets CallerId on the shared token for one call and clears it
 * afterwards. Calls share the lazily built hierarchy, the source views cached in _views and the
 * SelectedQueryTypes mask that IsShown applies. Each public method catches every exception and
 * logs it, so failures reach the log and not the caller.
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
    /// Provides the methods FormManageViews calls. Personal views are private to their owner, so
    /// each call that reads or writes a user's views runs as that user (CallerId on the
    /// service's token), and goes back to the signed-in user afterwards.
    /// </summary>
    public class HelperManageViews : HelperBase
    {
        /// <summary>
        /// Keys for Program.GetResString; Confirm looks up every string part it receives by such a
        /// key.
        /// </summary>
        private const string RES_VIEWSFORM_CLONECONFIRM1 = "RES_VIEWSFORM_CLONECONFIRM1";
        private const string RES_VIEWSFORM_CLONECONFIRM2 = "RES_VIEWSFORM_CLONECONFIRM2";
        private const string RES_VIEWSFORM_CLONECONFIRM3 = "RES_VIEWSFORM_CLONECONFIRM3";
        private const string RES_VIEWSFORM_CLONECONFIRM_TITLE = "RES_VIEWSFORM_CLONECONFIRM_TITLE";
        private const string RES_VIEWSFORM_MACTIVATECONFIRM1 = "RES_VIEWSFORM_MACTIVATECONFIRM1";
        private const string RES_VIEWSFORM_MACTIVATECONFIRM2 = "RES_VIEWSFORM_MACTIVATECONFIRM2";
        private const string RES_VIEWSFORM_MACTIVATECONFIRM3 = "RES_VIEWSFORM_MACTIVATECONFIRM3";
        private const string RES_VIEWSFORM_MACTIVATECONFIRM4 = "RES_VIEWSFORM_MACTIVATECONFIRM4";
        private const string RES_VIEWSFORM_MACTIVATECONFIRM5 = "RES_VIEWSFORM_MACTIVATECONFIRM5";
        private const string RES_VIEWSFORM_MACTIVATECONFIRM_TITLE = "RES_VIEWSFORM_MACTIVATECONFIRM_TITLE";
        private const string RES_VIEWSFORM_ACTIVATECONFIRM1 = "RES_VIEWSFORM_ACTIVATECONFIRM1";
        private const string RES_VIEWSFORM_ACTIVATECONFIRM2 = "RES_VIEWSFORM_ACTIVATECONFIRM2";
        private const string RES_VIEWSFORM_ACTIVATECONFIRM3 = "RES_VIEWSFORM_ACTIVATECONFIRM3";
        private const string RES_VIEWSFORM_ACTIVATECONFIRM4 = "RES_VIEWSFORM_ACTIVATECONFIRM4";
        private const string RES_VIEWSFORM_ACTIVATECONFIRM_TITLE = "RES_VIEWSFORM_ACTIVATECONFIRM_TITLE";
        private const string RES_VIEWSFORM_DELETECONFIRM1 = "RES_VIEWSFORM_DELETECONFIRM1";
        private const string RES_VIEWSFORM_DELETECONFIRM2 = "RES_VIEWSFORM_DELETECONFIRM2";
        private const string RES_VIEWSFORM_DELETECONFIRM_TITLE = "RES_VIEWSFORM_DELETECONFIRM_TITLE";

        /// <summary>
        /// Indexes of the form's On Existing list.
        /// </summary>
        private const int ONEXISTING_ASK = 0;
        private const int ONEXISTING_SKIP = 1;
        private const int ONEXISTING_OVERWRITE = 2;
        /// <summary>
        /// COPY is also the action for a view the destination user lacks, and in that case the
        /// source name is kept.
        /// </summary>
        private const int ONEXISTING_COPY = 3;

        /// <summary>
        /// The one service whose token AsUser changes in place, so every call through it runs under
        /// whatever CallerId is set at that moment.
        /// </summary>
        private CachingCrmService _svcHandle;
        /// <summary>
        /// Built on first use by RUHierarchy and then kept; GetUsers clears it rather than
        /// replacing it.
        /// </summary>
        private RoleUserHierarchy _rUHierarchy;

        /// <summary>
        /// The views of the source user as last read from the server.
        /// </summary>
        private List<UserQuery> _views;

        /// <summary>
        /// The view types the lists show, one bit each (SavedQueryType.Mask).
        /// </summary>
        public uint SelectedQueryTypes { get; set; }

        /// <summary>
        /// How UserQuery.ToString prints a view: the index of the form's format list.
        /// </summary>
        public static int QueryPrintFormat { get; set; }

        /// <summary>
        /// Reads through RUHierarchy, so reading it builds the hierarchy if it does not exist yet.
        /// </summary>
        public Dictionary<Guid, BusinessUnit> BuFilter { get { return RUHierarchy.BuFilter; } }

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

        /// <summary>
        /// Nothing is read from the server here; the hierarchy is built on first use.
        /// </summary>
        public HelperManageViews(CachingCrmService svcHandle)
        {
            _svcHandle = svcHandle;
        }

        /// <summary>
        /// Fills both user lists with the users of the business units the user chooses.
        /// </summary>
        public void GetUsers(ListBox lstFromUser, ListBox lstToUsers)
        {
            // Both lists are emptied and the hierarchy and service cache are reset before the
            // dialog opens, so Cancel or a failure leaves both lists empty instead of showing the
            // old users.
            lstFromUser.SelectedIndex = -1;
            lstFromUser.Items.Clear();
            lstToUsers.SelectedIndex = -1;
            lstToUsers.Items.Clear();
            this.RUHierarchy.Clear();
            _svcHandle.InvalidateCache();
            try
            {
                FormSelectBUs frmBU = new FormSelectBUs(_svcHandle);
                // The dialog starts from the hierarchy's current filter, and only OK writes its
                // choice back.
                frmBU.BuFilter = this.RUHierarchy.BuFilter;
                if (frmBU.ShowDialog() == DialogResult.OK)
                {
                    this.RUHierarchy.BuFilter = frmBU.BuFilter;
                    // FilteredUsers is read after the new filter is set, so it reflects the chosen
                    // units, and the same users go into both lists in one pass.
                    foreach (SystemUser user in this.RUHierarchy.FilteredUsers.Values)
                    {
                        lstFromUser.Items.Add(user);
                        lstToUsers.Items.Add(user);
                    }
                }
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Lists the user's views of the checked types: read anew from the server when the user
        /// changed, else those already read. A null user leaves the list empty.
        /// </summary>
        public void GetViews(SystemUser user, ListBox lstViews, bool userChanged)
        {
            // The list is emptied first, so a null user or a failed read leaves it empty.
            lstViews.SelectedIndex = -1;
            lstViews.Items.Clear();
            if (user == null)
            {
                // Dropping the cache forces the next call that has a user to read from the server,
                // even when userChanged is false.
                _views = null;
                return;
            }
            try
            {
                // Otherwise the views already read are filtered again by IsShown, so a change of
                // SelectedQueryTypes alone needs no server call.
                if (userChanged || _views == null)
                {
                    _views = ReadViews(user.Id);
                }
                foreach (UserQuery view in _views.Where(IsShown))
                {
                    lstViews.Items.Add(view);
                }
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Writes each view, read anew as its owner: 0 the view as XML, 1 its fetch XML, 2 its
        /// properties.
        /// </summary>
        public void ShowView(IEnumerable<UserQuery> views, Guid userId, int showType)
        {
            try
            {
                // The log is cleared once, so it holds only the views of this call, each followed
                // by a blank line.
                FormManageViews.ClearLog();
                foreach (UserQuery view in views)
                {
                    userquery crmQuery = null;
                    // The view is read as its owner and without the cache; crmQuery is assigned
                    // inside the lambda and used after it.
                    AsUser(userId, () => crmQuery = (userquery)_svcHandle.RetrieveNoCache(EntityName.userquery.ToString(), view.Id, new AllColumns()));
                    // Any showType other than 0 or 1, such as 2, takes the properties branch.
                    switch (showType)
                    {
                        case 0:
                            FormManageViews.WriteLog(false, IndentXml(new XmlSerializer(typeof(userquery)), crmQuery) + Environment.NewLine);
                            break;
                        case 1:
                            FormManageViews.WriteLog(false, IndentXml(crmQuery.fetchxml) + Environment.NewLine);
                            break;
                        default:
                            UserQuery shown = new UserQuery(crmQuery);
                            FormManageViews.WriteLog(false,
                                "Name: " + shown.Name + Environment.NewLine +
                                "Type: " + shown.TypeName + Environment.NewLine +
                                "Status: " + shown.StateCode + Environment.NewLine +
                                "Entity: " + shown.ReturnedTypeCode + Environment.NewLine +
                                "Description: " + crmQuery.description + Environment.NewLine +
                                "Owner: " + crmQuery.ownerid.name + Environment.NewLine);
                            break;
                    }
                    FormManageViews.WriteLog(false, Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Copies the views to each destination user, owned by that user. Where the user already
        /// has a view of that name for that entity, onExisting decides: 0 ask, 1 skip, 2 overwrite
        /// its definition, 3 create a copy beside it.
        /// </summary>
        public void CloneViews(SystemUser fromUser, IEnumerable<UserQuery> views, IEnumerable<SystemUser> toUsers, int onExisting)
        {
            // These count pairs of view and user: copying 2 views to 3 users who have none of them
            // gives 6 created.
            int created = 0, overwritten = 0, skipped = 0;
            try
            {
                // The views are printed by UserQuery.ToString and the users by FullName. Declining
                // returns before anything is read.
                if (!Confirm(RES_VIEWSFORM_CLONECONFIRM_TITLE, RES_VIEWSFORM_CLONECONFIRM1, views, RES_VIEWSFORM_CLONECONFIRM2,
                    toUsers.Select(u => u.FullName), RES_VIEWSFORM_CLONECONFIRM3))
                {
                    return;
                }
                // All sources are read once, as the source user, before any write. Each
                // destination therefore gets the same definitions, and a failed read stops the
                // method before any change is made.
                List<userquery> sources = new List<userquery>();
                foreach (UserQuery view in views)
                {
                    AsUser(fromUser.Id, () => sources.Add((userquery)_svcHandle.RetrieveNoCache(EntityName.userquery.ToString(), view.Id, new AllColumns())));
                }
                foreach (SystemUser toUser in toUsers)
                {
                    // Each destination's views are read once, before any write to that user. A
                    // copy created in this loop is not in existing, so it cannot match a later
                    // source of the same name.
                    List<UserQuery> existing = ReadViews(toUser.Id);
                    foreach (userquery source in sources)
                    {
                        UserQuery sourceView = new UserQuery(source);
                        UserQuery match = existing.FirstOrDefault(v => v.SameView(sourceView));
                        // A view the user lacks is created under its own name.
                        int action = match == null ? ONEXISTING_COPY : onExisting;
                        if (action == ONEXISTING_ASK)
                        {
                            DialogResult answer = MessageBox.Show(String.Format(
                                "User \"{0}\" already has the view \"{1}\".{2}{2}Yes: overwrite it.{2}No: create a copy beside it.{2}Cancel: skip it.",
                                toUser.ToStringShort(), sourceView.Name, Environment.NewLine),
                                Program.GetResString(RES_VIEWSFORM_CLONECONFIRM_TITLE), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            // Yes maps to overwrite, No to copy, and Cancel or closing the box to
                            // skip. The answer applies only to this one view and user.
                            action = answer == DialogResult.Yes ? ONEXISTING_OVERWRITE : answer == DialogResult.No ? ONEXISTING_COPY : ONEXISTING_SKIP;
                        }
                        if (action == ONEXISTING_SKIP)
                        {
                            FormManageViews.WriteLog(false, String.Format("View \"{0}\" of user \"{1}\" skipped.{2}", sourceView.Name, toUser.ToStringShort(), Environment.NewLine));
                            skipped++;
                        }
                        else if (action == ONEXISTING_OVERWRITE)
                        {
                            // The request carries only the definition fields and the matched
                            // view's key. Name is nulled, so no new name is sent for the
                            // destination view.
                            userquery update = CopyDefinition(source);
                            // match is never null here, because a missing match always yields
                            // COPY.
                            update.userqueryid = new Key { Value = match.Id };
                            update.name = null;
                            AsUser(toUser.Id, () => _svcHandle.Update(update));
                            FormManageViews.WriteLog(false, String.Format("View \"{0}\" of user \"{1}\" overwritten.{2}", sourceView.Name, toUser.ToStringShort(), Environment.NewLine));
                            overwritten++;
                        }
                        else
                        {
                            userquery copy = CopyDefinition(source);
                            // Only a copy placed beside an existing view is renamed: "Open Leads"
                            // becomes "Copy of Open Leads". A view the user lacks keeps the source
                            // name.
                            if (match != null)
                            {
                                copy.name = "Copy of " + source.name;
                            }
                            // This call runs as the destination user, because CopyDefinition sets
                            // no owner field.
                            AsUser(toUser.Id, () => _svcHandle.Create(copy));
                            FormManageViews.WriteLog(false, String.Format("View \"{0}\" created for user \"{1}\".{2}", copy.name, toUser.ToStringShort(), Environment.NewLine));
                            created++;
                        }
                    }
                }
                // A failure part way skips this summary but leaves the writes already made in
                // place, with their lines in the log.
                FormManageViews.WriteLog(true, String.Format("{0} views copied to {1} users: {2} created, {3} overwritten, {4} skipped.{5}{5}",
                    sources.Count, toUsers.Count(), created, overwritten, skipped, Environment.NewLine));
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// For each destination user, the views of the checked types that only the source user
        /// has, that only the destination user has, and those of one name whose fetch XML differs.
        /// </summary>
        public void CompareUsers(SystemUser fromUser, IEnumerable<SystemUser> toUsers)
        {
            try
            {
                FormManageViews.ClearLog();
                // Both sides are filtered by IsShown before the comparison, so views of unchecked
                // types count as neither missing nor differing.
                List<UserQuery> fromViews = ReadViews(fromUser.Id).Where(IsShown).ToList();
                foreach (SystemUser toUser in toUsers)
                {
                    List<UserQuery> toViews = ReadViews(toUser.Id).Where(IsShown).ToList();
                    StringBuilder text = new StringBuilder();
                    text.AppendLine(String.Format("Comparing \"{0}\" with \"{1}\":", fromUser.ToStringShort(), toUser.ToStringShort()));
                    // Example: with source views A and B and destination views B and C, where B's
                    // fetch XML differs, A is listed as only the source's, C as only the
                    // destination's and B under different definitions.
                    AppendViews(text, "Only \"" + fromUser.ToStringShort() + "\" has:", fromViews.Where(v => !toViews.Any(v.SameView)));
                    AppendViews(text, "Only \"" + toUser.ToStringShort() + "\" has:", toViews.Where(v => !fromViews.Any(v.SameView)));
                    // Only FetchXml is compared, so views that differ in layout alone are not
                    // listed.
                    AppendViews(text, "Different definitions:", fromViews.Where(v => toViews.Any(t => t.SameView(v) && t.FetchXml != v.FetchXml)));
                    text.AppendLine();
                    FormManageViews.WriteLog(false, text.ToString());
                }
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
            }
        }

        /// <summary>
        /// Sets each destination user's views of the given names active or inactive. True when
        /// it acted.
        /// </summary>
        public bool ActivateViewsForUsers(IEnumerable<UserQuery> views, IEnumerable<SystemUser> users, bool activate)
        {
            try
            {
                // Declining returns false before anything is read or changed.
                if (!Confirm(RES_VIEWSFORM_MACTIVATECONFIRM_TITLE, activate ? RES_VIEWSFORM_MACTIVATECONFIRM1 : RES_VIEWSFORM_MACTIVATECONFIRM2,
                    views.Select(v => v.Name), RES_VIEWSFORM_MACTIVATECONFIRM3, users.Select(u => u.FullName),
                    RES_VIEWSFORM_MACTIVATECONFIRM4, RES_VIEWSFORM_MACTIVATECONFIRM5))
                {
                    return false;
                }
                int changed = 0;
                foreach (SystemUser user in users)
                {
                    // Matches are found among each user's own views, so a user lacking a chosen
                    // view is passed over silently. A user with two matching views gets both
                    // changed.
                    foreach (UserQuery view in ReadViews(user.Id).Where(v => views.Any(v.SameView)))
                    {
                        SetState(user, view, activate);
                        // This counts changes per user and view, so one view set for 3 users
                        // counts 3.
                        changed++;
                    }
                }
                FormManageViews.WriteLog(true, String.Format("{0} views {1}.{2}{2}", changed, activate ? "activated" : "deactivated", Environment.NewLine));
                return true;
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
                return false;
            }
        }

        /// <summary>
        /// Sets the user's own views active or inactive. True when it acted.
        /// </summary>
        public bool ActivateViews(SystemUser user, IEnumerable<UserQuery> views, bool activate)
        {
            try
            {
                // The one user name is wrapped in an array because Confirm treats any part that is
                // not a string as a list.
                if (!Confirm(RES_VIEWSFORM_ACTIVATECONFIRM_TITLE, activate ? RES_VIEWSFORM_ACTIVATECONFIRM1 : RES_VIEWSFORM_ACTIVATECONFIRM2,
                    views, RES_VIEWSFORM_ACTIVATECONFIRM3, new[] { user.FullName }, RES_VIEWSFORM_ACTIVATECONFIRM4))
                {
                    return false;
                }
                // Unlike ActivateViewsForUsers, the given views are used directly with their own
                // ids, and no total is logged.
                foreach (UserQuery view in views)
                {
                    SetState(user, view, activate);
                }
                return true;
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the user's own views. True when it acted.
        /// </summary>
        public bool DeleteViews(SystemUser user, IEnumerable<UserQuery> views)
        {
            try
            {
                if (!Confirm(RES_VIEWSFORM_DELETECONFIRM_TITLE, RES_VIEWSFORM_DELETECONFIRM1, views, RES_VIEWSFORM_DELETECONFIRM2))
                {
                    return false;
                }
                foreach (UserQuery view in views)
                {
                    // Each delete runs as the owner and is logged at once, so a failure part way
                    // leaves the earlier deletions done and logged.
                    AsUser(user.Id, () => _svcHandle.Delete(EntityName.userquery.ToString(), view.Id));
                    FormManageViews.WriteLog(true, String.Format("View \"{0}\" of user \"{1}\" deleted.{2}", view.Name, user.ToStringShort(), Environment.NewLine));
                }
                return true;
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
                return false;
            }
        }

        /// <summary>
        /// Asks a new name for the user's view and renames it; Cancel or an empty name changes
        /// nothing. True when it acted.
        /// </summary>
        public bool RenameView(SystemUser user, UserQuery view)
        {
            try
            {
                // AskName returns trimmed text, so an entry of only spaces counts as a cancel.
                // Entering the same name again still sends an update.
                string newName = AskName(view.Name);
                if (string.IsNullOrEmpty(newName))
                {
                    return false;
                }
                // A fresh userquery holding only the key and the new name is used, not the listed
                // view, so no other field is sent.
                userquery update = new userquery();
                update.userqueryid = new Key { Value = view.Id };
                update.name = newName;
                AsUser(user.Id, () => _svcHandle.Update(update));
                FormManageViews.WriteLog(true, String.Format("View \"{0}\" of user \"{1}\" renamed to \"{2}\".{3}", view.Name, user.ToStringShort(), newName, Environment.NewLine));
                return true;
            }
            catch (Exception ex)
            {
                FormManageViews.WriteLog(true, ex);
                return false;
            }
        }

        #region Private Methods

        /// <summary>
        /// Runs a call as the given user, then goes back to the signed-in user.
        /// </summary>
        private void AsUser(Guid userId, Action call)
        {
            // The token object is changed in place, so every call through _svcHandle runs as
            // userId until the reset. Calls must not nest: an inner call would clear CallerId for
            // the rest of the outer one.
            CrmAuthenticationToken token = _svcHandle.CrmAuthenticationTokenValue;
            token.CallerId = userId;
            try
            {
                call();
            }
            finally
            {
                // The reset runs even when the call throws, so a failed call never leaves later
                // calls running as that user.
                token.CallerId = Guid.Empty;
            }
        }

        /// <summary>
        /// Every personal view of the user, read anew from the server.
        /// </summary>
        private List<UserQuery> ReadViews(Guid userId)
        {
            // Filtering on ownerid limits the result to views the user owns.
            ConditionExpression ceOwner = new ConditionExpression();
            ceOwner.AttributeName = "ownerid";
            ceOwner.Operator = ConditionOperator.Equal;
            ceOwner.Values = new object[] { userId };

            QueryExpression query = new QueryExpression();
            query.EntityName = EntityName.userquery.ToString();
            query.ColumnSet = new AllColumns();
            query.Criteria = new FilterExpression();
            query.Criteria.Conditions = new ConditionExpression[] { ceOwner };

            List<UserQuery> views = new List<UserQuery>();
            // The cache is dropped first so the list reflects the server, including views that
            // this class has just created, updated or deleted.
            _svcHandle.InvalidateCache();
            // The query runs as the user and also filters by owner, and each returned entity is
            // wrapped as a UserQuery.
            AsUser(userId, () => views.AddRange(_svcHandle.RetrieveMultiple(query).BusinessEntities.Select(q => new UserQuery((userquery)q))));
            return views;
        }

        private bool IsShown(UserQuery view)
        {
            // A view with no type is never shown. Otherwise it is shown when its type bit is in
            // the mask: mask 5 (binary 101) shows the types with bit 0 or bit 2.
            return view.Type != null && (SelectedQueryTypes & view.Type.Mask) != 0;
        }

        private void SetState(SystemUser user, UserQuery view, bool activate)
        {
            SetStateUserQueryRequest request = new SetStateUserQueryRequest();
            request.EntityId = view.Id;
            request.UserQueryState = activate ? UserQueryState.Active : UserQueryState.Inactive;
            request.UserQueryStatus = -1;
            AsUser(user.Id, () => _svcHandle.Execute(request));
            FormManageViews.WriteLog(false, String.Format("View \"{0}\" of user \"{1}\" {2}.{3}", view.Name, user.ToStringShort(),
                activate ? "activated" : "deactivated", Environment.NewLine));
        }

        /// <summary>
        /// A new view holding the definition of the source one, for another owner.
        /// </summary>
        private static userquery CopyDefinition(userquery source)
        {
            // Only definition fields are copied, with no id or state, so Create makes a new record
            // instead of reusing the source id.
            userquery copy = new userquery();
            copy.name = source.name;
            copy.description = source.description;
            copy.querytype = source.querytype;
            copy.returnedtypecode = source.returnedtypecode;
            copy.fetchxml = source.fetchxml;
            copy.layoutxml = source.layoutxml;
            return copy;
        }

        private static void AppendViews(StringBuilder text, string title, IEnumerable<UserQuery> views)
        {
            // Titles are indented two spaces and views four. An empty group prints only its title.
            text.AppendLine("  " + title);
            foreach (UserQuery view in views)
            {
                text.AppendLine("    " + view.ToString());
            }
        }

        /// <summary>
        /// Shows the texts of the given resource names, each list of items indented under the text
        /// before it; only Yes confirms.
        /// </summary>
        private static bool Confirm(string titleRes, params object[] parts)
        {
            StringBuilder strBld = new StringBuilder();
            foreach (object part in parts)
            {
                // A string part is a resource key. Any other part is cast to IEnumerable, which
                // throws for other types, and its items are printed one per tab-indented line
                // between blank lines. The parts ("T1", views, "T2") give T1, a blank line, each
                // view, a blank line, then T2.
                if (part is string)
                {
                    strBld.AppendLine(Program.GetResString((string)part));
                }
                else
                {
                    strBld.AppendLine();
                    foreach (object item in (System.Collections.IEnumerable)part)
                    {
                        strBld.AppendLine("\t" + item.ToString());
                    }
                    strBld.AppendLine();
                }
            }
            return MessageBox.Show(strBld.ToString(), Program.GetResString(titleRes), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Asks the new name of a view; null when cancelled.
        /// </summary>
        private static string AskName(string name)
        {
            // The using disposes the dialog and its controls, and the text is read before that
            // happens.
            using (Form dialog = new Form())
            {
                TextBox txtName = new TextBox { Name = "txtName", Text = name, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(316, 20) };
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(142, 44), Size = new System.Drawing.Size(90, 24) };
                Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(238, 44), Size = new System.Drawing.Size(90, 24) };
                dialog.Text = "Rename View";
                dialog.ClientSize = new System.Drawing.Size(340, 80);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.Controls.AddRange(new Control[] { txtName, btnOK, btnCancel });
                dialog.AcceptButton = btnOK;
                dialog.CancelButton = btnCancel;
                // The text is trimmed, so an entry of only spaces comes back empty and RenameView
                // treats it like a cancel.
                return dialog.ShowDialog() == DialogResult.OK ? txtName.Text.Trim() : null;
            }
        }

        #endregion
    }
}

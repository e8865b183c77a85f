using System;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    /// <summary>
    /// A user's personal view.
    /// </summary>
    public class UserQuery
    {
        public userquery InnerQuery { get; private set; }
        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public string ReturnedTypeCode { get; private set; }
        public string FetchXml { get; private set; }
        public SavedQueryType Type { get; private set; }
        public UserQueryState StateCode { get; private set; }

        public UserQuery(userquery crmQuery)
        {
            InnerQuery = crmQuery;
            Id = crmQuery.userqueryid.Value;
            Name = crmQuery.name;
            ReturnedTypeCode = crmQuery.returnedtypecode;
            FetchXml = crmQuery.fetchxml;
            Type = SavedQueryType.FromQueryType(crmQuery.querytype.Value);
            StateCode = crmQuery.statecode.Value;
        }

        /// <summary>
        /// The name of the view's type, or its querytype value when the type list lacks it.
        /// </summary>
        public string TypeName
        {
            get { return Type == null ? InnerQuery.querytype.Value.ToString() : Type.Name; }
        }

        /// <summary>
        /// True for a view of the same name on the same entity: the views that clone, compare and
        /// multi-user activation match up between users.
        /// </summary>
        public bool SameView(UserQuery other)
        {
            return Name == other.Name && ReturnedTypeCode == other.ReturnedTypeCode;
        }

        /// <summary>
        /// In the order of the form's format list (HelperManageViews.QueryPrintFormat): 0
        /// "[Type] Name (Status)", 1 "Name", 2 "[Type] Name", 3 "(Status) Name".
        /// </summary>
        public override string ToString()
        {
            string status = StateCode == UserQueryState.Active ? "Active" : "Inactive";
            switch (HelperManageViews.QueryPrintFormat)
            {
                case 1:
                    return Name;
                case 2:
                    return "[" + TypeName + "] " + Name;
                case 3:
                    return "(" + status + ") " + Name;
                default:
                    return "[" + TypeName + "] " + Name + " (" + status + ")";
            }
        }
    }
}

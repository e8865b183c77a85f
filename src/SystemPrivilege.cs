using System;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    public class SystemPrivilege
    {
        /// <summary>
        /// Access rights a privilege name may start with after "prv"; AppendTo comes before Append
        /// so the longer one matches first.
        /// </summary>
        private static readonly string[] _accessRights = { "Create", "Read", "Write", "Delete", "AppendTo", "Append", "Assign", "Share" };

        public Guid Id { get; set; }
        public string PrivilegeName { get; set; }

        /// <summary>
        /// A readable name that sorts the privileges of one entity together, as "Account - Read"
        /// for prvReadAccount; other names lose only their "prv".
        /// </summary>
        public string PrivilegeNameLong { get; set; }

        public SystemPrivilege(privilege crmPrivilege)
        {
            this.Id = crmPrivilege.privilegeid.Value;
            this.PrivilegeName = crmPrivilege.name;

            string name = PrivilegeName.StartsWith("prv") ? PrivilegeName.Substring(3) : PrivilegeName;
            this.PrivilegeNameLong = name;
            foreach (string right in _accessRights)
            {
                if (name.StartsWith(right) && name.Length > right.Length)
                {
                    this.PrivilegeNameLong = name.Substring(right.Length) + " - " + right;
                    break;
                }
            }
        }
    }
}

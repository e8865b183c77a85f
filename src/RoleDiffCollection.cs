using System;
using System.Collections.Generic;
using System.Linq;

namespace CRMAdminDashboard
{
    /// <summary>
    /// The result of a comparison: the names of the roles on each side and the privilege rows.
    /// RightRoles is null when only one set of roles was listed.
    /// </summary>
    [Serializable]
    public class RoleDiffCollection
    {
        public List<string> LeftRoles { get; set; }
        public List<string> RightRoles { get; set; }
        public List<RoleDiff> RoleDifferences { get; set; }

        public RoleDiffCollection()
        {
        }

        public RoleDiffCollection(IEnumerable<SystemRole> leftList, IEnumerable<SystemRole> rightList)
            : this(leftList)
        {
            this.RightRoles = rightList.Select(role => role.ToString()).ToList();
        }

        public RoleDiffCollection(IEnumerable<SystemRole> list)
        {
            this.LeftRoles = list.Select(role => role.ToString()).ToList();
            this.RoleDifferences = new List<RoleDiff>();
        }
    }
}

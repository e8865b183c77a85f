using System;
using System.Collections.Generic;
using System.Linq;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    /// <summary>
    /// create a serializable shadow class of CrmSvc.role
    /// </summary>
    [Serializable()]
    public class SerializableRole : role
    {
        /// <summary>
        /// The users that hold this role itself; null unless a service-aware constructor built it.
        /// </summary>
        public List<SerializableUser> Users { get; set; }

        /// <summary>
        /// The privileges of the role with their depths; null unless the privileges were asked for.
        /// </summary>
        public List<RoleDiff> Privileges { get; set; }

        public SerializableRole(SystemRole srole)
        {
            roleid = srole.InnerRole.roleid;
            name = srole.InnerRole.name;
            businessunitid = srole.InnerRole.businessunitid;
            parentroleid = srole.InnerRole.parentroleid;
        }

        public SerializableRole(CachingCrmService svcHandle, SystemRole srole, RoleUserHierarchy rUHierarchy)
            : this(srole)
        {
            Users = srole.GetUsers(svcHandle, SystemUser.SystemUserColumnSet, rUHierarchy).Values
                .Select(user => new SerializableUser(user)).ToList();
        }

        public SerializableRole(CachingCrmService svcHandle, SystemRole srole, RoleUserHierarchy rUHierarchy, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid)
            : this(svcHandle, srole, rUHierarchy)
        {
            Privileges = srole.RolePrivileges
                .Select(priv => new RoleDiff(priv.Key, allPrivilegesByGuid, priv.Value)).ToList();
        }

        /// <summary>
        /// The parameterless constructor is required so serializers can create an empty instance.
        /// </summary>
        public SerializableRole()
        {
        }
    }
}

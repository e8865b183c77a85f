/*
 * Wraps CRM systemuser records in SystemUser objects and answers two questions about users through
 * CachingCrmService queries. GetAllUsers lists the enabled users. GetRoles lists the roles one
 * user holds. GetRootRoles maps those roles to their roots through a RoleUserHierarchy. The static
 * constructor builds SystemUserColumnSet before any member is used, and callers pass it as the
 * columns argument so that the constructor finds the fields it reads.
 */
using System;
using System.Collections.Generic;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    public class SystemUser
    {
        public Guid Id { get; set; }
        public Guid BusinessUnitId { get; set; }
        public string BusinessUnitName { get; set; }
        public string FullName { get; set; }
        public systemuser InnerUser { get; set; }
        public static ColumnSet SystemUserColumnSet { get; set; }

        /// <summary>
        /// The columns the lists and the hierarchy need: the constructor reads the business unit
        /// and the full name.
        /// </summary>
        static SystemUser()
        {
            SystemUserColumnSet = new ColumnSet();
            SystemUserColumnSet.Attributes = new string[] { "businessunitid", "fullname", "domainname" };
        }

        /// <summary>
        /// The record must carry a systemuserid and a businessunitid, because both are dereferenced
        /// here; if either is null, this throws a NullReferenceException. BusinessUnitName is the
        /// name the server puts on the lookup, not a separate query.
        /// </summary>
        public SystemUser(systemuser crmUser)
        {
            this.InnerUser = crmUser;
            this.Id = crmUser.systemuserid.Value;
            this.BusinessUnitId = crmUser.businessunitid.Value;
            this.BusinessUnitName = crmUser.businessunitid.name;
            this.FullName = crmUser.fullname;
        }

        public override string ToString()
        {
            // Gives output such as "[Sales] Bob Seller", in the form of SystemRole.ToString.
            return "[" + BusinessUnitName + "] " + FullName;
        }

        public string ToStringShort()
        {
            return FullName;
        }

        /// <summary>
        /// Every enabled user of the organization, by id.
        /// </summary>
        public static Dictionary<Guid, SystemUser> GetAllUsers(CachingCrmService svcHandle, ColumnSetBase columns)
        {
            // Only records whose isdisabled equals false match, so disabled accounts never appear
            // in the result.
            ConditionExpression ceEnabled = new ConditionExpression();
            ceEnabled.AttributeName = "isdisabled";
            ceEnabled.Operator = ConditionOperator.Equal;
            ceEnabled.Values = new object[] { false };

            QueryExpression query = new QueryExpression();
            query.EntityName = EntityName.systemuser.ToString();
            query.ColumnSet = columns;
            query.Criteria = new FilterExpression();
            query.Criteria.Conditions = new ConditionExpression[] { ceEnabled };

            Dictionary<Guid, SystemUser> allUsers = new Dictionary<Guid, SystemUser>();
            // The columns the caller passes must include businessunitid and fullname, because the
            // constructor reads them.
            foreach (systemuser crmUser in svcHandle.RetrieveMultiple(query).BusinessEntities)
            {
                // Dictionary.Add throws ArgumentException if the same id comes back twice.
                allUsers.Add(crmUser.systemuserid.Value, new SystemUser(crmUser));
            }
            return allUsers;
        }

        /// <summary>
        /// The roles this user holds, joined through the systemuserroles link; each is the copy in
        /// the user's business unit.
        /// </summary>
        public Dictionary<Guid, SystemRole> GetRoles(CachingCrmService svcHandle, ColumnSetBase columns)
        {
            ConditionExpression ceUser = new ConditionExpression();
            ceUser.AttributeName = "systemuserid";
            ceUser.Operator = ConditionOperator.Equal;
            ceUser.Values = new object[] { this.Id };

            // Joins role.roleid to systemuserroles.roleid and keeps only the link rows whose
            // systemuserid is this user, so a role appears only if this user holds it.
            LinkEntity le = new LinkEntity();
            le.LinkFromEntityName = EntityName.role.ToString();
            le.LinkFromAttributeName = "roleid";
            le.LinkToEntityName = "systemuserroles";
            le.LinkToAttributeName = "roleid";
            le.LinkCriteria = new FilterExpression();
            le.LinkCriteria.Conditions = new ConditionExpression[] { ceUser };

            QueryExpression query = new QueryExpression();
            query.EntityName = EntityName.role.ToString();
            query.LinkEntities = new LinkEntity[] { le };
            query.ColumnSet = columns;

            // Unlike GetAllUsers, this goes through Execute, so the entities are read from the
            // response's BusinessEntityCollection.
            RetrieveMultipleRequest rmRequest = new RetrieveMultipleRequest();
            rmRequest.Query = query;
            RetrieveMultipleResponse rmResponse = (RetrieveMultipleResponse)svcHandle.Execute(rmRequest);

            Dictionary<Guid, SystemRole> roles = new Dictionary<Guid, SystemRole>();
            foreach (role crmRole in rmResponse.BusinessEntityCollection.BusinessEntities)
            {
                roles.Add(crmRole.roleid.Value, new SystemRole(crmRole, svcHandle));
            }
            return roles;
        }

        /// <summary>
        /// The root roles of the hierarchy that this user's roles are inherited from, by root id.
        /// </summary>
        public Dictionary<Guid, SystemRole> GetRootRoles(CachingCrmService svcHandle, RoleUserHierarchy rUHierarchy)
        {
            Dictionary<Guid, SystemRole> rootRoles = new Dictionary<Guid, SystemRole>();
            // The roles are always fetched with SystemRole.SystemRoleColumnSet, whatever columns
            // other callers use.
            foreach (SystemRole role in GetRoles(svcHandle, SystemRole.SystemRoleColumnSet).Values)
            {
                // Every role the user holds must be present in rUHierarchy.AllRoles.
                SystemRole rootRole = rUHierarchy.AllRoles[role.Id].RootRole;
                // Assigning through the indexer lets repeats collapse: a user holding Sales in two
                // business units, both inherited from one root, gets a single entry.
                rootRoles[rootRole.Id] = rootRole;
            }
            return rootRoles;
        }
    }
}

/*
 * Wraps a CRM role record and loads its privileges, keyed by privilege name, so roles can be
 * compared, merged and used to create new roles. MergeRoles fetches each listed role again without
 * the cache and folds their privileges together with MergePrivilege, keeping the deepest depth for
 * each name. Compare diffs two such merged sets by depth, and the Create methods first insert an
 * empty role and then send one AddPrivilegesRoleRequest built from a merge or a diff. User lookups
 * join systemuser to systemuserroles on this role's id and keep only users present in the
 * RoleUserHierarchy. Derived roles are found by following ParentRoleId links through a dictionary
 * of all roles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    public class SystemRole
    {
        /// <summary>
        /// Keyed by the SystemPrivilege name rather than the privilege id, so roles can be matched
        /// by name in Compare and Merge; each value keeps the privilege id and depth as returned by
        /// the service.
        /// </summary>
        private Dictionary<string, RolePrivilege> _rolePrivileges = new Dictionary<string, RolePrivilege>();
        /// <summary>
        /// Nothing in this class fills it; GetUsersDeep and FindRoleByBU read it, Merge clears it,
        /// and GetDerivedRoles computes a dictionary of the same shape.
        /// </summary>
        private Dictionary<Guid, SystemRole> _derivedRoles = new Dictionary<Guid, SystemRole>();

        public Guid Id { get; set; }
        public Guid? ParentRoleId { get; set; }
        public Guid BusinessUnitId { get; set; }
        public string BusinessUnitName { get; set; }
        public SystemRole ParentRole { get; set; }
        public string Name { get; set; }
        public Guid RootRoleId { get; set; }
        public SystemRole RootRole { get; set; }
        public role InnerRole { get; set; }
        /// <summary>
        /// Used by MergeRoles to re-retrieve a role; it lists the attributes the role constructor
        /// reads beyond roleid.
        /// </summary>
        public static ColumnSet SystemRoleColumnSet { get; set; }

        static SystemRole()
        {
            SystemRoleColumnSet = new ColumnSet();
            SystemRoleColumnSet.Attributes = new string[] { "businessunitid", "name", "parentroleid" };
        }

        // create role from api object and load its privileges
        public SystemRole(role crmRole, CachingCrmService svcHandle, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid)
            : this(crmRole, svcHandle)
        {
            // One service round trip per constructed role, so building many roles this way costs
            // one request each.
            RetrieveRolePrivilegesRoleRequest req = new RetrieveRolePrivilegesRoleRequest();
            req.RoleId = this.Id;
            RetrieveRolePrivilegesRoleResponse rsp = (RetrieveRolePrivilegesRoleResponse)svcHandle.Execute(req);

            foreach (RolePrivilege curPriv in rsp.RolePrivileges)
            {
                // Every returned privilege id must be present in allPrivilegesByGuid, otherwise
                // the indexer throws KeyNotFoundException.
                SystemPrivilege sp = allPrivilegesByGuid[curPriv.PrivilegeId];
                // Add throws if two returned privileges resolve to the same name.
                this.RolePrivileges.Add(sp.PrivilegeName, curPriv);
            }
        }

        // create role from member api object
        public SystemRole(role crmRole, CachingCrmService svcHandle)
        {
            // businessunitid and roleid must be set on the record or these reads throw; a null
            // parentroleid becomes a null ParentRoleId, marking a root role.
            this.InnerRole = crmRole;
            this.Name = crmRole.name;
            this.BusinessUnitName = crmRole.businessunitid.name;
            this.BusinessUnitId = crmRole.businessunitid.Value;
            this.Id = crmRole.roleid.Value;
            this.ParentRoleId = crmRole.parentroleid == null ? default(Guid?) : crmRole.parentroleid.Value;
        }


        public Dictionary<string, RolePrivilege> RolePrivileges
        {
            get { return _rolePrivileges; }
            set { _rolePrivileges = value; }
        }

        public Dictionary<Guid, SystemRole> DerivedRoles
        {
            get { return _derivedRoles; }
            set { _derivedRoles = value; }
        }

        public HashSet<Guid> DerivedBUs { get; set; }

        public override string ToString()
        {
            return "[" + BusinessUnitName + "] " + this.Name;
        }

        /// <summary>
        /// Gives MergeRoles an empty accumulator with no identity and an empty privilege
        /// dictionary.
        /// </summary>
        private SystemRole() { }

        /// <summary>
        /// Compare list of roles (aggregates permissions of roles first)
        /// </summary>
        /// <param name="svcHandle"></param>
        /// <param name="allPrivilegesByGuid"></param>
        /// <param name="leftList"></param>
        /// <param name="rightList"></param>
        /// <returns></returns>
        public static RoleDiffCollection Compare(CachingCrmService svcHandle, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid, IEnumerable<SystemRole> leftList, IEnumerable<SystemRole> rightList)
        {
            // Both sides are merged first, so a privilege held by several roles on one side counts
            // once, at its deepest depth.
            SystemRole left = MergeRoles(svcHandle, allPrivilegesByGuid, leftList);
            SystemRole right = MergeRoles(svcHandle, allPrivilegesByGuid, rightList);
            // A separate copy, so removing matched names leaves right.RolePrivileges intact for
            // the lookup in the final loop.
            Hashtable unmatchedRight = new Hashtable(right.RolePrivileges);

            // Only differences are recorded: a name present on both sides with equal depth adds
            // nothing. Example: left {Read:Global, Write:Local} and right {Read:Global,
            // Delete:Basic} give Write with only a left side and Delete with only a right side.
            RoleDiffCollection rdc = new RoleDiffCollection(leftList, rightList);

            foreach (string name in left.RolePrivileges.Keys)
            {
                RolePrivilege leftPriv = left.RolePrivileges[name];

                if (right.RolePrivileges.ContainsKey(name))
                {
                    RolePrivilege rightPriv = right.RolePrivileges[name];

                    // check the match
                    if (leftPriv.Depth != rightPriv.Depth)
                    {
                        rdc.RoleDifferences.Add(new RoleDiff(name, allPrivilegesByGuid, leftPriv, rightPriv));
                    }

                    // Whatever is left in unmatchedRight after this loop exists only on the right
                    // side.
                    unmatchedRight.Remove(name);
                }
                else
                {
                    rdc.RoleDifferences.Add(new RoleDiff(name, allPrivilegesByGuid, leftPriv, null));
                }

            }


            foreach (string name in unmatchedRight.Keys)
            {
                RolePrivilege rightPriv = right.RolePrivileges[name];
                rdc.RoleDifferences.Add(new RoleDiff(name, allPrivilegesByGuid, null, rightPriv));
            }

            return rdc;
        }


        /// <summary>
        /// No filtering here: every privilege of the merged list becomes a one-sided RoleDiff.
        /// </summary>
        public static RoleDiffCollection Compare(CachingCrmService svcHandle, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid, IEnumerable<SystemRole> list)
        {
            SystemRole role = MergeRoles(svcHandle, allPrivilegesByGuid, list);
            RoleDiffCollection rdc = new RoleDiffCollection(list);

            foreach (string name in role.RolePrivileges.Keys)
            {
                RolePrivilege leftPriv = role.RolePrivileges[name];
                rdc.RoleDifferences.Add(new RoleDiff(name, allPrivilegesByGuid, leftPriv));
            }

            return rdc;
        }

        public static void CreateEquivalentRole(CachingCrmService svcHandle, string roleName, BusinessUnit bu, Dictionary<string, SystemPrivilege> allPrivilegesByName, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid, IEnumerable<SystemRole> list)
        {
            // The role is created in CRM before the merge runs, so it already exists even if
            // merging or adding privileges then throws.
            role crmRole = CreateEmptyRole(svcHandle, roleName, bu, allPrivilegesByName);
            SystemRole mergedRole = MergeRoles(svcHandle, allPrivilegesByGuid, list);

            SystemRole newRole = new SystemRole(crmRole, svcHandle, allPrivilegesByGuid);

            AddPrivilegesRoleRequest aprq = new AddPrivilegesRoleRequest();
            aprq.RoleId = crmRole.roleid.Value;

            // Sized to the merged count, so the loop fills every slot exactly once.
            aprq.Privileges = new RolePrivilege[mergedRole.RolePrivileges.Count];
            int i = 0;

            foreach (RolePrivilege rolePriv in mergedRole.RolePrivileges.Values)
            {
                // Fresh RolePrivilege objects carry only the id and merged depth over to the new
                // role.
                aprq.Privileges[i++] = CreatePrivilege(rolePriv.PrivilegeId, rolePriv.Depth);
            }

            svcHandle.Execute(aprq);
        }

        /// <summary>
        /// Creates a role holding what listA grants beyond listB, using the depth order Basic &lt;
        /// Local &lt; Deep &lt; Global that MergePrivilege also applies.
        /// </summary>
        public static void CreateSubtractionRole(CachingCrmService svcHandle, string roleName, BusinessUnit bu, Dictionary<string, SystemPrivilege> allPrivilegesByName, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid, IEnumerable<SystemRole> listA, IEnumerable<SystemRole> listB)
        {
            role crmRole = CreateEmptyRole(svcHandle, roleName, bu, allPrivilegesByName);
            SystemRole newRole = new SystemRole(crmRole, svcHandle, allPrivilegesByGuid);

            // Compare yields only names whose depths differ or that one side lacks, so equal
            // depths never reach the loop below.
            RoleDiffCollection rdc = Compare(svcHandle, allPrivilegesByGuid, listA, listB);

            AddPrivilegesRoleRequest aprq = new AddPrivilegesRoleRequest();
            aprq.RoleId = crmRole.roleid.Value;

            List<RolePrivilege> lstPrivileges = new List<RolePrivilege>();

            foreach (RoleDiff rd in rdc.RoleDifferences)
            {
                // if none, then include left depth
                if (rd.RightPrivilegeDepth == null)
                {
                    // A privilege only in listA is copied at its listA depth; the id is looked up
                    // by name in allPrivilegesByName, which throws if the name is missing there.
                    lstPrivileges.Add(CreatePrivilege(allPrivilegesByName[rd.PrivilegeName].Id, (PrivilegeDepth)rd.LeftPrivilegeDepth));
                }
                // both defined
                else if (rd.LeftPrivilegeDepth != null)
                {
                    // if right is global, then skip
                    if (rd.RightPrivilegeDepth == PrivilegeDepth.Global)
                    {
                    }
                    // if right is deep, then:
                    else if (rd.RightPrivilegeDepth == PrivilegeDepth.Deep)
                    {
                        // if left is global then include it 
                        if (rd.LeftPrivilegeDepth == PrivilegeDepth.Global)
                        {
                            // Kept only when listA is strictly deeper than listB. Example: A
                            // Global, B Deep gives Global; A Local, B Deep gives nothing.
                            lstPrivileges.Add(CreatePrivilege(allPrivilegesByName[rd.PrivilegeName].Id, (PrivilegeDepth)rd.LeftPrivilegeDepth));
                        }
                    }
                    // if right is local, then:
                    else if (rd.RightPrivilegeDepth == PrivilegeDepth.Local)
                    {
                        if (rd.LeftPrivilegeDepth == PrivilegeDepth.Deep || rd.LeftPrivilegeDepth == PrivilegeDepth.Global)
                        {
                            // Right is Local, so only Deep or Global on the left is strictly
                            // deeper and gets included.
                            lstPrivileges.Add(CreatePrivilege(allPrivilegesByName[rd.PrivilegeName].Id, (PrivilegeDepth)rd.LeftPrivilegeDepth));
                        }
                    }
                    // if right is basic, then
                    else
                    {
                        if (rd.LeftPrivilegeDepth == PrivilegeDepth.Deep || rd.LeftPrivilegeDepth == PrivilegeDepth.Global || rd.LeftPrivilegeDepth == PrivilegeDepth.Local)
                        {
                            // Any left depth above Basic is kept here; names present only in listB
                            // never add anything.
                            lstPrivileges.Add(CreatePrivilege(allPrivilegesByName[rd.PrivilegeName].Id, (PrivilegeDepth)rd.LeftPrivilegeDepth));
                        }
                    }
                }
            }

            // The request is sent even when no privilege qualified, with an empty array.
            aprq.Privileges = lstPrivileges.ToArray();
            svcHandle.Execute(aprq);
        }

        public Dictionary<Guid, SystemUser> GetUsers(CachingCrmService svcHandle, ColumnSetBase columns, RoleUserHierarchy rUHierarchy)
        {
            // Only users known to rUHierarchy come back, filtered in GetUsersInternal.
            List<systemuser> entities = GetUsersInternal(svcHandle, columns, rUHierarchy);

            Dictionary<Guid, SystemUser> allUsers = new Dictionary<Guid, SystemUser>();

            foreach (systemuser crmUser in entities)
            {
                // Wraps the raw entity in a new SystemUser; a user id returned twice would make
                // Add throw.
                allUsers.Add(crmUser.systemuserid.Value, new SystemUser(crmUser));
            }

            return allUsers;
        }

        public Dictionary<Guid, SystemUser> GetUsersDeep(CachingCrmService svcHandle, RoleUserHierarchy rUHierarchy)
        {
            // A set, so a user who holds this role and a derived role is counted once.
            HashSet<Guid> uniqUsers = AddLocalUsers(svcHandle, new HashSet<Guid>(), rUHierarchy);

            foreach (SystemRole derivedRole in this.DerivedRoles.Values)
            {
                uniqUsers = derivedRole.AddLocalUsers(svcHandle, uniqUsers, rUHierarchy);
            }

            Dictionary<Guid, SystemUser> allUsers = new Dictionary<Guid, SystemUser>();

            foreach (Guid curUserId in uniqUsers)
            {
                // This lookup cannot miss, because GetUsersInternal keeps only ids present in
                // rUHierarchy.AllUsers; the hierarchy's existing SystemUser objects are returned
                // rather than new ones.
                SystemUser systemUser = rUHierarchy.AllUsers[curUserId];
                allUsers.Add(systemUser.Id, systemUser);
            }

            return allUsers;
        }

        public static Dictionary<Guid, SystemRole> GetAllRoles(CachingCrmService svcHandle, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid, ColumnSetBase columns)
        {
            QueryExpression query = new QueryExpression();
            query.EntityName = EntityName.role.ToString();
            query.ColumnSet = columns;

            BusinessEntityCollection bec = svcHandle.RetrieveMultiple(query);

            Dictionary<Guid, SystemRole> allRoles = new Dictionary<Guid, SystemRole>();

            foreach (role crmRole in bec.BusinessEntities)
            {
                // A null allPrivilegesByGuid skips loading privileges, avoiding one extra request
                // per role.
                if (allPrivilegesByGuid != null)
                    allRoles.Add(crmRole.roleid.Value, new SystemRole(crmRole, svcHandle, allPrivilegesByGuid));
                else
                    allRoles.Add(crmRole.roleid.Value, new SystemRole(crmRole, svcHandle));
            }

            return allRoles;
        }

        private List<systemuser> GetUsersInternal(CachingCrmService svcHandle, ColumnSetBase columns, RoleUserHierarchy rUHierarchy)
        {
            // create: systemuser.systemuserroles
            ConditionExpression ceRole = new ConditionExpression();
            // Filters the joined systemuserroles rows to this role's id, so only users assigned to
            // it are returned.
            ceRole.AttributeName = "roleid";
            ceRole.Operator = ConditionOperator.Equal;
            ceRole.Values = new object[] { this.Id };

            // Joins systemuser to systemuserroles on systemuserid; only systemuser columns come
            // back.
            LinkEntity le = new LinkEntity();
            le.LinkFromEntityName = EntityName.systemuser.ToString();
            le.LinkFromAttributeName = "systemuserid";
            le.LinkToEntityName = "systemuserroles";
            le.LinkToAttributeName = "systemuserid";
            le.LinkCriteria = new FilterExpression();
            le.LinkCriteria.Conditions = new ConditionExpression[] { ceRole };

            QueryExpression query = new QueryExpression();
            query.EntityName = EntityName.systemuser.ToString();
            query.LinkEntities = new LinkEntity[] { le };
            query.ColumnSet = columns;

            RetrieveMultipleRequest rmRequest = new RetrieveMultipleRequest();
            rmRequest.Query = query;
            RetrieveMultipleResponse rmResponse = (RetrieveMultipleResponse)svcHandle.Execute(rmRequest);

            // filter only users known to the hierarchy
            List<systemuser> list = new List<systemuser>();

            foreach (systemuser crmUser in rmResponse.BusinessEntityCollection.BusinessEntities)
            {
                // Users returned by the query but absent from the hierarchy are dropped.
                if (rUHierarchy.AllUsers.ContainsKey(crmUser.systemuserid.Value))
                    list.Add(crmUser);
            }
            return list;
        }

        /// <summary>
        /// Mutates and returns the set it was given, so the caller can pass it through a chain of
        /// roles.
        /// </summary>
        private HashSet<Guid> AddLocalUsers(CachingCrmService svcHandle, HashSet<Guid> allUsers, RoleUserHierarchy rUHierarchy)
        {
            // Always requests SystemUser.SystemUserColumnSet; only the ids are kept.
            List<systemuser> localUsers = GetUsersInternal(svcHandle, SystemUser.SystemUserColumnSet, rUHierarchy);

            foreach (systemuser curUser in localUsers)
            {
                if (!allUsers.Contains(curUser.systemuserid.Value))
                    allUsers.Add(curUser.systemuserid.Value);
            }
            return allUsers;
        }

        /// <summary>
        /// An empty list returns a role with no privileges, so Compare then reports everything on
        /// the other side as one-sided.
        /// </summary>
        private static SystemRole MergeRoles(CachingCrmService svcHandle, Dictionary<Guid, SystemPrivilege> allPrivilegesByGuid, IEnumerable<SystemRole> lstSystemRoles)
        {
            SystemRole mergedRole = new SystemRole();

            foreach (SystemRole curRole in lstSystemRoles)
            {
                // Bypasses the cache so the merge reflects the role as currently stored, at the
                // cost of a retrieve plus a privilege request per role.
                role crmRole = (role)svcHandle.RetrieveNoCache(EntityName.role.ToString(), curRole.Id, SystemRoleColumnSet);
                SystemRole aggregatedRole = new SystemRole(crmRole, svcHandle, allPrivilegesByGuid);
                mergedRole.Merge(aggregatedRole);
            }
            return mergedRole;
        }

        /// <summary>
        /// Produces the union of both privilege sets, resolving shared names by depth. Example:
        /// this {Read:Local} merged with {Read:Deep, Write:Basic} becomes {Read:Deep, Write:Basic}.
        /// </summary>
        private void Merge(SystemRole role)
        {
            Dictionary<string, RolePrivilege> mergedList = new Dictionary<string, RolePrivilege>();

            // merge resulting node 
            foreach (string privName in this.RolePrivileges.Keys)
            {
                if (role.RolePrivileges.ContainsKey(privName))
                {
                    mergedList[privName] = MergePrivilege(this.RolePrivileges[privName], role.RolePrivileges[privName]);
                }
                else
                {
                    mergedList[privName] = this.RolePrivileges[privName];
                }
            }

            // now add rest of the nodes
            foreach (string privName in role.RolePrivileges.Keys)
            {
                if (!mergedList.ContainsKey(privName))
                {
                    mergedList[privName] = role.RolePrivileges[privName];
                }
            }

            // A new dictionary replaces the old one rather than being edited in place.
            this.RolePrivileges = mergedList;
            // Identity fields are cleared because the result stands for several roles, not one
            // record.
            this.Id = Guid.Empty;
            this.ParentRoleId = default(Guid?);
            this.Name = null;
            this.BusinessUnitName = null;
            this.BusinessUnitId = Guid.Empty;
            this.DerivedRoles.Clear();
        }


        /// <summary>
        /// Checks only this role and the direct entries of DerivedRoles, returning null if neither
        /// matches; a merged role has an empty BusinessUnitId.
        /// </summary>
        public SystemRole FindRoleByBU(Guid businessUnitId)
        {
            if (this.BusinessUnitId.Equals(businessUnitId))
                return this;

            // look up in the derived roles
            foreach (SystemRole derivedRole in this.DerivedRoles.Values)
            {
                if (derivedRole.BusinessUnitId.Equals(businessUnitId))
                    return derivedRole;
            }

            return null;
        }

        /// <summary>
        /// Collects children by ParentRoleId and then recurses into each child, so all descendants
        /// are returned; parent links must not form a cycle or the recursion does not end.
        /// </summary>
        public Dictionary<Guid, SystemRole> GetDerivedRoles(Dictionary<Guid, SystemRole> allRoles)
        {
            Dictionary<Guid, SystemRole> derivedRoles = new Dictionary<Guid, SystemRole>();

            foreach (SystemRole role in allRoles.Values)
            {
                // Comparing against a null ParentRoleId yields false, so root roles are never
                // treated as children.
                if (this.Id.Equals(role.ParentRoleId))
                {
                    derivedRoles.Add(role.Id, role);

                    // O(N^2)
                    foreach (SystemRole derivedRole in role.GetDerivedRoles(allRoles).Values)
                    {
                        // Add throws if the same role is reached twice.
                        derivedRoles.Add(derivedRole.Id, derivedRole);
                    }

                }
            }
            return derivedRoles;
        }

        /// <summary>
        /// Returns the deeper of the two in the order Global, Deep, Local, then anything else; ties
        /// return rp1. Example: rp1 Local and rp2 Deep return rp2.
        /// </summary>
        private static RolePrivilege MergePrivilege(RolePrivilege rp1, RolePrivilege rp2)
        {
            if (rp1.Depth == PrivilegeDepth.Global)
                return rp1;
            if (rp2.Depth == PrivilegeDepth.Global)
                return rp2;

            if (rp1.Depth == PrivilegeDepth.Deep)
                return rp1;
            if (rp2.Depth == PrivilegeDepth.Deep)
                return rp2;

            if (rp1.Depth == PrivilegeDepth.Local)
                return rp1;
            if (rp2.Depth == PrivilegeDepth.Local)
                return rp2;

            return rp1;
        }

        /// <summary>
        /// Creates the role with only a name and a business unit lookup; it starts with no
        /// privileges.
        /// </summary>
        private static role CreateEmptyRole(CachingCrmService svcHandle, string roleName, BusinessUnit bu, Dictionary<string, SystemPrivilege> allPrivilegesByName)
        {
            role crmRole = new role();
            crmRole.name = roleName;
            crmRole.businessunitid = new Lookup();
            crmRole.businessunitid.type = EntityName.businessunit.ToString();
            crmRole.businessunitid.name = bu.Name;
            crmRole.businessunitid.Value = bu.Id;

            // The cache is invalidated right after the insert so that later cached reads see the
            // new role.
            Guid insertedId = svcHandle.Create(crmRole);

            // its going to be helpfull for AddPrivilegesRoleRequest
            svcHandle.InvalidateCache();

            // The returned id is set on the local object so callers can use crmRole.roleid without
            // fetching the record again.
            crmRole.roleid = new Key();
            crmRole.roleid.Value = insertedId;

            return crmRole;
        }

        /// <summary>
        /// Builds a bare RolePrivilege holding only the privilege id and depth, the two values
        /// AddPrivilegesRoleRequest uses here.
        /// </summary>
        private static RolePrivilege CreatePrivilege(Guid privId, PrivilegeDepth privilegeDepth)
        {
            RolePrivilege rp = new RolePrivilege();
            rp.Depth = privilegeDepth;
            rp.PrivilegeId = privId;
            return rp;
        }

    }
}

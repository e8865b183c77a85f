/*
 * Loads every role and user once through the caching CRM service, links each role to its parent,
 * root, derived roles and derived business units, and serves user and root-role lists narrowed by
 * a business-unit filter. AllRoles and AllUsers fill on first read, and FilteredRoles and
 * FilteredUsers are built from them on their first read. Setting BuFilter drops only the two
 * filtered lists, while Clear drops all four so everything reloads on the next read.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Collections.Generic;


namespace CRMAdminDashboard
{
    public class RoleUserHierarchy
    {
         private Dictionary<Guid, BusinessUnit> _buFilter;


         public Dictionary<Guid, BusinessUnit> BuFilter
         {
             get { return _buFilter; }
             // A null filter turns filtering off; setting any value, even the same one, forces
             // both filtered lists to be rebuilt on the next read.
             set
             {
                 _buFilter = value;
                 _filteredUsers = null;
                 _filteredRoles = null;
             }
         }


         private CachingCrmService _svcHandle;
         

        private Dictionary<Guid, SystemRole> _allRoles;
        public Dictionary<Guid, SystemRole> AllRoles
        {
            get 
            { 
                if (_allRoles == null) 
                {
                    _allRoles = SystemRole.GetAllRoles(_svcHandle, null, SystemRole.SystemRoleColumnSet);
                    // The field is assigned before this call, so the AllRoles reads inside
                    // SetupRoleHierarchy return this dictionary instead of loading again.
                    SetupRoleHierarchy();
                }
                return _allRoles; 
            }
        }

        private Dictionary<Guid, SystemRole> _filteredRoles;
        public Dictionary<Guid, SystemRole> FilteredRoles
        {
            get 
            { 
                if (_filteredRoles == null) 
                {
                    _filteredRoles = GetFilteredRoles();
                }
                return _filteredRoles; 
            }
            
        }

        private Dictionary<Guid, SystemUser> _allUsers;
        public Dictionary<Guid, SystemUser> AllUsers
        {
            get 
            {
                if (_allUsers == null)
                {
                    _allUsers = SystemUser.GetAllUsers(_svcHandle, SystemUser.SystemUserColumnSet);
                }
                return _allUsers; 
            }
        }

        private Dictionary<Guid, SystemUser> _filteredUsers;
        public Dictionary<Guid, SystemUser> FilteredUsers
        {
            get 
            {
                if (_filteredUsers == null)
                {
                    _filteredUsers = GetFilteredUsers();
                }
                return _filteredUsers; 
            }
        }

       

        public RoleUserHierarchy(CachingCrmService svcHandle)
        {
            _svcHandle = svcHandle;
        }

        public void Clear()
        {
            _allRoles = null;
            _allUsers = null;
            _filteredRoles = null;
            _filteredUsers = null;
        }
        private Dictionary<Guid, SystemUser> GetFilteredUsers()
        {
            Dictionary<Guid, SystemUser> users = new Dictionary<Guid, SystemUser>();

            foreach (SystemUser user in AllUsers.Values)
            {
                // With no filter every user is kept; otherwise a user is kept only when their
                // business unit is a key of the filter.
                if (BuFilter != null)
                {
                    if (BuFilter.ContainsKey(user.BusinessUnitId))
                        users.Add(user.Id, user);
                }
                else
                    users.Add(user.Id, user);
            }
            return users;
        }

        private Dictionary<Guid, SystemRole> GetFilteredRoles()
        {
            Dictionary<Guid, SystemRole> roles = new Dictionary<Guid, SystemRole>();

            // With a filter the result is keyed by root role, so several matching roles under one
            // root add that root just once.
            if (BuFilter != null)
            {
                foreach (SystemRole role in AllRoles.Values)
                {
                    // note that our root hierarchy roles should be shown even if not in our business unit filter
                    if (BuFilter.ContainsKey(role.BusinessUnitId)
                        && !roles.ContainsKey(role.RootRoleId))
                        roles.Add(role.RootRoleId, role.RootRole);
                }
            }
            else
            {
                foreach (SystemRole role in AllRoles.Values)
                {
                    // Without a filter only top-level roles, those with no parent, are returned.
                    if (!role.ParentRoleId.HasValue)
                        roles.Add(role.Id, role);
                }
            }

            return roles;
        }

        private void SetupRoleHierarchy()
        {
            foreach (SystemRole role in AllRoles.Values)
            {
                // Each role's DerivedRoles restarts holding only the role itself.
                role.DerivedRoles.Clear();
                role.DerivedRoles.Add(role.Id, role);
            }
            foreach (SystemRole role in AllRoles.Values)
            {
                if (role.ParentRoleId != null)
                {
                    // Every parent id must be a key of AllRoles, or the dictionary indexer throws
                    // KeyNotFoundException. RootRole starts at the direct parent and is moved
                    // upward below.
                    role.ParentRole = AllRoles[role.ParentRoleId.Value];
                    role.RootRole = role.ParentRole;
                }
            }
            bool someChanged = true;
            // Each pass moves every role's root up one parent, and the loop ends after a pass with
            // no change. Example chain C under B under A: C starts at B, the first pass moves it
            // to A, and the second pass changes nothing.
            while (someChanged)
            {
                someChanged = false;
                foreach (SystemRole role in AllRoles.Values)
                {
                    if (role.RootRole != null && role.RootRole.ParentRole != null)
                    {
                        role.RootRole = role.RootRole.ParentRole;
                        someChanged = true;
                    }
                }
            }
            // This runs only after climbing ends; roles still without a root are top-level and
            // become their own root.
            foreach (SystemRole role in AllRoles.Values)
            {
                if (role.RootRole != null)
                    role.RootRoleId = role.RootRole.Id;
                else
                {
                    role.RootRole = role;
                    role.RootRoleId = role.Id;
                }
            }

            // DerivedBUs gathers the business unit of the role itself and of each derived role,
            // since DerivedRoles already holds the role.
            foreach (SystemRole role in AllRoles.Values)
            {
                foreach (SystemRole derivedRole in role.GetDerivedRoles(AllRoles).Values)
                {
                    role.DerivedRoles.Add(derivedRole.Id, derivedRole);
                }
                role.DerivedBUs = new HashSet<Guid>();
                foreach (SystemRole derivedRole in role.DerivedRoles.Values)
                {
                    role.DerivedBUs.Add(derivedRole.BusinessUnitId);
                }
            }
         }
         

    }
}

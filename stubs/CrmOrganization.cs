// Stand-in for the CRM 2007 server: one small in-memory organization that the CrmService,
// CrmDiscoveryService and LogonManager stand-ins share. It is loaded from crm-stub-data.xml beside
// this assembly, or from the file that the CRM_STUB_DATA environment variable names, and does the
// work the program asks of a server: sign-in, queries, creates, updates, deletes, role
// privileges, role assignment and view states.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using CRMAdminDashboard.CrmDisco;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    /// <summary>
    /// Records live only in this process's memory, so changes are lost when the process ends or
    /// Reset is called, unlike a real CRM server, which keeps them in its database.
    /// </summary>
    internal class CrmOrganization
    {
        /// <summary>A user-role link, as the server keeps it in its systemuserroles table.</summary>
        private class systemuserroles : BusinessEntity
        {
            public Key systemuserid;
            public Key roleid;
        }

        private const string SERVICE_PATH = "/MSCRMServices/2007/CrmService.asmx";
        private static readonly object _lock = new object();
        private static CrmOrganization _instance;
        private static readonly XmlSerializer _entitySerializer = new XmlSerializer(typeof(BusinessEntity));

        private readonly Dictionary<string, List<BusinessEntity>> _tables = new Dictionary<string, List<BusinessEntity>>();
        private readonly Dictionary<Guid, string> _passwords = new Dictionary<Guid, string>();
        private readonly Dictionary<Guid, Dictionary<Guid, PrivilegeDepth>> _rolePrivileges = new Dictionary<Guid, Dictionary<Guid, PrivilegeDepth>>();
        private readonly Dictionary<string, Guid> _tickets = new Dictionary<string, Guid>();
        private organization _organization;
        private string _policy;

        public static CrmOrganization Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        string path = Environment.GetEnvironmentVariable("CRM_STUB_DATA");
                        if (string.IsNullOrEmpty(path))
                        {
                            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crm-stub-data.xml");
                        }
                        _instance = new CrmOrganization(path);
                    }
                    return _instance;
                }
            }
        }

        /// <summary>Drops every change: the next call loads the data file again (for tests).</summary>
        internal static void Reset()
        {
            lock (_lock)
            {
                _instance = null;
            }
        }

        #region Loading

        private CrmOrganization(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;

            _organization = new organization { organizationid = new Key { Value = IdOf("organization", root.GetAttribute("name")) }, name = root.GetAttribute("name") };
            _policy = root.GetAttribute("policy");
            Table("organization").Add(_organization);

            foreach (XmlElement e in root.SelectNodes("businessunit"))
            {
                businessunit bu = new businessunit { businessunitid = new Key { Value = IdOf("businessunit", e.GetAttribute("name")) }, name = e.GetAttribute("name") };
                if (e.HasAttribute("parent"))
                {
                    bu.parentbusinessunitid = new Lookup { type = "businessunit", Value = IdOf("businessunit", e.GetAttribute("parent")) };
                }
                Table("businessunit").Add(bu);
            }
            foreach (XmlElement e in root.SelectNodes("user"))
            {
                systemuser user = new systemuser
                {
                    systemuserid = new Key { Value = IdOf("systemuser", e.GetAttribute("domain")) },
                    domainname = e.GetAttribute("domain"),
                    windowsliveid = e.GetAttribute("liveid"),
                    fullname = e.GetAttribute("name"),
                    firstname = e.GetAttribute("name").Split(' ')[0],
                    lastname = e.GetAttribute("name").Split(' ').Last(),
                    internalemailaddress = e.GetAttribute("liveid"),
                    businessunitid = new Lookup { type = "businessunit", Value = IdOf("businessunit", e.GetAttribute("bu")) },
                    organizationid = new Lookup { type = "organization", Value = _organization.organizationid.Value },
                    isdisabled = new CrmBoolean { Value = e.GetAttribute("disabled") == "true" }
                };
                Table("systemuser").Add(user);
                _passwords[user.systemuserid.Value] = e.GetAttribute("password");
            }
            foreach (XmlElement e in root.SelectNodes("privilege"))
            {
                Table("privilege").Add(new privilege { privilegeid = new Key { Value = IdOf("privilege", e.GetAttribute("name")) }, name = e.GetAttribute("name") });
            }
            foreach (XmlElement e in root.SelectNodes("role"))
            {
                role r = new role
                {
                    roleid = new Key { Value = IdOf("role", e.GetAttribute("name")) },
                    name = e.GetAttribute("name"),
                    businessunitid = new Lookup { type = "businessunit", Value = IdOf("businessunit", e.GetAttribute("bu")) }
                };
                CreateRole(r);
                foreach (XmlElement g in e.SelectNodes("grant"))
                {
                    AddPrivileges(r.roleid.Value, IdOf("privilege", g.GetAttribute("privilege")),
                        (PrivilegeDepth)Enum.Parse(typeof(PrivilegeDepth), g.GetAttribute("depth")));
                }
            }
            foreach (XmlElement e in root.SelectNodes("userrole"))
            {
                systemuser user = (systemuser)Find("systemuser", IdOf("systemuser", e.GetAttribute("user")));
                role r = (role)Table("role").First(x => ((role)x).name == e.GetAttribute("role")
                    && ((role)x).businessunitid.Value == user.businessunitid.Value);
                AssignRole(user.systemuserid.Value, r.roleid.Value);
            }
            foreach (XmlElement e in root.SelectNodes("view"))
            {
                Table("userquery").Add(new userquery
                {
                    userqueryid = new Key { Value = IdOf("userquery", e.GetAttribute("owner") + "/" + e.GetAttribute("name")) },
                    name = e.GetAttribute("name"),
                    description = e.GetAttribute("description"),
                    querytype = new CrmNumber { Value = int.Parse(e.GetAttribute("type")) },
                    returnedtypecode = e.GetAttribute("entity"),
                    fetchxml = e.InnerXml.Trim(),
                    ownerid = new Owner { type = "systemuser", Value = IdOf("systemuser", e.GetAttribute("owner")) },
                    statecode = new UserQueryStateInfo { Value = (UserQueryState)Enum.Parse(typeof(UserQueryState), e.GetAttribute("state")) }
                });
            }
        }

        /// <summary>The data file names records; their ids are made from those names, so they stay the same on every load.</summary>
        private static Guid IdOf(string entity, string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(entity + ":" + name.ToLowerInvariant())));
            }
        }

        #endregion

        #region Sign-in

        private systemuser UserByCredentials(string domainName, string password)
        {
            systemuser user = Table("systemuser").Cast<systemuser>().FirstOrDefault(u =>
                string.Equals(u.domainname, domainName, StringComparison.OrdinalIgnoreCase));
            if (user == null || user.isdisabled.Value || string.IsNullOrEmpty(password) || _passwords[user.systemuserid.Value] != password)
            {
                throw new WebException("The request failed with HTTP status 401: Unauthorized.");
            }
            return user;
        }

        /// <summary>Returns the user a service call runs as: the token's CallerId when set, else the signed-in user.</summary>
        private Guid Authenticate(CrmService svc)
        {
            CrmAuthenticationToken token = svc.CrmAuthenticationTokenValue;
            if (token == null || string.IsNullOrEmpty(svc.Url) || !svc.Url.EndsWith(SERVICE_PATH, StringComparison.OrdinalIgnoreCase))
            {
                throw new WebException("The request failed with HTTP status 404: Not Found.");
            }
            if (!string.Equals(token.OrganizationName, _organization.name, StringComparison.OrdinalIgnoreCase))
            {
                throw Fault("The organization " + token.OrganizationName + " does not exist.");
            }
            Guid userId;
            if (token.AuthenticationType == 0)
            {
                NetworkCredential cred = svc.Credentials as NetworkCredential;
                if (cred == null)
                {
                    throw new WebException("The request failed with HTTP status 401: Unauthorized.");
                }
                userId = UserByCredentials(cred.Domain + "\\" + cred.UserName, cred.Password).systemuserid.Value;
            }
            else if (token.CrmTicket == null || !_tickets.TryGetValue(token.CrmTicket, out userId))
            {
                throw Fault("The CRM ticket is not valid.");
            }
            // Any existing user id is accepted as CallerId here; a real CRM server lets a caller
            // act for another user only if it holds the impersonation privilege.
            if (token.CallerId != Guid.Empty)
            {
                Find("systemuser", token.CallerId);
                return token.CallerId;
            }
            return userId;
        }

        public DiscoveryResponse Discover(string url, DiscoveryRequest request)
        {
            lock (_lock)
            {
                if (request is RetrievePolicyRequest)
                {
                    return new RetrievePolicyResponse { Policy = _policy };
                }
                Uri uri = new Uri(url);
                string site = uri.Scheme + "://" + uri.Authority;
                OrganizationDetail detail = new OrganizationDetail
                {
                    OrganizationName = _organization.name,
                    CrmServiceUrl = site + SERVICE_PATH,
                    WebApplicationUrl = site + "/" + _organization.name + "/"
                };
                RetrieveOrganizationsRequest orgs = request as RetrieveOrganizationsRequest;
                if (orgs != null)
                {
                    UserByCredentials(orgs.UserId, orgs.Password);
                    return new RetrieveOrganizationsResponse { OrganizationDetails = new OrganizationDetail[] { detail } };
                }
                RetrieveCrmTicketRequest ticketRequest = (RetrieveCrmTicketRequest)request;
                Guid userId;
                if (ticketRequest.PassportTicket != null)
                {
                    if (!_tickets.TryGetValue(ticketRequest.PassportTicket, out userId))
                    {
                        throw Fault("The passport ticket is not valid.");
                    }
                }
                else
                {
                    userId = UserByCredentials(ticketRequest.UserId, ticketRequest.Password).systemuserid.Value;
                }
                if (!string.Equals(ticketRequest.OrganizationName, _organization.name, StringComparison.OrdinalIgnoreCase))
                {
                    throw Fault("The organization " + ticketRequest.OrganizationName + " does not exist.");
                }
                return new RetrieveCrmTicketResponse { CrmTicket = NewTicket(userId), OrganizationDetail = detail };
            }
        }

        public string LiveLogon(string liveId, string password, string policy)
        {
            lock (_lock)
            {
                systemuser user = Table("systemuser").Cast<systemuser>().FirstOrDefault(u =>
                    string.Equals(u.windowsliveid, liveId, StringComparison.OrdinalIgnoreCase));
                if (policy != _policy || user == null || user.isdisabled.Value || string.IsNullOrEmpty(password)
                    || _passwords[user.systemuserid.Value] != password)
                {
                    throw new UnauthorizedAccessException("Logon failed: the Windows Live ID or the password is not valid.");
                }
                return NewTicket(user.systemuserid.Value);
            }
        }

        /// <summary>
        /// Tickets stay valid until Reset, whereas real CRM tickets expire.
        /// </summary>
        private string NewTicket(Guid userId)
        {
            string ticket = Guid.NewGuid().ToString("N");
            _tickets[ticket] = userId;
            return ticket;
        }

        #endregion

        #region Service calls

        /// <summary>
        /// Apart from the owner check on personal views, no role privileges are checked for any
        /// caller, unlike a real CRM server, which refuses calls that the caller's roles do not
        /// allow.
        /// </summary>
        public Response Execute(CrmService svc, Request request)
        {
            lock (_lock)
            {
                Guid caller = Authenticate(svc);
                if (request is WhoAmIRequest)
                {
                    systemuser user = (systemuser)Find("systemuser", caller);
                    return new WhoAmIResponse { UserId = caller, BusinessUnitId = user.businessunitid.Value, OrganizationId = _organization.organizationid.Value };
                }
                if (request is RetrieveMultipleRequest)
                {
                    return new RetrieveMultipleResponse { BusinessEntityCollection = Query(caller, ((RetrieveMultipleRequest)request).Query) };
                }
                if (request is RetrievePrivilegeSetRequest)
                {
                    return new RetrievePrivilegeSetResponse { BusinessEntityCollection = Query(caller, new QueryExpression { EntityName = "privilege", ColumnSet = new AllColumns() }) };
                }
                if (request is RetrieveRolePrivilegesRoleRequest)
                {
                    Guid roleId = ((RetrieveRolePrivilegesRoleRequest)request).RoleId;
                    Find("role", roleId);
                    return new RetrieveRolePrivilegesRoleResponse
                    {
                        RolePrivileges = _rolePrivileges[roleId].Select(p => new RolePrivilege { PrivilegeId = p.Key, Depth = p.Value }).ToArray()
                    };
                }
                if (request is AddPrivilegesRoleRequest)
                {
                    AddPrivilegesRoleRequest add = (AddPrivilegesRoleRequest)request;
                    Find("role", add.RoleId);
                    foreach (RolePrivilege p in add.Privileges)
                    {
                        Find("privilege", p.PrivilegeId);
                        AddPrivileges(add.RoleId, p.PrivilegeId, p.Depth);
                    }
                    return new AddPrivilegesRoleResponse();
                }
                if (request is AssignUserRolesRoleRequest)
                {
                    AssignUserRolesRoleRequest assign = (AssignUserRolesRoleRequest)request;
                    systemuser user = (systemuser)Find("systemuser", assign.UserId);
                    foreach (Guid roleId in assign.RoleIds)
                    {
                        if (((role)Find("role", roleId)).businessunitid.Value != user.businessunitid.Value)
                        {
                            throw Fault("The role is not in the business unit of the user.");
                        }
                        AssignRole(assign.UserId, roleId);
                    }
                    return new AssignUserRolesRoleResponse();
                }
                if (request is RemoveUserRolesRoleRequest)
                {
                    RemoveUserRolesRoleRequest remove = (RemoveUserRolesRoleRequest)request;
                    Find("systemuser", remove.UserId);
                    Table("systemuserroles").RemoveAll(l => ((systemuserroles)l).systemuserid.Value == remove.UserId
                        && remove.RoleIds.Contains(((systemuserroles)l).roleid.Value));
                    return new RemoveUserRolesRoleResponse();
                }
                if (request is SetStateUserQueryRequest)
                {
                    SetStateUserQueryRequest state = (SetStateUserQueryRequest)request;
                    OwnView(caller, state.EntityId).statecode = new UserQueryStateInfo { Value = state.UserQueryState };
                    return new SetStateUserQueryResponse();
                }
                throw Fault("The request " + request.GetType().Name + " is not supported.");
            }
        }

        public BusinessEntityCollection RetrieveMultiple(CrmService svc, QueryBase query)
        {
            lock (_lock)
            {
                return Query(Authenticate(svc), query);
            }
        }

        public BusinessEntity Retrieve(CrmService svc, string entityName, Guid id, ColumnSetBase columnSet)
        {
            lock (_lock)
            {
                Guid caller = Authenticate(svc);
                BusinessEntity entity = entityName == "userquery" ? OwnView(caller, id) : Find(entityName, id);
                return Output(entity, columnSet);
            }
        }

        public Guid Create(CrmService svc, BusinessEntity entity)
        {
            lock (_lock)
            {
                Guid caller = Authenticate(svc);
                BusinessEntity stored = Clone(entity);
                string entityName = stored.GetType().Name;
                Guid id = Guid.NewGuid();
                Field(stored, entityName + "id").SetValue(stored, new Key { Value = id });
                if (stored is role)
                {
                    Find("businessunit", ((role)stored).businessunitid.Value);
                    CreateRole((role)stored);
                }
                else if (stored is userquery)
                {
                    userquery view = (userquery)stored;
                    view.ownerid = new Owner { type = "systemuser", Value = caller };
                    view.statecode = view.statecode ?? new UserQueryStateInfo { Value = UserQueryState.Active };
                    Table(entityName).Add(view);
                }
                else
                {
                    Table(entityName).Add(stored);
                }
                return id;
            }
        }

        public void Update(CrmService svc, BusinessEntity entity)
        {
            lock (_lock)
            {
                Guid caller = Authenticate(svc);
                string entityName = entity.GetType().Name;
                Guid id = ((Key)Field(entity, entityName + "id").GetValue(entity)).Value;
                BusinessEntity stored = entity is userquery ? OwnView(caller, id) : Find(entityName, id);
                foreach (FieldInfo field in entity.GetType().GetFields())
                {
                    object value = field.GetValue(entity);
                    if (value != null && field.Name != entityName + "id" && field.Name != "ownerid")
                    {
                        field.SetValue(stored, value);
                    }
                }
            }
        }

        public void Delete(CrmService svc, string entityName, Guid id)
        {
            lock (_lock)
            {
                Guid caller = Authenticate(svc);
                Table(entityName).Remove(entityName == "userquery" ? OwnView(caller, id) : Find(entityName, id));
            }
        }

        #endregion

        #region Store

        private List<BusinessEntity> Table(string entityName)
        {
            List<BusinessEntity> table;
            if (!_tables.TryGetValue(entityName, out table))
            {
                table = new List<BusinessEntity>();
                _tables[entityName] = table;
            }
            return table;
        }

        private BusinessEntity Find(string entityName, Guid id)
        {
            BusinessEntity entity = Table(entityName).FirstOrDefault(e => id.Equals(Value(e, entityName + "id")));
            if (entity == null)
            {
                throw Fault(entityName + " With Id = " + id + " Does Not Exist");
            }
            return entity;
        }

        /// <summary>Personal views are private: only their owner may read or change them.</summary>
        private userquery OwnView(Guid caller, Guid id)
        {
            userquery view = (userquery)Find("userquery", id);
            if (view.ownerid.Value != caller)
            {
                throw Fault("SecLib::AccessCheckEx failed: the caller does not own userquery " + id + ".");
            }
            return view;
        }

        /// <summary>Stores a role and gives each business unit below its own an inherited copy.</summary>
        private void CreateRole(role r)
        {
            Table("role").Add(r);
            _rolePrivileges[r.roleid.Value] = new Dictionary<Guid, PrivilegeDepth>();
            foreach (businessunit child in Table("businessunit").Cast<businessunit>().Where(b =>
                b.parentbusinessunitid != null && b.parentbusinessunitid.Value == r.businessunitid.Value))
            {
                CreateRole(new role
                {
                    roleid = new Key { Value = IdOf("role", r.roleid.Value + "/" + child.businessunitid.Value) },
                    name = r.name,
                    businessunitid = new Lookup { type = "businessunit", Value = child.businessunitid.Value },
                    parentroleid = new Lookup { type = "role", Value = r.roleid.Value }
                });
            }
        }

        /// <summary>Grants a privilege to a role and to every role inherited from it.</summary>
        private void AddPrivileges(Guid roleId, Guid privilegeId, PrivilegeDepth depth)
        {
            _rolePrivileges[roleId][privilegeId] = depth;
            foreach (role child in Table("role").Cast<role>().Where(r => r.parentroleid != null && r.parentroleid.Value == roleId).ToList())
            {
                AddPrivileges(child.roleid.Value, privilegeId, depth);
            }
        }

        private void AssignRole(Guid userId, Guid roleId)
        {
            if (!Table("systemuserroles").Cast<systemuserroles>().Any(l => l.systemuserid.Value == userId && l.roleid.Value == roleId))
            {
                Table("systemuserroles").Add(new systemuserroles { systemuserid = new Key { Value = userId }, roleid = new Key { Value = roleId } });
            }
        }

        private BusinessEntityCollection Query(Guid caller, QueryBase queryBase)
        {
            // Only QueryExpression is handled, so a QueryByAttribute fails with an
            // InvalidCastException, although a real CRM server accepts it. Orders and PageInfo are
            // ignored, so rows come back in stored order and unpaged.
            QueryExpression query = (QueryExpression)queryBase;
            IEnumerable<BusinessEntity> rows = Table(query.EntityName).Where(e => Matches(e, query.Criteria));
            foreach (LinkEntity link in query.LinkEntities ?? new LinkEntity[0])
            {
                LinkEntity l = link;
                rows = rows.Where(e => Table(l.LinkToEntityName).Any(t =>
                    Equal(Value(t, l.LinkToAttributeName), Value(e, l.LinkFromAttributeName)) && Matches(t, l.LinkCriteria)));
            }
            if (query.EntityName == "userquery")
            {
                rows = rows.Where(e => ((userquery)e).ownerid.Value == caller);
            }
            return new BusinessEntityCollection
            {
                EntityName = query.EntityName,
                BusinessEntities = rows.Select(e => Output(e, query.ColumnSet)).ToArray()
            };
        }

        private static bool Matches(BusinessEntity entity, FilterExpression filter)
        {
            if (filter == null || filter.Conditions == null)
            {
                return true;
            }
            // Every condition must hold, even when the filter's operator is Or. Nested filters are
            // ignored, and any operator other than Equal makes the condition false, whereas a real
            // CRM server applies them all.
            return filter.Conditions.All(c => c.Operator == ConditionOperator.Equal && Equal(Value(entity, c.AttributeName), c.Values[0]));
        }

        private static bool Equal(object a, object b)
        {
            if (a is string && b is string)
            {
                return string.Equals((string)a, (string)b, StringComparison.OrdinalIgnoreCase);
            }
            return a != null && a.Equals(b);
        }

        private static FieldInfo Field(BusinessEntity entity, string attribute)
        {
            FieldInfo field = entity.GetType().GetField(attribute);
            if (field == null)
            {
                throw Fault("'" + entity.GetType().Name + "' entity doesn't contain attribute with Name = '" + attribute + "'.");
            }
            return field;
        }

        /// <summary>The plain value of an attribute: the Guid of a key or lookup, the value of a number, flag or state.</summary>
        private static object Value(BusinessEntity entity, string attribute)
        {
            object value = Field(entity, attribute).GetValue(entity);
            if (value is Key) return ((Key)value).Value;
            if (value is Lookup) return ((Lookup)value).Value;
            if (value is CrmBoolean) return ((CrmBoolean)value).Value;
            if (value is CrmNumber) return ((CrmNumber)value).Value;
            if (value is UserQueryStateInfo) return ((UserQueryStateInfo)value).Value;
            return value;
        }

        private static BusinessEntity Clone(BusinessEntity entity)
        {
            using (StringWriter writer = new StringWriter())
            {
                _entitySerializer.Serialize(writer, entity);
                using (StringReader reader = new StringReader(writer.ToString()))
                {
                    return (BusinessEntity)_entitySerializer.Deserialize(reader);
                }
            }
        }

        /// <summary>A copy of a stored record with the asked columns (and its key) and the names of the records its lookups point at.</summary>
        private BusinessEntity Output(BusinessEntity entity, ColumnSetBase columns)
        {
            BusinessEntity copy = Clone(entity);
            ColumnSet columnSet = columns as ColumnSet;
            foreach (FieldInfo field in copy.GetType().GetFields())
            {
                if (columnSet != null && field.Name != copy.GetType().Name + "id"
                    && (columnSet.Attributes == null || !columnSet.Attributes.Contains(field.Name)))
                {
                    field.SetValue(copy, null);
                }
                Lookup lookup = field.GetValue(copy) as Lookup;
                if (lookup != null)
                {
                    BusinessEntity target = Table(lookup.type).FirstOrDefault(e => lookup.Value.Equals(Value(e, lookup.type + "id")));
                    if (target != null)
                    {
                        lookup.name = (string)Value(target, target is systemuser ? "fullname" : "name");
                    }
                }
            }
            return copy;
        }

        private static SoapException Fault(string message)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode detail = doc.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            XmlElement error = doc.CreateElement("error");
            XmlElement description = doc.CreateElement("description");
            description.InnerText = message;
            error.AppendChild(description);
            detail.AppendChild(error);
            return new SoapException("Server was unable to process request.", SoapException.ServerFaultCode, "", detail);
        }

        #endregion
    }
}

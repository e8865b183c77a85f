// Stand-in for the CRM 2007 CrmService web-service proxy (CRMAdminDashboard.CrmSvc). The real
// proxy is generated from the server's WSDL and can't be had here; these types carry only the
// members that src/ calls, and CrmService answers from the in-memory CrmOrganization.
using System;
using System.Net;
using System.Xml.Serialization;

namespace CRMAdminDashboard.CrmSvc
{
    public class CrmService
    {
        public ICredentials Credentials { get; set; }
        public CrmAuthenticationToken CrmAuthenticationTokenValue { get; set; }
        public string Url { get; set; }

        public Response Execute(Request request)
        {
            return CrmOrganization.Instance.Execute(this, request);
        }

        public BusinessEntityCollection RetrieveMultiple(QueryBase query)
        {
            return CrmOrganization.Instance.RetrieveMultiple(this, query);
        }

        public BusinessEntity Retrieve(string entityName, Guid id, ColumnSetBase columnSet)
        {
            return CrmOrganization.Instance.Retrieve(this, entityName, id, columnSet);
        }

        public Guid Create(BusinessEntity entity)
        {
            return CrmOrganization.Instance.Create(this, entity);
        }

        public void Update(BusinessEntity entity)
        {
            CrmOrganization.Instance.Update(this, entity);
        }

        public void Delete(string entityName, Guid id)
        {
            CrmOrganization.Instance.Delete(this, entityName, id);
        }
    }

    public class CrmAuthenticationToken
    {
        /// <summary>0 Active Directory, 1 Passport (Live), 2 SPLA (internet-facing).</summary>
        public int AuthenticationType { get; set; }
        public string OrganizationName { get; set; }
        public string CrmTicket { get; set; }
        /// <summary>When set, calls run as this user instead of the signed-in one.</summary>
        public Guid CallerId { get; set; }
    }

    #region Requests and responses

    [XmlInclude(typeof(WhoAmIRequest)), XmlInclude(typeof(RetrieveMultipleRequest)),
     XmlInclude(typeof(RetrievePrivilegeSetRequest)), XmlInclude(typeof(RetrieveRolePrivilegesRoleRequest)),
     XmlInclude(typeof(AddPrivilegesRoleRequest)), XmlInclude(typeof(AssignUserRolesRoleRequest)),
     XmlInclude(typeof(RemoveUserRolesRoleRequest)), XmlInclude(typeof(SetStateUserQueryRequest))]
    public abstract class Request { }

    [XmlInclude(typeof(WhoAmIResponse)), XmlInclude(typeof(RetrieveMultipleResponse)),
     XmlInclude(typeof(RetrievePrivilegeSetResponse)), XmlInclude(typeof(RetrieveRolePrivilegesRoleResponse)),
     XmlInclude(typeof(AddPrivilegesRoleResponse)), XmlInclude(typeof(AssignUserRolesRoleResponse)),
     XmlInclude(typeof(RemoveUserRolesRoleResponse)), XmlInclude(typeof(SetStateUserQueryResponse))]
    public abstract class Response { }

    public class WhoAmIRequest : Request { }

    public class WhoAmIResponse : Response
    {
        public Guid UserId { get; set; }
        public Guid BusinessUnitId { get; set; }
        public Guid OrganizationId { get; set; }
    }

    public class RetrieveMultipleRequest : Request
    {
        public QueryBase Query { get; set; }
    }

    public class RetrieveMultipleResponse : Response
    {
        public BusinessEntityCollection BusinessEntityCollection { get; set; }
    }

    public class RetrievePrivilegeSetRequest : Request { }

    public class RetrievePrivilegeSetResponse : Response
    {
        public BusinessEntityCollection BusinessEntityCollection { get; set; }
    }

    public class RetrieveRolePrivilegesRoleRequest : Request
    {
        public Guid RoleId { get; set; }
    }

    public class RetrieveRolePrivilegesRoleResponse : Response
    {
        public RolePrivilege[] RolePrivileges { get; set; }
    }

    public class AddPrivilegesRoleRequest : Request
    {
        public Guid RoleId { get; set; }
        public RolePrivilege[] Privileges { get; set; }
    }

    public class AddPrivilegesRoleResponse : Response { }

    public class AssignUserRolesRoleRequest : Request
    {
        public Guid UserId { get; set; }
        public Guid[] RoleIds { get; set; }
    }

    public class AssignUserRolesRoleResponse : Response { }

    public class RemoveUserRolesRoleRequest : Request
    {
        public Guid UserId { get; set; }
        public Guid[] RoleIds { get; set; }
    }

    public class RemoveUserRolesRoleResponse : Response { }

    public class SetStateUserQueryRequest : Request
    {
        public Guid EntityId { get; set; }
        public UserQueryState UserQueryState { get; set; }
        public int UserQueryStatus { get; set; }
    }

    public class SetStateUserQueryResponse : Response { }

    public class RolePrivilege
    {
        public Guid PrivilegeId { get; set; }
        public PrivilegeDepth Depth { get; set; }
    }

    public enum PrivilegeDepth { Basic, Local, Deep, Global }

    #endregion

    #region Queries

    [XmlInclude(typeof(QueryExpression))]
    public abstract class QueryBase
    {
        public string EntityName { get; set; }
        public ColumnSetBase ColumnSet { get; set; }
    }

    public class QueryExpression : QueryBase
    {
        public FilterExpression Criteria { get; set; }
        public LinkEntity[] LinkEntities { get; set; }
    }

    [XmlInclude(typeof(ColumnSet)), XmlInclude(typeof(AllColumns))]
    public abstract class ColumnSetBase { }

    public class ColumnSet : ColumnSetBase
    {
        [XmlArrayItem("Attribute")]
        public string[] Attributes { get; set; }
    }

    public class AllColumns : ColumnSetBase { }

    public class LinkEntity
    {
        public string LinkFromEntityName { get; set; }
        public string LinkFromAttributeName { get; set; }
        public string LinkToEntityName { get; set; }
        public string LinkToAttributeName { get; set; }
        public FilterExpression LinkCriteria { get; set; }
    }

    /// <summary>Its conditions must all hold.</summary>
    public class FilterExpression
    {
        /// <summary>
        /// The SDK class also has a FilterOperator, And by default or else Or, and nested Filters.
        /// This stub has neither, so a filter here can only be a flat list of conditions that must
        /// all hold.
        /// </summary>
        public ConditionExpression[] Conditions { get; set; }
    }

    public class ConditionExpression
    {
        public string AttributeName { get; set; }
        public ConditionOperator Operator { get; set; }
        public object[] Values { get; set; }
    }

    /// <summary>
    /// The SDK enum has many more operators, such as NotEqual, Like, In and Null. This stub has
    /// only Equal, so no other comparison can be built against it.
    /// </summary>
    public enum ConditionOperator { Equal }

    #endregion

    #region Entities

    /// <summary>
    /// The SDK enum names every entity type. This stub lists only these six.
    /// </summary>
    public enum EntityName { organization, businessunit, systemuser, role, privilege, userquery }

    public class BusinessEntityCollection
    {
        public string EntityName { get; set; }
        public BusinessEntity[] BusinessEntities { get; set; }
    }

    [XmlInclude(typeof(organization)), XmlInclude(typeof(businessunit)), XmlInclude(typeof(systemuser)),
     XmlInclude(typeof(role)), XmlInclude(typeof(privilege)), XmlInclude(typeof(userquery))]
    public abstract class BusinessEntity { }

    public class Key
    {
        public Guid Value { get; set; }
    }

    public class Lookup
    {
        public string type { get; set; }
        public string name { get; set; }
        public Guid Value { get; set; }
    }

    public class Owner : Lookup { }

    public class CrmBoolean
    {
        public bool Value { get; set; }
    }

    public class CrmNumber
    {
        public int Value { get; set; }
    }

    public enum UserQueryState { Active, Inactive }

    public class UserQueryStateInfo
    {
        public UserQueryState Value { get; set; }
    }

    public class organization : BusinessEntity
    {
        public Key organizationid;
        public string name;
    }

    public class businessunit : BusinessEntity
    {
        public Key businessunitid;
        public string name;
        public Lookup parentbusinessunitid;
    }

    public class role : BusinessEntity
    {
        public Key roleid;
        public string name;
        public Lookup businessunitid;
        public Lookup parentroleid;
    }

    public class privilege : BusinessEntity
    {
        public Key privilegeid;
        public string name;
    }

    public class userquery : BusinessEntity
    {
        public Key userqueryid;
        public string name;
        public string description;
        public CrmNumber querytype;
        public string returnedtypecode;
        public string fetchxml;
        public string layoutxml;
        public Owner ownerid;
        public UserQueryStateInfo statecode;
    }

    /// <summary>
    /// A user. The fields that the program only copies (SerializableUser) are plain text here.
    /// </summary>
    public class systemuser : BusinessEntity
    {
        public Key systemuserid;
        public Lookup businessunitid;
        public Lookup organizationid;
        public CrmBoolean isdisabled;
        public string domainname;
        public string windowsliveid;
        public string fullname;
        public string firstname;
        public string lastname;
        public string internalemailaddress;
        public string accessmode, address1_addressid, address1_addresstypecode, address1_city, address1_country,
            address1_county, address1_fax, address1_latitude, address1_line1, address1_line2, address1_line3,
            address1_longitude, address1_name, address1_postalcode, address1_postofficebox,
            address1_shippingmethodcode, address1_stateorprovince, address1_telephone1, address1_telephone2,
            address1_telephone3, address1_upszone, address1_utcoffset, address2_addressid,
            address2_addresstypecode, address2_city, address2_country, address2_county, address2_fax,
            address2_latitude, address2_line1, address2_line2, address2_line3, address2_longitude, address2_name,
            address2_postalcode, address2_postofficebox, address2_shippingmethodcode, address2_stateorprovince,
            address2_telephone1, address2_telephone2, address2_telephone3, address2_upszone, address2_utcoffset,
            calendarid, createdby, createdon, disabledreason, displayinserviceviews, employeeid, governmentid,
            homephone, importsequencenumber, incomingemaildeliverymethod, invitestatuscode, jobtitle, middlename,
            mobilealertemail, mobilephone, modifiedby, modifiedon, nickname, outgoingemaildeliverymethod,
            overriddencreatedon, parentsystemuserid, passporthi, passportlo, personalemailaddress, photourl,
            preferredaddresscode, preferredemailcode, preferredphonecode, salutation, setupuser, siteid, skills,
            territoryid, timezoneruleversionnumber, title, utcconversiontimezonecode, yomifirstname,
            yomifullname, yomilastname, yomimiddlename;
    }

    #endregion
}

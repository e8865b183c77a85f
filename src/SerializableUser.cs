/*
 * Makes a serializable copy of a user. The SystemUser wrapper's InnerUser values are copied onto a
 * subclass of systemuser marked [Serializable], optionally together with the user's roles as
 * SerializableRole objects. The two-argument constructor chains to the copying one and then
 * queries the service for roles. The one-argument constructor copies fields only, and the
 * parameterless one leaves everything unset.
 */
using System;
using System.Collections.Generic;
using CRMAdminDashboard.CrmSvc;
using CRMAdminDashboard.CrmDisco;
using System.Web.Services.Protocols;

namespace CRMAdminDashboard
{
    /// <summary>
    /// create a serializable shadow class of CrmSvc.systemuser
    /// </summary>
    [Serializable()]
    public class SerializableUser : systemuser
    {
        /// <summary>
        /// Roles is filled only by the constructor that takes a service handle; the other two
        /// constructors leave it null.
        /// </summary>
        public List<SerializableRole> Roles { get; set; }

        /// <summary>
        /// Through the chain, every field is copied before the role query runs, so a failing query
        /// throws out of the constructor after the copy is done.
        /// </summary>
        public SerializableUser(CachingCrmService svcHandle, SystemUser suser) :
            this(suser)
        {

            // GetRoles returns roles keyed by Guid, and only the values are used, in the
            // dictionary's enumeration order.
            Dictionary<Guid, SystemRole> roles = suser.GetRoles(svcHandle, new AllColumns());
            // A fresh list is made each time, so a user with no roles ends up with an empty list
            // rather than null.
            Roles = new List<SerializableRole>();
            foreach (SystemRole r in roles.Values)
                Roles.Add(new SerializableRole(r));
        }

        /// <summary>
        /// Copies each listed InnerUser member onto the inherited member of the same name, one
        /// assignment each, with no checks or conversion; suser and its InnerUser must not be null.
        /// </summary>
        public SerializableUser(SystemUser suser)
        {
            accessmode = suser.InnerUser.accessmode;
            // The address1 block copies every address1 member in alphabetical order.
            address1_addressid = suser.InnerUser.address1_addressid;
            address1_addresstypecode = suser.InnerUser.address1_addresstypecode;
            address1_city = suser.InnerUser.address1_city;
            address1_country = suser.InnerUser.address1_country;
            address1_county = suser.InnerUser.address1_county;
            address1_fax = suser.InnerUser.address1_fax;
            address1_latitude = suser.InnerUser.address1_latitude;
            address1_line1 = suser.InnerUser.address1_line1;
            address1_line2 = suser.InnerUser.address1_line2;
            address1_line3 = suser.InnerUser.address1_line3;
            address1_longitude = suser.InnerUser.address1_longitude;
            address1_name = suser.InnerUser.address1_name;
            address1_postalcode = suser.InnerUser.address1_postalcode;
            address1_postofficebox = suser.InnerUser.address1_postofficebox;
            address1_shippingmethodcode = suser.InnerUser.address1_shippingmethodcode;
            address1_stateorprovince = suser.InnerUser.address1_stateorprovince;
            address1_telephone1 = suser.InnerUser.address1_telephone1;
            address1_telephone2 = suser.InnerUser.address1_telephone2;
            address1_telephone3 = suser.InnerUser.address1_telephone3;
            address1_upszone = suser.InnerUser.address1_upszone;
            address1_utcoffset = suser.InnerUser.address1_utcoffset;
            // The address2 block copies the same set of members as address1, in the same order.
            address2_addressid = suser.InnerUser.address2_addressid;
            address2_addresstypecode = suser.InnerUser.address2_addresstypecode;
            address2_city = suser.InnerUser.address2_city;
            address2_country = suser.InnerUser.address2_country;
            address2_county = suser.InnerUser.address2_county;
            address2_fax = suser.InnerUser.address2_fax;
            address2_latitude = suser.InnerUser.address2_latitude;
            address2_line1 = suser.InnerUser.address2_line1;
            address2_line2 = suser.InnerUser.address2_line2;
            address2_line3 = suser.InnerUser.address2_line3;
            address2_longitude = suser.InnerUser.address2_longitude;
            address2_name = suser.InnerUser.address2_name;
            address2_postalcode = suser.InnerUser.address2_postalcode;
            address2_postofficebox = suser.InnerUser.address2_postofficebox;
            address2_shippingmethodcode = suser.InnerUser.address2_shippingmethodcode;
            address2_stateorprovince = suser.InnerUser.address2_stateorprovince;
            address2_telephone1 = suser.InnerUser.address2_telephone1;
            address2_telephone2 = suser.InnerUser.address2_telephone2;
            address2_telephone3 = suser.InnerUser.address2_telephone3;
            address2_upszone = suser.InnerUser.address2_upszone;
            address2_utcoffset = suser.InnerUser.address2_utcoffset;
            // The remaining members follow in alphabetical order, including the lookups to
            // business unit, calendar, site and territory.
            businessunitid = suser.InnerUser.businessunitid;
            calendarid = suser.InnerUser.calendarid;
            createdby = suser.InnerUser.createdby;
            createdon = suser.InnerUser.createdon;
            disabledreason = suser.InnerUser.disabledreason;
            displayinserviceviews = suser.InnerUser.displayinserviceviews;
            domainname = suser.InnerUser.domainname;
            employeeid = suser.InnerUser.employeeid;
            firstname = suser.InnerUser.firstname;
            fullname = suser.InnerUser.fullname;
            governmentid = suser.InnerUser.governmentid;
            homephone = suser.InnerUser.homephone;
            importsequencenumber = suser.InnerUser.importsequencenumber;
            incomingemaildeliverymethod = suser.InnerUser.incomingemaildeliverymethod;
            internalemailaddress = suser.InnerUser.internalemailaddress;
            invitestatuscode = suser.InnerUser.invitestatuscode;
            // The disabled flag is copied as is, so disabled users keep their state in the copy.
            isdisabled = suser.InnerUser.isdisabled;
            jobtitle = suser.InnerUser.jobtitle;
            lastname = suser.InnerUser.lastname;
            middlename = suser.InnerUser.middlename;
            mobilealertemail = suser.InnerUser.mobilealertemail;
            mobilephone = suser.InnerUser.mobilephone;
            modifiedby = suser.InnerUser.modifiedby;
            modifiedon = suser.InnerUser.modifiedon;
            nickname = suser.InnerUser.nickname;
            organizationid = suser.InnerUser.organizationid;
            outgoingemaildeliverymethod = suser.InnerUser.outgoingemaildeliverymethod;
            overriddencreatedon = suser.InnerUser.overriddencreatedon;
            parentsystemuserid = suser.InnerUser.parentsystemuserid;
            passporthi = suser.InnerUser.passporthi;
            passportlo = suser.InnerUser.passportlo;
            personalemailaddress = suser.InnerUser.personalemailaddress;
            photourl = suser.InnerUser.photourl;
            preferredaddresscode = suser.InnerUser.preferredaddresscode;
            preferredemailcode = suser.InnerUser.preferredemailcode;
            preferredphonecode = suser.InnerUser.preferredphonecode;
            salutation = suser.InnerUser.salutation;
            setupuser = suser.InnerUser.setupuser;
            siteid = suser.InnerUser.siteid;
            skills = suser.InnerUser.skills;
            // The user's own id is copied, so the copy can still be matched to its record.
            systemuserid = suser.InnerUser.systemuserid;
            territoryid = suser.InnerUser.territoryid;
            timezoneruleversionnumber = suser.InnerUser.timezoneruleversionnumber;
            title = suser.InnerUser.title;
            utcconversiontimezonecode = suser.InnerUser.utcconversiontimezonecode;
            windowsliveid = suser.InnerUser.windowsliveid;
            yomifirstname = suser.InnerUser.yomifirstname;
            yomifullname = suser.InnerUser.yomifullname;
            yomilastname = suser.InnerUser.yomilastname;
            yomimiddlename = suser.InnerUser.yomimiddlename;
        }

        /// <summary>
        /// Leaves all inherited members unset and Roles null.
        /// </summary>
        public SerializableUser()
        {
        }
    }
}

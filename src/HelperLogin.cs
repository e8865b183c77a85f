/*
 * Builds a connected CachingCrmService for one of three login modes and confirms that it works
 * before handing it back. The intranet mode uses Windows credentials against a fixed service path.
 * The internet mode asks the discovery service for organizations and a ticket. The Live mode gets
 * a passport ticket and then a CRM ticket. Each mode ends in WhoAmI, which makes the first real
 * service calls and logs who is connected through FormLogin.WriteLog. Every exception is logged
 * and turned into a null return, so callers must check for null.
 */
using System;
using System.Net;
using System.Windows.Forms;
using CRMAdminDashboard.CrmDisco;
using CRMAdminDashboard.CrmSvc;
using Microsoft.Crm.Passport.IdCrlWrapper;

namespace CRMAdminDashboard
{
    public class HelperLogin : HelperBase
    {
        /// <summary>
        /// Backing field for SvcHandle; it stays null until the property is first read or assigned.
        /// </summary>
        CachingCrmService _svcHandle;

        /// <summary>
        /// The getter creates the service lazily on first read, so a new HelperLogin always has a
        /// handle to configure; assigning null makes the next read create a fresh one.
        /// </summary>
        public CachingCrmService SvcHandle
        {
            get
            {
                if (_svcHandle == null)
                    _svcHandle = new CachingCrmService();
                return _svcHandle;
            }
            set
            {
                _svcHandle = value;
            }
        }

        /// <summary>
        /// The hardcoded location of the SDK relative to the hostname.
        /// </summary>
        const string SDK_URL = "/MSCrmServices/2007/CrmService.asmx";

        /// <summary>
        /// The hardcoded location of the discovery service relative to the hostname.
        /// </summary>
        const string DISCOVERY_URL = "/MSCRMServices/2007/SPLA/CrmDiscoveryService.asmx";

        /// <summary>
        /// The hardcoded discovery service endpoint for the live environment.
        /// </summary>
        const string LIVE_DISCOVERY_URL = @"https://dev.crm.dynamics.com/MSCRMServices/2007/Passport/CrmDiscoveryService.asmx";

        /// <summary>
        /// The hardcoded environment partner name for live connections.
        /// </summary>
        const string LIVE_PARTNER = @"crm.dynamics.com";

        /// <summary>
        /// The hardcoded partner environment name for live connections.
        /// </summary>
        const string LIVE_ENVIRONMENT = @"Production";

        /// <summary>
        /// Logs in to the specified organization on an intranet server using the specified
        /// Windows credentials.
        /// </summary>
        public static HelperLogin LoginIntranet(ref string url, string organization, string domain, string username, string pwd)
        {
            // Any failure, from parsing the URL to the WhoAmI check, lands in the catch below, so
            // no partly configured helper is ever returned.
            try
            {

                string scheme_and_auth = StripUrl(url);

                HelperLogin loginer = new HelperLogin();

                url = scheme_and_auth + SDK_URL;

                // Create an authentication token for our connection.
                CrmAuthenticationToken token = new CrmAuthenticationToken();
                token.AuthenticationType = 0; // Active Directory
                // The token carries the organization name because the endpoint URL alone does not
                // name one.
                token.OrganizationName = organization;

                loginer.SvcHandle.Url = url;

                NetworkCredential cred = new NetworkCredential(username, pwd, domain);

                // The token and the Windows credentials must both be set before WhoAmI issues the
                // first service call.
                loginer.SvcHandle.CrmAuthenticationTokenValue = token;
                loginer.SvcHandle.Credentials = cred;

                // Serves as the login check: rejected credentials or a wrong organization make
                // these calls throw, which jumps to the catch.
                WhoAmI(loginer, url, domain, username);
                return loginer;
            }
            catch (Exception ex)
            {
                FormLogin.WriteLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Logs in to the specified organization using the specified credentials.
        /// </summary>
        public static HelperLogin LoginInternet(ref string url, string organization, string domain, string username, string pwd)
        {
            try
            {

                string scheme_and_auth = StripUrl(url);


                // Here the ref url becomes the discovery endpoint, not the service endpoint; the
                // service URL comes later from the matching OrganizationDetail.
                url = scheme_and_auth + DISCOVERY_URL;

                CrmDiscoveryService disco = new CrmDiscoveryService();

                disco.Url = url;

                RetrieveOrganizationsRequest request = new RetrieveOrganizationsRequest();
                request.UserId = domain + "\\" + username;
                request.Password = pwd;

                // The first discovery call lists the organizations these credentials can reach.
                RetrieveOrganizationsResponse orgs = (RetrieveOrganizationsResponse)disco.Execute(request);

                foreach (OrganizationDetail detail in orgs.OrganizationDetails)
                {

                    // The name match ignores case, and the first matching organization wins.
                    if (string.Compare(detail.OrganizationName, organization, true) == 0)
                    {

                        RetrieveCrmTicketRequest ticket_request = new RetrieveCrmTicketRequest();
                        ticket_request.OrganizationName = organization;
                        ticket_request.UserId = domain + "\\" + username;
                        ticket_request.Password = pwd;

                        // A second discovery call exchanges the same credentials for a ticket
                        // scoped to this organization.
                        RetrieveCrmTicketResponse ticket_response = (RetrieveCrmTicketResponse)disco.Execute(ticket_request);

                        CrmAuthenticationToken token = new CrmAuthenticationToken();
                        token.AuthenticationType = 2; // SPLA (internet-facing)
                        token.OrganizationName = organization;
                        token.CrmTicket = ticket_response.CrmTicket;

                        HelperLogin loginer = new HelperLogin();
                        loginer.SvcHandle.CrmAuthenticationTokenValue = token;
                        // Uses the service URL reported for the organization, not the host the
                        // caller typed.
                        loginer.SvcHandle.Url = detail.CrmServiceUrl;

                        // The log shows the web application URL, while the service calls go to
                        // CrmServiceUrl.
                        WhoAmI(loginer, detail.WebApplicationUrl, domain, username);
                        return loginer;
                    }
                }

                // This is thrown inside the try, so a missing organization is logged and returns
                // null like any other failure.
                throw new ApplicationException("Organization not found (" + organization + ")");

            }
            catch (Exception ex)
            {
                FormLogin.WriteLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Logs in to the specified organization using the specified Live credentials.
        /// </summary>
        public static HelperLogin LoginLive(string organization, string domain, string username, string pwd)
        {
            try
            {
                // Get the service end point reference of the CrmDiscoveryservice to call Microsoft CRM APIs
                CrmDiscoveryService crmDiscoveryProxy = new CrmDiscoveryService();
                // The Live mode takes no URL from the caller and always uses this fixed discovery
                // endpoint.
                crmDiscoveryProxy.Url = LIVE_DISCOVERY_URL;

                // Retrieves CRM ticket and CrmService details for the specified organization.
                OrganizationDetail orgDetail;

                CrmAuthenticationToken token = new CrmAuthenticationToken();
                token.AuthenticationType = 1; // Passport (Live)
                token.OrganizationName = organization;
                // GetCrmTicket also fills orgDetail through its out parameter, and the next lines
                // need it for the service URL.
                token.CrmTicket = GetCrmTicket(crmDiscoveryProxy, username, pwd, organization, out orgDetail);

                HelperLogin loginer = new HelperLogin();
                loginer.SvcHandle.CrmAuthenticationTokenValue = token;
                loginer.SvcHandle.Url = orgDetail.CrmServiceUrl;

                // A null domain makes WhoAmI log the user name without a domain prefix.
                WhoAmI(loginer, orgDetail.WebApplicationUrl, null, username);
                return loginer;
            }
            catch (Exception ex)
            {
                FormLogin.WriteLog(ex);
            }
            return null;
        }

        /// <summary>
        /// Writes a logout notice to the log.
        /// </summary>
        public void Logout()
        {
            // Only writes to the log; the service handle and its token are left as they are.
            FormLogin.WriteLog("Logged out." + Environment.NewLine);
        }

        #region Private Methods

        private static string StripUrl(string url)
        {
            if (!url.StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
            {
                url = "http://" + url;
            }

            // The Uri constructor throws on malformed input, and the calling login method catches
            // and logs it.
            Uri source = new Uri(url);

            // Keep only the scheme and authority of the URI.
            return source.Scheme + "://" + source.Authority;
        }

        /// <summary>
        /// Runs three steps in order: fetch the policy, log on to Live with it, then trade the
        /// passport ticket for a CRM ticket.
        /// </summary>
        private static string GetCrmTicket(CrmDiscoveryService disco, string username, string pwd, string organization, out OrganizationDetail organizationDetail)
        {
            // Retrieve the CRM passport ticket.
            RetrievePolicyRequest policyRequest = new RetrievePolicyRequest();
            RetrievePolicyResponse policyResponse = (RetrievePolicyResponse)disco.Execute(policyRequest);


            LogonManager lm = new LogonManager();
            // The logon uses the fixed partner and environment constants together with the policy
            // just fetched, and returns the passport ticket string.
            string authTicketStr = lm.Logon(username, pwd, LIVE_PARTNER, policyResponse.Policy, LIVE_ENVIRONMENT);
            lm.Dispose();
            // Use the passport ticket to retrieve the CRM ticket.
            RetrieveCrmTicketRequest crmTicketRequest = new RetrieveCrmTicketRequest();
            crmTicketRequest.OrganizationName = organization;
            crmTicketRequest.PassportTicket = authTicketStr;
            RetrieveCrmTicketResponse crmTicketResponse = (RetrieveCrmTicketResponse)disco.Execute(crmTicketRequest);
            // The out parameter is set only when all three calls succeed; if any step throws, the
            // caller's catch handles it.
            organizationDetail = crmTicketResponse.OrganizationDetail;
            return crmTicketResponse.CrmTicket;
        }

        /// <summary>
        /// Logs the target, runs WhoAmIRequest, and then reads the organization, business unit and
        /// user records with all columns; any failed call throws back to the login method.
        /// </summary>
        private static void WhoAmI(HelperLogin helper, string url, string domain, string username)
        {
            FormLogin.WriteLog("Connecting to [" + url + "]" + Environment.NewLine);

            FormLogin.WriteLog("As " + (string.IsNullOrEmpty(domain) ? "" : domain + @"\") + username + @"..." + Environment.NewLine);

            // The response supplies the three ids that the retrieves below look up.
            WhoAmIResponse whoami = (WhoAmIResponse)helper.SvcHandle.Execute(new WhoAmIRequest { });

            organization o = (organization)helper.SvcHandle.Retrieve(
                EntityName.organization.ToString(),
                whoami.OrganizationId,
                new AllColumns());

            businessunit business = (businessunit)helper.SvcHandle.Retrieve(
                EntityName.businessunit.ToString(),
                whoami.BusinessUnitId,
                new AllColumns());

            systemuser user = (systemuser)helper.SvcHandle.Retrieve(
                EntityName.systemuser.ToString(),
                whoami.UserId,
                new AllColumns());

            // "Logged in." is written only after all three retrieves succeed.
            FormLogin.WriteLog("Logged in." + Environment.NewLine);
            FormLogin.WriteLog(@"Organization: " + o.name + Environment.NewLine);
            FormLogin.WriteLog(@"Business Unit: " + business.name + Environment.NewLine);
            FormLogin.WriteLog(@"User: " + user.fullname + Environment.NewLine + Environment.NewLine);
        }
        #endregion
    }
}

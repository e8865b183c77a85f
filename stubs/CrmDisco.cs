// Stand-in for the CRM 2007 CrmDiscoveryService web-service proxy (CRMAdminDashboard.CrmDisco).
// The real proxy and its server can't be had here; these types carry only the members that
// src/ calls, and CrmDiscoveryService answers from the in-memory CrmOrganization.
namespace CRMAdminDashboard.CrmDisco
{
    public class CrmDiscoveryService
    {
        public string Url { get; set; }

        public DiscoveryResponse Execute(DiscoveryRequest request)
        {
            return CrmOrganization.Instance.Discover(Url, request);
        }
    }

    public abstract class DiscoveryRequest { }

    public abstract class DiscoveryResponse { }

    public class RetrieveOrganizationsRequest : DiscoveryRequest
    {
        public string UserId { get; set; }
        public string Password { get; set; }
    }

    public class RetrieveOrganizationsResponse : DiscoveryResponse
    {
        public OrganizationDetail[] OrganizationDetails { get; set; }
    }

    /// <summary>
    /// Internet-facing: UserId and Password; Live: PassportTicket from LogonManager.
    /// </summary>
    public class RetrieveCrmTicketRequest : DiscoveryRequest
    {
        public string OrganizationName { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string PassportTicket { get; set; }
    }

    public class RetrieveCrmTicketResponse : DiscoveryResponse
    {
        public string CrmTicket { get; set; }
        public OrganizationDetail OrganizationDetail { get; set; }
    }

    public class RetrievePolicyRequest : DiscoveryRequest { }

    public class RetrievePolicyResponse : DiscoveryResponse
    {
        public string Policy { get; set; }
    }

    public class OrganizationDetail
    {
        public string OrganizationName { get; set; }
        public string CrmServiceUrl { get; set; }
        public string WebApplicationUrl { get; set; }
    }
}

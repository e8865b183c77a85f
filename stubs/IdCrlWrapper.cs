// Stand-in for the Windows Live sign-in client (Microsoft.Crm.Passport.IdCrlWrapper). The sign-in
// service can't be had here: LogonManager checks the Live id and password against the in-memory
// CrmOrganization and hands back a passport ticket that its discovery service accepts.
using System;

namespace Microsoft.Crm.Passport.IdCrlWrapper
{
    public class LogonManager : IDisposable
    {
        public string Logon(string userName, string password, string partner, string policy, string environment)
        {
            return CRMAdminDashboard.CrmOrganization.Instance.LiveLogon(userName, password, policy);
        }

        public void Dispose()
        {
        }
    }
}

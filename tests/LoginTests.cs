/*
 * Tests HelperLogin's three sign-in paths (intranet, internet-facing through discovery, and Live)
 * by checking the helper it returns, the service address written back through the ref url, the
 * token's authentication type and the lines logged to the main window. Failed sign-ins must return
 * null and log the error without a "Logged in." line. Further tests drive the main window's login
 * and logout buttons and show that CachingCrmService serves a repeated query from its cache until
 * invalidated. Each test makes its own main window so that its log holds only that test's lines.
 */
using System.Windows.Forms;
using CRMAdminDashboard.CrmSvc;
using Xunit;

namespace CRMAdminDashboard.Tests
{
    public class LoginTests
    {
        [Fact]
        public void IntranetSignInLogsTheSessionAndGivesTheServiceAddress()
        {
            FormLogin main = TestSession.NewMainWindow();
            string url = "localhost";

            // The bare host in url is replaced by the full CrmService address.
            HelperLogin login = HelperLogin.LoginIntranet(ref url, "Fabrikam", "FABRIKAM", "administrator", TestSession.PASSWORD);

            Assert.NotNull(login);
            Assert.Equal("http://localhost/MSCrmServices/2007/CrmService.asmx", url);
            string log = TestSession.Log(main);
            Assert.Contains("Connecting to [http://localhost/MSCrmServices/2007/CrmService.asmx]", log);
            Assert.Contains("As FABRIKAM\\administrator...", log);
            Assert.Contains("Logged in.\nOrganization: Fabrikam\nBusiness Unit: Fabrikam\nUser: Ann Admin", log.Replace("\r\n", "\n"));
        }

        [Fact]
        public void InternetFacingSignInGoesThroughDiscoveryWithATicket()
        {
            FormLogin main = TestSession.NewMainWindow();
            string url = "https://localhost:5555";

            // Here url ends as the discovery service address, while the log shows the
            // organization's own address being connected to.
            HelperLogin login = HelperLogin.LoginInternet(ref url, "fabrikam", "FABRIKAM", "bob", TestSession.PASSWORD);

            Assert.NotNull(login);
            Assert.Equal("https://localhost:5555/MSCRMServices/2007/SPLA/CrmDiscoveryService.asmx", url);
            // The internet-facing path sets authentication type 2 on the token, the Live path type
            // 1.
            Assert.Equal(2, login.SvcHandle.CrmAuthenticationTokenValue.AuthenticationType);
            Assert.Contains("Connecting to [https://localhost:5555/Fabrikam/]", TestSession.Log(main));
            Assert.Contains("User: Bob Seller", TestSession.Log(main));
        }

        [Fact]
        public void LiveSignInExchangesThePassportTicketForACrmTicket()
        {
            FormLogin main = TestSession.NewMainWindow();

            HelperLogin login = HelperLogin.LoginLive("Fabrikam", null, "carol@fabrikam.example", TestSession.PASSWORD);

            Assert.NotNull(login);
            Assert.Equal(1, login.SvcHandle.CrmAuthenticationTokenValue.AuthenticationType);
            Assert.Contains("As carol@fabrikam.example...", TestSession.Log(main));
            Assert.Contains("Business Unit: Sales West", TestSession.Log(main));
        }

        [Theory]
        [InlineData(0, "Fabrikam", "administrator", "wrong", "401")]
        [InlineData(0, "Fabrikam", "administrator", "", "401")]
        [InlineData(0, "Fabrikam", "frank", TestSession.PASSWORD, "401")]
        [InlineData(1, "Fabrikam", "administrator", "wrong", "401")]
        [InlineData(1, "Contoso", "administrator", TestSession.PASSWORD, "Organization not found (Contoso)")]
        [InlineData(2, "Fabrikam", "administrator@fabrikam.example", "", "Live ID or the password is not valid")]
        public void FailedSignInReturnsNullAndLogsTheError(int kind, string organization, string user, string password, string logged)
        {
            FormLogin main = TestSession.NewMainWindow();
            string url = "localhost";

            // kind picks the path: 0 intranet, 1 internet-facing, anything else Live.
            HelperLogin login = kind == 0 ? HelperLogin.LoginIntranet(ref url, organization, "FABRIKAM", user, password)
                : kind == 1 ? HelperLogin.LoginInternet(ref url, organization, "FABRIKAM", user, password)
                : HelperLogin.LoginLive(organization, null, user, password);

            Assert.Null(login);
            Assert.Contains(logged, TestSession.Log(main));
            Assert.DoesNotContain("Logged in.", TestSession.Log(main));
        }

        [Fact]
        public void MainWindowSignsInAndOutClosingTheToolFormsAndAToolFormClosedByHandLogsOut()
        {
            // Once signed in, the server box shows the full address and Login is disabled until
            // logout.
            FormLogin main = TestSession.SignInMainWindow();
            Assert.Equal("http://localhost/MSCrmServices/2007/CrmService.asmx", TestSession.Find<TextBox>(main, "txtServer").Text);
            Assert.False(TestSession.Find<Button>(main, "btnLogin").Enabled);
            FormCompareRoles compare = TestSession.OpenTool<FormCompareRoles>(main, "btnCompareRoles");
            FormAssignRoles assign = TestSession.OpenTool<FormAssignRoles>(main, "btnAssignRoles");

            // Logging out hides every open tool form, re-enables Login and disables the tool
            // buttons.
            TestSession.Click(main, "btnLogout");
            Assert.EndsWith("Logged out." + System.Environment.NewLine, TestSession.Log(main));
            Assert.False(compare.Visible);
            Assert.False(assign.Visible);
            Assert.True(TestSession.Find<Button>(main, "btnLogin").Enabled);
            Assert.False(TestSession.Find<Button>(main, "btnCompareRoles").Enabled);

            TestSession.Click(main, "btnLogin");
            FormManageViews views = TestSession.OpenTool<FormManageViews>(main, "btnManageViews");
            // Closing a tool form with its own Close button logs the session out as well.
            TestSession.Click(views, "btnClose");
            Assert.EndsWith("Logged out." + System.Environment.NewLine, TestSession.Log(main));
            Assert.True(TestSession.Find<Button>(main, "btnLogin").Enabled);
            main.Close();
        }

        [Fact]
        public void CachingServiceAnswersARepeatedQueryFromItsCacheUntilInvalidated()
        {
            TestSession.NewMainWindow();
            CachingCrmService svc = TestSession.SignIn().SvcHandle;
            QueryExpression query = new QueryExpression { EntityName = "role", ColumnSet = new AllColumns() };
            int before = svc.RetrieveMultiple(query).BusinessEntities.Length;
            // Create does not clear the cache, so the repeated query below still returns the old
            // count.
            svc.Create(new role { name = "Auditor", businessunitid = new Lookup { type = "businessunit", Value = ((WhoAmIResponse)svc.Execute(new WhoAmIRequest())).BusinessUnitId } });

            Assert.Equal(before, svc.RetrieveMultiple(query).BusinessEntities.Length);
            svc.InvalidateCache();
            // The new role in the root unit comes with an inherited copy in each of the four units below.
            Assert.Equal(before + 5, svc.RetrieveMultiple(query).BusinessEntities.Length);
        }
    }
}

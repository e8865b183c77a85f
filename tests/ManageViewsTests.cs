/*
 * Tests the view-management tool by driving its form through named controls and then reading the
 * views back from the server as each user. The constructor signs in, opens the tool with every
 * query type checked, and loads the users of the chosen units. Dispose clears the saved type mask
 * again before it closes the main window. Each test selects a source user, views and destination
 * users, presses a button or a context-menu item, answers the dialogs in order, and then checks
 * both the form's lists and output and what the server holds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CRMAdminDashboard.CrmSvc;
using Xunit;

namespace CRMAdminDashboard.Tests
{
    public class ManageViewsTests : IDisposable
    {
        private readonly FormLogin _main;
        private readonly FormManageViews _form;
        /// <summary>
        /// A separate signed-in service used only for direct reads and state changes. ViewsOf
        /// changes its CallerId and always resets it afterwards.
        /// </summary>
        private readonly CachingCrmService _svc;

        public ManageViewsTests()
        {
            _main = TestSession.SignInMainWindow();
            _form = TestSession.OpenTool<FormManageViews>(_main, "btnManageViews");
            _svc = TestSession.SignIn().SvcHandle;
            // All bits are set so that every type is selected, whatever mask an earlier form saved
            // as it closed.
            _form.SelectedQueryTypes = uint.MaxValue;
            // LoadList checks each type whose bit is set in the mask, so every type is checked
            // here.
            SavedQueryType.LoadList(QueryTypes, uint.MaxValue);
            // The first test expects six users in both lists after this step.
            Dialogs.Answering(() => TestSession.Click(_form, "btnGetUsers"), TestSession.ChooseUnits());
        }

        public void Dispose()
        {
            // Reset before closing, because the checked types are saved as the form closes and the
            // next test's form would start from them.
            _form.SelectedQueryTypes = uint.MaxValue;
            _main.Close();
        }

        private ListBox FromUser { get { return TestSession.Find<ListBox>(_form, "lstFromUser"); } }
        private ListBox Views { get { return TestSession.Find<ListBox>(_form, "lstViews"); } }
        private ListBox ToUsers { get { return TestSession.Find<ListBox>(_form, "lstToUsers"); } }
        private CheckedListBox QueryTypes { get { return TestSession.Find<CheckedListBox>(_form, "chkQueryType"); } }
        /// <summary>
        /// CRLF is turned into LF so that expected output can be written with \n.
        /// </summary>
        private string Output { get { return TestSession.Find<TextBox>(_form, "txtOutput").Text.Replace("\r\n", "\n"); } }

        /// <summary>
        /// Calls ToString on each item, so the same helper works for Items and CheckedItems.
        /// </summary>
        private static string[] Texts(System.Collections.IEnumerable items)
        {
            return items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>
        /// The user is selected first because selecting a source user refills the views list that
        /// the next selection searches.
        /// </summary>
        private void Source(string user, params string[] views)
        {
            TestSession.Select(FromUser, user);
            TestSession.Select(Views, views);
        }

        /// <summary>A user's views as the server holds them, read as that user.</summary>
        private userquery[] ViewsOf(string fullName)
        {
            // Single throws unless exactly one user has that full name.
            SystemUser user = SystemUser.GetAllUsers(_svc, SystemUser.SystemUserColumnSet).Values.Single(u => u.FullName == fullName);
            // The read runs as that user, so it returns that user's views.
            _svc.CrmAuthenticationTokenValue.CallerId = user.Id;
            try
            {
                // The cache is cleared before every read, so each check sees the server after the
                // form's last change.
                _svc.InvalidateCache();
                // Sorted by name, so tests can compare names in order and take index 0.
                return _svc.RetrieveMultiple(new QueryExpression { EntityName = "userquery", ColumnSet = new AllColumns() })
                    .BusinessEntities.Cast<userquery>().OrderBy(q => q.name).ToArray();
            }
            finally
            {
                // In finally, so the caller is reset even when the read throws. The clone test
                // checks that it ends as Guid.Empty.
                _svc.CrmAuthenticationTokenValue.CallerId = Guid.Empty;
            }
        }

        private void Menu(string item, params Action<Form>[] answers)
        {
            // The item is looked up by its name in the views list's context menu, and a wrong name
            // fails the cast or returns null.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)TestSession.Find<ListBox>(_form, "lstViews").ContextMenuStrip.Items[item];
            // Clicking runs inside Answering, so each dialog the command opens gets the next
            // answer.
            Dialogs.Answering(() => menuItem.PerformClick(), answers);
        }

        [Fact]
        public void GetUsersFillsBothListsWithTheUsersOfTheChosenUnits()
        {
            Assert.Equal(6, FromUser.Items.Count);
            Assert.Equal(Texts(FromUser.Items), Texts(ToUsers.Items));

            // Choosing units narrows only the destination list. Carol West of "Sales West" is not
            // included, and the warning label names the chosen units.
            Dialogs.Answering(() => TestSession.Click(_form, "btnGetUsers"), TestSession.ChooseUnits("Sales", "Support"));
            Assert.Equal(new[] { "[Sales] Bob Seller", "[Sales] Gina Sales", "[Support] Dave Helper" }, Texts(ToUsers.Items));
            Assert.Equal("Warning! BU Filter ON (Sales, Support)", TestSession.Find<Label>(_form, "lblWarning").Text);
        }

        [Fact]
        public void TheSourceUsersViewsOfTheCheckedTypesShowInEachFormat()
        {
            TestSession.Select(FromUser, "[Sales] Bob Seller");
            // Default format: "[Type] Name (Status)", ordered by that text.
            Assert.Equal(new[] { "[Main Application View] Big Deals (Inactive)", "[Main Application View] My Open Accounts (Active)",
                "[Offline Filters] Offline Accounts (Inactive)" }, Texts(Views.Items));

            ComboBox format = TestSession.Find<ComboBox>(_form, "cbViewFormat");
            format.SelectedIndex = 1;
            Assert.Equal(new[] { "Big Deals", "My Open Accounts", "Offline Accounts" }, Texts(Views.Items));
            format.SelectedIndex = 2;
            Assert.Contains("[Offline Filters] Offline Accounts", Texts(Views.Items));
            format.SelectedIndex = 3;
            // Format 3 puts the status first, so the list sorts active views ahead of inactive
            // ones.
            Assert.Equal(new[] { "(Active) My Open Accounts", "(Inactive) Big Deals", "(Inactive) Offline Accounts" }, Texts(Views.Items));

            // Unchecking a type removes its views from the list at once, with no button press.
            QueryTypes.SetItemChecked(QueryTypes.Items.Cast<SavedQueryType>().ToList().FindIndex(t => t.Name == "Main Application View"), false);
            Assert.Equal(new[] { "(Inactive) Offline Accounts" }, Texts(Views.Items));

            // The checked types go to the settings as the form closes, and the next form starts from them.
            _form.Close();
            FormManageViews next = TestSession.OpenTool<FormManageViews>(TestSession.SignInMainWindow(), "btnManageViews");
            next.Show();
            CheckedListBox nextTypes = TestSession.Find<CheckedListBox>(next, "chkQueryType");
            // Exactly one type, the one unchecked above, comes back unchecked in the new form.
            Assert.Equal(nextTypes.Items.Count - 1, nextTypes.CheckedItems.Count);
            Assert.DoesNotContain("Main Application View", Texts(nextTypes.CheckedItems));
            next.SelectedQueryTypes = uint.MaxValue;
            next.Close();
        }

        [Fact]
        public void TheTypeMaskSetsAndClearsOneBitATypeAndChecksTheListFromIt()
        {
            SavedQueryType offline = SavedQueryType.FromQueryType(16);
            SavedQueryType main = SavedQueryType.FromQueryType(0);

            // Unchecked clears only that type's bit: the full mask minus Offline Filters' bit.
            uint mask = SavedQueryType.CheckStatusChanged(uint.MaxValue, offline, CheckState.Unchecked);
            Assert.Equal(uint.MaxValue & ~offline.Mask, mask);
            Assert.Equal(uint.MaxValue, SavedQueryType.CheckStatusChanged(mask, offline, CheckState.Checked));
            // Checked sets the bit, so from 0 the result is exactly that type's mask.
            Assert.Equal(main.Mask, SavedQueryType.CheckStatusChanged(0, main, CheckState.Checked));
            // Distinct masks mean each type owns its own bit.
            Assert.NotEqual(main.Mask, offline.Mask);

            CheckedListBox list = new CheckedListBox();
            SavedQueryType.LoadList(list, main.Mask | offline.Mask);
            Assert.Equal(new[] { "Main Application View", "Offline Filters" }, Texts(list.CheckedItems));
            // A query type with no entry gives null.
            Assert.Null(SavedQueryType.FromQueryType(3));
        }

        [Fact]
        public void ShowViewWritesTheViewTheFetchOrTheProperties()
        {
            Source("[Sales] Bob Seller", "[Main Application View] Big Deals (Inactive)");
            ComboBox kind = TestSession.Find<ComboBox>(_form, "cbShowType");

            TestSession.Click(_form, "btnShowQuery");
            Assert.Contains("<name>Big Deals</name>", Output);
            Assert.Contains("<returnedtypecode>opportunity</returnedtypecode>", Output);

            // Index 1 writes the fetch XML indented by two spaces.
            kind.SelectedIndex = 1;
            TestSession.Click(_form, "btnShowQuery");
            Assert.StartsWith("<fetch mapping=\"logical\">\n  <entity name=\"opportunity\">", Output);

            kind.SelectedIndex = 2;
            TestSession.Click(_form, "btnShowQuery");
            // Index 2 writes one "Key: value" line per property, followed by a blank line.
            Assert.Equal("Name: Big Deals\nType: Main Application View\nStatus: Inactive\nEntity: opportunity\nDescription: Opportunities over a million\nOwner: Bob Seller\n\n", Output);
        }

        /// <summary>
        /// onExisting 1 skips, 2 overwrites and 3 creates a "Copy of" view. At 0 the form asks, and
        /// Yes overwrites, No creates a copy and Cancel skips. The first "Yes" confirms the clone
        /// itself.
        /// </summary>
        [Theory]
        [InlineData(1, null, "My Open Accounts", "skipped")]
        [InlineData(2, null, "My Open Accounts", "overwritten")]
        [InlineData(3, null, "Copy of My Open Accounts|My Open Accounts", "created")]
        [InlineData(0, "Yes", "My Open Accounts", "overwritten")]
        [InlineData(0, "No", "Copy of My Open Accounts|My Open Accounts", "created")]
        [InlineData(0, "Cancel", "My Open Accounts", "skipped")]
        public void CloneCreatesEachViewForEachUserAndFollowsOnExisting(int onExisting, string answer, string bobsViews, string bobsAction)
        {
            // Both fetches are read before cloning, so the tests can tell whether Bob's view was
            // replaced.
            string adminFetch = ViewsOf("Ann Admin").Single(q => q.name == "My Open Accounts").fetchxml;
            string bobsFetch = ViewsOf("Bob Seller").Single(q => q.name == "My Open Accounts").fetchxml;
            Source("[Fabrikam] Ann Admin", "[Main Application View] My Open Accounts (Active)");
            TestSession.Select(ToUsers, "[Sales] Bob Seller", "[Sales] Gina Sales");
            TestSession.Find<ComboBox>(_form, "cbOnExisting").SelectedIndex = onExisting;

            Action<Form>[] answers = answer == null ? new[] { Dialogs.Press("Yes") } : new[] { Dialogs.Press("Yes"), Dialogs.Press(answer) };
            Dialogs.Answering(() => TestSession.Click(_form, "btnCloneView"), answers);

            // Only Bob's account views of query type 0 are compared, which leaves out his other
            // views.
            userquery[] bob = ViewsOf("Bob Seller").Where(q => q.returnedtypecode == "account" && q.querytype.Value == 0).ToArray();
            Assert.Equal(bobsViews.Split('|'), bob.Select(q => q.name));
            Assert.Equal(bobsAction == "overwritten" ? adminFetch : bobsFetch, bob.Single(q => q.name == "My Open Accounts").fetchxml);
            // Every view Bob ends with, a copy included, has the same owner as his first view.
            Assert.All(bob, q => Assert.Equal(ViewsOf("Bob Seller")[0].ownerid.Value, q.ownerid.Value));
            // Gina has no view of that name, so hers is always created. For onExisting 2: "1
            // created, 1 overwritten, 0 skipped"; for 3: "2 created, 0 overwritten, 0 skipped".
            Assert.Contains("1 views copied to 2 users: " + (bobsAction == "created" ? 2 : 1) + " created, " + (bobsAction == "overwritten" ? 1 : 0)
                + " overwritten, " + (bobsAction == "skipped" ? 1 : 0) + " skipped.", Output);

            TestSession.Select(FromUser, "[Sales] Gina Sales");
            Assert.Equal(new[] { "[Main Application View] My Open Accounts (Active)" }, Texts(Views.Items));
            // Gina's new view carries the admin's definition unchanged.
            Assert.Equal(adminFetch, ViewsOf("Gina Sales").Single().fetchxml);
            Assert.Equal(Guid.Empty, _svc.CrmAuthenticationTokenValue.CallerId);
        }

        [Fact]
        public void CompareListsTheViewsOnlyOneUserHasAndThoseThatDiffer()
        {
            TestSession.Select(FromUser, "[Fabrikam] Ann Admin");
            TestSession.Select(ToUsers, "[Sales] Bob Seller", "[Sales West] Carol West");

            // Each destination user gets a block with three headed sections: views only the source
            // has, views only the destination has, and views with the same label but different
            // definitions.
            TestSession.Click(_form, "btnCompareUsers");

            Assert.Contains("Comparing \"Ann Admin\" with \"Bob Seller\":\n  Only \"Ann Admin\" has:\n    [Main Application View] Hot Leads (Active)\n"
                + "    [Main Application View] Old Contacts (Inactive)\n    [Outlook Filters] Outlook Contacts (Active)\n"
                + "  Only \"Bob Seller\" has:\n    [Main Application View] Big Deals (Inactive)\n"
                + "  Different definitions:\n    [Main Application View] My Open Accounts (Active)\n", Output);
            Assert.Contains("Comparing \"Ann Admin\" with \"Carol West\":\n", Output);
            // Headings are written even when a section is empty, and each block ends with a blank
            // line.
            Assert.Contains("  Only \"Carol West\" has:\n  Different definitions:\n\n", Output);
        }

        [Fact]
        public void ActivateAndDeactivateSetTheDestinationUsersViewsOfThoseNames()
        {
            Source("[Fabrikam] Ann Admin", "[Offline Filters] Offline Accounts (Active)");
            TestSession.Select(ToUsers, "[Sales] Bob Seller", "[Sales] Gina Sales");

            // Activation acts on the destination users' views that share the selected view's name,
            // not on the source user's view.
            Dialogs.Answering(() => TestSession.Click(_form, "btnActivate"), Dialogs.Press("Yes"));
            Assert.Equal(UserQueryState.Active, ViewsOf("Bob Seller").Single(q => q.name == "Offline Accounts").statecode.Value);
            // The count is one, since only Bob's view is counted as activated here.
            Assert.Contains("1 views activated.", Output);

            Source("[Fabrikam] Ann Admin", "[Offline Filters] Offline Accounts (Active)");
            TestSession.Select(ToUsers, "[Sales] Bob Seller");
            // Answering No changes nothing.
            Dialogs.Answering(() => TestSession.Click(_form, "btnDeactivate"), Dialogs.Press("No"));
            Assert.Equal(UserQueryState.Active, ViewsOf("Bob Seller").Single(q => q.name == "Offline Accounts").statecode.Value);
            Dialogs.Answering(() => TestSession.Click(_form, "btnDeactivate"), Dialogs.Press("Yes"));
            Assert.Equal(UserQueryState.Inactive, ViewsOf("Bob Seller").Single(q => q.name == "Offline Accounts").statecode.Value);
            // The source user's own view keeps its state.
            Assert.Equal(UserQueryState.Active, ViewsOf("Ann Admin").Single(q => q.name == "Offline Accounts").statecode.Value);

            // The service sends a change again after it was reverted, not the first one's answer.
            Guid annsView = ViewsOf("Ann Admin").Single(q => q.name == "Offline Accounts").userqueryid.Value;
            foreach (UserQueryState state in new[] { UserQueryState.Inactive, UserQueryState.Active, UserQueryState.Inactive })
            {
                // The third request equals the first. The final read shows Inactive, so that
                // request reached the server rather than getting the earlier answer back.
                _svc.Execute(new SetStateUserQueryRequest { EntityId = annsView, UserQueryState = state, UserQueryStatus = -1 });
            }
            Assert.Equal(UserQueryState.Inactive, ViewsOf("Ann Admin").Single(q => q.name == "Offline Accounts").statecode.Value);
        }

        [Fact]
        public void TheViewsMenuActivatesDeactivatesRenamesAndDeletesTheSourceUsersViews()
        {
            Source("[Sales] Bob Seller", "[Main Application View] Big Deals (Inactive)", "[Main Application View] My Open Accounts (Active)");
            // The menu acts on the source user's selected views and refreshes the list with the
            // new states.
            Menu("activateToolStripMenuItem", Dialogs.Press("Yes"));
            Assert.Equal(new[] { "[Main Application View] Big Deals (Active)", "[Main Application View] My Open Accounts (Active)",
                "[Offline Filters] Offline Accounts (Inactive)" }, Texts(Views.Items));

            TestSession.Select(Views, "[Main Application View] Big Deals (Active)");
            Menu("deactivateToolStripMenuItem", Dialogs.Press("Yes"));
            Assert.Contains("[Main Application View] Big Deals (Inactive)", Texts(Views.Items));

            TestSession.Select(Views, "[Main Application View] Big Deals (Inactive)");
            Menu("renameViewToolStripMenuItem", dialog => { TestSession.Find<TextBox>(dialog, "txtName").Text = ""; Dialogs.Press("OK")(dialog); });
            Menu("renameViewToolStripMenuItem", dialog => { TestSession.Find<TextBox>(dialog, "txtName").Text = "Huge Deals"; Dialogs.Press("Cancel")(dialog); });
            Assert.Contains("[Main Application View] Big Deals (Inactive)", Texts(Views.Items));
            Menu("renameViewToolStripMenuItem", dialog => { TestSession.Find<TextBox>(dialog, "txtName").Text = "Huge Deals"; Dialogs.Press("OK")(dialog); });
            Assert.Contains("[Main Application View] Huge Deals (Inactive)", Texts(Views.Items));

            TestSession.Select(Views, "[Main Application View] Huge Deals (Inactive)", "[Offline Filters] Offline Accounts (Inactive)");
            // Both selected views are deleted, from the list and from the server.
            Menu("deleteToolStripMenuItem", Dialogs.Press("Yes"));
            Assert.Equal(new[] { "[Main Application View] My Open Accounts (Active)" }, Texts(Views.Items));
            Assert.Equal(new[] { "My Open Accounts" }, ViewsOf("Bob Seller").Select(q => q.name));
        }
    }
}

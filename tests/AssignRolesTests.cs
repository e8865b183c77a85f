/*
 * Drives the assign-roles tool through its controls, the way a user would, and checks three
 * things: the list boxes, the output text box and the roles the server holds afterwards. Each test
 * signs in, opens the tool from the main window and loads the lists with GetUsersRoles before it
 * selects anything. Modal dialogs are answered in the order they appear by the handlers given to
 * Dialogs.Answering. The tests check server state only through RolesOf, which first empties the
 * caching service, so a role the form changed is read from the server rather than from a cached
 * answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CRMAdminDashboard.CrmSvc;
using Xunit;

namespace CRMAdminDashboard.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh sign-in and a
    /// fresh form. Dispose closes the main window afterwards.
    /// </summary>
    public class AssignRolesTests : IDisposable
    {
        private readonly FormLogin _main;
        private readonly FormAssignRoles _form;
        /// <summary>
        /// Reads and changes server data directly, without going through the form. RolesOf uses it
        /// to check results, and the last test uses it to delete a role behind the form's back.
        /// </summary>
        private readonly CachingCrmService _svc;

        public AssignRolesTests()
        {
            _main = TestSession.SignInMainWindow();
            _form = TestSession.OpenTool<FormAssignRoles>(_main, "btnAssignRoles");
            _svc = TestSession.SignIn().SvcHandle;
        }

        public void Dispose()
        {
            _main.Close();
        }

        private ListBox Users { get { return TestSession.Find<ListBox>(_form, "lstUsers"); } }
        private ListBox Roles { get { return TestSession.Find<ListBox>(_form, "lstRoles"); } }
        private string Output { get { return TestSession.Find<TextBox>(_form, "txtOutput").Text; } }

        /// <summary>
        /// Clicks the load button and answers the unit-choice dialog with the given unit names.
        /// With no names, the first test shows that users of every unit are listed and no filter
        /// applies.
        /// </summary>
        private void GetUsersRoles(params string[] units)
        {
            Dialogs.Answering(() => TestSession.Click(_form, "btnGetUsersRoles"), TestSession.ChooseUnits(units));
        }

        /// <summary>
        /// Keeps the list's order, so assertions on its result also check how the form sorts its
        /// items.
        /// </summary>
        private static string[] Texts(System.Collections.IEnumerable items)
        {
            return items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>The names of the roles a user holds now, as the server has them.</summary>
        private string[] RolesOf(string fullName)
        {
            // Without this, the service could return roles it read before the form's last add or
            // remove, and a removal would look as if it had not happened.
            _svc.InvalidateCache();
            // Single fails the test if no user, or more than one, has this full name.
            SystemUser user = SystemUser.GetAllUsers(_svc, SystemUser.SystemUserColumnSet).Values.Single(u => u.FullName == fullName);
            // Returns names only, with no unit prefix, sorted so that the order the server returns
            // them in does not matter.
            return user.GetRoles(_svc, SystemRole.SystemRoleColumnSet).Values.Select(r => r.Name).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// Index 1 switches the select buttons from union to intersection; each test checks the
        /// union before it calls this.
        /// </summary>
        private void SelectMode(int mode)
        {
            TestSession.Find<ComboBox>(_form, "cbSelectMode").SelectedIndex = mode;
        }

        [Fact]
        public void GetUsersAndRolesListsTheEnabledUsersOfTheChosenUnits()
        {
            GetUsersRoles();
            // The users are sorted by the "[unit] name" text shown in the list.
            Assert.Equal(new[] { "[Fabrikam] Ann Admin", "[Marketing] Erin Market", "[Sales West] Carol West", "[Sales] Bob Seller",
                "[Sales] Gina Sales", "[Support] Dave Helper" }, Texts(Users.Items));
            // The roles list shows one entry per role name, so five entries, not one for each
            // unit's copy.
            Assert.Equal(5, Roles.Items.Count);

            GetUsersRoles("Sales");
            Assert.Equal(new[] { "[Sales] Bob Seller", "[Sales] Gina Sales" }, Texts(Users.Items));
            // The role count stays at 5 under the filter, so the unit filter narrows the users
            // only, not the roles.
            Assert.Equal(5, Roles.Items.Count);
            Assert.Equal("Warning! BU Filter ON (Sales)", TestSession.Find<Label>(_form, "lblWarning").Text);
        }

        [Fact]
        public void SaveUsersWritesEachUserOfTheFilterWithItsRoles()
        {
            GetUsersRoles("Sales");
            string path = TestSession.TempFile(".xml");

            // The Save As dialog is answered with a temporary path, which is then read back as
            // XML.
            Dialogs.Answering(() => TestSession.Click(_form, "btnDumpUsers"), Dialogs.SaveAs(path));

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            Assert.Equal(new[] { "Bob Seller", "Gina Sales" }, doc.SelectNodes("/ArrayOfSerializableUser/SerializableUser/fullname").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(n => n));
            // Bob's entry carries the roles he holds, nested under Roles.
            Assert.Equal(new[] { "Sales Manager", "Salesperson" }, doc.SelectNodes("//SerializableUser[fullname='Bob Seller']/Roles/SerializableRole/name").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(n => n));
        }

        [Fact]
        public void SaveRolesWritesTheRolesThatUsersHoldInTheFilter()
        {
            GetUsersRoles();
            string all = TestSession.TempFile(".xml");
            Dialogs.Answering(() => TestSession.Click(_form, "btnDumpRoles"), Dialogs.SaveAs(all));
            XmlDocument doc = new XmlDocument();
            doc.Load(all);
            // There are 7 entries against 5 in the list because the dump has one entry per unit
            // copy of each held role. For example, Salesperson counts once for Sales and once for
            // each other unit whose users hold it.
            Assert.Equal(7, doc.SelectNodes("/ArrayOfSerializableRole/SerializableRole").Count);
            Assert.Equal(new[] { "Bob Seller", "Gina Sales" }, doc.SelectNodes("//SerializableRole[name='Salesperson'][businessunitid/name='Sales']/Users/SerializableUser/fullname").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(n => n));

            GetUsersRoles("Sales");
            string sales = TestSession.TempFile(".xml");
            Dialogs.Answering(() => TestSession.Click(_form, "btnDumpRoles"), Dialogs.SaveAs(sales));
            doc.Load(sales);
            // Under the Sales filter, only the roles held by Bob and Gina remain.
            Assert.Equal(new[] { "Sales Manager", "Salesperson" }, doc.SelectNodes("/ArrayOfSerializableRole/SerializableRole/name").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(n => n));
        }

        [Fact]
        public void SelectRolesByUsersTakesTheUnionOrTheIntersection()
        {
            GetUsersRoles();
            TestSession.Select(Users, "[Sales] Bob Seller", "[Marketing] Erin Market");

            TestSession.Click(_form, "btnSelectRolesByUsers");
            // Bob holds Sales Manager and Salesperson, and Erin holds Marketing Professional and
            // Salesperson. The union is those three names, selected in the list's shared entries.
            Assert.Equal(new[] { "[Fabrikam] Marketing Professional", "[Fabrikam] Sales Manager", "[Fabrikam] Salesperson" }, Texts(Roles.SelectedItems));

            SelectMode(1);
            TestSession.Click(_form, "btnSelectRolesByUsers");
            // Salesperson is the only role both users hold.
            Assert.Equal(new[] { "[Fabrikam] Salesperson" }, Texts(Roles.SelectedItems));
        }

        [Fact]
        public void SelectUsersByRolesTakesTheUnionOrTheIntersection()
        {
            GetUsersRoles();
            TestSession.Select(Roles, "[Fabrikam] Salesperson", "[Fabrikam] Sales Manager");

            TestSession.Click(_form, "btnSelectUsersByRoles");
            // The union picks every user holding either role; Dave and Ann hold neither.
            Assert.Equal(new[] { "[Marketing] Erin Market", "[Sales West] Carol West", "[Sales] Bob Seller", "[Sales] Gina Sales" }, Texts(Users.SelectedItems));

            SelectMode(1);
            TestSession.Click(_form, "btnSelectUsersByRoles");
            // Only Bob holds both roles.
            Assert.Equal(new[] { "[Sales] Bob Seller" }, Texts(Users.SelectedItems));
        }

        [Fact]
        public void AddRolesAssignsTheCopyOfEachUsersUnitAndRefusesARoleOutsideIt()
        {
            // This role exists only in the Sales West unit. That makes it the role that no Sales
            // user can be given, which is used below, and it puts an entry with a Sales West
            // prefix in the roles list.
            TestSession.CreateRole(_svc, "West Closer", "Sales West", "prvReadLead", PrivilegeDepth.Basic);
            GetUsersRoles();
            TestSession.Select(Users, "[Sales] Bob Seller", "[Support] Dave Helper");
            TestSession.Select(Roles, "[Fabrikam] Marketing Professional", "[Fabrikam] Salesperson");

            // There are 2 users and 2 roles, so 4 pairs. Bob already holds Salesperson, which
            // gives 3 additions. Each message names the copy of the role in the user's own unit.
            Dialogs.Answering(() => TestSession.Click(_form, "btnAddRoles"), Dialogs.Press("Yes"));

            Assert.Contains("User \"Bob Seller\" already owns role \"[Sales] Salesperson\".", Output);
            Assert.Contains("Role \"[Support] Marketing Professional\" assigned to user \"Dave Helper\".", Output);
            Assert.Contains("2 users selected, 2 roles selected, 3 roles added.", Output);
            Assert.Equal(new[] { "Customer Service Representative", "Marketing Professional", "Salesperson" }, RolesOf("Dave Helper"));

            TestSession.Select(Users, "[Sales] Gina Sales");
            TestSession.Select(Roles, "[Sales West] West Closer");
            string title = null;
            // The handler records the dialog's title before pressing OK, so the test can tell that
            // it was the refusal dialog.
            Dialogs.Answering(() => TestSession.Click(_form, "btnAddRoles"), dialog => { title = dialog.Text; Dialogs.Press("OK")(dialog); });
            Assert.Equal("Role Outside the User's Business Unit", title);
            // The refusal leaves Gina's roles unchanged on the server.
            Assert.Equal(new[] { "Salesperson" }, RolesOf("Gina Sales"));
        }

        [Fact]
        public void TheNextActionSeesTheRolesJustAddedOrRemovedWithoutGetUsersAndRoles()
        {
            GetUsersRoles();
            TestSession.Select(Users, "[Sales] Gina Sales");
            TestSession.Select(Roles, "[Fabrikam] Marketing Professional");
            Dialogs.Answering(() => TestSession.Click(_form, "btnAddRoles"), Dialogs.Press("Yes"));

            // No reload happens between the add and this click, so the form must update its own
            // record of Gina's roles after adding.
            TestSession.Click(_form, "btnSelectRolesByUsers");
            Assert.Equal(new[] { "[Fabrikam] Marketing Professional", "[Fabrikam] Salesperson" }, Texts(Roles.SelectedItems));

            TestSession.Select(Roles, "[Fabrikam] Marketing Professional");
            // Gina and Marketing Professional are still selected from the steps above.
            Dialogs.Answering(() => TestSession.Click(_form, "btnRemoveRoles"), Dialogs.Press("Yes"));
            Assert.Equal(new[] { "Salesperson" }, RolesOf("Gina Sales"));

            // This add succeeds rather than reporting that the role is already owned, which shows
            // that the form dropped the removed role from its record.
            Dialogs.Answering(() => TestSession.Click(_form, "btnAddRoles"), Dialogs.Press("Yes"));
            Assert.Equal(new[] { "Marketing Professional", "Salesperson" }, RolesOf("Gina Sales"));
        }

        [Fact]
        public void RemoveRolesRefusesTheSignedInUserAndAsksBeforeALastRole()
        {
            GetUsersRoles();
            TestSession.Select(Users, "[Fabrikam] Ann Admin", "[Sales] Bob Seller");
            TestSession.Select(Roles, "[Fabrikam] Sales Manager");
            // Ann is the signed-in user. The refusal, answered with OK, stops the whole command,
            // so Bob keeps the role even though he was selected too.
            Dialogs.Answering(() => TestSession.Click(_form, "btnRemoveRoles"), Dialogs.Press("OK"));
            Assert.Equal(new[] { "Sales Manager", "Salesperson" }, RolesOf("Bob Seller"));

            TestSession.Select(Users, "[Sales] Bob Seller");
            // Yes answers the confirmation, and Bob still has another role, so nothing further is
            // asked.
            Dialogs.Answering(() => TestSession.Click(_form, "btnRemoveRoles"), Dialogs.Press("Yes"));
            Assert.Equal(new[] { "Salesperson" }, RolesOf("Bob Seller"));
            Assert.Contains("Role \"[Sales] Sales Manager\" removed from user \"Bob Seller\".", Output);

            TestSession.Select(Users, "[Support] Dave Helper", "[Sales] Gina Sales");
            TestSession.Select(Roles, "[Fabrikam] Customer Service Representative", "[Fabrikam] Salesperson");
            // Each is asked before losing an only role, Gina first as the list sorts: Yes removes
            // hers, No keeps Dave's.
            Dialogs.Answering(() => TestSession.Click(_form, "btnRemoveRoles"), Dialogs.Press("Yes"), Dialogs.Press("Yes"), Dialogs.Press("No"));
            Assert.Equal(new[] { "Customer Service Representative" }, RolesOf("Dave Helper"));
            Assert.Empty(RolesOf("Gina Sales"));

            TestSession.Select(Users, "[Support] Dave Helper");
            // Yes confirms the command, and Cancel answers the question about Dave's only role.
            // This aborts the command and keeps his role.
            Dialogs.Answering(() => TestSession.Click(_form, "btnRemoveRoles"), Dialogs.Press("Yes"), Dialogs.Press("Cancel"));
            Assert.Contains("Operation aborted.", Output);
            Assert.Equal(new[] { "Customer Service Representative" }, RolesOf("Dave Helper"));

            // Cancelled after Bob lost his last role: the next Add must see that he no longer
            // holds it, and not the answer read before the removal.
            TestSession.Select(Users, "[Sales] Bob Seller", "[Support] Dave Helper");
            // Answers come in list order: Yes confirms, Yes lets Bob lose his only role, and
            // Cancel then stops at Dave. Bob's removal stands.
            Dialogs.Answering(() => TestSession.Click(_form, "btnRemoveRoles"), Dialogs.Press("Yes"), Dialogs.Press("Yes"), Dialogs.Press("Cancel"));
            Assert.Empty(RolesOf("Bob Seller"));
            TestSession.Select(Users, "[Sales] Bob Seller");
            TestSession.Select(Roles, "[Fabrikam] Salesperson");
            Dialogs.Answering(() => TestSession.Click(_form, "btnAddRoles"), Dialogs.Press("Yes"));
            Assert.Equal(new[] { "Salesperson" }, RolesOf("Bob Seller"));
        }

        [Fact]
        public void MakeLikeGivesTheTemplateUsersRolesAndRefusesTheSignedInUserAndTheTemplate()
        {
            GetUsersRoles();
            // Builds a handler for the template dialog. It selects the user with the given full
            // name in that dialog's list and presses OK.
            Func<string, Action<Form>> choose = template => dialog =>
            {
                ListBox users = TestSession.Find<ListBox>(dialog, "lstUsers");
                users.SelectedItem = users.Items.Cast<SystemUser>().Single(u => u.FullName == template);
                Dialogs.Press("OK")(dialog);
            };
            Action<Form> chooseBob = choose("Bob Seller");

            TestSession.Select(Users, "[Fabrikam] Ann Admin");
            // Ann alone is refused as the signed-in user, and only an OK dialog appears.
            Dialogs.Answering(() => TestSession.Click(_form, "btnMakeLike"), Dialogs.Press("OK"));
            TestSession.Select(Users, "[Sales] Bob Seller", "[Support] Dave Helper");
            // Bob is both a target and the template. After the template is chosen, the refusal
            // dialog is answered with OK, and no one's roles change.
            Dialogs.Answering(() => TestSession.Click(_form, "btnMakeLike"), chooseBob, Dialogs.Press("OK"));
            Assert.Equal(new[] { "System Administrator" }, RolesOf("Ann Admin"));
            Assert.Equal(new[] { "Customer Service Representative" }, RolesOf("Dave Helper"));

            TestSession.Select(Users, "[Support] Dave Helper");
            Dialogs.Answering(() => TestSession.Click(_form, "btnMakeLike"), chooseBob, Dialogs.Press("Yes"));

            // Dave's former role is gone, so make-like replaces his roles with the template's
            // rather than adding to them. Bob, the template, keeps his roles.
            Assert.Equal(new[] { "Sales Manager", "Salesperson" }, RolesOf("Dave Helper"));
            Assert.Equal(new[] { "Sales Manager", "Salesperson" }, RolesOf("Bob Seller"));

            // A template role that can't be given stops the command before any role is taken.
            SystemUser dave = Users.Items.Cast<SystemUser>().Single(u => u.FullName == "Dave Helper");
            // Deletes the Support unit's copy of Marketing Professional on the server, while the
            // form still lists it.
            _svc.Delete("role", Roles.Items.Cast<SystemRole>().Single(r => r.Name == "Marketing Professional").FindRoleByBU(dave.BusinessUnitId).Id);
            // Erin, the template, holds Marketing Professional, which no longer exists in Dave's
            // unit. The error shows in the output, and Dave keeps all his roles.
            Dialogs.Answering(() => TestSession.Click(_form, "btnMakeLike"), choose("Erin Market"), Dialogs.Press("Yes"));
            Assert.Contains("Does Not Exist", Output);
            Assert.Equal(new[] { "Sales Manager", "Salesperson" }, RolesOf("Dave Helper"));
        }
    }
}

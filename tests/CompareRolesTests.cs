/*
 * Tests the role-comparison tool end to end by driving it the way a user would. Each test signs in
 * the main window, opens the compare form through its button, clicks named controls and answers
 * the dialogs they raise in order. It then checks the list boxes, the output text, saved files or
 * the main window's log. A second service handle lets tests create roles directly and read back
 * what the server holds, invalidating its cache first so that changes made through the form are
 * seen. Roles are shown as "[unit] name" throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CRMAdminDashboard.CrmSvc;
using Xunit;

namespace CRMAdminDashboard.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test method, so the constructor's sign-in and form
    /// opening run before each test and Dispose runs after it.
    /// </summary>
    public class CompareRolesTests : IDisposable
    {
        private readonly FormLogin _main;
        private readonly FormCompareRoles _form;
        /// <summary>
        /// Comes from its own TestSession.SignIn call, not from the form, so tests can create roles
        /// and query privileges without the UI.
        /// </summary>
        private readonly CachingCrmService _svc;

        public CompareRolesTests()
        {
            // The main window must be signed in before the tool is opened, because its tool
            // buttons are disabled while logged out.
            _main = TestSession.SignInMainWindow();
            _form = TestSession.OpenTool<FormCompareRoles>(_main, "btnCompareRoles");
            _svc = TestSession.SignIn().SvcHandle;
        }

        public void Dispose()
        {
            _main.Close();
        }

        /// <summary>
        /// These look the control up on every access, so they always reflect the form's current
        /// state after a click.
        /// </summary>
        private ListBox Left { get { return TestSession.Find<ListBox>(_form, "lstLeft"); } }
        private ListBox Right { get { return TestSession.Find<ListBox>(_form, "lstRight"); } }
        /// <summary>
        /// Line breaks are folded to "\n" so expected output can be written with "\n" alone.
        /// </summary>
        private string Output { get { string o = TestSession.Find<TextBox>(_form, "txtOutput").Text.Replace("\r\n", "\n"); return o; } }

        private void GetRoles(params string[] units)
        {
            // Clicking Get Roles raises a unit chooser that ChooseUnits answers; with no units
            // given the list is unfiltered and the warning label stays empty.
            Dialogs.Answering(() => TestSession.Click(_form, "btnGetRoles"), TestSession.ChooseUnits(units));
        }

        /// <summary>The privileges of a role as the server holds them, by name.</summary>
        private Dictionary<string, PrivilegeDepth> PrivilegesOf(string roleName, string unit)
        {
            // The caching service would otherwise answer the role and privilege queries from
            // results fetched before the form changed anything.
            _svc.InvalidateCache();
            RoleUserHierarchy hierarchy = new RoleUserHierarchy(_svc);
            // Single throws unless exactly one role of that name exists in that unit, so a missing
            // or duplicated role fails the test here.
            SystemRole role = hierarchy.AllRoles.Values.Single(r => r.Name == roleName && r.BusinessUnitName == unit);
            // Maps each privilege's Guid to its prv name so the result can be keyed by name; a
            // privilege the server returns that is absent from this map makes the lookup below
            // throw.
            Dictionary<Guid, string> names = new HelperCompareRoles(_svc).AllPrivilegesByGuid.Values.ToDictionary(p => p.Id, p => p.PrivilegeName);
            RetrieveRolePrivilegesRoleResponse rsp = (RetrieveRolePrivilegesRoleResponse)_svc.Execute(new RetrieveRolePrivilegesRoleRequest { RoleId = role.Id });
            return rsp.RolePrivileges.ToDictionary(p => names[p.PrivilegeId], p => p.Depth);
        }

        /// <summary>
        /// Builds a handler for the new-role dialog: it picks the unit by name, types the role name
        /// and presses OK. Single throws if the unit is not offered.
        /// </summary>
        private static Action<Form> NewRole(string unit, string name)
        {
            return dialog =>
            {
                ComboBox units = TestSession.Find<ComboBox>(dialog, "cbBusinessUnit");
                units.SelectedItem = units.Items.Cast<BusinessUnit>().Single(bu => bu.Name == unit);
                TestSession.Find<TextBox>(dialog, "txtRoleName").Text = name;
                Dialogs.Press("OK")(dialog);
            };
        }

        [Fact]
        public void GetAllRolesListsRootRolesOrTheRolesOfTheChosenUnits()
        {
            // The extra role exists so the filters below have something to include or leave out.
            TestSession.CreateRole(_svc, "West Closer", "Sales West", "prvReadLead", PrivilegeDepth.Basic);

            GetRoles();
            // A role made in a unit below the root has no parent, so it is a root role of its own.
            Assert.Equal(new[] { "[Fabrikam] Customer Service Representative", "[Fabrikam] Marketing Professional",
                "[Fabrikam] Sales Manager", "[Fabrikam] Salesperson", "[Fabrikam] System Administrator", "[Sales West] West Closer" },
                Left.Items.Cast<object>().Select(r => r.ToString()));
            // The right list always offers the same roles as the left.
            Assert.Equal(Left.Items.Count, Right.Items.Count);
            Assert.Equal("", TestSession.Find<Label>(_form, "lblWarning").Text ?? "");

            // Filtering by Sales West still gives six roles: it adds West Closer alongside the
            // root roles. The warning label and the Save button's text both show that a filter is
            // on.
            GetRoles("Sales West");
            Assert.Contains("[Sales West] West Closer", Left.Items.Cast<object>().Select(r => r.ToString()));
            Assert.Equal(6, Left.Items.Count);
            Assert.Equal("Warning! BU Filter ON (Sales West)", TestSession.Find<Label>(_form, "lblWarning").Text);
            Assert.Contains("Filtered", TestSession.Find<Button>(_form, "btnDumpRoles").Text);

            // West Closer is left out once the filter moves to Support.
            GetRoles("Support");
            string[] support = Left.Items.Cast<object>().Select(r => r.ToString()).ToArray();
            Assert.DoesNotContain("[Sales West] West Closer", support);

            // OK with no unit checked leaves the dialog open; Cancel then keeps the filter.
            Dialogs.Answering(() => TestSession.Click(_form, "btnGetRoles"), dialog =>
            {
                CheckedListBox units = TestSession.Find<CheckedListBox>(dialog, "chkBUs");
                // Unchecks every unit by index so the dialog is confirmed with an empty choice.
                for (int i = 0; i < units.Items.Count; i++)
                {
                    units.SetItemChecked(i, false);
                }
                Dialogs.Press("OK")(dialog);
            }, Dialogs.Press("Cancel"));
            Assert.Equal("Warning! BU Filter ON (Support)", TestSession.Find<Label>(_form, "lblWarning").Text);
            // The chooser reopens with the current filter checked, so pressing OK unchanged gives
            // the same Support list again.
            Dialogs.Answering(() => TestSession.Click(_form, "btnGetRoles"), Dialogs.Press("OK"));
            Assert.Equal(support, Left.Items.Cast<object>().Select(r => r.ToString()));
        }

        [Fact]
        public void SaveRolesWritesEachRoleOfTheFilterWithPrivilegesAndUsers()
        {
            GetRoles();
            // The Save As answer writes to this temporary path, which the test then loads as XML.
            string path = TestSession.TempFile(".xml");

            Dialogs.Answering(() => TestSession.Click(_form, "btnDumpRoles"), Dialogs.SaveAs(path));

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // With no filter and no extra role in this test there are five root roles, each
            // written as one SerializableRole element.
            Assert.Equal(5, doc.SelectNodes("/ArrayOfSerializableRole/SerializableRole").Count);
            XmlNode admin = doc.SelectSingleNode("//SerializableRole[name='System Administrator']");
            // Each privilege of a role is saved as a RoleDiff element, and its users are nested
            // alongside by full name.
            Assert.Equal(32, admin.SelectNodes("Privileges/RoleDiff").Count);
            Assert.Equal("Ann Admin", admin.SelectSingleNode("Users/SerializableUser/fullname").InnerText);
            Assert.Contains("File [" + path + "] saved successfully.", TestSession.Log(_main));
        }

        [Fact]
        public void CancellingTheSaveDialogLogsNoSavedLine()
        {
            GetRoles();

            // Cancelling the Save As dialog must not write a file or the success line.
            Dialogs.Answering(() => TestSession.Click(_form, "btnDumpRoles"), Dialogs.Press("Cancel"));

            Assert.DoesNotContain("saved successfully", TestSession.Log(_main));
        }

        [Fact]
        public void CompareMergesEachSideAndListsDepthDifferencesFirstInEachOutput()
        {
            GetRoles();
            // The two left roles are merged into one set and compared with the single right role.
            TestSession.Select(Left, "[Fabrikam] Salesperson", "[Fabrikam] Sales Manager");
            TestSession.Select(Right, "[Fabrikam] Marketing Professional");

            TestSession.Click(_form, "btnCompare");
            string text = Output;
            // The output names each left role, and every role after the first is marked with a
            // "+".
            Assert.Contains("      LEFT : [Fabrikam] Sales Manager\n    + LEFT : [Fabrikam] Salesperson\n", text);
            Assert.Contains(" Privilege\n", text);
            // Rows with a depth difference come first, left column then right. The CSV row for
            // Account - Read spells the same pair as Organization and Business Unit. The
            // single-depth rows that follow are the privileges on one side only.
            Assert.Contains("-\n  4O    2B Account - Read\n  1U       Account - Append\n  3P       Account - Create\n", text);
            // 1 depth difference + 10 left-only + 3 right-only = 14 differences, the same count
            // the CSV and XML exports below give.
            Assert.Contains("Differences in depth: 1\n    In left set only: 10\n   In right set only: 3\n", text);
            // Lead - Read is Deep on both sides once the left roles are merged at their broadest.
            Assert.DoesNotContain("Lead - Read", text);

            // Index 1 sends the comparison to a CSV file through Save As instead of the text box.
            TestSession.Find<ComboBox>(_form, "cbCompareMode").SelectedIndex = 1;
            string csv = TestSession.TempFile(".csv");
            Dialogs.Answering(() => TestSession.Click(_form, "btnCompare"), Dialogs.SaveAs(csv));
            string[] rows = File.ReadAllLines(csv);
            // 15 rows is one header plus the 14 differences counted above.
            Assert.Equal(15, rows.Length);
            Assert.Equal("Left Privilege,Right Privilege,Privilege Name,Privilege Name Long", rows[0]);
            Assert.Equal("Organization,Business Unit,prvReadAccount,Account - Read", rows[1]);
            // After the depth difference in row 1, the remaining rows are in ordinal order of the
            // long privilege name.
            Assert.Equal(rows.Skip(2).OrderBy(r => r.Split(',')[3], StringComparer.Ordinal), rows.Skip(2));

            // Index 2 exports the comparison as XML holding both role lists and the 14 RoleDiff
            // elements.
            TestSession.Find<ComboBox>(_form, "cbCompareMode").SelectedIndex = 2;
            string xml = TestSession.TempFile(".xml");
            Dialogs.Answering(() => TestSession.Click(_form, "btnCompare"), Dialogs.SaveAs(xml));
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            Assert.Equal(2, doc.SelectNodes("/RoleDiffCollection/LeftRoles/string").Count);
            Assert.Equal(1, doc.SelectNodes("/RoleDiffCollection/RightRoles/string").Count);
            Assert.Equal(14, doc.SelectNodes("/RoleDiffCollection/RoleDifferences/RoleDiff").Count);
        }

        [Fact]
        public void ShowPrivilegesListsTheLeftRolesSortedByName()
        {
            GetRoles();
            TestSession.Select(Left, "[Fabrikam] Customer Service Representative");

            // Only the left list is read, and its privileges are printed with the depth
            // right-aligned before the long name.
            TestSession.Click(_form, "btnShowLeftPrivileges");
            Assert.Contains("Roles:\n      LEFT : [Fabrikam] Customer Service Representative\n", Output);
            Assert.Contains("                Organization Account - Read\n               Business Unit Contact - Create\n", Output);
            Assert.Contains("Privileges: 5\n", Output);

            TestSession.Find<ComboBox>(_form, "cbCompareMode").SelectedIndex = 1;
            string csv = TestSession.TempFile(".csv");
            // The CSV export of the same role has a header and then its five privileges, sorted by
            // long name like the text output.
            Dialogs.Answering(() => TestSession.Click(_form, "btnShowLeftPrivileges"), Dialogs.SaveAs(csv));
            Assert.Equal(new[] { "Privilege,Privilege Name,Privilege Name Long", "Organization,prvReadAccount,Account - Read",
                "Business Unit,prvCreateContact,Contact - Create", "Organization,prvReadContact,Contact - Read",
                "User,prvShareContact,Contact - Share", "Business Unit,prvWriteContact,Contact - Write" }, File.ReadAllLines(csv));
        }

        [Fact]
        public void SelectRolesByUserSelectsTheRolesTheUserHolds()
        {
            GetRoles();
            // The user chooser is opened from the right side, so only the right list's selection
            // should change.
            Dialogs.Answering(() => TestSession.Click(_form, "btnSelectUserRight"), dialog =>
            {
                ListBox users = TestSession.Find<ListBox>(dialog, "lstUsers");
                users.SelectedItem = users.Items.Cast<SystemUser>().Single(u => u.FullName == "Bob Seller");
                Dialogs.Press("OK")(dialog);
            });

            // These are the roles Bob Seller holds, both selected in the right list.
            Assert.Equal(new[] { "[Fabrikam] Sales Manager", "[Fabrikam] Salesperson" }, Right.SelectedItems.Cast<object>().Select(r => r.ToString()));
            Assert.Empty(Left.SelectedItems);
        }

        [Fact]
        public void CreateEquivalentBuildsTheUnionAtTheBroadestDepthAndRefusesADuplicateName()
        {
            GetRoles();
            TestSession.Select(Left, "[Fabrikam] Salesperson", "[Fabrikam] Marketing Professional");
            // Clearing the left selection hides the create button, so the roles are selected again
            // before it is used.
            TestSession.Select(Left);
            Assert.False(TestSession.Find<Button>(_form, "btnCreateEquiv").Visible);
            TestSession.Select(Left, "[Fabrikam] Salesperson", "[Fabrikam] Marketing Professional");

            // The handlers answer in order: the new-role dialog, then a confirmation answered Yes.
            Dialogs.Answering(() => TestSession.Click(_form, "btnCreateEquiv"), NewRole("Sales", "Field Marketer"), Dialogs.Press("Yes"));

            Dictionary<string, PrivilegeDepth> privileges = PrivilegesOf("Field Marketer", "Sales");
            // The union keeps every privilege of either role, and each one at the broadest depth
            // either role grants it.
            Assert.Equal(14, privileges.Count);
            Assert.Equal(PrivilegeDepth.Deep, privileges["prvReadLead"]);
            Assert.Equal(PrivilegeDepth.Local, privileges["prvReadAccount"]);
            Assert.Equal(PrivilegeDepth.Basic, privileges["prvDeleteLead"]);
            // The server gives the new role's inherited copy in Sales West the same privileges.
            Assert.Equal(14, PrivilegesOf("Field Marketer", "Sales West").Count);
            Assert.Contains("Role [Sales] Field Marketer created successfully.", TestSession.Log(_main));
            // The new role sits in Sales, so it is listed when filtering by that unit.
            GetRoles("Sales");
            Assert.Contains("[Sales] Field Marketer", Left.Items.Cast<object>().Select(r => r.ToString()));

            TestSession.Select(Left, "[Fabrikam] Salesperson", "[Fabrikam] Marketing Professional");
            // The same name in other letter case is refused. OK and Cancel dismiss the dialogs
            // that follow, so no second role is created.
            Dialogs.Answering(() => TestSession.Click(_form, "btnCreateEquiv"),
                NewRole("Sales", "field marketer"), Dialogs.Press("OK"), Dialogs.Press("Cancel"));
            // Exactly one role matches when names are compared in lower case, so the refusal
            // ignores case.
            Assert.Single(new RoleUserHierarchy(_svc).AllRoles.Values, r => r.Name.ToLower() == "field marketer" && r.BusinessUnitName == "Sales");
        }

        [Fact]
        public void SubtractCreatesARoleWithWhatTheLeftGrantsBeyondTheRight()
        {
            GetRoles();
            TestSession.Select(Left, "[Fabrikam] Sales Manager");
            TestSession.Select(Right, "[Fabrikam] Salesperson");

            // Subtract builds the new role from the left set minus the right set, named through
            // the same new-role dialog.
            Dialogs.Answering(() => TestSession.Click(_form, "btnSubtract"), NewRole("Fabrikam", "Manager Extra"), Dialogs.Press("Yes"));

            Dictionary<string, PrivilegeDepth> privileges = PrivilegesOf("Manager Extra", "Fabrikam");
            Assert.Equal(9, privileges.Count);
            Assert.Equal(PrivilegeDepth.Deep, privileges["prvCreateAccount"]);
            // Account - Append is dropped because the right role already grants it at least as
            // broadly.
            Assert.False(privileges.ContainsKey("prvAppendAccount"));
        }

        [Fact]
        public void SubtractionKeepsALeftPrivilegeOnlyWhereItIsBroaderThanTheRight()
        {
            // A and B are built so that every case of the comparison below appears once.
            SystemRole a = TestSession.CreateRole(_svc, "A", "Fabrikam",
                "prvReadAccount", PrivilegeDepth.Global, "prvWriteAccount", PrivilegeDepth.Deep, "prvDeleteAccount", PrivilegeDepth.Local,
                "prvShareAccount", PrivilegeDepth.Basic, "prvReadLead", PrivilegeDepth.Local, "prvWriteLead", PrivilegeDepth.Global,
                "prvCreateLead", PrivilegeDepth.Deep, "prvAssignLead", PrivilegeDepth.Basic, "prvReadContact", PrivilegeDepth.Local);
            SystemRole b = TestSession.CreateRole(_svc, "B", "Fabrikam",
                "prvReadAccount", PrivilegeDepth.Deep, "prvWriteAccount", PrivilegeDepth.Global, "prvDeleteAccount", PrivilegeDepth.Deep,
                "prvReadLead", PrivilegeDepth.Basic, "prvWriteLead", PrivilegeDepth.Local, "prvCreateLead", PrivilegeDepth.Local,
                "prvAssignLead", PrivilegeDepth.Local, "prvReadContact", PrivilegeDepth.Local, "prvCreateContact", PrivilegeDepth.Global);
            HelperCompareRoles helper = new HelperCompareRoles(_svc);
            BusinessUnit root = BusinessUnit.GetAllBusinessUnits(_svc).Single(bu => bu.Name == "Fabrikam");

            // Called directly, without the form, using the helper's privilege lookups by name and
            // by Guid.
            SystemRole.CreateSubtractionRole(_svc, "A - B", root, helper.AllPrivilegesByName, helper.AllPrivilegesByGuid, new[] { a }, new[] { b });

            // Traced with Basic < Local < Deep < Global: Read Account is Global over Deep, so
            // kept; Write is Deep under Global and Delete is Local under Deep, so dropped; Share
            // is missing from B, so kept; the Lead privileges are kept where A is broader (Read,
            // Write, Create) and dropped for Assign; Read Contact is equal, so dropped; Create
            // Contact is only in B, so ignored.
            Assert.Equal(new Dictionary<string, PrivilegeDepth>
            {
                { "prvReadAccount", PrivilegeDepth.Global }, { "prvShareAccount", PrivilegeDepth.Basic },
                { "prvReadLead", PrivilegeDepth.Local }, { "prvWriteLead", PrivilegeDepth.Global }, { "prvCreateLead", PrivilegeDepth.Deep }
            }.OrderBy(p => p.Key), PrivilegesOf("A - B", "Fabrikam").OrderBy(p => p.Key));
        }

        [Fact]
        public void HierarchyListsRootRolesUnfilteredAndTheFilteredUnitsOtherwise()
        {
            TestSession.CreateRole(_svc, "West Closer", "Sales West", "prvReadLead", PrivilegeDepth.Basic);
            RoleUserHierarchy hierarchy = new RoleUserHierarchy(_svc);

            // Unfiltered, the filtered set is the six roles without a parent: the five root-unit
            // roles and West Closer.
            Assert.Equal(6, hierarchy.FilteredRoles.Count);
            Assert.All(hierarchy.FilteredRoles.Values, role => Assert.Null(role.ParentRoleId));
            SystemRole salesperson = hierarchy.FilteredRoles.Values.Single(r => r.Name == "Salesperson");
            // The root Salesperson has a derived copy in each of the five units below the root.
            Assert.Equal(5, salesperson.DerivedRoles.Count);
            Assert.Equal(5, salesperson.DerivedBUs.Count);
            SystemRole westCopy = hierarchy.AllRoles.Values.Single(r => r.Name == "Salesperson" && r.BusinessUnitName == "Sales West");
            // A copy points back to the very same root object, not an equal copy of it.
            Assert.Same(salesperson, westCopy.RootRole);
            Assert.Equal(6, hierarchy.FilteredUsers.Count);

            BusinessUnit west = BusinessUnit.GetAllBusinessUnits(_svc).Single(bu => bu.Name == "Sales West");
            // Setting BuFilter recomputes the filtered users and roles from the given units.
            hierarchy.BuFilter = new Dictionary<Guid, BusinessUnit> { { west.Id, west } };
            Assert.Equal(new[] { "Carol West" }, hierarchy.FilteredUsers.Values.Select(u => u.FullName));
            Assert.Equal(6, hierarchy.FilteredRoles.Count);
            // West Closer has no parent, so it is its own root role.
            Assert.Contains(hierarchy.FilteredRoles.Values, r => r.Name == "West Closer" && r.RootRole == r);

            // An empty filter is not the same as no filter: it yields no users and no roles.
            hierarchy.BuFilter = new Dictionary<Guid, BusinessUnit>();
            Assert.Empty(hierarchy.FilteredUsers);
            Assert.Empty(hierarchy.FilteredRoles);
        }
    }
}

using System.Linq;
using System.Windows.Forms;

namespace CRMAdminDashboard
{
    /// <summary>
    /// A view type, one of the querytype values a CRM 2007 view carries, with its bit in the mask
    /// of the types the views list shows.
    /// </summary>
    public class SavedQueryType
    {
        private static readonly SavedQueryType[] _types =
        {
            new SavedQueryType(0, "Main Application View"),
            new SavedQueryType(1, "Advanced Search"),
            new SavedQueryType(2, "Sub-Grid"),
            new SavedQueryType(4, "Quick Find Search"),
            new SavedQueryType(8, "Reporting"),
            new SavedQueryType(16, "Offline Filters"),
            new SavedQueryType(64, "Lookup View"),
            new SavedQueryType(128, "Service Appointment Book View"),
            new SavedQueryType(256, "Outlook Filters"),
            new SavedQueryType(512, "Address Book Filters"),
            new SavedQueryType(1024, "Main Application View Without Subject"),
            new SavedQueryType(2048, "Other"),
            new SavedQueryType(4096, "Interactive Workflow View"),
            new SavedQueryType(8192, "Offline Template"),
            new SavedQueryType(16384, "Custom Defined View"),
            new SavedQueryType(131072, "Outlook Template")
        };

        public int QueryType { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The type's bit in the mask: the bit of its place in the list.
        /// </summary>
        public uint Mask
        {
            get { return 1u << System.Array.IndexOf(_types, this); }
        }

        private SavedQueryType(int queryType, string name)
        {
            QueryType = queryType;
            Name = name;
        }

        /// <summary>
        /// The type of a querytype value; null for a value the list doesn't hold.
        /// </summary>
        public static SavedQueryType FromQueryType(int queryType)
        {
            return _types.FirstOrDefault(t => t.QueryType == queryType);
        }

        /// <summary>
        /// Fills the list with every type, checking those of the mask.
        /// </summary>
        public static void LoadList(CheckedListBox list, uint mask)
        {
            list.Items.Clear();
            foreach (SavedQueryType type in _types)
            {
                list.Items.Add(type, (mask & type.Mask) != 0);
            }
        }

        /// <summary>
        /// The mask with the type's bit set when it is checked, cleared otherwise.
        /// </summary>
        public static uint CheckStatusChanged(uint mask, SavedQueryType type, CheckState state)
        {
            return state == CheckState.Checked ? mask | type.Mask : mask & ~type.Mask;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

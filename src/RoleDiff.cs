/*
 * Describes one privilege as it differs between two security roles (left and right), or as held by
 * a single role, and renders it as fixed-width text or CSV lines. The constructors look up the
 * privilege's long name by its id in a dictionary of system privileges, then turn each side's
 * depth into a two-character code and a long label. The static Compare methods sort the rendered
 * lines by long name, so they depend on the exact layouts the ToString methods produce.
 */
using System;
using CRMAdminDashboard.CrmSvc;
using System.Collections.Generic;

namespace CRMAdminDashboard
{
    [Serializable]
    public class RoleDiff
    {
        public string PrivilegeName { get; set; }
        public string PrivilegeNameLong { get; set; }
        public PrivilegeDepth? LeftPrivilegeDepth { get; set; }
        public PrivilegeDepth? RightPrivilegeDepth { get; set; }
        public string LeftPrivilegeDepthTxt { get; set; }
        public string RightPrivilegeDepthTxt { get; set; }
        public string LeftPrivilegeDepthLong { get; set; }
        public string RightPrivilegeDepthLong { get; set; }

        /// <summary>
        /// Leaves every property null.
        /// </summary>
        public RoleDiff()
        {

        }

        /// <summary>
        /// At least one of left or right must be non-null, or reading PrivilegeId throws; a null
        /// side gets a null depth, a blank code and "None Selected".
        /// </summary>
        public RoleDiff(string privName, Dictionary<System.Guid, SystemPrivilege> allPrivilegesByGuid, RolePrivilege left, RolePrivilege right)
        {
            this.PrivilegeName = privName;

            // grab the long name for system privileges
            var privId = (left == null ? right.PrivilegeId : left.PrivilegeId);

            // Throws KeyNotFoundException if the privilege id is not in the dictionary.
            var systemPriv = allPrivilegesByGuid[privId];
            this.PrivilegeNameLong = systemPriv.PrivilegeNameLong;

            this.LeftPrivilegeDepth = left == null ? null : new PrivilegeDepth?(left.Depth);
            this.LeftPrivilegeDepthTxt = FormatPrivilegeDepthTxt(this.LeftPrivilegeDepth);
            this.LeftPrivilegeDepthLong = FormatPrivilegeDepthCsv(this.LeftPrivilegeDepth);
            this.RightPrivilegeDepth = right == null ? null : new PrivilegeDepth?(right.Depth);            
            this.RightPrivilegeDepthTxt = FormatPrivilegeDepthTxt(this.RightPrivilegeDepth);
            this.RightPrivilegeDepthLong = FormatPrivilegeDepthCsv(this.RightPrivilegeDepth);
        }

        /// <summary>
        /// Fills only the left-side properties; the right side stays null. rolePriv must be
        /// non-null, because PrivilegeId is read before the null check below.
        /// </summary>
        public RoleDiff(string privName, Dictionary<System.Guid, SystemPrivilege> allPrivilegesByGuid, RolePrivilege rolePriv)
        {
            this.PrivilegeName = privName;

            // grab the long name for system privileges
            var privId = rolePriv.PrivilegeId;
            var systemPriv = allPrivilegesByGuid[privId];
            this.PrivilegeNameLong = systemPriv.PrivilegeNameLong;

            this.LeftPrivilegeDepth = rolePriv == null ? null : new PrivilegeDepth?(rolePriv.Depth);
            this.LeftPrivilegeDepthTxt = FormatPrivilegeDepthTxt(this.LeftPrivilegeDepth);
            this.LeftPrivilegeDepthLong = FormatPrivilegeDepthCsv(this.LeftPrivilegeDepth);
        }

        public string ToStringTxt()
        {
            // Codes are always two characters, so the name starts at index 11: two spaces plus the
            // code (4), a space, three spaces plus the code (5), and a space. For example, "  1U
            // 2B " comes before the name.
            const string fmt = "{0,4} {1,5} {2}";
            return string.Format(fmt,
                this.LeftPrivilegeDepthTxt,
                this.RightPrivilegeDepthTxt,
                this.PrivilegeNameLong);
        }

        public string ToStringOneSetTxt()
        {
            // The longest label, "Parent: Child Business Units", is exactly 28 characters, so the
            // name always starts at index 29.
            const string fmt = "{0,28} {1}";
            return string.Format(fmt,
                this.LeftPrivilegeDepthLong,
                this.PrivilegeNameLong);
        }

        public string ToStringCsv()
        {
            // Columns are left label, right label, short name and long name; CompareToStringCsv
            // sorts on the fourth.
            const string fmt = "{0},{1},{2},{3}";
            return string.Format(fmt,
                this.LeftPrivilegeDepthLong,
                this.RightPrivilegeDepthLong,
                this.PrivilegeName,
                this.PrivilegeNameLong
            );
        }

        public string ToStringOneSetCsv()
        {
            const string fmt = "{0},{1},{2}";
            return string.Format(fmt,
                this.LeftPrivilegeDepthLong,
                this.PrivilegeName,
                this.PrivilegeNameLong
            );
        }

        /// <summary>
        /// Skips the 11-character depth prefix from ToStringTxt so that lines sort by long name; a
        /// string shorter than 11 characters throws.
        /// </summary>
        public static int CompareToStringTxt(string a, string b)
        {
            return a.Substring(11).CompareTo(b.Substring(11));
        }

        /// <summary>
        /// Skips the 29-character padded label from ToStringOneSetTxt.
        /// </summary>
        public static int CompareToStringOneSetTxt(string a, string b)
        {
            return a.Substring(29).CompareTo(b.Substring(29));
        }

        public static int CompareToStringCsv(string a, string b)
        {
            var aSplit = a.Split(',');
            var bSplit = b.Split(',');
            return aSplit[3].CompareTo(bSplit[3]);
        }

        /// <summary>
        /// Index 2 is the long name in ToStringOneSetCsv output.
        /// </summary>
        public static int CompareToStringOneSetCsv(string a, string b)
        {
            var aSplit = a.Split(',');
            var bSplit = b.Split(',');
            return aSplit[2].CompareTo(bSplit[2]);
        }

        /// <summary>
        /// The digit ranks the depth from narrowest to widest. A null depth gives two spaces so the
        /// text columns stay aligned, and any value other than the three listed maps to "4O".
        /// </summary>
        private string FormatPrivilegeDepthTxt(PrivilegeDepth? depth)
        {
            switch (depth)
            {
                case null:
                    return ("  ");
                case PrivilegeDepth.Basic:
                    return ("1U");
                case PrivilegeDepth.Local:
                    return ("2B");
                case PrivilegeDepth.Deep:
                    return ("3P");
                default:
                    return ("4O");
            }
        }

        /// <summary>
        /// These labels appear in CSV output and, padded, in the one-set text layout.
        /// </summary>
        private string FormatPrivilegeDepthCsv(PrivilegeDepth? depth)
        {
            switch (depth)
            {
                case null:
                    return ("None Selected");
                case PrivilegeDepth.Basic:
                    return ("User");
                case PrivilegeDepth.Local:
                    return ("Business Unit");
                case PrivilegeDepth.Deep:
                    return ("Parent: Child Business Units");
                default:
                    return ("Organization");
            }
        }
    }
}

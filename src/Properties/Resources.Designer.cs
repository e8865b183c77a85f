namespace CRMAdminDashboard.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CRMAdminDashboard.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string RES_ABOUT_ABOUT {
            get {
                return ResourceManager.GetString("RES_ABOUT_ABOUT", resourceCulture);
            }
        }
        
        internal static string RES_ABOUT_VERSION {
            get {
                return ResourceManager.GetString("RES_ABOUT_VERSION", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_ADDCONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_ADDCONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_ADDCONFIRM1 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_ADDCONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_ADDCONFIRM2 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_ADDCONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_ADDCONFIRM3 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_ADDCONFIRM3", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_ADDHELP {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_ADDHELP", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_CROSSBU {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_CROSSBU", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_CROSSBU_TITLE {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_CROSSBU_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_FORMHELP {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_FORMHELP", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_MAKELIKECONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_MAKELIKECONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_MAKELIKECONFIRM1 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_MAKELIKECONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_MAKELIKECONFIRM2 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_MAKELIKECONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_MAKELIKECONFIRM3 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_MAKELIKECONFIRM3", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_MAKELIKEHELP {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_MAKELIKEHELP", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVECONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVECONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVECONFIRM1 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVECONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVECONFIRM2 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVECONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVECONFIRM3 {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVECONFIRM3", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVEHELP {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVEHELP", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVELAST {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVELAST", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_REMOVELAST_TITLE {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_REMOVELAST_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ASSIGNFORM_SELECTBYUSER {
            get {
                return ResourceManager.GetString("RES_ASSIGNFORM_SELECTBYUSER", resourceCulture);
            }
        }
        
        internal static string RES_CREATEROLE_DUPLICATE {
            get {
                return ResourceManager.GetString("RES_CREATEROLE_DUPLICATE", resourceCulture);
            }
        }
        
        internal static string RES_CREATEROLE_DUPLICATE_TITLE {
            get {
                return ResourceManager.GetString("RES_CREATEROLE_DUPLICATE_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_COMPAREHELP {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_COMPAREHELP", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_CREATEEQUIV {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_CREATEEQUIV", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_CREATEEQUIVHELP {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_CREATEEQUIVHELP", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_CREATEROLE_TITLE {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_CREATEROLE_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_LSTHELP {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_LSTHELP", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_SELECTBYUSER {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_SELECTBYUSER", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_SHOWHELP {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_SHOWHELP", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_SUBTRACT1 {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_SUBTRACT1", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_SUBTRACT2 {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_SUBTRACT2", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_SUBTRACT3 {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_SUBTRACT3", resourceCulture);
            }
        }
        
        internal static string RES_ROLESFORM_SUBTRACTHELP {
            get {
                return ResourceManager.GetString("RES_ROLESFORM_SUBTRACTHELP", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_ACTIVATE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_ACTIVATE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_ACTIVATECONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_ACTIVATECONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_ACTIVATECONFIRM1 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_ACTIVATECONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_ACTIVATECONFIRM2 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_ACTIVATECONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_ACTIVATECONFIRM3 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_ACTIVATECONFIRM3", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_ACTIVATECONFIRM4 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_ACTIVATECONFIRM4", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_CLONECONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_CLONECONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_CLONECONFIRM1 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_CLONECONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_CLONECONFIRM2 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_CLONECONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_CLONECONFIRM3 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_CLONECONFIRM3", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_CLONEVIEW {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_CLONEVIEW", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_COMPARE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_COMPARE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_DEACTIVATE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_DEACTIVATE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_DELETE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_DELETE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_DELETECONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_DELETECONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_DELETECONFIRM1 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_DELETECONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_DELETECONFIRM2 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_DELETECONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_FORMHELP {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_FORMHELP", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_MACTIVATECONFIRM_TITLE {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_MACTIVATECONFIRM_TITLE", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_MACTIVATECONFIRM1 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_MACTIVATECONFIRM1", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_MACTIVATECONFIRM2 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_MACTIVATECONFIRM2", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_MACTIVATECONFIRM3 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_MACTIVATECONFIRM3", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_MACTIVATECONFIRM4 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_MACTIVATECONFIRM4", resourceCulture);
            }
        }
        
        internal static string RES_VIEWSFORM_MACTIVATECONFIRM5 {
            get {
                return ResourceManager.GetString("RES_VIEWSFORM_MACTIVATECONFIRM5", resourceCulture);
            }
        }
    }
}

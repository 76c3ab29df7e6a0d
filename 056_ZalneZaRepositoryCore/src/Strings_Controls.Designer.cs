namespace ZalneZa.Repository.Resources {
    /// <summary>
    /// The server strings of the repository engine, read from Strings_Controls.resx.
    /// </summary>
    public class Strings_Controls {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings_Controls() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalneZa.Repository.Resources.Strings.Controls", typeof(Strings_Controls).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string Cap_AleaHeader {
            get { return ResourceManager.GetString("Cap_AleaHeader", resourceCulture); }
        }

        public static string Cap_ConsolidationHeader {
            get { return ResourceManager.GetString("Cap_ConsolidationHeader", resourceCulture); }
        }

        public static string Cap_DashboardHeader {
            get { return ResourceManager.GetString("Cap_DashboardHeader", resourceCulture); }
        }

        public static string Cap_DataLinkModelHeader {
            get { return ResourceManager.GetString("Cap_DataLinkModelHeader", resourceCulture); }
        }

        public static string Cap_GeneralApplication {
            get { return ResourceManager.GetString("Cap_GeneralApplication", resourceCulture); }
        }

        public static string Cap_Group {
            get { return ResourceManager.GetString("Cap_Group", resourceCulture); }
        }

        public static string Cap_GroupRoleMapping {
            get { return ResourceManager.GetString("Cap_GroupRoleMapping", resourceCulture); }
        }

        public static string Cap_ModelingModelHeader {
            get { return ResourceManager.GetString("Cap_ModelingModelHeader", resourceCulture); }
        }

        public static string Cap_PermissionResult {
            get { return ResourceManager.GetString("Cap_PermissionResult", resourceCulture); }
        }

        public static string Cap_Permissions {
            get { return ResourceManager.GetString("Cap_Permissions", resourceCulture); }
        }

        public static string Cap_Project {
            get { return ResourceManager.GetString("Cap_Project", resourceCulture); }
        }

        public static string Cap_ReportingFolder {
            get { return ResourceManager.GetString("Cap_ReportingFolder", resourceCulture); }
        }

        public static string Cap_ReportingHeader {
            get { return ResourceManager.GetString("Cap_ReportingHeader", resourceCulture); }
        }

        public static string Cap_ReportingReport {
            get { return ResourceManager.GetString("Cap_ReportingReport", resourceCulture); }
        }

        public static string Cap_Result {
            get { return ResourceManager.GetString("Cap_Result", resourceCulture); }
        }

        public static string Cap_RolePermissionMapping {
            get { return ResourceManager.GetString("Cap_RolePermissionMapping", resourceCulture); }
        }

        public static string Cap_Roles {
            get { return ResourceManager.GetString("Cap_Roles", resourceCulture); }
        }

        public static string Cap_User {
            get { return ResourceManager.GetString("Cap_User", resourceCulture); }
        }

        public static string Cap_UserGroupRoleMapping {
            get { return ResourceManager.GetString("Cap_UserGroupRoleMapping", resourceCulture); }
        }

        public static string Cap_VisualFrameworkHeader {
            get { return ResourceManager.GetString("Cap_VisualFrameworkHeader", resourceCulture); }
        }

        public static string ParameterWrongID {
            get { return ResourceManager.GetString("ParameterWrongID", resourceCulture); }
        }

        public static string Sso_Node_PermissionsFolder {
            get { return ResourceManager.GetString("Sso_Node_PermissionsFolder", resourceCulture); }
        }
    }
}

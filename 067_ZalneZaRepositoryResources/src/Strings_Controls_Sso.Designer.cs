namespace ZalneZa.Repository.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings_Controls_Sso {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_Controls_Sso() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalneZa.Repository.Resources.Strings.Controls.Sso", typeof(Strings_Controls_Sso).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Error_DorverenRoles_MultipleProviders {
            get {
                return ResourceManager.GetString("Error_DorverenRoles_MultipleProviders", resourceCulture);
            }
        }
        
        public static string Error_ListingDorverenRoles {
            get {
                return ResourceManager.GetString("Error_ListingDorverenRoles", resourceCulture);
            }
        }
        
        public static string Error_SynchronizationFailed {
            get {
                return ResourceManager.GetString("Error_SynchronizationFailed", resourceCulture);
            }
        }
        
        public static string Label_Server {
            get {
                return ResourceManager.GetString("Label_Server", resourceCulture);
            }
        }
        
        public static string Label_Tns {
            get {
                return ResourceManager.GetString("Label_Tns", resourceCulture);
            }
        }
        
        public static string Properties_Error_Members {
            get {
                return ResourceManager.GetString("Properties_Error_Members", resourceCulture);
            }
        }
        
        public static string Properties_Label_GroupUsers {
            get {
                return ResourceManager.GetString("Properties_Label_GroupUsers", resourceCulture);
            }
        }
        
        public static string Properties_Label_UserGroups {
            get {
                return ResourceManager.GetString("Properties_Label_UserGroups", resourceCulture);
            }
        }
        
        public static string Register_Button_Properties {
            get {
                return ResourceManager.GetString("Register_Button_Properties", resourceCulture);
            }
        }
        
        public static string Register_Button_Refresh {
            get {
                return ResourceManager.GetString("Register_Button_Refresh", resourceCulture);
            }
        }
        
        public static string Register_Button_RemoveAll {
            get {
                return ResourceManager.GetString("Register_Button_RemoveAll", resourceCulture);
            }
        }
        
        public static string Register_Button_RemoveSelected {
            get {
                return ResourceManager.GetString("Register_Button_RemoveSelected", resourceCulture);
            }
        }
        
        public static string Register_Button_Search {
            get {
                return ResourceManager.GetString("Register_Button_Search", resourceCulture);
            }
        }
        
        public static string Register_Context_Domain {
            get {
                return ResourceManager.GetString("Register_Context_Domain", resourceCulture);
            }
        }
        
        public static string Register_Error_NoMemberSelection {
            get {
                return ResourceManager.GetString("Register_Error_NoMemberSelection", resourceCulture);
            }
        }
        
        public static string Register_Error_RefreshMembers {
            get {
                return ResourceManager.GetString("Register_Error_RefreshMembers", resourceCulture);
            }
        }
        
        public static string Register_Node_Groups {
            get {
                return ResourceManager.GetString("Register_Node_Groups", resourceCulture);
            }
        }
        
        public static string Register_Node_Users {
            get {
                return ResourceManager.GetString("Register_Node_Users", resourceCulture);
            }
        }
        
        public static string Search_Error_ExecuteSearch {
            get {
                return ResourceManager.GetString("Search_Error_ExecuteSearch", resourceCulture);
            }
        }
        
        public static string Search_Error_NoMemberSelection {
            get {
                return ResourceManager.GetString("Search_Error_NoMemberSelection", resourceCulture);
            }
        }
        
        public static string Search_Error_NoSearchFilter {
            get {
                return ResourceManager.GetString("Search_Error_NoSearchFilter", resourceCulture);
            }
        }
        
        public static string Search_Ifs_NameEmpty {
            get {
                return ResourceManager.GetString("Search_Ifs_NameEmpty", resourceCulture);
            }
        }
        
        public static string Search_Ldap_NameEmpty {
            get {
                return ResourceManager.GetString("Search_Ldap_NameEmpty", resourceCulture);
            }
        }
        
        public static string Search_NoResults {
            get {
                return ResourceManager.GetString("Search_NoResults", resourceCulture);
            }
        }
        
        public static string Search_Windows_AccountEmpty {
            get {
                return ResourceManager.GetString("Search_Windows_AccountEmpty", resourceCulture);
            }
        }
        
        public static string Search_Windows_NameEmpty {
            get {
                return ResourceManager.GetString("Search_Windows_NameEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Bpa_DatabaseEmpty {
            get {
                return ResourceManager.GetString("Settings_Bpa_DatabaseEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Bpa_PasswordEmpty {
            get {
                return ResourceManager.GetString("Settings_Bpa_PasswordEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Bpa_ServerEmpty {
            get {
                return ResourceManager.GetString("Settings_Bpa_ServerEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Bpa_UserEmpty {
            get {
                return ResourceManager.GetString("Settings_Bpa_UserEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Error_FailedToLoad {
            get {
                return ResourceManager.GetString("Settings_Error_FailedToLoad", resourceCulture);
            }
        }
        
        public static string Settings_Error_FailedToSave {
            get {
                return ResourceManager.GetString("Settings_Error_FailedToSave", resourceCulture);
            }
        }
        
        public static string Settings_Error_TestFailed {
            get {
                return ResourceManager.GetString("Settings_Error_TestFailed", resourceCulture);
            }
        }
        
        public static string Settings_Ifs_ServerUrlEmpty {
            get {
                return ResourceManager.GetString("Settings_Ifs_ServerUrlEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ifs_UserNameEmpty {
            get {
                return ResourceManager.GetString("Settings_Ifs_UserNameEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Info_TestSucceeded {
            get {
                return ResourceManager.GetString("Settings_Info_TestSucceeded", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_AllGroupsQueryEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_AllGroupsQueryEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_AllUsersQueryEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_AllUsersQueryEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_GroupIdAttrEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_GroupIdAttrEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_GroupNameAttrEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_GroupNameAttrEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_InvalidNumber {
            get {
                return ResourceManager.GetString("Settings_Ldap_InvalidNumber", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_MemberOfAttrEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_MemberOfAttrEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_MembersAttrEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_MembersAttrEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_PortNumberEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_PortNumberEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_RootDnEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_RootDnEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_ServerNameEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_ServerNameEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_UserIdAttrEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_UserIdAttrEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Ldap_UserNameAttrEmpty {
            get {
                return ResourceManager.GetString("Settings_Ldap_UserNameAttrEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Oa_InitVectorEmpty {
            get {
                return ResourceManager.GetString("Settings_Oa_InitVectorEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Oa_SecretKeyEmpty {
            get {
                return ResourceManager.GetString("Settings_Oa_SecretKeyEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Oa_UserNameEmpty {
            get {
                return ResourceManager.GetString("Settings_Oa_UserNameEmpty", resourceCulture);
            }
        }
        
        public static string Settings_Windows_MustBeDomainAccount {
            get {
                return ResourceManager.GetString("Settings_Windows_MustBeDomainAccount", resourceCulture);
            }
        }
        
        public static string Settings_Windows_PasswordEmpty {
            get {
                return ResourceManager.GetString("Settings_Windows_PasswordEmpty", resourceCulture);
            }
        }
        
        public static string Toolbar_Synchronize_Tooltip {
            get {
                return ResourceManager.GetString("Toolbar_Synchronize_Tooltip", resourceCulture);
            }
        }
    }
}

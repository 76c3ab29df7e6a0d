namespace ZalneZa.Common.UserInterface.Resources {
    
    
    /// <summary>
    ///  Provides access to ZalneZa.Common.UserInterface.Strings resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalneZa.Common.UserInterface.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &lt; &amp;Back.
        /// </summary>
        public static string Button_Back {
            get {
                return ResourceManager.GetString("Button_Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Cancel.
        /// </summary>
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Delete.
        /// </summary>
        public static string Button_Delete {
            get {
                return ResourceManager.GetString("Button_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Finish.
        /// </summary>
        public static string Button_Finish {
            get {
                return ResourceManager.GetString("Button_Finish", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Help.
        /// </summary>
        public static string Button_Help {
            get {
                return ResourceManager.GetString("Button_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Keep.
        /// </summary>
        public static string Button_Keep {
            get {
                return ResourceManager.GetString("Button_Keep", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Next &gt;.
        /// </summary>
        public static string Button_Next {
            get {
                return ResourceManager.GetString("Button_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to N&amp;o.
        /// </summary>
        public static string Button_No {
            get {
                return ResourceManager.GetString("Button_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to OK.
        /// </summary>
        public static string Button_Ok {
            get {
                return ResourceManager.GetString("Button_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &amp;Yes.
        /// </summary>
        public static string Button_Yes {
            get {
                return ResourceManager.GetString("Button_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to False.
        /// </summary>
        public static string ComboBoxItem_False {
            get {
                return ResourceManager.GetString("ComboBoxItem_False", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to N&lt;o.
        /// </summary>
        public static string ComboBoxItem_No {
            get {
                return ResourceManager.GetString("ComboBoxItem_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to True.
        /// </summary>
        public static string ComboBoxItem_True {
            get {
                return ResourceManager.GetString("ComboBoxItem_True", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Yes.
        /// </summary>
        public static string ComboBoxItem_Yes {
            get {
                return ResourceManager.GetString("ComboBoxItem_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0}.
        /// </summary>
        public static string ConnectionTest_OracleFailed {
            get {
                return ResourceManager.GetString("ConnectionTest_OracleFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0}.
        /// </summary>
        public static string ConnectionTest_SqlServerFailed {
            get {
                return ResourceManager.GetString("ConnectionTest_SqlServerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to SQL connection test successfull.
        /// </summary>
        public static string ConnectionTest_Successfull {
            get {
                return ResourceManager.GetString("ConnectionTest_Successfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Details.
        /// </summary>
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Failed to create crash dump.
        ///
        ///Error message is: {0}.
        /// </summary>
        public static string Error_CreateCrashDump {
            get {
                return ResourceManager.GetString("Error_CreateCrashDump", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Hide details.
        /// </summary>
        public static string HideDetails {
            get {
                return ResourceManager.GetString("HideDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Information.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Filter databases: .
        /// </summary>
        public static string Label_FilterDatabases {
            get {
                return ResourceManager.GetString("Label_FilterDatabases", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to dedicated.
        /// </summary>
        public static string OracleConnectionType_Dedicated {
            get {
                return ResourceManager.GetString("OracleConnectionType_Dedicated", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to default_type.
        /// </summary>
        public static string OracleConnectionType_Default {
            get {
                return ResourceManager.GetString("OracleConnectionType_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to default_privilege.
        /// </summary>
        public static string OracleConnectionType_Default1 {
            get {
                return ResourceManager.GetString("OracleConnectionType_Default1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to shared.
        /// </summary>
        public static string OracleConnectionType_Shared {
            get {
                return ResourceManager.GetString("OracleConnectionType_Shared", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to default.
        /// </summary>
        public static string OracleDBAPrivileg_Default {
            get {
                return ResourceManager.GetString("OracleDBAPrivileg_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Show details.
        /// </summary>
        public static string ShowDetails {
            get {
                return ResourceManager.GetString("ShowDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to CLR Version   : .
        /// </summary>
        public static string SupportInfo_CLR {
            get {
                return ResourceManager.GetString("SupportInfo_CLR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Direct support to this email address.
        /// </summary>
        public static string SupportInfo_Contact {
            get {
                return ResourceManager.GetString("SupportInfo_Contact", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 			Databases   : .
        /// </summary>
        public static string SupportInfo_Databases {
            get {
                return ResourceManager.GetString("SupportInfo_Databases", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Execution Environment.
        /// </summary>
        public static string SupportInfo_Environment {
            get {
                return ResourceManager.GetString("SupportInfo_Environment", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to License Information.
        /// </summary>
        public static string SupportInfo_License {
            get {
                return ResourceManager.GetString("SupportInfo_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 			MDAC Version   : .
        /// </summary>
        public static string SupportInfo_MDAC {
            get {
                return ResourceManager.GetString("SupportInfo_MDAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Report the following configuration to the support team for a quicker solution of your problem.
        ///
        ///Environment.
        /// </summary>
        public static string SupportInfo_Modules {
            get {
                return ResourceManager.GetString("SupportInfo_Modules", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 			Operating System   : .
        /// </summary>
        public static string SupportInfo_OS {
            get {
                return ResourceManager.GetString("SupportInfo_OS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 				Current UI Language         : .
        /// </summary>
        public static string SupportInfo_OS_CurrentLanguage {
            get {
                return ResourceManager.GetString("SupportInfo_OS_CurrentLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 				System UI Language    : .
        /// </summary>
        public static string SupportInfo_OS_SystemLanguage {
            get {
                return ResourceManager.GetString("SupportInfo_OS_SystemLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 				User UI Language       : .
        /// </summary>
        public static string SupportInfo_OS_UserLanguage {
            get {
                return ResourceManager.GetString("SupportInfo_OS_UserLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Providers.
        /// </summary>
        public static string SupportInfo_Providers {
            get {
                return ResourceManager.GetString("SupportInfo_Providers", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 			Repository   : .
        /// </summary>
        public static string SupportInfo_Repository {
            get {
                return ResourceManager.GetString("SupportInfo_Repository", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 								Schema      : .
        /// </summary>
        public static string SupportInfo_Repository_Schema {
            get {
                return ResourceManager.GetString("SupportInfo_Repository_Schema", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 								Version     : .
        /// </summary>
        public static string SupportInfo_Repository_Version {
            get {
                return ResourceManager.GetString("SupportInfo_Repository_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to  .
        /// </summary>
        public static string SupportInfo_SupportEmail {
            get {
                return ResourceManager.GetString("SupportInfo_SupportEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to  .
        /// </summary>
        public static string SupportInfo_SupportSite {
            get {
                return ResourceManager.GetString("SupportInfo_SupportSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to System Environment Variables.
        /// </summary>
        public static string SupportInfo_SystemVariables {
            get {
                return ResourceManager.GetString("SupportInfo_SystemVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Unknown.
        /// </summary>
        public static string SupportInfo_Unknown {
            get {
                return ResourceManager.GetString("SupportInfo_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 			Version   : .
        /// </summary>
        public static string SupportInfo_Version {
            get {
                return ResourceManager.GetString("SupportInfo_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to XML&lt;xml config not parsed/exists&gt;.
        /// </summary>
        public static string SupportInfo_XML {
            get {
                return ResourceManager.GetString("SupportInfo_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}

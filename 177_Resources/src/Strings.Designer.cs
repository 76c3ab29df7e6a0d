namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Strings() {
        }
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Überschreibt die CurrentCulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        public static string DEFAULT {
            get {
                return ResourceManager.GetString("DEFAULT", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_ALL_DESCENDANTS {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_ALL_DESCENDANTS", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_CHILDREN {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_CHILDREN", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_RangeOverLevels {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_RangeOverLevels", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_SELECTIONS {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_SELECTIONS", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_ChildrenButton {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_ChildrenButton", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_LevelButton {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_LevelButton", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_RangeButton {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_RangeButton", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_RemoveAllButton {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_RemoveAllButton", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_RemoveButton {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_RemoveButton", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_SearchAllElements {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_SearchAllElements", resourceCulture);
            }
        }
        public static string DIALOG_ELEMENT_PICKER_TIP_SearchTextBox {
            get {
                return ResourceManager.GetString("DIALOG_ELEMENT_PICKER_TIP_SearchTextBox", resourceCulture);
            }
        }
        public static string DL_BTN_Add {
            get {
                return ResourceManager.GetString("DL_BTN_Add", resourceCulture);
            }
        }
        public static string DL_BTN_Command {
            get {
                return ResourceManager.GetString("DL_BTN_Command", resourceCulture);
            }
        }
        public static string DL_BTN_Connect {
            get {
                return ResourceManager.GetString("DL_BTN_Connect", resourceCulture);
            }
        }
        public static string DL_BTN_Culture {
            get {
                return ResourceManager.GetString("DL_BTN_Culture", resourceCulture);
            }
        }
        public static string DL_BTN_Open {
            get {
                return ResourceManager.GetString("DL_BTN_Open", resourceCulture);
            }
        }
        public static string DL_BTN_Submit {
            get {
                return ResourceManager.GetString("DL_BTN_Submit", resourceCulture);
            }
        }
        public static string DL_Cell_References {
            get {
                return ResourceManager.GetString("DL_Cell_References", resourceCulture);
            }
        }
        public static string DL_Client_Regional_Settings {
            get {
                return ResourceManager.GetString("DL_Client_Regional_Settings", resourceCulture);
            }
        }
        public static string DL_CloseInstance {
            get {
                return ResourceManager.GetString("DL_CloseInstance", resourceCulture);
            }
        }
        public static string DL_Connect {
            get {
                return ResourceManager.GetString("DL_Connect", resourceCulture);
            }
        }
        public static string DL_CURRENT_STAUTS {
            get {
                return ResourceManager.GetString("DL_CURRENT_STAUTS", resourceCulture);
            }
        }
        public static string DL_DecisionWareauthentication {
            get {
                return ResourceManager.GetString("DL_DecisionWareauthentication", resourceCulture);
            }
        }
        public static string DL_Directlink_Control {
            get {
                return ResourceManager.GetString("DL_Directlink_Control", resourceCulture);
            }
        }
        public static string DL_Directlink_Querystring {
            get {
                return ResourceManager.GetString("DL_Directlink_Querystring", resourceCulture);
            }
        }
        public static string DL_DirectlinkSamplePage {
            get {
                return ResourceManager.GetString("DL_DirectlinkSamplePage", resourceCulture);
            }
        }
        public static string DL_Enterloginnamehere {
            get {
                return ResourceManager.GetString("DL_Enterloginnamehere", resourceCulture);
            }
        }
        public static string DL_Enterpasswordforloginhere {
            get {
                return ResourceManager.GetString("DL_Enterpasswordforloginhere", resourceCulture);
            }
        }
        public static string DL_EXESTATUS {
            get {
                return ResourceManager.GetString("DL_EXESTATUS", resourceCulture);
            }
        }
        public static string DL_EXTENDED_PARAMETERS {
            get {
                return ResourceManager.GetString("DL_EXTENDED_PARAMETERS", resourceCulture);
            }
        }
        public static string DL_Frameset_Settings {
            get {
                return ResourceManager.GetString("DL_Frameset_Settings", resourceCulture);
            }
        }
        public static string DL_GetRegSettings {
            get {
                return ResourceManager.GetString("DL_GetRegSettings", resourceCulture);
            }
        }
        public static string DL_getReportTreeAsXml {
            get {
                return ResourceManager.GetString("DL_getReportTreeAsXml", resourceCulture);
            }
        }
        public static string DL_Init_Parameters {
            get {
                return ResourceManager.GetString("DL_Init_Parameters", resourceCulture);
            }
        }
        public static string DL_Instance_Id {
            get {
                return ResourceManager.GetString("DL_Instance_Id", resourceCulture);
            }
        }
        public static string DL_INSTANCESTATUS {
            get {
                return ResourceManager.GetString("DL_INSTANCESTATUS", resourceCulture);
            }
        }
        public static string DL_Keep_Session_Alive {
            get {
                return ResourceManager.GetString("DL_Keep_Session_Alive", resourceCulture);
            }
        }
        public static string DL_Keep_Session_Alive_On_Close {
            get {
                return ResourceManager.GetString("DL_Keep_Session_Alive_On_Close", resourceCulture);
            }
        }
        public static string DL_List_View_preselection {
            get {
                return ResourceManager.GetString("DL_List_View_preselection", resourceCulture);
            }
        }
        public static string DL_LoadingReport {
            get {
                return ResourceManager.GetString("DL_LoadingReport", resourceCulture);
            }
        }
        public static string DL_LoadingText {
            get {
                return ResourceManager.GetString("DL_LoadingText", resourceCulture);
            }
        }
        public static string DL_Login_Authentication_System {
            get {
                return ResourceManager.GetString("DL_Login_Authentication_System", resourceCulture);
            }
        }
        public static string DL_Login_Name {
            get {
                return ResourceManager.GetString("DL_Login_Name", resourceCulture);
            }
        }
        public static string DL_Login_Parameters {
            get {
                return ResourceManager.GetString("DL_Login_Parameters", resourceCulture);
            }
        }
        public static string DL_Login_Password {
            get {
                return ResourceManager.GetString("DL_Login_Password", resourceCulture);
            }
        }
        public static string DL_Login_Project {
            get {
                return ResourceManager.GetString("DL_Login_Project", resourceCulture);
            }
        }
        public static string DL_Login_Reporitory {
            get {
                return ResourceManager.GetString("DL_Login_Reporitory", resourceCulture);
            }
        }
        public static string DL_Login_Report_Catalog {
            get {
                return ResourceManager.GetString("DL_Login_Report_Catalog", resourceCulture);
            }
        }
        public static string DL_Logoff {
            get {
                return ResourceManager.GetString("DL_Logoff", resourceCulture);
            }
        }
        public static string DL_Open {
            get {
                return ResourceManager.GetString("DL_Open", resourceCulture);
            }
        }
        public static string DL_Point_of_View_preselection {
            get {
                return ResourceManager.GetString("DL_Point_of_View_preselection", resourceCulture);
            }
        }
        public static string DL_Redirect_Errors_to_Page {
            get {
                return ResourceManager.GetString("DL_Redirect_Errors_to_Page", resourceCulture);
            }
        }
        public static string DL_Redirection_Page {
            get {
                return ResourceManager.GetString("DL_Redirection_Page", resourceCulture);
            }
        }
        public static string DL_Report_depended_Settings {
            get {
                return ResourceManager.GetString("DL_Report_depended_Settings", resourceCulture);
            }
        }
        public static string DL_Report_GUID {
            get {
                return ResourceManager.GetString("DL_Report_GUID", resourceCulture);
            }
        }
        public static string DL_Report_Name {
            get {
                return ResourceManager.GetString("DL_Report_Name", resourceCulture);
            }
        }
        public static string DL_Report_Parameters {
            get {
                return ResourceManager.GetString("DL_Report_Parameters", resourceCulture);
            }
        }
        public static string DL_ReportVariable {
            get {
                return ResourceManager.GetString("DL_ReportVariable", resourceCulture);
            }
        }
        public static string DL_Selectthenameofcommonobjectstorehere {
            get {
                return ResourceManager.GetString("DL_Selectthenameofcommonobjectstorehere", resourceCulture);
            }
        }
        public static string DL_Selectthenameofprojecthere {
            get {
                return ResourceManager.GetString("DL_Selectthenameofprojecthere", resourceCulture);
            }
        }
        public static string DL_Selectthenameofreportcataloghere {
            get {
                return ResourceManager.GetString("DL_Selectthenameofreportcataloghere", resourceCulture);
            }
        }
        public static string DL_Show_Back_button {
            get {
                return ResourceManager.GetString("DL_Show_Back_button", resourceCulture);
            }
        }
        public static string DL_Show_ChangPassword_button {
            get {
                return ResourceManager.GetString("DL_Show_ChangPassword_button", resourceCulture);
            }
        }
        public static string DL_Show_EditAlias_button {
            get {
                return ResourceManager.GetString("DL_Show_EditAlias_button", resourceCulture);
            }
        }
        public static string DL_Show_Export_to_Excel_button {
            get {
                return ResourceManager.GetString("DL_Show_Export_to_Excel_button", resourceCulture);
            }
        }
        public static string DL_SHOW_EXPORT_WIZARD_BUTTON {
            get {
                return ResourceManager.GetString("DL_SHOW_EXPORT_WIZARD_BUTTON", resourceCulture);
            }
        }
        public static string DL_Show_Login_Page {
            get {
                return ResourceManager.GetString("DL_Show_Login_Page", resourceCulture);
            }
        }
        public static string DL_Show_Logoff_button {
            get {
                return ResourceManager.GetString("DL_Show_Logoff_button", resourceCulture);
            }
        }
        public static string DL_Show_Print_PDF_button {
            get {
                return ResourceManager.GetString("DL_Show_Print_PDF_button", resourceCulture);
            }
        }
        public static string DL_Show_Report_Tree {
            get {
                return ResourceManager.GetString("DL_Show_Report_Tree", resourceCulture);
            }
        }
        public static string DL_Show_Top_Frame {
            get {
                return ResourceManager.GetString("DL_Show_Top_Frame", resourceCulture);
            }
        }
        public static string DL_ShowCommand {
            get {
                return ResourceManager.GetString("DL_ShowCommand", resourceCulture);
            }
        }
        public static string DL_Showthelogindialog {
            get {
                return ResourceManager.GetString("DL_Showthelogindialog", resourceCulture);
            }
        }
        public static string DL_Submit {
            get {
                return ResourceManager.GetString("DL_Submit", resourceCulture);
            }
        }
        public static string DL_titleString1 {
            get {
                return ResourceManager.GetString("DL_titleString1", resourceCulture);
            }
        }
        public static string DL_titleString10 {
            get {
                return ResourceManager.GetString("DL_titleString10", resourceCulture);
            }
        }
        public static string DL_titleString11 {
            get {
                return ResourceManager.GetString("DL_titleString11", resourceCulture);
            }
        }
        public static string DL_titleString12 {
            get {
                return ResourceManager.GetString("DL_titleString12", resourceCulture);
            }
        }
        public static string DL_titleString13 {
            get {
                return ResourceManager.GetString("DL_titleString13", resourceCulture);
            }
        }
        public static string DL_titleString14 {
            get {
                return ResourceManager.GetString("DL_titleString14", resourceCulture);
            }
        }
        public static string DL_titleString15 {
            get {
                return ResourceManager.GetString("DL_titleString15", resourceCulture);
            }
        }
        public static string DL_titleString16 {
            get {
                return ResourceManager.GetString("DL_titleString16", resourceCulture);
            }
        }
        public static string DL_titleString17 {
            get {
                return ResourceManager.GetString("DL_titleString17", resourceCulture);
            }
        }
        public static string DL_titleString18 {
            get {
                return ResourceManager.GetString("DL_titleString18", resourceCulture);
            }
        }
        public static string DL_titleString19 {
            get {
                return ResourceManager.GetString("DL_titleString19", resourceCulture);
            }
        }
        public static string DL_titleString2 {
            get {
                return ResourceManager.GetString("DL_titleString2", resourceCulture);
            }
        }
        public static string DL_titleString20 {
            get {
                return ResourceManager.GetString("DL_titleString20", resourceCulture);
            }
        }
        public static string DL_titleString21 {
            get {
                return ResourceManager.GetString("DL_titleString21", resourceCulture);
            }
        }
        public static string DL_titleString22 {
            get {
                return ResourceManager.GetString("DL_titleString22", resourceCulture);
            }
        }
        public static string DL_titleString3 {
            get {
                return ResourceManager.GetString("DL_titleString3", resourceCulture);
            }
        }
        public static string DL_titleString4 {
            get {
                return ResourceManager.GetString("DL_titleString4", resourceCulture);
            }
        }
        public static string DL_titleString5 {
            get {
                return ResourceManager.GetString("DL_titleString5", resourceCulture);
            }
        }
        public static string DL_titleString6 {
            get {
                return ResourceManager.GetString("DL_titleString6", resourceCulture);
            }
        }
        public static string DL_titleString7 {
            get {
                return ResourceManager.GetString("DL_titleString7", resourceCulture);
            }
        }
        public static string DL_titleString8 {
            get {
                return ResourceManager.GetString("DL_titleString8", resourceCulture);
            }
        }
        public static string DL_titleString9 {
            get {
                return ResourceManager.GetString("DL_titleString9", resourceCulture);
            }
        }
        public static string DL_ToolTip_AutoLogout {
            get {
                return ResourceManager.GetString("DL_ToolTip_AutoLogout", resourceCulture);
            }
        }
        public static string DL_ToolTip_Button1 {
            get {
                return ResourceManager.GetString("DL_ToolTip_Button1", resourceCulture);
            }
        }
        public static string DL_ToolTip_CloseAllInstances {
            get {
                return ResourceManager.GetString("DL_ToolTip_CloseAllInstances", resourceCulture);
            }
        }
        public static string DL_ToolTip_CloseSelectedInstance {
            get {
                return ResourceManager.GetString("DL_ToolTip_CloseSelectedInstance", resourceCulture);
            }
        }
        public static string DL_ToolTip_InitCultures {
            get {
                return ResourceManager.GetString("DL_ToolTip_InitCultures", resourceCulture);
            }
        }
        public static string DL_ToolTip_KeepSession {
            get {
                return ResourceManager.GetString("DL_ToolTip_KeepSession", resourceCulture);
            }
        }
        public static string DL_ToolTip_LoginConnect {
            get {
                return ResourceManager.GetString("DL_ToolTip_LoginConnect", resourceCulture);
            }
        }
        public static string DL_ToolTip_ShowCommand {
            get {
                return ResourceManager.GetString("DL_ToolTip_ShowCommand", resourceCulture);
            }
        }
        public static string DL_ToolTip_SingleReportCatalog {
            get {
                return ResourceManager.GetString("DL_ToolTip_SingleReportCatalog", resourceCulture);
            }
        }
        public static string DL_Top_Frame_Settings {
            get {
                return ResourceManager.GetString("DL_Top_Frame_Settings", resourceCulture);
            }
        }
        public static string DL_Use_Start_Report {
            get {
                return ResourceManager.GetString("DL_Use_Start_Report", resourceCulture);
            }
        }
        public static string DL_Variables {
            get {
                return ResourceManager.GetString("DL_Variables", resourceCulture);
            }
        }
        public static string ERROR_ANOTHER_PRINT_ACTION_ACTIVE {
            get {
                return ResourceManager.GetString("ERROR_ANOTHER_PRINT_ACTION_ACTIVE", resourceCulture);
            }
        }
        public static string ERROR_APPLICATION_SHUTDOWN {
            get {
                return ResourceManager.GetString("ERROR_APPLICATION_SHUTDOWN", resourceCulture);
            }
        }
        public static string ERROR_BROWSER_DOESNT_SUPPORT_SESSIONS {
            get {
                return ResourceManager.GetString("ERROR_BROWSER_DOESNT_SUPPORT_SESSIONS", resourceCulture);
            }
        }
        public static string ERROR_CANNOT_CONNECT_TO_COS {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_CONNECT_TO_COS", resourceCulture);
            }
        }
        public static string ERROR_CANNOT_CONTACT_WEB_SERVICE {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_CONTACT_WEB_SERVICE", resourceCulture);
            }
        }
        public static string ERROR_CANNOT_CREATE_ASP_FILE {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_CREATE_ASP_FILE", resourceCulture);
            }
        }
        public static string ERROR_CANNOT_CREATE_COSWRAPPER {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_CREATE_COSWRAPPER", resourceCulture);
            }
        }
        public static string ERROR_CANNOT_EXPORT_REPORT_TO_XML {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_EXPORT_REPORT_TO_XML", resourceCulture);
            }
        }
        public static string ERROR_CANNOT_GET_ANY_DATABASE_CONNECTIONS {
            get {
                return ResourceManager.GetString("ERROR_CANNOT_GET_ANY_DATABASE_CONNECTIONS", resourceCulture);
            }
        }
        public static string ERROR_ENABLEMULTITABBEDBROWSSING {
            get {
                return ResourceManager.GetString("ERROR_ENABLEMULTITABBEDBROWSSING", resourceCulture);
            }
        }
        public static string ERROR_FAIL_URL_IS_NULL {
            get {
                return ResourceManager.GetString("ERROR_FAIL_URL_IS_NULL", resourceCulture);
            }
        }
        public static string ERROR_IN_MISCONNECTOR_METHOD {
            get {
                return ResourceManager.GetString("ERROR_IN_MISCONNECTOR_METHOD", resourceCulture);
            }
        }
        public static string ERROR_INVALID_REPORT_NAME {
            get {
                return ResourceManager.GetString("ERROR_INVALID_REPORT_NAME", resourceCulture);
            }
        }
        public static string ERROR_NEED_TO_BE_LOGGED_IN {
            get {
                return ResourceManager.GetString("ERROR_NEED_TO_BE_LOGGED_IN", resourceCulture);
            }
        }
        public static string ERROR_NO_COS_FOUND {
            get {
                return ResourceManager.GetString("ERROR_NO_COS_FOUND", resourceCulture);
            }
        }
        public static string ERROR_NO_FAILED_DATABASE_CONNECTIONS {
            get {
                return ResourceManager.GetString("ERROR_NO_FAILED_DATABASE_CONNECTIONS", resourceCulture);
            }
        }
        public static string ERROR_NO_PROJECT_FOUND {
            get {
                return ResourceManager.GetString("ERROR_NO_PROJECT_FOUND", resourceCulture);
            }
        }
        public static string ERROR_NOT_CONNECTED_TO_COS {
            get {
                return ResourceManager.GetString("ERROR_NOT_CONNECTED_TO_COS", resourceCulture);
            }
        }
        public static string ERROR_NOT_POSSIBLE_TO_CALCULATE_REPORT {
            get {
                return ResourceManager.GetString("ERROR_NOT_POSSIBLE_TO_CALCULATE_REPORT", resourceCulture);
            }
        }
        public static string ERROR_PREFIX {
            get {
                return ResourceManager.GetString("ERROR_PREFIX", resourceCulture);
            }
        }
        public static string ERROR_REPORT_GUID_NOT_VALID {
            get {
                return ResourceManager.GetString("ERROR_REPORT_GUID_NOT_VALID", resourceCulture);
            }
        }
        public static string ERROR_REPORT_NAME_IS_NULL {
            get {
                return ResourceManager.GetString("ERROR_REPORT_NAME_IS_NULL", resourceCulture);
            }
        }
        public static string ERROR_REPOSITORY_IS_NULL {
            get {
                return ResourceManager.GetString("ERROR_REPOSITORY_IS_NULL", resourceCulture);
            }
        }
        public static string ERROR_SELECTELEMENT_DISCARDSEARCH {
            get {
                return ResourceManager.GetString("ERROR_SELECTELEMENT_DISCARDSEARCH", resourceCulture);
            }
        }
        public static string ERROR_SELECTELEMENT_LOADCHILDREN {
            get {
                return ResourceManager.GetString("ERROR_SELECTELEMENT_LOADCHILDREN", resourceCulture);
            }
        }
        public static string ERROR_SELECTELEMENT_LOADHIERARCHY {
            get {
                return ResourceManager.GetString("ERROR_SELECTELEMENT_LOADHIERARCHY", resourceCulture);
            }
        }
        public static string ERROR_SELECTELEMENT_LOADLEVELS {
            get {
                return ResourceManager.GetString("ERROR_SELECTELEMENT_LOADLEVELS", resourceCulture);
            }
        }
        public static string ERROR_SELECTELEMENT_SEARCH {
            get {
                return ResourceManager.GetString("ERROR_SELECTELEMENT_SEARCH", resourceCulture);
            }
        }
        public static string ERROR_ST_CREATEBOOKTASK {
            get {
                return ResourceManager.GetString("ERROR_ST_CREATEBOOKTASK", resourceCulture);
            }
        }
        public static string ERROR_ST_CREATEREPORTTASK {
            get {
                return ResourceManager.GetString("ERROR_ST_CREATEREPORTTASK", resourceCulture);
            }
        }
        public static string ERROR_ST_CREATESINGLEREPORTBOOK {
            get {
                return ResourceManager.GetString("ERROR_ST_CREATESINGLEREPORTBOOK", resourceCulture);
            }
        }
        public static string ERROR_ST_DELETETASK {
            get {
                return ResourceManager.GetString("ERROR_ST_DELETETASK", resourceCulture);
            }
        }
        public static string ERROR_ST_EXPANDBOOKTREE {
            get {
                return ResourceManager.GetString("ERROR_ST_EXPANDBOOKTREE", resourceCulture);
            }
        }
        public static string ERROR_ST_EXPANDREPORTTREE {
            get {
                return ResourceManager.GetString("ERROR_ST_EXPANDREPORTTREE", resourceCulture);
            }
        }
        public static string ERROR_ST_GETBOOKDEFINITION {
            get {
                return ResourceManager.GetString("ERROR_ST_GETBOOKDEFINITION", resourceCulture);
            }
        }
        public static string ERROR_ST_GETBOOKTREE {
            get {
                return ResourceManager.GetString("ERROR_ST_GETBOOKTREE", resourceCulture);
            }
        }
        public static string ERROR_ST_GETREPORTTREE {
            get {
                return ResourceManager.GetString("ERROR_ST_GETREPORTTREE", resourceCulture);
            }
        }
        public static string ERROR_ST_GETTASKDEFINITION {
            get {
                return ResourceManager.GetString("ERROR_ST_GETTASKDEFINITION", resourceCulture);
            }
        }
        public static string ERROR_ST_GETTASKLIST {
            get {
                return ResourceManager.GetString("ERROR_ST_GETTASKLIST", resourceCulture);
            }
        }
        public static string ERROR_ST_GETTIMEZONES {
            get {
                return ResourceManager.GetString("ERROR_ST_GETTIMEZONES", resourceCulture);
            }
        }
        public static string ERROR_ST_SAVETASK {
            get {
                return ResourceManager.GetString("ERROR_ST_SAVETASK", resourceCulture);
            }
        }
        public static string ERROR_TOKEN_IS_NULL {
            get {
                return ResourceManager.GetString("ERROR_TOKEN_IS_NULL", resourceCulture);
            }
        }
        public static string ERROR_UNABLE_TO_CREATE_PDF {
            get {
                return ResourceManager.GetString("ERROR_UNABLE_TO_CREATE_PDF", resourceCulture);
            }
        }
        public static string ERROR_UNABLE_TO_CREATE_REPORT {
            get {
                return ResourceManager.GetString("ERROR_UNABLE_TO_CREATE_REPORT", resourceCulture);
            }
        }
        public static string ERROR_UNABLE_TO_LOGIN_TO_REPOSITORY {
            get {
                return ResourceManager.GetString("ERROR_UNABLE_TO_LOGIN_TO_REPOSITORY", resourceCulture);
            }
        }
        public static string ERROR_UNEXPECTED_COMMAND {
            get {
                return ResourceManager.GetString("ERROR_UNEXPECTED_COMMAND", resourceCulture);
            }
        }
        public static string ERROR_UNKOWN_COMMAND {
            get {
                return ResourceManager.GetString("ERROR_UNKOWN_COMMAND", resourceCulture);
            }
        }
        public static string ERROR_WEB_SERVER_ADDRESS_IS_NULL {
            get {
                return ResourceManager.GetString("ERROR_WEB_SERVER_ADDRESS_IS_NULL", resourceCulture);
            }
        }
        public static string ERROR_WEB_SERVICE_URL_IS_NULL {
            get {
                return ResourceManager.GetString("ERROR_WEB_SERVICE_URL_IS_NULL", resourceCulture);
            }
        }
        public static string ERROR_WRONG_PARAMETER {
            get {
                return ResourceManager.GetString("ERROR_WRONG_PARAMETER", resourceCulture);
            }
        }
        public static string ErrorDirectLinkInvalidQueryStringException {
            get {
                return ResourceManager.GetString("ErrorDirectLinkInvalidQueryStringException", resourceCulture);
            }
        }
        public static string ErrorDirectLinkMissingInstanceIdException {
            get {
                return ResourceManager.GetString("ErrorDirectLinkMissingInstanceIdException", resourceCulture);
            }
        }
        public static string ErrorEmptyDirectLinkException {
            get {
                return ResourceManager.GetString("ErrorEmptyDirectLinkException", resourceCulture);
            }
        }
        public static string Ex_AuthenticationErrorException {
            get {
                return ResourceManager.GetString("Ex_AuthenticationErrorException", resourceCulture);
            }
        }
        public static string Ex_CancelPickListFailedException {
            get {
                return ResourceManager.GetString("Ex_CancelPickListFailedException", resourceCulture);
            }
        }
        public static string EX_CANNOT_CHANGE_REPORT_CHECKED_STATUS {
            get {
                return ResourceManager.GetString("EX_CANNOT_CHANGE_REPORT_CHECKED_STATUS", resourceCulture);
            }
        }
        public static string EX_CANNOT_GET_REPORT_BOOK_DEFINITION {
            get {
                return ResourceManager.GetString("EX_CANNOT_GET_REPORT_BOOK_DEFINITION", resourceCulture);
            }
        }
        public static string EX_CANNOT_GET_REPORT_BOOKS {
            get {
                return ResourceManager.GetString("EX_CANNOT_GET_REPORT_BOOKS", resourceCulture);
            }
        }
        public static string EX_CANNOT_GET_REPORT_PARAMETERS {
            get {
                return ResourceManager.GetString("EX_CANNOT_GET_REPORT_PARAMETERS", resourceCulture);
            }
        }
        public static string EX_CANNOT_GET_SCHEDULED_TASK_DEFINITION {
            get {
                return ResourceManager.GetString("EX_CANNOT_GET_SCHEDULED_TASK_DEFINITION", resourceCulture);
            }
        }
        public static string EX_CANNOT_PRINT_REQUESTED_REPORT_BOOK {
            get {
                return ResourceManager.GetString("EX_CANNOT_PRINT_REQUESTED_REPORT_BOOK", resourceCulture);
            }
        }
        public static string Ex_CannotChangeBusinessDatabasePasswordsException {
            get {
                return ResourceManager.GetString("Ex_CannotChangeBusinessDatabasePasswordsException", resourceCulture);
            }
        }
        public static string Ex_CannotChangePasswordException {
            get {
                return ResourceManager.GetString("Ex_CannotChangePasswordException", resourceCulture);
            }
        }
        public static string Ex_CannotChangeSelectionException {
            get {
                return ResourceManager.GetString("Ex_CannotChangeSelectionException", resourceCulture);
            }
        }
        public static string Ex_CannotChangeTempBusinessDatabasePasswordsException {
            get {
                return ResourceManager.GetString("Ex_CannotChangeTempBusinessDatabasePasswordsException", resourceCulture);
            }
        }
        public static string Ex_CannotConnectToCOSException {
            get {
                return ResourceManager.GetString("Ex_CannotConnectToCOSException", resourceCulture);
            }
        }
        public static string Ex_CannotDefineNextUserControl {
            get {
                return ResourceManager.GetString("Ex_CannotDefineNextUserControl", resourceCulture);
            }
        }
        public static string Ex_CannotDoButtonClickException {
            get {
                return ResourceManager.GetString("Ex_CannotDoButtonClickException", resourceCulture);
            }
        }
        public static string Ex_CannotDrillDownException {
            get {
                return ResourceManager.GetString("Ex_CannotDrillDownException", resourceCulture);
            }
        }
        public static string Ex_CannotDrillJumpException {
            get {
                return ResourceManager.GetString("Ex_CannotDrillJumpException", resourceCulture);
            }
        }
        public static string Ex_CannotExpandCollapseNodeException {
            get {
                return ResourceManager.GetString("Ex_CannotExpandCollapseNodeException", resourceCulture);
            }
        }
        public static string Ex_CannotFindRepositoryWithDorverenFsSupportException {
            get {
                return ResourceManager.GetString("Ex_CannotFindRepositoryWithDorverenFsSupportException", resourceCulture);
            }
        }
        public static string Ex_CannotFinishActionException {
            get {
                return ResourceManager.GetString("Ex_CannotFinishActionException", resourceCulture);
            }
        }
        public static string Ex_CannotFinishJumpException {
            get {
                return ResourceManager.GetString("Ex_CannotFinishJumpException", resourceCulture);
            }
        }
        public static string Ex_CannotFoundRepositoryWithDorverenSSOSupportException {
            get {
                return ResourceManager.GetString("Ex_CannotFoundRepositoryWithDorverenSSOSupportException", resourceCulture);
            }
        }
        public static string Ex_CannotGetBusinessDatabasesException {
            get {
                return ResourceManager.GetString("Ex_CannotGetBusinessDatabasesException", resourceCulture);
            }
        }
        public static string Ex_CannotGetCOSNameException {
            get {
                return ResourceManager.GetString("Ex_CannotGetCOSNameException", resourceCulture);
            }
        }
        public static string Ex_CannotGetFailedDatabasesException {
            get {
                return ResourceManager.GetString("Ex_CannotGetFailedDatabasesException", resourceCulture);
            }
        }
        public static string Ex_CannotGetFolderSettingsException {
            get {
                return ResourceManager.GetString("Ex_CannotGetFolderSettingsException", resourceCulture);
            }
        }
        public static string Ex_CannotGetListException {
            get {
                return ResourceManager.GetString("Ex_CannotGetListException", resourceCulture);
            }
        }
        public static string Ex_CannotGetRangesException {
            get {
                return ResourceManager.GetString("Ex_CannotGetRangesException", resourceCulture);
            }
        }
        public static string Ex_CannotLoadPDFException {
            get {
                return ResourceManager.GetString("Ex_CannotLoadPDFException", resourceCulture);
            }
        }
        public static string Ex_CannotLoadPDFUnkownException {
            get {
                return ResourceManager.GetString("Ex_CannotLoadPDFUnkownException", resourceCulture);
            }
        }
        public static string Ex_CannotLoadReportException {
            get {
                return ResourceManager.GetString("Ex_CannotLoadReportException", resourceCulture);
            }
        }
        public static string Ex_CannotLoadStartReportException {
            get {
                return ResourceManager.GetString("Ex_CannotLoadStartReportException", resourceCulture);
            }
        }
        public static string Ex_CannotLoadXMLDocumentFromFileException {
            get {
                return ResourceManager.GetString("Ex_CannotLoadXMLDocumentFromFileException", resourceCulture);
            }
        }
        public static string Ex_CannotSetInputDialogResultException {
            get {
                return ResourceManager.GetString("Ex_CannotSetInputDialogResultException", resourceCulture);
            }
        }
        public static string Ex_CannotSetSelectedMemberException {
            get {
                return ResourceManager.GetString("Ex_CannotSetSelectedMemberException", resourceCulture);
            }
        }
        public static string Ex_CannotWriteBackException {
            get {
                return ResourceManager.GetString("Ex_CannotWriteBackException", resourceCulture);
            }
        }
        public static string Ex_COSGetProjectsException {
            get {
                return ResourceManager.GetString("Ex_COSGetProjectsException", resourceCulture);
            }
        }
        public static string Ex_COSGetReportCatalogsException {
            get {
                return ResourceManager.GetString("Ex_COSGetReportCatalogsException", resourceCulture);
            }
        }
        public static string Ex_COSGetSsoProvidersException {
            get {
                return ResourceManager.GetString("Ex_COSGetSsoProvidersException", resourceCulture);
            }
        }
        public static string Ex_COSGetSsoProvidersException_DbServerNotRunning {
            get {
                return ResourceManager.GetString("Ex_COSGetSsoProvidersException_DbServerNotRunning", resourceCulture);
            }
        }
        public static string Ex_COSGetSsoProvidersException_DeletedCosDb {
            get {
                return ResourceManager.GetString("Ex_COSGetSsoProvidersException_DeletedCosDb", resourceCulture);
            }
        }
        public static string Ex_COSGetSsoProvidersException_InvalidCosDb {
            get {
                return ResourceManager.GetString("Ex_COSGetSsoProvidersException_InvalidCosDb", resourceCulture);
            }
        }
        public static string Ex_COSGetSsoProvidersException_InvalidSchema {
            get {
                return ResourceManager.GetString("Ex_COSGetSsoProvidersException_InvalidSchema", resourceCulture);
            }
        }
        public static string Ex_COSGetSsoProvidersException_InvalidServerCredentials {
            get {
                return ResourceManager.GetString("Ex_COSGetSsoProvidersException_InvalidServerCredentials", resourceCulture);
            }
        }
        public static string Ex_COSRootLoginException {
            get {
                return ResourceManager.GetString("Ex_COSRootLoginException", resourceCulture);
            }
        }
        public static string Ex_COSRootLogoutException {
            get {
                return ResourceManager.GetString("Ex_COSRootLogoutException", resourceCulture);
            }
        }
        public static string Ex_DesiredRepositoryDoesNotSupportDorverenFsException {
            get {
                return ResourceManager.GetString("Ex_DesiredRepositoryDoesNotSupportDorverenFsException", resourceCulture);
            }
        }
        public static string Ex_DesiredRepositoryDoesNotSupportDorverenSSOException {
            get {
                return ResourceManager.GetString("Ex_DesiredRepositoryDoesNotSupportDorverenSSOException", resourceCulture);
            }
        }
        public static string Ex_DirectlinkWrongCatalog {
            get {
                return ResourceManager.GetString("Ex_DirectlinkWrongCatalog", resourceCulture);
            }
        }
        public static string Ex_DirectlinkWrongProject {
            get {
                return ResourceManager.GetString("Ex_DirectlinkWrongProject", resourceCulture);
            }
        }
        public static string Ex_ErrorWhileCancelingSelectMemberActionException {
            get {
                return ResourceManager.GetString("Ex_ErrorWhileCancelingSelectMemberActionException", resourceCulture);
            }
        }
        public static string Ex_ExportToExcelFailedException {
            get {
                return ResourceManager.GetString("Ex_ExportToExcelFailedException", resourceCulture);
            }
        }
        public static string Ex_ExportWizardNoOutputFileCreated {
            get {
                return ResourceManager.GetString("Ex_ExportWizardNoOutputFileCreated", resourceCulture);
            }
        }
        public static string Ex_FindNextWasNotSuccessful {
            get {
                return ResourceManager.GetString("Ex_FindNextWasNotSuccessful", resourceCulture);
            }
        }
        public static string Ex_FindPreviousWasNotSuccessful {
            get {
                return ResourceManager.GetString("Ex_FindPreviousWasNotSuccessful", resourceCulture);
            }
        }
        public static string Ex_FolderPrintExecutePrintFailed {
            get {
                return ResourceManager.GetString("Ex_FolderPrintExecutePrintFailed", resourceCulture);
            }
        }
        public static string Ex_FolderPrintExecutePrintFailedGeneral {
            get {
                return ResourceManager.GetString("Ex_FolderPrintExecutePrintFailedGeneral", resourceCulture);
            }
        }
        public static string Ex_GeneralDirectlinkException {
            get {
                return ResourceManager.GetString("Ex_GeneralDirectlinkException", resourceCulture);
            }
        }
        public static string Ex_GeneralExecuteCommandException {
            get {
                return ResourceManager.GetString("Ex_GeneralExecuteCommandException", resourceCulture);
            }
        }
        public static string Ex_DorverenFsAndWindowsAuthCannotBeUsedTogetherException {
            get {
                return ResourceManager.GetString("Ex_DorverenFsAndWindowsAuthCannotBeUsedTogetherException", resourceCulture);
            }
        }
        public static string Ex_DorverenFsAuthenticationException {
            get {
                return ResourceManager.GetString("Ex_DorverenFsAuthenticationException", resourceCulture);
            }
        }
        public static string Ex_DorverenFsCannotConnectToCOSException {
            get {
                return ResourceManager.GetString("Ex_DorverenFsCannotConnectToCOSException", resourceCulture);
            }
        }
        public static string Ex_DorverenSSOAndWindowsAuthCannotBeUsedTogetherException {
            get {
                return ResourceManager.GetString("Ex_DorverenSSOAndWindowsAuthCannotBeUsedTogetherException", resourceCulture);
            }
        }
        public static string Ex_DorverenSSOAuthenticationException {
            get {
                return ResourceManager.GetString("Ex_DorverenSSOAuthenticationException", resourceCulture);
            }
        }
        public static string Ex_DorverenSSOCannotConnectToCOSException {
            get {
                return ResourceManager.GetString("Ex_DorverenSSOCannotConnectToCOSException", resourceCulture);
            }
        }
        public static string Ex_LoginCannotConnectToDBException {
            get {
                return ResourceManager.GetString("Ex_LoginCannotConnectToDBException", resourceCulture);
            }
        }
        public static string Ex_LogoutFailedException {
            get {
                return ResourceManager.GetString("Ex_LogoutFailedException", resourceCulture);
            }
        }
        public static string Ex_MISOVWEBDCOMCreationException {
            get {
                return ResourceManager.GetString("Ex_MISOVWEBDCOMCreationException", resourceCulture);
            }
        }
        public static string EX_NO_REPORT_BOOK_IS_AVAILABLE {
            get {
                return ResourceManager.GetString("EX_NO_REPORT_BOOK_IS_AVAILABLE", resourceCulture);
            }
        }
        public static string Ex_NoFolderEnabledForPrintingException {
            get {
                return ResourceManager.GetString("Ex_NoFolderEnabledForPrintingException", resourceCulture);
            }
        }
        public static string Ex_NoProjectSelected {
            get {
                return ResourceManager.GetString("Ex_NoProjectSelected", resourceCulture);
            }
        }
        public static string Ex_NoReportCatalogSelected {
            get {
                return ResourceManager.GetString("Ex_NoReportCatalogSelected", resourceCulture);
            }
        }
        public static string Ex_NoValidAuthSystemException {
            get {
                return ResourceManager.GetString("Ex_NoValidAuthSystemException", resourceCulture);
            }
        }
        public static string EX_REQUESTED_REPORT_BOOK_IS_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("EX_REQUESTED_REPORT_BOOK_IS_NOT_AVAILABLE", resourceCulture);
            }
        }
        public static string Ex_RequestedFolderIsNotAvailableException {
            get {
                return ResourceManager.GetString("Ex_RequestedFolderIsNotAvailableException", resourceCulture);
            }
        }
        public static string Ex_SetPickedElementsIntoListFailedException {
            get {
                return ResourceManager.GetString("Ex_SetPickedElementsIntoListFailedException", resourceCulture);
            }
        }
        public static string Ex_TheseCharacterAintAllowed {
            get {
                return ResourceManager.GetString("Ex_TheseCharacterAintAllowed", resourceCulture);
            }
        }
        public static string Ex_UnableToConnectToServer {
            get {
                return ResourceManager.GetString("Ex_UnableToConnectToServer", resourceCulture);
            }
        }
        public static string Ex_UnknownCosException {
            get {
                return ResourceManager.GetString("Ex_UnknownCosException", resourceCulture);
            }
        }
        public static string Ex_UnknownSSOException {
            get {
                return ResourceManager.GetString("Ex_UnknownSSOException", resourceCulture);
            }
        }
        public static string Ex_WebHostExecuteCommandException {
            get {
                return ResourceManager.GetString("Ex_WebHostExecuteCommandException", resourceCulture);
            }
        }
        public static string Ex_WrongPasswordNameException {
            get {
                return ResourceManager.GetString("Ex_WrongPasswordNameException", resourceCulture);
            }
        }
        public static string Ex_WrongUserNameException {
            get {
                return ResourceManager.GetString("Ex_WrongUserNameException", resourceCulture);
            }
        }
        public static string Ex_WrongUserNamePasswordException {
            get {
                return ResourceManager.GetString("Ex_WrongUserNamePasswordException", resourceCulture);
            }
        }
        public static string EXCEPTION_USER_IS_NOT_LOGGED_IN {
            get {
                return ResourceManager.GetString("EXCEPTION_USER_IS_NOT_LOGGED_IN", resourceCulture);
            }
        }
        public static string EXCEPTION_WEBSERVICE_WAS_CALLED_WITH_INCORRECT_VERSION {
            get {
                return ResourceManager.GetString("EXCEPTION_WEBSERVICE_WAS_CALLED_WITH_INCORRECT_VERSION", resourceCulture);
            }
        }
        public static string LABEL_ADD_RANGES {
            get {
                return ResourceManager.GetString("LABEL_ADD_RANGES", resourceCulture);
            }
        }
        public static string LABEL_ALIAS {
            get {
                return ResourceManager.GetString("LABEL_ALIAS", resourceCulture);
            }
        }
        public static string LABEL_ALIAS_TEXT {
            get {
                return ResourceManager.GetString("LABEL_ALIAS_TEXT", resourceCulture);
            }
        }
        public static string LABEL_ALIAS1 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS1", resourceCulture);
            }
        }
        public static string LABEL_ALIAS2 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS2", resourceCulture);
            }
        }
        public static string LABEL_ALIAS3 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS3", resourceCulture);
            }
        }
        public static string LABEL_ALIAS4 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS4", resourceCulture);
            }
        }
        public static string LABEL_ALIAS5 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS5", resourceCulture);
            }
        }
        public static string LABEL_ALIAS6 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS6", resourceCulture);
            }
        }
        public static string LABEL_ALIAS7 {
            get {
                return ResourceManager.GetString("LABEL_ALIAS7", resourceCulture);
            }
        }
        public static string LABEL_ALLOW_NAME_AS_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_ALLOW_NAME_AS_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_AUTHENTICATION {
            get {
                return ResourceManager.GetString("LABEL_AUTHENTICATION", resourceCulture);
            }
        }
        public static string LABEL_AUTHENTICATION_TYPE {
            get {
                return ResourceManager.GetString("LABEL_AUTHENTICATION_TYPE", resourceCulture);
            }
        }
        public static string LABEL_BACK {
            get {
                return ResourceManager.GetString("LABEL_BACK", resourceCulture);
            }
        }
        public static string LABEL_BATCH_PRINT_DESCR_STEP_1 {
            get {
                return ResourceManager.GetString("LABEL_BATCH_PRINT_DESCR_STEP_1", resourceCulture);
            }
        }
        public static string LABEL_BATCH_PRINT_DESCR_STEP_2 {
            get {
                return ResourceManager.GetString("LABEL_BATCH_PRINT_DESCR_STEP_2", resourceCulture);
            }
        }
        public static string LABEL_BATCH_PRINT_DESCR_STEP_3 {
            get {
                return ResourceManager.GetString("LABEL_BATCH_PRINT_DESCR_STEP_3", resourceCulture);
            }
        }
        public static string LABEL_BATCH_PRINT_DESCR_STEP_4 {
            get {
                return ResourceManager.GetString("LABEL_BATCH_PRINT_DESCR_STEP_4", resourceCulture);
            }
        }
        public static string LABEL_BATCH_PRINT_DESCR_STEP_5 {
            get {
                return ResourceManager.GetString("LABEL_BATCH_PRINT_DESCR_STEP_5", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_EXPORTING {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_EXPORTING", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_EXPORTING_REPORT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_EXPORTING_REPORT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_EXPORTING_REPORT_2 {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_EXPORTING_REPORT_2", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_PAPER_SIZE {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_PAPER_SIZE", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CELL_GRID {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CELL_GRID", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CENTERED {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CENTERED", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CENTERED__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CENTERED__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CENTERED_HORIZONTALLY {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CENTERED_HORIZONTALLY", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CENTERED_VERTICALLY {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CENTERED_VERTICALLY", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_COLUMN_HEADINGS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_COLUMN_HEADINGS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_CURRENT_REPORT_RADIO_BUTTON {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_CURRENT_REPORT_RADIO_BUTTON", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_DATA_TABLE_COLUMN_PARAMETER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_DATA_TABLE_COLUMN_PARAMETER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_DATA_TABLE_COLUMN_VALUE {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_DATA_TABLE_COLUMN_VALUE", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_FIT_TO {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_FIT_TO", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_GRID_OPTIONS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_GRID_OPTIONS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_GRID_OPTIONS__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_GRID_OPTIONS__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_LAYOUT_FOOTER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_LAYOUT_FOOTER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_LAYOUT_FOOTER__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_LAYOUT_FOOTER__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_LAYOUT_HEADER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_LAYOUT_HEADER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_LAYOUT_HEADER__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_LAYOUT_HEADER__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_LAYOUT_PAGE_NUMBERS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_LAYOUT_PAGE_NUMBERS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_LAYOUT_PAGE_NUMBERS__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_LAYOUT_PAGE_NUMBERS__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS_BOTTOM {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS_BOTTOM", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS_FOOTER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS_FOOTER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS_HEADER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS_HEADER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS_LEFT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS_LEFT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS_RIGHT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS_RIGHT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_MARGINS_TOP {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_MARGINS_TOP", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_NO_CHECKED_RADIO_BUTTON {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_NO_CHECKED_RADIO_BUTTON", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_NO_REPORTS_DEFINED {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_NO_REPORTS_DEFINED", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_NO_SELECTED_REPORT_BOOK {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_NO_SELECTED_REPORT_BOOK", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_ONLY_ON_FIRST_PAGE {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_ONLY_ON_FIRST_PAGE", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_ORIENTATION {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_ORIENTATION", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_ORIENTATION__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_ORIENTATION__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_ORIENTATION_LANDSCAPE {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_ORIENTATION_LANDSCAPE", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_ORIENTATION_PORTRAIT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_ORIENTATION_PORTRAIT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PAPER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PAPER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PAPER__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PAPER__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_CHILDREN_OF {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_CHILDREN_OF", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_CHILDREN_OF_CLIENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_CHILDREN_OF_CLIENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_DESCENDANTS_OF {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_DESCENDANTS_OF", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_DESCENDANTS_OF_CLIENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_DESCENDANTS_OF_CLIENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_LEVEL {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_LEVEL", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_LEVEL_CLIENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_LEVEL_CLIENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_ON_LEVEL {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_ON_LEVEL", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_ON_LEVEL_CLIENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_ON_LEVEL_CLIENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_OVER_LEVELS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_OVER_LEVELS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_OVER_LEVELS_CLIENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_OVER_LEVELS_CLIENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_TO_CLIENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_TO_CLIENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS_ALL_ELEMENTS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS_ALL_ELEMENTS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS_AUTOMATIC {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS_AUTOMATIC", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS_CURRENT_ELEMENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS_CURRENT_ELEMENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENTS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENTS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENTS_WITHOUT_BRACES {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENTS_WITHOUT_BRACES", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_REPORT_BOOK_RADIO_BUTTON {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_REPORT_BOOK_RADIO_BUTTON", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_REPORT_BOOK_SELECTION {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_REPORT_BOOK_SELECTION", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_REPORT_BOOKS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_REPORT_BOOKS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_REPORTS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_REPORTS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_REPORTS_SELECTION {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_REPORTS_SELECTION", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_ROW_HEADINGS {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_ROW_HEADINGS", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_SCALE_TO {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_SCALE_TO", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_SCALING {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_SCALING", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_SCALING__EXT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_SCALING__EXT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_SCALING_PAGE_HEIGHT {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_SCALING_PAGE_HEIGHT", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_SCALING_PAGE_WIDTH {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_SCALING_PAGE_WIDTH", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_SCALING_WRONG_SCALING_NUMBER {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_SCALING_WRONG_SCALING_NUMBER", resourceCulture);
            }
        }
        public static string LABEL_BOOK_PRINT_WIZARD_USE_DEFAULT_PRINTER_SETTING {
            get {
                return ResourceManager.GetString("LABEL_BOOK_PRINT_WIZARD_USE_DEFAULT_PRINTER_SETTING", resourceCulture);
            }
        }
        public static string LABEL_BOTTOM {
            get {
                return ResourceManager.GetString("LABEL_BOTTOM", resourceCulture);
            }
        }
        public static string LABEL_BUTTON_FINISH {
            get {
                return ResourceManager.GetString("LABEL_BUTTON_FINISH", resourceCulture);
            }
        }
        public static string LABEL_BUTTON_NEXT {
            get {
                return ResourceManager.GetString("LABEL_BUTTON_NEXT", resourceCulture);
            }
        }
        public static string LABEL_BUTTON_PREV {
            get {
                return ResourceManager.GetString("LABEL_BUTTON_PREV", resourceCulture);
            }
        }
        public static string LABEL_CANCEL {
            get {
                return ResourceManager.GetString("LABEL_CANCEL", resourceCulture);
            }
        }
        public static string LABEL_CENTER {
            get {
                return ResourceManager.GetString("LABEL_CENTER", resourceCulture);
            }
        }
        public static string LABEL_CLOSE {
            get {
                return ResourceManager.GetString("LABEL_CLOSE", resourceCulture);
            }
        }
        public static string LABEL_CLOSE_POPUP_MENU {
            get {
                return ResourceManager.GetString("LABEL_CLOSE_POPUP_MENU", resourceCulture);
            }
        }
        public static string LABEL_COMMON_OBJECT_STORE {
            get {
                return ResourceManager.GetString("LABEL_COMMON_OBJECT_STORE", resourceCulture);
            }
        }
        public static string LABEL_CONFIRM_CLOSE_INSTANCE_PREFIX {
            get {
                return ResourceManager.GetString("LABEL_CONFIRM_CLOSE_INSTANCE_PREFIX", resourceCulture);
            }
        }
        public static string LABEL_CONFIRM_LOGOFF_ALL_INSTANCES {
            get {
                return ResourceManager.GetString("LABEL_CONFIRM_LOGOFF_ALL_INSTANCES", resourceCulture);
            }
        }
        public static string LABEL_CONFIRM_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_CONFIRM_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_CONFIRM_PASSWORD_WITH_DOTS {
            get {
                return ResourceManager.GetString("LABEL_CONFIRM_PASSWORD_WITH_DOTS", resourceCulture);
            }
        }
        public static string LABEL_CONNECT {
            get {
                return ResourceManager.GetString("LABEL_CONNECT", resourceCulture);
            }
        }
        public static string LABEL_CONNECT_AUTOMATICALLY {
            get {
                return ResourceManager.GetString("LABEL_CONNECT_AUTOMATICALLY", resourceCulture);
            }
        }
        public static string LABEL_CONNECT_FAILED {
            get {
                return ResourceManager.GetString("LABEL_CONNECT_FAILED", resourceCulture);
            }
        }
        public static string LABEL_CONNECTION_TO_LISTED_DATABASES_FAILED {
            get {
                return ResourceManager.GetString("LABEL_CONNECTION_TO_LISTED_DATABASES_FAILED", resourceCulture);
            }
        }
        public static string LABEL_COS_ERROR {
            get {
                return ResourceManager.GetString("LABEL_COS_ERROR", resourceCulture);
            }
        }
        public static string LABEL_COUNT_OF_OBJECTS {
            get {
                return ResourceManager.GetString("LABEL_COUNT_OF_OBJECTS", resourceCulture);
            }
        }
        public static string LABEL_CURRENT_DATE {
            get {
                return ResourceManager.GetString("LABEL_CURRENT_DATE", resourceCulture);
            }
        }
        public static string LABEL_CURRENT_FILE {
            get {
                return ResourceManager.GetString("LABEL_CURRENT_FILE", resourceCulture);
            }
        }
        public static string LABEL_CURRENT_TIME {
            get {
                return ResourceManager.GetString("LABEL_CURRENT_TIME", resourceCulture);
            }
        }
        public static string LABEL_CUSTOM_TEXT {
            get {
                return ResourceManager.GetString("LABEL_CUSTOM_TEXT", resourceCulture);
            }
        }
        public static string LABEL_DATABASE {
            get {
                return ResourceManager.GetString("LABEL_DATABASE", resourceCulture);
            }
        }
        public static string LABEL_DECISIONWARE_AUTHENTICATION {
            get {
                return ResourceManager.GetString("LABEL_DECISIONWARE_AUTHENTICATION", resourceCulture);
            }
        }
        public static string LABEL_DIALOG_TO_CLOSE_MESSAGE {
            get {
                return ResourceManager.GetString("LABEL_DIALOG_TO_CLOSE_MESSAGE", resourceCulture);
            }
        }
        public static string LABEL_DIRECT_LINK_CONFIRM_LOGOFF_ALL_INSTANCES {
            get {
                return ResourceManager.GetString("LABEL_DIRECT_LINK_CONFIRM_LOGOFF_ALL_INSTANCES", resourceCulture);
            }
        }
        public static string LABEL_DIRECT_LINK_CONFIRM_LOGOFF_ALL_INSTANCES_WS {
            get {
                return ResourceManager.GetString("LABEL_DIRECT_LINK_CONFIRM_LOGOFF_ALL_INSTANCES_WS", resourceCulture);
            }
        }
        public static string LABEL_DISCONNECT {
            get {
                return ResourceManager.GetString("LABEL_DISCONNECT", resourceCulture);
            }
        }
        public static string LABEL_EFFECTS {
            get {
                return ResourceManager.GetString("LABEL_EFFECTS", resourceCulture);
            }
        }
        public static string LABEL_ERROR {
            get {
                return ResourceManager.GetString("LABEL_ERROR", resourceCulture);
            }
        }
        public static string LABEL_EVENT_AGENT_STATE {
            get {
                return ResourceManager.GetString("LABEL_EVENT_AGENT_STATE", resourceCulture);
            }
        }
        public static string LABEL_EXPORT_RANGES_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_EXPORT_RANGES_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_EXPORT_RANGES_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_EXPORT_RANGES_DESCRIPTION", resourceCulture);
            }
        }
        public static string LABEL_EXPORT_WIZARD_CANCEL {
            get {
                return ResourceManager.GetString("LABEL_EXPORT_WIZARD_CANCEL", resourceCulture);
            }
        }
        public static string LABEL_EXPORT_WIZARD_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_EXPORT_WIZARD_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_EXPORT_WIZARD_LAYOUT {
            get {
                return ResourceManager.GetString("LABEL_EXPORT_WIZARD_LAYOUT", resourceCulture);
            }
        }
        public static string LABEL_EXTRA_PAGES {
            get {
                return ResourceManager.GetString("LABEL_EXTRA_PAGES", resourceCulture);
            }
        }
        public static string LABEL_FIREFOX_HINT_ABOUT_MODAL_DIALOGS {
            get {
                return ResourceManager.GetString("LABEL_FIREFOX_HINT_ABOUT_MODAL_DIALOGS", resourceCulture);
            }
        }
        public static string LABEL_FOLDER_CONTENT {
            get {
                return ResourceManager.GetString("LABEL_FOLDER_CONTENT", resourceCulture);
            }
        }
        public static string LABEL_FOLDER_NAME {
            get {
                return ResourceManager.GetString("LABEL_FOLDER_NAME", resourceCulture);
            }
        }
        public static string LABEL_FOLDERPRINT_SELECTELEMENT {
            get {
                return ResourceManager.GetString("LABEL_FOLDERPRINT_SELECTELEMENT", resourceCulture);
            }
        }
        public static string LABEL_FOLDERPRINT_SELECTELEMENT_ALLElements {
            get {
                return ResourceManager.GetString("LABEL_FOLDERPRINT_SELECTELEMENT_ALLElements", resourceCulture);
            }
        }
        public static string LABEL_FOLDERPRINT_SELECTELEMENT_CURRENTMEMBER {
            get {
                return ResourceManager.GetString("LABEL_FOLDERPRINT_SELECTELEMENT_CURRENTMEMBER", resourceCulture);
            }
        }
        public static string LABEL_FOLDERPRINT_SELECTELEMENT_MEMBER {
            get {
                return ResourceManager.GetString("LABEL_FOLDERPRINT_SELECTELEMENT_MEMBER", resourceCulture);
            }
        }
        public static string LABEL_FOLDERPRINT_SELECTELEMENTTitle {
            get {
                return ResourceManager.GetString("LABEL_FOLDERPRINT_SELECTELEMENTTitle", resourceCulture);
            }
        }
        public static string LABEL_FONT {
            get {
                return ResourceManager.GetString("LABEL_FONT", resourceCulture);
            }
        }
        public static string LABEL_FONTS {
            get {
                return ResourceManager.GetString("LABEL_FONTS", resourceCulture);
            }
        }
        public static string LABEL_FONTs_TITLE {
            get {
                return ResourceManager.GetString("LABEL_FONTs_TITLE", resourceCulture);
            }
        }
        public static string LABEL_FOOTER {
            get {
                return ResourceManager.GetString("LABEL_FOOTER", resourceCulture);
            }
        }
        public static string LABEL_FROM {
            get {
                return ResourceManager.GetString("LABEL_FROM", resourceCulture);
            }
        }
        public static string LABEL_FROM_AND_TO_VALUES_ARE_WRONG {
            get {
                return ResourceManager.GetString("LABEL_FROM_AND_TO_VALUES_ARE_WRONG", resourceCulture);
            }
        }
        public static string LABEL_HEADER {
            get {
                return ResourceManager.GetString("LABEL_HEADER", resourceCulture);
            }
        }
        public static string LABEL_HEADER_AND_FOOTER_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_HEADER_AND_FOOTER_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_HEADER_AND_FOOTER_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_HEADER_AND_FOOTER_DESCRIPTION", resourceCulture);
            }
        }
        public static string LABEL_HEADER_FOOTER {
            get {
                return ResourceManager.GetString("LABEL_HEADER_FOOTER", resourceCulture);
            }
        }
        public static string LABEL_HELP {
            get {
                return ResourceManager.GetString("LABEL_HELP", resourceCulture);
            }
        }
        public static string LABEL_HIDE_PASSWORD_RESTRICTIONS {
            get {
                return ResourceManager.GetString("LABEL_HIDE_PASSWORD_RESTRICTIONS", resourceCulture);
            }
        }
        public static string LABEL_HORIZONTAL_ALIGNMENT {
            get {
                return ResourceManager.GetString("LABEL_HORIZONTAL_ALIGNMENT", resourceCulture);
            }
        }
        public static string LABEL_HORIZONTAL_LINE {
            get {
                return ResourceManager.GetString("LABEL_HORIZONTAL_LINE", resourceCulture);
            }
        }
        public static string LABEL_INDEX_NAME {
            get {
                return ResourceManager.GetString("LABEL_INDEX_NAME", resourceCulture);
            }
        }
        public static string LABEL_INFO_MESSAGE_NO_MANUAL_LOGON {
            get {
                return ResourceManager.GetString("LABEL_INFO_MESSAGE_NO_MANUAL_LOGON", resourceCulture);
            }
        }
        public static string LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_1 {
            get {
                return ResourceManager.GetString("LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_1", resourceCulture);
            }
        }
        public static string LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_2 {
            get {
                return ResourceManager.GetString("LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_2", resourceCulture);
            }
        }
        public static string LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_3 {
            get {
                return ResourceManager.GetString("LABEL_DORVEREN_SSO_LOGIN_HELPTEXT_3", resourceCulture);
            }
        }
        public static string LABEL_INFORMATION {
            get {
                return ResourceManager.GetString("LABEL_INFORMATION", resourceCulture);
            }
        }
        public static string LABEL_LANDSCAPE {
            get {
                return ResourceManager.GetString("LABEL_LANDSCAPE", resourceCulture);
            }
        }
        public static string LABEL_LEFT {
            get {
                return ResourceManager.GetString("LABEL_LEFT", resourceCulture);
            }
        }
        public static string LABEL_LOGIN {
            get {
                return ResourceManager.GetString("LABEL_LOGIN", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_AUTH_SYSTEM {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_AUTH_SYSTEM", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_FAILED {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_FAILED", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_1 {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_1", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_1_WINDOWS_AUTH {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_1_WINDOWS_AUTH", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_2 {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_2", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_2_WINDOWS_AUTH {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_2_WINDOWS_AUTH", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_3 {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_3", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_3_WINDOWS_AUTH {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_3_WINDOWS_AUTH", resourceCulture);
            }
        }
        public static string LABEL_LOGIN_HELPTEXT_WINDOWS_AUTH {
            get {
                return ResourceManager.GetString("LABEL_LOGIN_HELPTEXT_WINDOWS_AUTH", resourceCulture);
            }
        }
        public static string LABEL_LOGINTEXT {
            get {
                return ResourceManager.GetString("LABEL_LOGINTEXT", resourceCulture);
            }
        }
        public static string LABEL_LOGON {
            get {
                return ResourceManager.GetString("LABEL_LOGON", resourceCulture);
            }
        }
        public static string LABEL_MANAGETASKS {
            get {
                return ResourceManager.GetString("LABEL_MANAGETASKS", resourceCulture);
            }
        }
        public static string LABEL_MARGINS {
            get {
                return ResourceManager.GetString("LABEL_MARGINS", resourceCulture);
            }
        }
        public static string LABEL_MIDDLE {
            get {
                return ResourceManager.GetString("LABEL_MIDDLE", resourceCulture);
            }
        }
        public static string LABEL_NEW_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_NEW_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_NEXT {
            get {
                return ResourceManager.GetString("LABEL_NEXT", resourceCulture);
            }
        }
        public static string LABEL_NO {
            get {
                return ResourceManager.GetString("LABEL_NO", resourceCulture);
            }
        }
        public static string LABEL_NO_COS_FOUND {
            get {
                return ResourceManager.GetString("LABEL_NO_COS_FOUND", resourceCulture);
            }
        }
        public static string LABEL_NO_ELEMENT_SELECTED {
            get {
                return ResourceManager.GetString("LABEL_NO_ELEMENT_SELECTED", resourceCulture);
            }
        }
        public static string LABEL_NO_PROVIDER_AVAILABLE {
            get {
                return ResourceManager.GetString("LABEL_NO_PROVIDER_AVAILABLE", resourceCulture);
            }
        }
        public static string LABEL_NO_REPORT_CATALOG_AVAILABLE {
            get {
                return ResourceManager.GetString("LABEL_NO_REPORT_CATALOG_AVAILABLE", resourceCulture);
            }
        }
        public static string LABEL_NO_REPORT_IS_CHECKED {
            get {
                return ResourceManager.GetString("LABEL_NO_REPORT_IS_CHECKED", resourceCulture);
            }
        }
        public static string LABEL_NOTHING_TO_SAVE {
            get {
                return ResourceManager.GetString("LABEL_NOTHING_TO_SAVE", resourceCulture);
            }
        }
        public static string LABEL_NTLOGIN {
            get {
                return ResourceManager.GetString("LABEL_NTLOGIN", resourceCulture);
            }
        }
        public static string LABEL_OBJECT {
            get {
                return ResourceManager.GetString("LABEL_OBJECT", resourceCulture);
            }
        }
        public static string LABEL_OK {
            get {
                return ResourceManager.GetString("LABEL_OK", resourceCulture);
            }
        }
        public static string LABEL_OLAPEVASTATE {
            get {
                return ResourceManager.GetString("LABEL_OLAPEVASTATE", resourceCulture);
            }
        }
        public static string LABEL_ORIENTATION {
            get {
                return ResourceManager.GetString("LABEL_ORIENTATION", resourceCulture);
            }
        }
        public static string LABEL_OVERRIDE_REPORT_FOOTER {
            get {
                return ResourceManager.GetString("LABEL_OVERRIDE_REPORT_FOOTER", resourceCulture);
            }
        }
        public static string LABEL_OVERRIDE_REPORT_HEADER {
            get {
                return ResourceManager.GetString("LABEL_OVERRIDE_REPORT_HEADER", resourceCulture);
            }
        }
        public static string LABEL_OVERRIDE_REPORT_SETTINGS {
            get {
                return ResourceManager.GetString("LABEL_OVERRIDE_REPORT_SETTINGS", resourceCulture);
            }
        }
        public static string LABEL_PAGE_NUMBER {
            get {
                return ResourceManager.GetString("LABEL_PAGE_NUMBER", resourceCulture);
            }
        }
        public static string LABEL_PAGE_SETTINGS_NO_NUMERIC_VALUE {
            get {
                return ResourceManager.GetString("LABEL_PAGE_SETTINGS_NO_NUMERIC_VALUE", resourceCulture);
            }
        }
        public static string LABEL_PAGE_SETTINGS_NO_SELECTED_VALUE {
            get {
                return ResourceManager.GetString("LABEL_PAGE_SETTINGS_NO_SELECTED_VALUE", resourceCulture);
            }
        }
        public static string LABEL_PAGE_SETUP_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_PAGE_SETUP_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_PAGE_SETUP_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_PAGE_SETUP_DESCRIPTION", resourceCulture);
            }
        }
        public static string LABEL_PAGE_TEXT {
            get {
                return ResourceManager.GetString("LABEL_PAGE_TEXT", resourceCulture);
            }
        }
        public static string LABEL_PAGE_WITH_FOLLOWING_LAYOUT {
            get {
                return ResourceManager.GetString("LABEL_PAGE_WITH_FOLLOWING_LAYOUT", resourceCulture);
            }
        }
        public static string LABEL_PAGELAYOUTDIALOGTITLE {
            get {
                return ResourceManager.GetString("LABEL_PAGELAYOUTDIALOGTITLE", resourceCulture);
            }
        }
        public static string LABEL_PAPER {
            get {
                return ResourceManager.GetString("LABEL_PAPER", resourceCulture);
            }
        }
        public static string LABEL_PAPER_SIZE {
            get {
                return ResourceManager.GetString("LABEL_PAPER_SIZE", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_CASE_SENSITIVE {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_CASE_SENSITIVE", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_CHARTYPE_RESTRICTIONS {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_CHARTYPE_RESTRICTIONS", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_LIFETIME {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_LIFETIME", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_MAX_HISTORY_SIZE {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_MAX_HISTORY_SIZE", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_MAX_LENGTH {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_MAX_LENGTH", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_MAX_REPEATED_CHARS {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_MAX_REPEATED_CHARS", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_MIN_LENGTH {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_MIN_LENGTH", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_RESTRICTIONS {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_RESTRICTIONS", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_USE_LOWER_CHAR {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_USE_LOWER_CHAR", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_USE_NUMBER_CHAR {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_USE_NUMBER_CHAR", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_USE_SPECIAL_CHAR {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_USE_SPECIAL_CHAR", resourceCulture);
            }
        }
        public static string LABEL_PASSWORD_USE_UPPER_CHAR {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD_USE_UPPER_CHAR", resourceCulture);
            }
        }
        public static string LABEL_PASSWORDS_NOT_IDENTICAL {
            get {
                return ResourceManager.GetString("LABEL_PASSWORDS_NOT_IDENTICAL", resourceCulture);
            }
        }
        public static string LABEL_PICKLIST_ERROR_MSG {
            get {
                return ResourceManager.GetString("LABEL_PICKLIST_ERROR_MSG", resourceCulture);
            }
        }
        public static string LABEL_PICKLIST_TITLE {
            get {
                return ResourceManager.GetString("LABEL_PICKLIST_TITLE", resourceCulture);
            }
        }
        public static string LABEL_PMOLAPEVASTATE {
            get {
                return ResourceManager.GetString("LABEL_PMOLAPEVASTATE", resourceCulture);
            }
        }
        public static string LABEL_PORTRAIT {
            get {
                return ResourceManager.GetString("LABEL_PORTRAIT", resourceCulture);
            }
        }
        public static string LABEL_PRINT_FOLDER_ERROR1 {
            get {
                return ResourceManager.GetString("LABEL_PRINT_FOLDER_ERROR1", resourceCulture);
            }
        }
        public static string LABEL_PRINT_FOLDER_ERROR2 {
            get {
                return ResourceManager.GetString("LABEL_PRINT_FOLDER_ERROR2", resourceCulture);
            }
        }
        public static string LABEL_PRINT_FOLDER_ERROR3 {
            get {
                return ResourceManager.GetString("LABEL_PRINT_FOLDER_ERROR3", resourceCulture);
            }
        }
        public static string LABEL_PRINT_FOLDER_ERROR4 {
            get {
                return ResourceManager.GetString("LABEL_PRINT_FOLDER_ERROR4", resourceCulture);
            }
        }
        public static string LABEL_PRINT_FOLDER_PAGE_SETTINGS {
            get {
                return ResourceManager.GetString("LABEL_PRINT_FOLDER_PAGE_SETTINGS", resourceCulture);
            }
        }
        public static string LABEL_PRINT_FOLDER_SELECTION_REPORTS {
            get {
                return ResourceManager.GetString("LABEL_PRINT_FOLDER_SELECTION_REPORTS", resourceCulture);
            }
        }
        public static string LABEL_PRINT_PROGRESS {
            get {
                return ResourceManager.GetString("LABEL_PRINT_PROGRESS", resourceCulture);
            }
        }
        public static string LABEL_PRINT_QUALITY {
            get {
                return ResourceManager.GetString("LABEL_PRINT_QUALITY", resourceCulture);
            }
        }
        public static string LABEL_PROJECT {
            get {
                return ResourceManager.GetString("LABEL_PROJECT", resourceCulture);
            }
        }
        public static string LABEL_PWD {
            get {
                return ResourceManager.GetString("LABEL_PWD", resourceCulture);
            }
        }
        public static string LABEL_REMOVE_RANGES {
            get {
                return ResourceManager.GetString("LABEL_REMOVE_RANGES", resourceCulture);
            }
        }
        public static string LABEL_REPORT_GUID_NOT_VALID {
            get {
                return ResourceManager.GetString("LABEL_REPORT_GUID_NOT_VALID", resourceCulture);
            }
        }
        public static string LABEL_REPORT_OBJECTS {
            get {
                return ResourceManager.GetString("LABEL_REPORT_OBJECTS", resourceCulture);
            }
        }
        public static string LABEL_REPORTCATALOG {
            get {
                return ResourceManager.GetString("LABEL_REPORTCATALOG", resourceCulture);
            }
        }
        public static string LABEL_REPORTS_AND_EXPORT_RANGES_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_REPORTS_AND_EXPORT_RANGES_DESCRIPTION", resourceCulture);
            }
        }
        public static string LABEL_RIGHT {
            get {
                return ResourceManager.GetString("LABEL_RIGHT", resourceCulture);
            }
        }
        public static string LABEL_SAPCLIENT {
            get {
                return ResourceManager.GetString("LABEL_SAPCLIENT", resourceCulture);
            }
        }
        public static string LABEL_SAPLANGUAGE {
            get {
                return ResourceManager.GetString("LABEL_SAPLANGUAGE", resourceCulture);
            }
        }
        public static string LABEL_SAVE {
            get {
                return ResourceManager.GetString("LABEL_SAVE", resourceCulture);
            }
        }
        public static string LABEL_SEARCH {
            get {
                return ResourceManager.GetString("LABEL_SEARCH", resourceCulture);
            }
        }
        public static string LABEL_SEARCH_FOR {
            get {
                return ResourceManager.GetString("LABEL_SEARCH_FOR", resourceCulture);
            }
        }
        public static string LABEL_SEARCH_STRING_IS_EMPTY {
            get {
                return ResourceManager.GetString("LABEL_SEARCH_STRING_IS_EMPTY", resourceCulture);
            }
        }
        public static string LABEL_SEARCHSTRING {
            get {
                return ResourceManager.GetString("LABEL_SEARCHSTRING", resourceCulture);
            }
        }
        public static string LABEL_SELECT {
            get {
                return ResourceManager.GetString("LABEL_SELECT", resourceCulture);
            }
        }
        public static string LABEL_SELECT_ALL {
            get {
                return ResourceManager.GetString("LABEL_SELECT_ALL", resourceCulture);
            }
        }
        public static string LABEL_SELECT_AN_ELEMENT {
            get {
                return ResourceManager.GetString("LABEL_SELECT_AN_ELEMENT", resourceCulture);
            }
        }
        public static string LABEL_SELECT_ELEMENT_TITLE {
            get {
                return ResourceManager.GetString("LABEL_SELECT_ELEMENT_TITLE", resourceCulture);
            }
        }
        public static string LABEL_SELECT_FOLDER {
            get {
                return ResourceManager.GetString("LABEL_SELECT_FOLDER", resourceCulture);
            }
        }
        public static string LABEL_SELECT_MEMBER_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("LABEL_SELECT_MEMBER_DIALOG_TITLE", resourceCulture);
            }
        }
        public static string LABEL_SELECT_MEMBERS_TITLE {
            get {
                return ResourceManager.GetString("LABEL_SELECT_MEMBERS_TITLE", resourceCulture);
            }
        }
        public static string LABEL_SELECT_RANGES {
            get {
                return ResourceManager.GetString("LABEL_SELECT_RANGES", resourceCulture);
            }
        }
        public static string LABEL_SELECT_REPORT_BOOK_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_SELECT_REPORT_BOOK_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_SELECT_REPORT_BOOK_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_SELECT_REPORT_BOOK_DESCRIPTION", resourceCulture);
            }
        }
        public static string LABEL_SELECT_REPORT_OR_REPORT_BOOK_CAPTION {
            get {
                return ResourceManager.GetString("LABEL_SELECT_REPORT_OR_REPORT_BOOK_CAPTION", resourceCulture);
            }
        }
        public static string LABEL_SELECT_REPORTS_AND_RANGES {
            get {
                return ResourceManager.GetString("LABEL_SELECT_REPORTS_AND_RANGES", resourceCulture);
            }
        }
        public static string LABEL_SET_NEW_PASSWORD_DESC {
            get {
                return ResourceManager.GetString("LABEL_SET_NEW_PASSWORD_DESC", resourceCulture);
            }
        }
        public static string LABEL_SETTING_ALIASES {
            get {
                return ResourceManager.GetString("LABEL_SETTING_ALIASES", resourceCulture);
            }
        }
        public static string LABEL_SETTING_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_SETTING_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_SHOW_PASSWORD_RESTRICTIONS {
            get {
                return ResourceManager.GetString("LABEL_SHOW_PASSWORD_RESTRICTIONS", resourceCulture);
            }
        }
        public static string LABEL_SHOW_SELECTED {
            get {
                return ResourceManager.GetString("LABEL_SHOW_SELECTED", resourceCulture);
            }
        }
        public static string LABEL_SIGN_OFF {
            get {
                return ResourceManager.GetString("LABEL_SIGN_OFF", resourceCulture);
            }
        }
        public static string LABEL_SIZES {
            get {
                return ResourceManager.GetString("LABEL_SIZES", resourceCulture);
            }
        }
        public static string LABEL_SKIP {
            get {
                return ResourceManager.GetString("LABEL_SKIP", resourceCulture);
            }
        }
        public static string LABEL_SORT_ASC {
            get {
                return ResourceManager.GetString("LABEL_SORT_ASC", resourceCulture);
            }
        }
        public static string LABEL_SORT_DESC {
            get {
                return ResourceManager.GetString("LABEL_SORT_DESC", resourceCulture);
            }
        }
        public static string LABEL_SPECIFIC {
            get {
                return ResourceManager.GetString("LABEL_SPECIFIC", resourceCulture);
            }
        }
        public static string LABEL_STORE_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_STORE_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_STORE_USERNAME {
            get {
                return ResourceManager.GetString("LABEL_STORE_USERNAME", resourceCulture);
            }
        }
        public static string LABEL_STRIKEOUT {
            get {
                return ResourceManager.GetString("LABEL_STRIKEOUT", resourceCulture);
            }
        }
        public static string LABEL_STYLES {
            get {
                return ResourceManager.GetString("LABEL_STYLES", resourceCulture);
            }
        }
        public static string LABEL_SUCCESS_CHANGE_ALIAS {
            get {
                return ResourceManager.GetString("LABEL_SUCCESS_CHANGE_ALIAS", resourceCulture);
            }
        }
        public static string LABEL_SUCCESS_CHANGE_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_SUCCESS_CHANGE_PASSWORD", resourceCulture);
            }
        }
        public static string LABEL_THE_COVER_PAGE_WILL_BE {
            get {
                return ResourceManager.GetString("LABEL_THE_COVER_PAGE_WILL_BE", resourceCulture);
            }
        }
        public static string LABEL_THE_FOLLOWING_REPORT {
            get {
                return ResourceManager.GetString("LABEL_THE_FOLLOWING_REPORT", resourceCulture);
            }
        }
        public static string LABEL_THE_INDEX_PAGE_WILL_BE {
            get {
                return ResourceManager.GetString("LABEL_THE_INDEX_PAGE_WILL_BE", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_BACK {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_BACK", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_BOOKPRINT {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_BOOKPRINT", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_EXCEL {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_EXCEL", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_EXPORT_WIZARD {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_EXPORT_WIZARD", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_PDF {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_PDF", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_REFRESH {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_REFRESH", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_SETTINGS {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_SETTINGS", resourceCulture);
            }
        }
        public static string LABEL_TITLEBAR_WRITE {
            get {
                return ResourceManager.GetString("LABEL_TITLEBAR_WRITE", resourceCulture);
            }
        }
        public static string LABEL_TO {
            get {
                return ResourceManager.GetString("LABEL_TO", resourceCulture);
            }
        }
        public static string LABEL_TOP {
            get {
                return ResourceManager.GetString("LABEL_TOP", resourceCulture);
            }
        }
        public static string LABEL_UNDERLINE {
            get {
                return ResourceManager.GetString("LABEL_UNDERLINE", resourceCulture);
            }
        }
        public static string LABEL_UNKNOWN {
            get {
                return ResourceManager.GetString("LABEL_UNKNOWN", resourceCulture);
            }
        }
        public static string LABEL_UNSELECT_ALL {
            get {
                return ResourceManager.GetString("LABEL_UNSELECT_ALL", resourceCulture);
            }
        }
        public static string LABEL_USE_COVER_PAGE {
            get {
                return ResourceManager.GetString("LABEL_USE_COVER_PAGE", resourceCulture);
            }
        }
        public static string LABEL_USE_GLOBAL_PAGE_NUMBERING {
            get {
                return ResourceManager.GetString("LABEL_USE_GLOBAL_PAGE_NUMBERING", resourceCulture);
            }
        }
        public static string LABEL_USE_INDEX_PAGE {
            get {
                return ResourceManager.GetString("LABEL_USE_INDEX_PAGE", resourceCulture);
            }
        }
        public static string LABEL_VERTICAL_ALIGNMENT {
            get {
                return ResourceManager.GetString("LABEL_VERTICAL_ALIGNMENT", resourceCulture);
            }
        }
        public static string LABEL_WELCOME {
            get {
                return ResourceManager.GetString("LABEL_WELCOME", resourceCulture);
            }
        }
        public static string LABEL_WRITE_BACK_MESSAGE_BOX_DIALOG {
            get {
                return ResourceManager.GetString("LABEL_WRITE_BACK_MESSAGE_BOX_DIALOG", resourceCulture);
            }
        }
        public static string LABEL_YES {
            get {
                return ResourceManager.GetString("LABEL_YES", resourceCulture);
            }
        }
        public static string Message_DirectLink_SingleReportCatalogException {
            get {
                return ResourceManager.GetString("Message_DirectLink_SingleReportCatalogException", resourceCulture);
            }
        }
        public static string MSG_COMBOBOX_SELECTION_HAS_CHANGED_WRITEBACK {
            get {
                return ResourceManager.GetString("MSG_COMBOBOX_SELECTION_HAS_CHANGED_WRITEBACK", resourceCulture);
            }
        }
        public static string MSG_DATA_ARE_CHANGED_WRITEBACK {
            get {
                return ResourceManager.GetString("MSG_DATA_ARE_CHANGED_WRITEBACK", resourceCulture);
            }
        }
        public static string MSG_IIS_ANONYMOUS_ACCESS_FAILED {
            get {
                return ResourceManager.GetString("MSG_IIS_ANONYMOUS_ACCESS_FAILED", resourceCulture);
            }
        }
        public static string MSG_MP_INVALIDCLIPBOARDDATAFORMAT {
            get {
                return ResourceManager.GetString("MSG_MP_INVALIDCLIPBOARDDATAFORMAT", resourceCulture);
            }
        }
        public static string MSG_MP_MISSINGLINEFEED {
            get {
                return ResourceManager.GetString("MSG_MP_MISSINGLINEFEED", resourceCulture);
            }
        }
        public static string MSG_MP_MSGSOURCEERRORMISSINGCOLS {
            get {
                return ResourceManager.GetString("MSG_MP_MSGSOURCEERRORMISSINGCOLS", resourceCulture);
            }
        }
        public static string MSG_MP_MSGSOURCEERRORMISSINGROWS {
            get {
                return ResourceManager.GetString("MSG_MP_MSGSOURCEERRORMISSINGROWS", resourceCulture);
            }
        }
        public static string MSG_MP_MSGSOURCEERRORMxN {
            get {
                return ResourceManager.GetString("MSG_MP_MSGSOURCEERRORMxN", resourceCulture);
            }
        }
        public static string MSG_MP_NOSUFFICIENTTARGETRANGE {
            get {
                return ResourceManager.GetString("MSG_MP_NOSUFFICIENTTARGETRANGE", resourceCulture);
            }
        }
        public static string MSG_MP_STARTCELLREACHEDAGAIN {
            get {
                return ResourceManager.GetString("MSG_MP_STARTCELLREACHEDAGAIN", resourceCulture);
            }
        }
        public static string MSG_MP_TARGETERROR {
            get {
                return ResourceManager.GetString("MSG_MP_TARGETERROR", resourceCulture);
            }
        }
        public static string MSG_NO_CONNECTION_AVAILABLE {
            get {
                return ResourceManager.GetString("MSG_NO_CONNECTION_AVAILABLE", resourceCulture);
            }
        }
        public static string MSG_OLAP_SERVER_NOT_RUNNING {
            get {
                return ResourceManager.GetString("MSG_OLAP_SERVER_NOT_RUNNING", resourceCulture);
            }
        }
        public static string MSG_ONBEFOREUNLOAD {
            get {
                return ResourceManager.GetString("MSG_ONBEFOREUNLOAD", resourceCulture);
            }
        }
        public static string MSG_WRITE_BACK_MESSAGE_BOX_DIALOG {
            get {
                return ResourceManager.GetString("MSG_WRITE_BACK_MESSAGE_BOX_DIALOG", resourceCulture);
            }
        }
        public static string MSG_WRITEBACK_DIALOG_CAPTION {
            get {
                return ResourceManager.GetString("MSG_WRITEBACK_DIALOG_CAPTION", resourceCulture);
            }
        }
        public static string PrintWizard_Layout_FooterSeparatorLine {
            get {
                return ResourceManager.GetString("PrintWizard_Layout_FooterSeparatorLine", resourceCulture);
            }
        }
        public static string PrintWizard_Layout_Header {
            get {
                return ResourceManager.GetString("PrintWizard_Layout_Header", resourceCulture);
            }
        }
        public static string PrintWizard_Layout_HeaderSeparatorLine {
            get {
                return ResourceManager.GetString("PrintWizard_Layout_HeaderSeparatorLine", resourceCulture);
            }
        }
        public static string PrintWizard_Layout_InsertInFooter {
            get {
                return ResourceManager.GetString("PrintWizard_Layout_InsertInFooter", resourceCulture);
            }
        }
        public static string PrintWizard_Layout_InsertInHeader {
            get {
                return ResourceManager.GetString("PrintWizard_Layout_InsertInHeader", resourceCulture);
            }
        }
        public static string PrintWizard_Layout_ReportName {
            get {
                return ResourceManager.GetString("PrintWizard_Layout_ReportName", resourceCulture);
            }
        }
        public static string REPORTTREE_LOADING_MSG {
            get {
                return ResourceManager.GetString("REPORTTREE_LOADING_MSG", resourceCulture);
            }
        }
        public static string REQUEST_TIMEOUT {
            get {
                return ResourceManager.GetString("REQUEST_TIMEOUT", resourceCulture);
            }
        }
        public static string REQUEST_UNSPECIFIED_ERROR {
            get {
                return ResourceManager.GetString("REQUEST_UNSPECIFIED_ERROR", resourceCulture);
            }
        }
        public static string STRING_FOLDERPRINT_SELECTELEMENT_ALLMEMBER {
            get {
                return ResourceManager.GetString("STRING_FOLDERPRINT_SELECTELEMENT_ALLMEMBER", resourceCulture);
            }
        }
        public static string STRING_FOLDERPRINT_SELECTELEMENT_DEFAULTMEMBER {
            get {
                return ResourceManager.GetString("STRING_FOLDERPRINT_SELECTELEMENT_DEFAULTMEMBER", resourceCulture);
            }
        }
        public static string TOOLTIP_ADHOC {
            get {
                return ResourceManager.GetString("TOOLTIP_ADHOC", resourceCulture);
            }
        }
        public static string TOOLTIP_ALIAS_SUBMIT {
            get {
                return ResourceManager.GetString("TOOLTIP_ALIAS_SUBMIT", resourceCulture);
            }
        }
        public static string TOOLTIP_ALIGN_CENTER {
            get {
                return ResourceManager.GetString("TOOLTIP_ALIGN_CENTER", resourceCulture);
            }
        }
        public static string TOOLTIP_ALIGN_LEFT {
            get {
                return ResourceManager.GetString("TOOLTIP_ALIGN_LEFT", resourceCulture);
            }
        }
        public static string TOOLTIP_ALIGN_RIGHT {
            get {
                return ResourceManager.GetString("TOOLTIP_ALIGN_RIGHT", resourceCulture);
            }
        }
        public static string TOOLTIP_CHANGE_ALIAS_PASSWORDS {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_ALIAS_PASSWORDS", resourceCulture);
            }
        }
        public static string TOOLTIP_CHANGE_PASSWORD {
            get {
                return ResourceManager.GetString("TOOLTIP_CHANGE_PASSWORD", resourceCulture);
            }
        }
        public static string TOOLTIP_CLEAR_SEARCH_RESULTS {
            get {
                return ResourceManager.GetString("TOOLTIP_CLEAR_SEARCH_RESULTS", resourceCulture);
            }
        }
        public static string TOOLTIP_ERROR_CONTROL_RELOAD {
            get {
                return ResourceManager.GetString("TOOLTIP_ERROR_CONTROL_RELOAD", resourceCulture);
            }
        }
        public static string TOOLTIP_EXPORT_TO_EXCEL {
            get {
                return ResourceManager.GetString("TOOLTIP_EXPORT_TO_EXCEL", resourceCulture);
            }
        }
        public static string TOOLTIP_EXPORT_WIZARD {
            get {
                return ResourceManager.GetString("TOOLTIP_EXPORT_WIZARD", resourceCulture);
            }
        }
        public static string TOOLTIP_FIND {
            get {
                return ResourceManager.GetString("TOOLTIP_FIND", resourceCulture);
            }
        }
        public static string TOOLTIP_FIND_ALL {
            get {
                return ResourceManager.GetString("TOOLTIP_FIND_ALL", resourceCulture);
            }
        }
        public static string TOOLTIP_FIND_IN_PREVIOUS_RESULT {
            get {
                return ResourceManager.GetString("TOOLTIP_FIND_IN_PREVIOUS_RESULT", resourceCulture);
            }
        }
        public static string TOOLTIP_FIND_NEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_FIND_NEXT", resourceCulture);
            }
        }
        public static string TOOLTIP_FIND_PREVIOUS {
            get {
                return ResourceManager.GetString("TOOLTIP_FIND_PREVIOUS", resourceCulture);
            }
        }
        public static string TOOLTIP_GOBACK {
            get {
                return ResourceManager.GetString("TOOLTIP_GOBACK", resourceCulture);
            }
        }
        public static string TOOLTIP_HELP {
            get {
                return ResourceManager.GetString("TOOLTIP_HELP", resourceCulture);
            }
        }
        public static string TOOLTIP_LOGOFF {
            get {
                return ResourceManager.GetString("TOOLTIP_LOGOFF", resourceCulture);
            }
        }
        public static string TOOLTIP_MANAGETASKS {
            get {
                return ResourceManager.GetString("TOOLTIP_MANAGETASKS", resourceCulture);
            }
        }
        public static string TOOLTIP_PDF {
            get {
                return ResourceManager.GetString("TOOLTIP_PDF", resourceCulture);
            }
        }
        public static string TOOLTIP_PDF_OFF {
            get {
                return ResourceManager.GetString("TOOLTIP_PDF_OFF", resourceCulture);
            }
        }
        public static string TOOLTIP_REFRESH {
            get {
                return ResourceManager.GetString("TOOLTIP_REFRESH", resourceCulture);
            }
        }
        public static string TOOLTIP_TITLEBAR_SETTINGS {
            get {
                return ResourceManager.GetString("TOOLTIP_TITLEBAR_SETTINGS", resourceCulture);
            }
        }
        public static string TOOLTIP_UPDATE {
            get {
                return ResourceManager.GetString("TOOLTIP_UPDATE", resourceCulture);
            }
        }
        public static string TOOLTIP_WRITEBACK {
            get {
                return ResourceManager.GetString("TOOLTIP_WRITEBACK", resourceCulture);
            }
        }
        public static string TOOLTIP_WRITEBACK_AS_QUESTION {
            get {
                return ResourceManager.GetString("TOOLTIP_WRITEBACK_AS_QUESTION", resourceCulture);
            }
        }
    }
}

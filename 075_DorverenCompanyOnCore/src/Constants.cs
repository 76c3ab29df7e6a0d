#region

using System;
using System.Collections.Generic;
using System.Linq;
using SPUtility = Microsoft.SharePoint.Utilities.SPUtility;

#endregion

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Shared setting keys, list titles and resource keys; values are matched against stored
    /// properties and list names, so changing a string orphans data already saved under the old
    /// one.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Same value as CompanyOnSolutionPackageId, held here as a Guid; a new Guid is built on
        /// every read.
        /// </summary>
        public static Guid CompanyOnSolutionId => new Guid("a419c20c-b82b-4dfc-8d5e-5ce719063315");

        /// <summary>
        /// Kept as a string, so callers must parse it where a Guid is required.
        /// </summary>
        public static string CompanyOnFeatureId => "16991d39-cb0e-4f19-928d-b0b2f7f0f2f1";

        /// <summary>
        /// Property key whose value marks the product as enabled.
        /// </summary>
        public static string CompanyOnPropertyKey => "Dorveren.CompanyOn.IsEnabled";

        public static string BingMapPropertyKey => "Dorveren.CompanyOn.BingMapKey";

        /// <summary>
        /// Field name read from the user profile rather than a property bag key.
        /// </summary>
        public static string UserProfileBingMapAppIdFieldName => "BingMapsAppId";

        /// <summary>
        /// These translator keys use underscores while the CompanyOn keys use dots; each must match
        /// its stored key exactly.
        /// </summary>
        public static string BingClientIdPropertyKey => "Dorveren_WebParts_BingTranslator_ClientId";

        public static string BingClientSecretPropertyKey => "Dorveren_WebParts_BingTranslator_ClientSecret";

        public static string UserProfileBingTranslatorClientIdPropertyKey
            => "UserProfile_BingTranslator_ClientId";

        public static string UserProfileBingTranslatorClientSecretPropertyKey
            => "UserProfile_BingTranslator_ClientSecret";

        /// <summary>
        /// Property key names for the package tracker credentials; the values themselves live in
        /// the property bag.
        /// </summary>
        public static string UPSUserId => "Dorveren_WebParts_PackageTracker_UPSUserId";

        public static string UPSPassword => "Dorveren_WebParts_PackageTracker_UPSPassword";

        public static string UPSAccessLicenseNumber
            => "Dorveren_WebParts_PackageTracker_UPSAccessLicenseNumber";

        public static string WolframAlphaAppId => "Dorveren_WebPart_WolframAlpha_AppId";

        public static string YelpAccessCode => "Dorveren_WebParts_Yelp_AppId";

        public static string TwitterConsumerKey => "Dorveren_WebParts_Twitter_ConsumerKey";

        public static string TwitterConsumerSecret => "Dorveren_WebParts_Twitter_ConsumerSecret";

        public static string CompanyOnIconURL => "Dorveren.CompanyOn.CompanyOnIconURL";

        public static string CompanyOnIconLink => "Dorveren.CompanyOn.CompanyOnIconLink";

        public static string LinkedInApiKey => "Dorveren.CompanyOn.LinkedIn.ApiKey";

        public static string LinkedInApiKeySecret => "Dorveren.CompanyOn.LinkedIn.ApiKeySecret";

        /// <summary>
        /// Fallback icon path used when the CompanyOnIconURL property holds nothing.
        /// </summary>
        public static string DefaultCompanyOnIconURL => "/_layouts/images/Dorveren.CompanyOn/dorveren/logo.png";

        /// <summary>
        /// Fallback link paired with the CompanyOnIconLink property.
        /// </summary>
        public static string DefaultCompanyOnIconLink => "http://www.dorveren.example";

        public static string PoweredByIconURL => "Dorveren.CompanyOn.PoweredByIconURL";

        /// <summary>
        /// The folder casing differs from DefaultCompanyOnIconURL; keep it as it stands so the path
        /// still resolves.
        /// </summary>
        public static string DefaultPoweredByIconURL =>
            "/_layouts/Images/Dorveren.CompanyOn/header/logo_powered_by.png";

        public static string GeoCodeServiceUrl => "Dorveren.CompanyOn.GeoCodeServiceUrl";

        public static string RouteServiceUrl => "Dorveren.CompanyOn.RouteServiceUrl";

        /// <summary>
        /// List titles are used to look lists up by name, so renaming one here without renaming the
        /// list breaks every lookup.
        /// </summary>
        public static string ApplicationsListName => "Dorveren Applications";

        public static string ApplicationDeploymentListName => "Dorveren Application Deployments";

        public static string ApplicationViewsListName => "Dorveren Application Views";

        /// <summary>
        /// Holds fallback logical ids used when resolving an application.
        /// </summary>
        public static string ApplicationLogicalIdFallbackListName => "Dorveren Application LogicalId Fallbacks";

        /// <summary>
        /// The constant name keeps its spelling; callers bind to it by name.
        /// </summary>
        public static string ApplicationVersionCompatibiltyViewName => "Dorveren Application Version Compatibilities";

        public static string ApplicationLanguageFallbackViewName => "Dorveren Application Language Fallbacks";


        public static string ApplicationHelpLibraryMapping => "Dorveren Application Help Library Mapping";

        //Inherited List of application layouts table.  Ensure any 
        //change here is immediately applied to the feature Application_List feature 
        //definition as that is how the application layouts list is created in SharePoint
        public static string DorverenApplicationGenericViews => "Dorveren Application Generic Views";

        /// <summary>
        /// List of standard entity types for the business context.
        /// </summary>
        public static string DorverenBusinessContextStandardEntityTypes => "Dorveren Business Context Standard Entity Types";

        public static string DorverenBusinessContextEntityTypeMapping => "Dorveren Business Context Entity Type Mapping";

        public static string DorverenContentAssistantProfileList => "Dorveren Content Management Profiles List";

        /// <summary>
        /// Culture name used when no requested language matches.
        /// </summary>
        public static string DefaultLanguageFallback => "en-US";

        public static string FavoritesListName => "Dorveren Favorites";

        /// <summary>
        /// Area and category are combined by DorverenCompanyOnLoggingAreaCategory, giving
        /// "Dorveren/Dorveren10 Workspace".
        /// </summary>
        public static string DorverenCompanyOnLoggingArea => "Dorveren";

        public static string DorverenCompanyOnLoggingCategory => "Dorveren10 Workspace";

        /// <summary>
        /// Older category kept for reference; the attribute makes any use raise a compiler warning.
        /// </summary>
        [Obsolete]
        public static string DorverenCompanyOnDeprecatedLoggingCategory => "Dorveren Companion";

        /// <summary>
        /// Built on every read from the two parts above, so a change to either part flows into it.
        /// </summary>
        public static string DorverenCompanyOnLoggingAreaCategory =>
            $"{DorverenCompanyOnLoggingArea}/{DorverenCompanyOnLoggingCategory}";

        public static string DorverenTenant => "Dorveren_Workspace_Tenant";

        /// <summary>
        /// Version strings reported by the product; DorverenWorkspaceVersionComplete adds the patch
        /// digit to DorverenWorkspaceVersion.
        /// </summary>
        public static string DorverenInContextBIVersion => "10.3";

        public static string DorverenWorkspaceVersion => "10.3";

        public static string DorverenWorkspaceVersionComplete => "10.3.0";

        /// <summary>
        /// Version of the style information, kept apart from the product version.
        /// </summary>
        public static string DorverenWorkspaceStyleInfo => "3.0";

        //The below list of language of Shell is added to a specific support model issue which limits the number of languages 
        //being shown. This may be resolved as a feature in the future or company may want to support multiple other languages.
        public static List<uint> SupportedLanguages => new List<uint> { 1033, 3082, 1036 };

        //locations relative to top-nav containers (macros)
        public static string Address => "address";

        /// <summary>
        /// Location key for the container that holds several addresses.
        /// </summary>
        public static string MultipleAddresses => "multipleAddress";

        public static string CurrencyExchange => "currencyExchange";

        public static string ContactContext => "contactContext";

        //Resource File
        public static string CompanyOnResourceFile => "Dorveren.CompanyOn";

        //LID Field Name 
        public static string JavaScriptDrillbackMethod => "JavascriptMessage";

        /// <summary>
        /// Drill-back method names must match the values stored in the application list.
        /// </summary>
        public static string UrlRedirectDrillbackMethod => "URLRedirect";

        /// <summary>
        /// Redirect variant that points outside the site.
        /// </summary>
        public static string UrlRedirectExternalDrillbackMethod => "URLRedirect_External";


        //LID Field Name 
        public static string JavaScriptFavoriteMethod => "JavascriptMessage";

        /// <summary>
        /// Favorite method names reuse the drill-back strings, so a change to one set must also go
        /// to the other.
        /// </summary>
        public static string UrlRedirectFavoriteMethod => "URLRedirect";

        //LID Field Name
        public static string DefaultIframeNavigationMethod => "DefaultIFrame";

        /// <summary>
        /// Default app init message used when the list entry names none.
        /// </summary>
        public static string DefaultAppInitMessage => "Implicit";

        /// <summary>
        /// Navigation mode that gives each application its own frame rather than the shared default
        /// one.
        /// </summary>
        public static string UniqueIframeNavigationMethod => "UniqueIFrame";


        //InvalidLogicalIdFormat
        public static string InvalidLogicalIdFormat => "Invalid Logical Id Format";

        //ListNotFoundMessageKey
        public static string ListNotFoundMessageKey => "$Resources:Shell_List_Not_Found";

        //NoDeploymentRecordFoundForSiteIdMessageKey
        public static string NoDeploymentRecordFoundForSiteIdMessageKey =>
            "$Resources:Shell_Deployment_Record_Not_Found_For_SiteId";

        //NoDeploymentRecordFoundForLogicalIdMessageKey
        public static string NoDeploymentRecordFoundForLogicalIdMessageKey =>
            "$Resources:Shell_Deployment_Record_Not_Found_For_LogicalId";

        //NoViewRecordFoundForLidPrefixVersionAndTypeMessageKey
        public static string NoViewRecordFoundForLidPrefixVersionAndTypeMessageKey =>
            "$Resources:Shell_View_Record_Not_Found";

        //EmptyUrlTemplateFoundForLidPrefixVersionAndTypeMessageKey
        public static string EmptyUrlTemplateFoundForLidPrefixVersionAndTypeMessageKey =>
            "$Resources:Shell_Empty_Url_Template";

        //NoApplicationRecordFoundForLidPrefixAndVersionMessageKey
        public static string NoApplicationRecordFoundForLidPrefixAndVersionMessageKey =>
            "$Resources:Shell_Application_Record_Not_Found";

        //WebFeatureActivationFailureInRootWeb
        public static string WebFeatureActivationFailureInRootWeb => "$Resources:Feature_Cannot_Activate_In_RootWeb";

        /// <summary>
        /// Name of the custom permission level; a rename creates a second role instead of updating
        /// the existing one.
        /// </summary>
        public static string DorverenCustomUserRoleName => "Dorveren Application Access";

        //Custom Role description
        public static string DorverenCustomUserRoleDescription =>
            "Can manage personal views, edit personal user info, add and delete private web parts,  update personal web parts, add list items, edit list items, delete list items and add & customize page.";

        //SharePoint Group Name
        public static string DorverenCompanyOnSharePointGroupName => "Dorveren Application Group";

        //SharePoint Group description
        public static string DorverenCompanyOnSharePointGroupDescription => "Dorveren Application Group";

        //CompanyOn Graphics Library
        public static string DorverenGraphicsLibraryName => "Dorveren Graphics Library";

        /// <summary>
        /// Claim type URI; issued claims must use this exact string to match.
        /// </summary>
        public static string DorverenCompanyOnClaimType => "http://schemas.dorveren.com/claims/Tenant";

        /// <summary>
        /// Claim value and note that go with the claim type above.
        /// </summary>
        public static string DorverenCompanyOnClaimName => "Dorveren";

        /// <summary>
        /// Note text stored with the claim.
        /// </summary>
        public static string DorverenCompanyOnClaimNote => "Dorveren Application Claim";

        //Inaccessible Favorites List Title
        public static string InaccessibleFavoritesListMessageKey => "$Resources:WebParts_Favorites_List_Unavailable";

        //Error Fetching Favorites List Items
        public static string ErrorFetchingFavoritesListItemsMessageKey =>
            "$Resources:WebParts_Favorites_List_Items_Fetch_Error";

        //UserInformationList fieldTitle for user selected theme
        public static string ThemeUserInfoFieldTitleMessageKey => "$Resources:Shell_Theme_UserInfo_Field_Title";

        //UserInformationList fieldTitle for user pinned on load status
        public static string PinnedOnLoadUserInfoFieldTitleMessageKey =>
            "$Resources:Shell_PinnedOnLoad_UserInfo_Field_Title";

        //UserInformationList fieldTitle for user expanded on load status
        public static string TopNavExpandOnLoadUserInfoFieldTitleMessageKey =>
            "$Resources:Shell_TopNavExpandOnLoad_UserInfo_Field_Title";

        //UserInformationList fieldTitle for top nav order
        public static string TopNavOrderTitleMessageKey => "$Resources:Shell_TopNavOrder_Message_Title";

        //UserInformationList fieldTitle for enable edit from SharePoint designer
        public static string EnableEditFromSharePointDesignerFieldTitleMessageKey =>
            "$Resources:Shell_EnableEditFromSharePointDesigner_Field_Title";

        /// <summary>
        /// String form of CompanyOnSolutionId; keep both values identical.
        /// </summary>
        public static string CompanyOnSolutionPackageId => "a419c20c-b82b-4dfc-8d5e-5ce719063315";

        // FARM PROPERTIES
        //The Farm property that determines if the Workspace can connect to the internet
        //We verify connectivity through the workspaces proxy
        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled =>
            "Dorveren_Infrastructure_Internet_Connectivity_Enabled";

        //--WEB PART SETTINGS

        //The Web Part setting that determine if the Documentation Web Part should be shown
        public static string Dorveren_Infrastructure_WebPart_Documentation_Enabled =>
            "Dorveren_Infrastructure_WebPart_Documentation_Enabled";

        // The Web Part setting that determine if the Currency Converter Web Part should be shown
        public static string Dorveren_Infrastructure_WebPart_CurrencyConverter_Enabled =>
            "Dorveren_Infrastructure_WebPart_CurrencyConverter_Enabled";

        //The Web Part setting that determine if the Shortcut Web Part should be shown
        public static string Dorveren_Infrastructure_WebPart_Shortcuts_Enabled =>
            "Dorveren_Infrastructure_WebPart_Shortcuts_Enabled";

        //Number of Results to Display in the Shortcut Web Part
        public static string Dorveren_WebPart_Shortcuts_Max_Results => "Dorveren_WebPart_Shortcuts_Max_Results";
        /// <summary>
        /// Setting that decides whether the sign-in-as-different-user menu item is removed.
        /// </summary>
        public static string Dorveren_Workspace_RemoveSignInAsDifferentUser_MenuItem => "Dorveren_Workspace_RemoveSignInAsDifferentUser_MenuItem";

        //The Web Part setting that determine if the Language Translator Web Part should be shown
        public static string Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled =>
            "Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled";

        /// <summary>
        /// Web part switches; each key enables or hides one web part.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_Maps_Enabled =>
            "Dorveren_Infrastructure_WebPart_Maps_Enabled";

        /// <summary>
        /// Switch for the generic web part.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_Generic_Enabled =>
            "Dorveren_Infrastructure_WebPart_Generic_Enabled";

        /// <summary>
        /// Switch for the application viewer web part.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_ApplicationViewer_Enabled =>
            "Dorveren_Infrastructure_WebPart_ApplicationViewer_Enabled";

        /// <summary>
        /// Switch for the enterprise session web part.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_ERP_Enterprise_Session_Enabled =>
            "Dorveren_Infrastructure_WebPart_ERP_Enterprise_Session_Enabled";

        /// <summary>
        /// Switch for the in-context URL viewer web part.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled =>
            "Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled";

        //SPWeb properties
        public static string Dorveren_Workspace_WebProxy_Setting => "Dorveren_Workspace_WebProxy_Setting";

        /// <summary>
        /// Proxy address, user name and password are read as separate keys.
        /// </summary>
        public static string Dorveren_Workspace_WebProxy_Address => "Dorveren_Workspace_WebProxy_Address";

        /// <summary>
        /// User name key for the web proxy credentials.
        /// </summary>
        public static string Dorveren_Workspace_WebProxy_Credentials_Username =>
            "Dorveren_Workspace_WebProxy_Credentials_Username";

        /// <summary>
        /// Password key for the web proxy credentials.
        /// </summary>
        public static string Dorveren_Workspace_WebProxy_Password => "Dorveren_Workspace_WebProxy_Password";

        /// <summary>
        /// Help source names, one for cloud documentation and one for external documentation.
        /// </summary>
        public static string Dorveren_Help_Documentation_Cloud => "Documentation_Cloud";

        /// <summary>
        /// External documentation source name.
        /// </summary>
        public static string Dorveren_Help_Documentation_External => "Documentation_External";

        /// <summary>
        /// Help source names for context-sensitive help.
        /// </summary>
        public static string Dorveren_Help_ContextSensitiveHelp_Cloud => "ContextSensitiveHelp_Cloud";

        /// <summary>
        /// External context-sensitive help source name.
        /// </summary>
        public static string Dorveren_Help_ContextSensitiveHelp_External => "ContextSensitiveHelp_External";
        
        public static string Dorveren_HelpLibrary_Lid_External => "lid://dorveren.helplibrary-external";

        /// <summary>
        /// Cloud help library logical id.
        /// </summary>
        public static string Dorveren_HelpLibrary_Lid_Cloud => "lid://dorveren.helplibrary-cloud";


        //Below keys are used in Workspace Subsite creation. 
        //Sandbox solution retracted from core in favor of this.

        //external user info
        public static string Dorveren_Workspace_User_Site_Delete_On_Feature_Deactivate =>
            "Dorveren_Workspace_User_Site_Delete_On_Feature_Deactivate";

        //events
        public static string Dorveren_New_Wrokspace_Site_User_Created => "Dorveren_New_Wrokspace_Site_User_Created";

        //The farm property that will determine whether client logging is active.
        public static string EnableClientLogging_PropertyKey => "Dorveren_Workspace_EnableClientLogging";

        //The property that defines client upload logging interval in seconds
        public static string ClientLoggingUploadInterval_PropertyKey => "Dorveren_Workspace_ClientLoggingUploadInterval";

        //Settings to suport toggling support
        public static string Dorveren_Workspace_SubSite_FeatureId => "Dorveren_Workspace_SubSite_FeatureId";

        /// <summary>
        /// Setting that turns IE9 compatibility mode on or off.
        /// </summary>
        public static string Dorveren_Core_IE9CompatibilityMode_Enabled => "Dorveren_Core_IE9CompatibilityMode_Enabled";

        public static string Dorveren_Workspace_Enable_Conditional_SPNav_Toggle =>
            "Dorveren_Workspace_Enable_Conditional_SPNav_Toggle";

        //---SETTINGS TO HANDLE LANGUAGE CONDITIONALS
        public static string Dorveren_Workspace_Conditional_Hide_Language_Option =>
            "Dorveren_Workspace_Conditional_Hide_Language_Option";

        //APPLICATION LIST - COLUMN NAMES
        //Used to compare against the application list item for the Application Deployment SPList. (Used to get the AppInitMessage to tell the IFrame which message to send for app init).
        public static string Dorveren_Application_List_AppInitMessage_ColName => "App Init Message";

        //--FARM PROPERTIES NOT NECESSARY FOR THIS FUNCTIONALITY, HOWEVER INSTALLED DURING CORE INSTALLATION

        //The Farm Property that holds the installed Workspace version number.
        public static string DorverenWorkspaceVersionFarmProperty => "Dorveren_Workspace_VersionNumber";
    }
}

using System;
using System.Collections.Generic;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ContentAssistant.Classes.Core
{
    /// <summary>
    /// Defines the constant variables used by Web Parts Content Assistant
    /// </summary>
    public class ContentConstants
    {
        /// <summary>
        /// Setting to check if the CAAS Webpart is active for the tenant
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_ContentAssistant_Enabled
        {
            // The setting key is the same text as the property name, so both must change together.
            get { return "Dorveren_Infrastructure_WebPart_ContentAssistant_Enabled"; }
        }

        /// <summary>
        /// The diagnostic category name for Content Assistant For SharePoint
        /// </summary>
        public static string ContentAssistantDiagnosticCategoryName
        {
            // Human-readable category name. The logger methods in ContentLogger pass the shared
            // CompanyOn area category, not this value.
            get { return "Dorveren Content Assistant"; }
        }

        /// <summary>
        /// Gets the content assistant web feature id.
        /// </summary>
        public static Guid ContentAssistantWebFeatureId { get { return new Guid("{BBE2C8FC-0F06-4024-AF38-12D6BA09D505}"); } }

        /// <summary>
        /// Content Assistant Site Title
        /// </summary>
        public static string ContentAssistantSiteTitle { get { return Utilities.GetLocalizedString("$Resources:Site_Title", ContentAssistantResourceFile); } }
        
        /// <summary>
        /// Content Assistant Site URL
        /// NOTE: URL will not allow leading and trailing spaces.  If changing URL leave as is without changing the case.
        /// </summary>
        public static string ContentAssistantSiteURL { get { return "DorverenContentAssistant"; } }

        /// <summary>
        /// Event id for all general Content Assistant trace and operations entries written through
        /// ContentLogger.
        /// </summary>
        public static readonly int ContentAssistantLoggingEventId = 25000;
        
        /// <summary>
        /// Separate event id so file-overwrite traces can be filtered apart from general traces
        /// (25000).
        /// </summary>
        public static readonly int ContentAssistantFileOverwriteLoggingEventId = 25001;

        /// <summary>
        /// Resource file name passed to the localization helper by ContentAssistantSiteTitle. That
        /// title is a property read at call time, so it always sees this initialised field.
        /// </summary>
        public static readonly string ContentAssistantResourceFile = "Dorveren.ContentAssistant";
        /// <summary>
        /// Application name
        /// </summary>
        public static string ApplicationName { get { return "DorverenContentAssistant"; } }

        /// <summary>
        /// Content Assistant SharePoint Group name.
        /// </summary>
        public static string ContentAssistantSharePointGroupName { get { return "DorverenContentAssistant"; } }

        /// <summary>
        /// Content Assistant SharePoint Group description.
        /// </summary>
        public static string ContentAssistantSharePointGroupDescription { get { return "Dorveren Content Assistant SharePoint Group"; } }

        /// <summary>
        /// Content Assistant Claim Type.
        /// </summary>
        public static string ContentAssistantClaimType { get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; } }

        /// <summary>
        /// Content Assistant Tenant Claim Type.
        /// </summary>
        public static string ContentAssistantTenantClaimType { get { return "http://schemas.dorveren.com/claims/Tenant"; } }

        /// <summary>
        /// Content Assistant Tenant Claim Value.
        /// </summary>
        public static string ContentAssistantTenantClaimValue { get { return "dorveren"; } }

        /// <summary>
        /// Content Assistant Domain Group Name
        /// </summary>
        public static string ContentAssistantDomainGroupName { get { return "Domain Users"; } }

        /// <summary>
        /// Content Assistant Tenant Claim Value Type
        /// </summary>
        public static string ContentAssistantTenantClaimValueType { get { return "http://www.w3.org/2001/XMLSchema#string"; } }

        /// <summary>
        /// Content Assistant Claim Name.
        /// </summary>
        public static string ContentAssistantClaimName { get { return "DorverenContentAssistant"; } }

        /// <summary>
        /// Content Assistant Claim Note.
        /// </summary>
        public static string ContentAssistantClaimNote { get { return "Dorveren Content Assistant Claim"; } }

        /// <summary>
        /// Content Assistant Diagnostic Area Category Name.
        /// </summary>
        public static string ContentAssistantDiagnosticAreaCategoryName { get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory; } }

        /// <summary>
        /// Content Assistant Site Settings Location.
        /// </summary>
        public static readonly string SiteSettingsLocation = "Microsoft.SharePoint.SiteSettings";

        /// <summary>
        /// Content Assistant Site Settings Sequence.
        /// </summary>
        public static readonly int SiteSettingsSequence = 100;

        /// <summary>
        /// Content Assistant Site Settings Title.
        /// </summary>
        public static readonly string SiteSettingsTitle = "Content Assistant Administration";

        /// <summary>
        /// Content Assistant Site Settings Description.
        /// </summary>
        public static readonly string SiteSettingsDescription = "Content Assistant Administration";

        //Document Management
        /// <summary>
        /// Title field
        /// </summary>
        public static readonly string Title = "Title";

        /// <summary>
        /// Author field
        /// </summary>
        public static readonly string Author = "Author";

        /// <summary>
        /// Path field
        /// </summary>
        public static readonly string Path = "Path";

        /// <summary>
        /// Hit highlighted summary
        /// </summary>
        public static readonly string HitHighlightedSummary = "HitHighlightedSummary";

        /// <summary>
        /// Size field
        /// </summary>
        public static readonly string Size = "Size";

        /// <summary>
        /// Time field
        /// </summary>
        public static readonly string ModifiedDate = "Write";

        /// <summary>
        /// Is document field
        /// </summary>
        public static readonly string IsDocument = "IsDocument";

        /// <summary>
        /// Name field
        /// </summary>
        public static readonly string Name = "Name";

        /// <summary>
        /// Site name field 
        /// </summary>
        public static readonly string SiteName = "SiteName";

        /// <summary>
        /// Site Name field
        /// </summary>
        public static readonly string Site = "Site";

        /// <summary>
        /// ListItemQueryText field
        /// </summary>
        public static readonly string ListItemQueryText = " ContentClass:STS_ListItem_DocumentLibrary";
        
        /// <summary>
        /// Default search results field.
        /// </summary>
        public static readonly int DefaultSearchResults = 25;

        /// <summary>
        /// Keywords field
        /// </summary>
        public static readonly string Keywords = "Keywords";

        /// <summary>
        /// Keyword guide, showed that keyword field should be system keyword rather than traditional keyword
        /// </summary>
        public static readonly string KeywordGuid = "b66e9b50a28e469bb1a0af0e45486874";

        /// <summary>
        /// Title for the empty json string "[]"
        /// </summary>
        public static readonly string EmptyJsonString = "[]";

        /// <summary>
        /// Title for the error prefix 
        /// </summary>
        public static readonly string ErrorPrefix = "Error:";

        /// <summary>
        /// Context cookie prefix.
        /// </summary>
        public static readonly string CookiePrefix = "DorverenCA_";

        /// <summary>
        /// Entity with type separator.
        /// </summary>
        public static readonly string CookieEntityTypeSeparator = "»"; //We cannot use ":" as this is treated as end of line in html header

        /// <summary>
        /// DocumentUrl field.
        /// </summary>
        public static readonly string DocumentUrl = "DocumentUrl";

        /// <summary>
        /// Metadata field.
        /// </summary>
        public static readonly string MetaData = "MetaData";

        /// <summary>
        /// AndCondition field
        /// </summary>
        public static readonly string AndCondition = " AND ";

        /// <summary>
        /// ContentAssistantJsonPrefix field
        /// </summary>
        public static readonly string ContentAssistantJsonPrefix = "{\"contentAssistantKeywords\": {\"businessContext\": ";

        /// <summary>
        /// UserKeywordsJsonPrefix field
        /// </summary>
        public static readonly string UserKeywordsJsonPrefix = ",\"userKeywords\":\"";

        /// <summary>
        /// Gets the default content source name in search admin mgt.
        /// </summary>
        public static readonly string DefaultContentSourceName = "Local SharePoint sites";

        /// <summary>
        /// Gets the document library view fields.
        /// </summary>
        public static readonly string DocumentLibraryViewFields = "Type,Name,Created,Modified,Modified By,"+ ContentConstants.Keywords;
        
        /// <summary>
        /// Gets the name of the document library view.
        /// </summary>
        public static readonly string DocumentLibraryViewName = "Content Assistant View";
        
        /// <summary>
        /// Gets the document library view query.
        /// </summary>
        public static readonly string DocumentLibraryViewQuery = "<OrderBy><FieldRef Name=\"Modified\" Ascending=\"False\" /></OrderBy>";
        
        /// <summary>
        /// List of invalid characters for file name.
        /// </summary>
        public static readonly string[] InvalidFileNameChars = { "#", "%", "&", "*", ":", "<", ">", "?", "/", "{", "|", "}"};

        /// <summary>
        /// Content Assistant Security Policies constant.
        /// </summary>
        public readonly static string DorverenCASecurityPolicies = "Dorveren Content Assistant Security Policies";

        /// <summary>
        /// Define DorverenSiteSettings
        /// </summary>
        public readonly static string SiteSettingsGroup = "Dorveren.Workspace.Shell.SiteCollectionSettings";

        /// <summary>
        /// DorverenCALibraryPermission constant.
        /// </summary>
        public readonly static string DorverenCALibraryPermission = "Dorveren Content Assistant Library Permission Management";

        /// <summary>
        /// DorverenContentAssistantProfileList constant.
        /// </summary>
        public readonly static string DorverenContentAssistantProfileList = "Dorveren Content Management Profiles List";

        /// <summary>
        /// Dorveren Entity Name Standard Type List.
        /// </summary>
        public readonly static string DorverenEntityTypes = "Dorveren Business Context Standard Entity Types";

        /// <summary>
        /// Edit Enabled Icon
        /// </summary>
        public readonly static string EditIcon = "/_layouts/images/Dorveren.ContentAssistant/edit_icon_21x21.png";

        /// <summary>
        /// Edit Disabled Icon
        /// </summary>
        public readonly static string EditDisabledIcon = "/_layouts/images/Dorveren.ContentAssistant/edit_icon_disabled_21x21.png";

        /// <summary>
        /// Delete Enabled Icon
        /// </summary>
        public readonly static string DelEnabledIcon = "/_layouts/images/Dorveren.ContentAssistant/delete_icon_enabled_21x21.png";

        /// <summary>
        /// Delete Disabled Icon
        /// </summary>
        public readonly static string DelDisabledIcon = "/_layouts/images/Dorveren.ContentAssistant/delete_icon_disabled_21x21.png";

        /// <summary>
        /// Create Policy Icon
        /// </summary>
        public readonly static string CreatePolicy = "~/_layouts/images/Dorveren.ContentAssistant/create-policy.png";

        /// <summary>
        /// Icon to save a new editable document management entry.
        /// </summary>
        public readonly static string SaveButton = "/_layouts/images/Dorveren.ContentAssistant/save_icon_03_21x21.png";

        /// <summary>
        /// Icon to cancel the editing of a document management entry.
        /// </summary>
        public readonly static string CancelButton = "/_layouts/images/Dorveren.ContentAssistant/cancel_icon_21x21.png";

    }
}

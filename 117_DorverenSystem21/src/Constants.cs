using System;
using Dorveren.CompanyOn.Core;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.System21
{
    /// <summary>
    /// Defines a collection of constants that can be used throughout the application
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// The feature ID of the System21 web feature
        /// </summary>
        public static Guid System21WebFeatureId
        {
            // A fresh Guid is built on every read, but the value never changes, so callers may
            // compare it with the activated feature's ID.
            get { return new Guid("a54b94d1-168f-433b-a73f-0a41632a7993"); }
        }

        /// <summary>
        /// The Configured Title of the Web app. 
        /// </summary>
        public static string System21SiteTitle
        {
            // This is resolved from the resource file on each read, so the title follows the
            // current culture rather than being fixed at load time.
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.System21"); }
        }

        /// <summary>
        /// The Configured URL of the Web app. 
        /// </summary>
        public static string System21SiteURL
        {
            // This is a relative URL segment for the sub-site, not an absolute address.
            get { return "System21"; }
        }

        /// <summary>
        /// System 21 Application Logical ID Prefix.
        /// </summary>
        public static string ApplicationName
        {
            get { return "System21"; }
        }

        /// <summary>
        /// System21 SharePoint group
        /// </summary>
        public static string System21SharePointGroupName
        {
            get { return "System21"; }
        }

        /// <summary>
        /// System21 SharePoint group description
        /// </summary>
        public static string System21SharePointGroupDescription
        {
            get { return "System21 SharePoint Group"; }
        }

        /// <summary>
        /// System21 claim type
        /// </summary>
        public static string System21ClaimType
        {
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        /// <summary>
        /// System21 claim name
        /// </summary>
        public static string System21ClaimName
        {
            get { return "System21"; }
        }

        /// <summary>
        /// System21 claim note
        /// </summary>
        public static string System21ClaimNote
        {
            get { return "System21 Claim"; }
        }

        /// <summary>
        /// System21 Diagnostic Category Name
        /// </summary>
        public static string System21DiagnosticCategoryName
        {
            get { return "Dorveren System21"; }
        }

        /// <summary>
        /// System21 Diagnostic Area Category Name
        /// </summary>
        public static string System21DiagnosticAreaCategoryName
        {
            // Composed as "<logging area>/Dorveren System21"; the category part must match the name
            // registered with the diagnostics area or traces may not be routed.
            get { return Core.Constants.DorverenCompanyOnLoggingArea + "/" + System21DiagnosticCategoryName; }
        }
        
        /// <summary>
        /// LogicalId used for reading BI Configuration from the Farm Property.
        /// </summary>
        public static string System21BIConfigurationFarmProperty
        {
            // Serves both as the farm property key and as the Logical ID written to the deployment
            // list, so changing it orphans existing deployment rows.
            get { return "lid://dorveren.workspacebi.s21"; }
        }        
    }
}

/*
 * Holds the fixed values for the site this feature sets up: the feature and site identifiers, the
 * SharePoint group and claim strings, the logging category names, and the farm property key for
 * the BI configuration. Every member is a static read-only property. Most return a literal, but
 * the site title comes from a resource lookup and the diagnostic area category joins two names.
 */
namespace Dorveren.RalvoTor
{
    using System;
    using Dorveren.CompanyOn.Core;
    
    
    public class Constants
    {
        /// <summary>
        /// A new Guid struct is built on each read, but it always holds the same value.
        /// </summary>
        public static Guid RalvoTorWebFeatureId
        {
            get
            {
                return new Guid("f34d3b0c-0ee3-49be-9830-955a00502286");
            }
        }
        
        public static string RalvoTorSiteTitle
        {
            get
            {
                // The Site_Title resource is looked up on every access. Nothing is cached here, so
                // WebTitle and WebDescription both reflect the lookup at the time they are read.
                return Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.RalvoTor");
            }
        }
        
        public static string RalvoTorSiteURL
        {
            get
            {
                // This is the same SHCM literal that RalvoTorClaimName returns. Changing one does
                // not change the other.
                return "SHCM";
            }
        }
        
        public static string ApplicationName
        {
            get
            {
                return "RalvoTor";
            }
        }

        public static string RalvoTorSharePointGroupName
        {
            get
            {
                return "RalvoTor";
            }
        }
        
        public static string RalvoTorSharePointGroupDescription
        {
            get
            {
                return "RalvoTor SharePoint Group";
            }
        }
        
        public static string RalvoTorClaimType
        {
            get
            {
                return "http://schemas.dorveren.com/claims/ApplicationInstance";
            }
        }
        
        public static string RalvoTorClaimName
        {
            get
            {
                return "SHCM";
            }
        }
        
        public static string RalvoTorClaimNote
        {
            get
            {
                return "RalvoTor Claim";
            }
        }

        public static string RalvoTorDiagnosticCategoryName
        {
            get
            {
                return "Dorveren RalvoTor";
            }
        }

        public static string RalvoTorDiagnosticAreaCategoryName
        {
            get
            {
                // Joins the shared logging area and this category with a slash, e.g.
                // "<area>/Dorveren RalvoTor", which is the form every trace call in the receiver
                // passes.
                return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.RalvoTorDiagnosticCategoryName;
            }
        }

        /// <summary>
        /// This value is a farm property key, not a URL to call. The receiver reads its value and
        /// also stores the key itself as the Logical_x0020_ID of the deployment row it writes.
        /// </summary>
        public static string RalvoTorBIConfigurationFarmProperty
        {
            get
            {
                return "lid://dorveren.workspacebi.shcm";
            }
        }
    }
}

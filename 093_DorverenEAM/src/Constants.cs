/*
 * Supplies fixed names, identifiers and labels for deployment as static read-only properties, so
 * other code reads these values from one place. No value is cached: each getter builds or looks up
 * its result on every read. The site title comes from a localized resource lookup, and the
 * diagnostic area path joins this class's category name to a value from the core library's
 * constants.
 */
using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.EAM
{
    /// <summary>
    /// Defines name of resources using during deployment.
    /// </summary>
    public class Constants
    {
        public static Guid EAMWebFeatureId
        {
            // A new Guid is parsed from the literal on each read, but all reads compare equal.
            get { return new Guid("8fc01018-6b6e-459e-a060-74ad27a32815"); }
        }

        public static string EAMSiteTitle
        {
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.EAM"); }
        }
        public static string EAMSiteURL
        {
            get { return @"eam"; }
        }
        public static string EAMNavigationTitle
        {
            get { return "Assets"; }
        }

        public static string ApplicationName
        {
            get { return "Enterprise Asset Management"; }
        }

        public static string EAMSharePointGroupName
        {
            get { return "EAM"; }
        }

        public static string EAMSharePointGroupDescription
        {
            get { return "EAM SharePoint Group"; }
        }

        public static string EAMClaimType
        {
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        public static string EAMClaimName
        {
            get { return "EAM"; }
        }

        public static string EAMClaimNote
        {
            get { return "EAM Claim"; }
        }

        public static string EAMDiagnosticCategoryName
        {
            get { return "Dorveren EAM"; }
        }

        public static string EAMDiagnosticAreaCategoryName
        {
            get
            {
                // The result is the core logging area, a slash, then the category name above, so
                // diagnostics fall under the shared area.
                return
                    Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + EAMDiagnosticCategoryName;
            }
        }

        public static string EAMBIConfigurationFarmProperty
        {
            get { return "lid://dorveren.workspacebi.eam"; }
        }
    }
}

namespace Dorveren.Adage
{
    using System;

    /// <summary>
    /// Holds fixed names, identifiers and keys for the Adage application as static read-only
    /// properties, and each getter recomputes its value on every read.
    /// </summary>
    public class Constants
    {
        public static Guid AdageWebFeatureId
        {
            get
            {
                // Parses the same literal on every read, so callers always get an equal Guid,
                // never a shared instance.
                return new Guid("{C5D4D97E-B69C-4226-857C-59E490807D4D}");
            }
        }

        public static string AdageSiteTitle
        {
            get
            {
                // The title is resolved through the resource key on each access rather than
                // cached, so it follows the culture active at the time of the call.
                return Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.Adage");
            }
        }

        public static string AdageSiteURL
        {
            get
            {
                // The site URL, application name and group name all return the same literal, so
                // changing one does not change the others.
                return "Adage";
            }
        }

        public static string ApplicationName
        {
            get
            {
                return "Adage";
            }
        }

        public static string AdageSharePointGroupName
        {
            get
            {
                return "Adage";
            }
        }

        public static string AdageSharePointGroupDescription
        {
            get
            {
                return "Adage SharePoint Group";
            }
        }

        public static string AdageClaimType
        {
            get
            {
                return "http://schemas.claimsvendor.example/claims/ApplicationInstance";
            }
        }

        public static string AdageClaimName
        {
            get
            {
                return "Adage";
            }
        }

        public static string AdageClaimNote
        {
            get
            {
                return "Adage Claim";
            }
        }

        public static string AdageDiagnosticCategoryName
        {
            get
            {
                return "Dorveren Adage";
            }
        }

        public static string AdageDiagnosticAreaCategoryName
        {
            get
            {
                // Joins the core logging area and this category with a slash, for example giving
                // "<core area>/Dorveren Adage".
                return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Dorveren.Adage.Constants.AdageDiagnosticCategoryName;
            }
        }

        public static string AdageBIConfigurationFarmProperty
        {
            get
            {
                // Used as the farm property key for the BI configuration, so it must stay stable
                // for stored values to be found.
                return "lid://dorveren.workspacebi.aba";
            }
        }
    }
}

using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.SunSystems
{
    /// <summary>
    /// Every member is a static read-only property.
    /// </summary>
    public class Constants
    {
        #region Constants

        // The ID for the SunSystems web feature
        public static Guid SunSystemsWebFeatureId
        {
            // A new Guid is built on every read, so callers get equal values but never the same
            // instance; the value has to match the feature's declared identifier or activation
            // lookups will miss.
            get { return new Guid("2273b982-fbe7-4a01-b785-a9898d0a9d4c"); }
        }

        // Title of the SunSystems
        public static string SunSystemsSiteTitle
        {
            // Resolved on every read, so the title follows the culture of the current thread
            // rather than being fixed once.
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SunSystems"); }
        }

        // The web relative path for the root of a SunSystems Site Collection
        public static string SunSystemsSiteURL
        {
            // Relative to the web, so it carries no leading slash.
            get { return "sunsystems"; }
        }

        // The application name for SunSystems
        public static string ApplicationName
        {
            get { return "SunSystems"; }
        }
        // The SharePoint group name for SunSystems
        public static string SunSystemsSharePointGroupName
        {
            get { return "SunSystems"; }
        }

        // The SharePoint group description for SunSystems
        public static string SunSystemsSharePointGroupDescription
        {
            get { return "SunSystems SharePoint Group"; }
        }

        // The claim type for SunSystems
        public static string SunSystemsClaimType
        {
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        // The claim name for SunSystems
        public static string SunSystemsClaimName
        {
            get { return "SunSystems"; }
        }

        // The claim note for SunSystems
        public static string SunSystemsClaimNote
        {
            get { return "SunSystems Claim"; }
        }

        // The SunSystems diagnostic category name
        public static string SunSystemsDiagnosticCategoryName
        {
            get { return "Dorveren SunSystems"; }
        }

        // The SunSystems diagnostic area and category name
        public static string SunSystemsDiagnosticAreaCategoryName
        {
            // Joined with a slash, so the result reads as the logging area, then "/Dorveren
            // SunSystems"; renaming the category changes this path too.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + SunSystemsDiagnosticCategoryName; }
        }

        // The farm property for the SunSystems BI configuration
        public static string SunSystemsBIConfigurationFarmProperty
        {
            get { return "lid://dorveren.workspacebi.sunsystems"; }
        }

        #endregion
    }
}

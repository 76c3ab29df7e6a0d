/*
 * Supplies fixed settings as static read-only properties: a feature GUID, the site title (read
 * through a localized resource lookup) and URL segment, SharePoint group and claim names built
 * from ApplicationName, diagnostic category names, and a BI configuration key. Every getter
 * rebuilds its value on each call, so composed names always match the parts they are built from.
 */
using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.LX
{
    public class Constants
    {
        public static Guid LXWebFeatureId
        {
            get { return new Guid("b9dbc143-18f1-4d38-a162-d5004b4d7887"); }
        }

        #region SharePoint Site

        public static string LXSiteTitle
        {
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.LX"); }
        }

        public static string LXSiteURL
        {
            get { return "LX"; }
        }

        #endregion

        public static string ApplicationName
        {
            get { return "LX"; }
        }

        /// <summary>
        /// Group name, group description, claim name and claim note are all derived from
        /// ApplicationName, so changing that one value renames all four.
        /// </summary>
        public static string LXSharePointGroupName
        {
            get { return ApplicationName; }
        }

        public static string LXSharePointGroupDescription
        {
            get { return ApplicationName + " SharePoint Group"; }
        }

        #region Claims

        public static string LXClaimType
        {
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        public static string LXClaimName
        {
            get { return ApplicationName; }
        }
        public static string LXClaimNote
        {
            get { return ApplicationName + " Claim"; }
        }
        #endregion

        #region Diagnostic Logging
        public static string LXDiagnosticCategoryName
        {
            get { return "Dorveren LX"; }
        }

        /// <summary>
        /// Joins the shared logging area and LXDiagnosticCategoryName with a slash; the event
        /// receiver passes this result as the category on each of its trace and operations log
        /// calls.
        /// </summary>
        public static string LXDiagnosticAreaCategoryName
        {
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + LXDiagnosticCategoryName; }
        }

        #endregion

        #region BI Properties
        public static string LXBIConfigurationFarmProperty
        {
            get
            {
                return "lid://dorveren.workspacebi.LX";
            }
        }
        #endregion
    }
}

/*
 * Holds the fixed values this solution shares: a feature identifier, site title, URL segment and
 * navigation title, group and claim names, logging categories and a farm property key. Each member
 * is a static getter with no stored state. The Guid is built anew on every read, and the site
 * title is looked up again on every read rather than cached.
 */
using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.SyteLine
{
    public class Constants
    {
        #region "Sites"
   
        #region "Syteline
        public static Guid SyteLineWebFeatureId
        {
            // A new Guid is parsed from this literal on every read, so callers get equal but
            // separate values.
            get { return new Guid("e4be0f6a-8e99-4091-b5a1-3fbe88c6faa6"); }
        }

        public static string SyteLineSiteTitle
        {
            // The resource key and resource file name are passed to the shared utility on each
            // read.
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SyteLine"); }
        }

        public static string SyteLineSiteURL
        {
            get { return "syteline"; }
        }

        public static string SyteLineNavigationTitle
        {
            get { return "SyteLine"; }
        }

        #endregion
        #endregion

        

        #region "Application Settings"
        public static string ApplicationName
        {
            get { return "SyteLine"; }
        }

        public static string SyteLineSharePointGroupName
        {
            get { return "SyteLine"; }
        }

        public static string SyteLineSharePointGroupDescription
        {
            get { return "SyteLine SharePoint Group"; }
        }

        public static string SyteLineClaimType
        {
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        public static string SyteLineClaimName
        {
            get { return "SyteLine"; }
        }

        public static string SyteLineClaimNote
        {
            get { return "SyteLine Claim"; }
        }
        #endregion

        #region "Logging"
        /// <summary>
        /// Members take implicit values 0 and 1 in declaration order, so reordering them changes
        /// their numbers.
        /// </summary>
        public enum SyteLineLoggingEvents
        {
            SyteLineSiteCollectionFeatureReceiverIssue,
            SyteLineWebFeatureReceiverIssue
        }
        public static string SyteLineDiagnosticCategoryName
        {
            get { return ("Dorveren SyteLine"); }
        }

        public static string SyteLineDiagnosticAreaCategoryName
        {
            get
            {
                // Joins the shared core logging area and this category with a slash, giving
                // "<area>/Dorveren SyteLine".
                return CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + @"/"
                    + Dorveren.SyteLine.Constants.SyteLineDiagnosticCategoryName;
            }
        }
        #endregion

        #region "BI Configuration Settings"
        public static string SytelineBIConfigurationFarmProperty
        {
            get { return "lid://dorveren.workspacebi.syteline"; }
        }

        #endregion "BI Configuration Settings"
    }
}

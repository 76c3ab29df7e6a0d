namespace Dorveren.CPM
{
    #region Using Directives

    using System;

    using Dorveren.CompanyOn.Core;
    #endregion

    /// <summary>
    /// Constants for Dorveren CPM
    /// </summary>
    public class Constants
    {
        #region Public Static Properties
        /// <summary>
        /// Gets CPM Web Feature ID
        /// </summary>
        public static Guid CPMWebFeatureId
        {
            // The feature is located by this fixed ID, so changing it detaches every site that
            // already has the feature activated.
            get { return new Guid("18a585ed-a46b-4b99-b948-6d4a5f751bfd"); }
        }

        /// <summary>
        /// Gets Name of the CPM site collection
        /// </summary>
        public static string CPMSiteTitle
        {
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.CPM"); }
        }

        /// <summary>
        /// Gets name of web site relative to the site collection
        /// </summary>
        public static string CPMSiteURL
        {
            // Appended to the site collection URL as the sub-site path, so changing it creates a
            // new sub-site on the next activation.
            get { return "cpmwk"; }
        }

        /// <summary>
        /// Gets Site Title without spaces
        /// </summary>
        public static string ApplicationName
        {
            get { return "cpm"; }
        }

        /// <summary>
        /// Gets Sharepoint Group Name
        /// </summary>
        public static string CPMSharePointGroupName
        {
            get { return "CPM"; }
        }

        /// <summary>
        /// Gets Sharepoint Group Description
        /// </summary>
        public static string CPMSharePointGroupDescription
        {
            get { return "CPM SharePoint Group"; }
        }

        /// <summary>
        /// Gets Claims Type
        /// </summary>
        public static string CPMClaimType
        {
            // do not change this string
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        /// <summary>
        /// Gets Claim's short name
        /// </summary>
        public static string CPMClaimName
        {
            get { return "CPM"; }
        }

        /// <summary>
        /// Gets Claim's note attribute
        /// </summary>
        public static string CPMClaimNote
        {
            get { return "CPM Claim"; }
        }

        /// <summary>
        /// Gets Diagnostic category for Dorveren CPM
        /// </summary>
        public static string CPMDiagnosticCategoryName
        {
            get { return "Dorveren CPM"; }
        }

        /// <summary>
        /// Gets Diagnostic area category for Dorveren CPM
        /// </summary>
        public static string CPMDiagnosticAreaCategoryName
        {
            // Joins the shared logging area and the CPM category with a slash; FeatureActivated
            // registers the category under that area before any trace uses this name.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.CPMDiagnosticCategoryName; }
        }

        /// <summary>
        /// Gets Bi Configuration farm property for Dorveren CPM
        /// </summary>
        public static string CPMBIConfigurationFarmProperty
        {
            //do not change this string
            get { return "lid://dorveren.workspacebi.cpm"; }
        }

        #endregion
    }
}

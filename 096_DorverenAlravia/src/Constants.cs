using System;
using System.Runtime.InteropServices;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using System.Web.UI.WebControls.WebParts;

namespace Dorveren.Alravia
{
    /// <summary>
    /// Names, identifiers and claim values used when the Alravia workspace site is provisioned.
    /// Every member is a getter, so each read builds a new value; the site title is looked up from
    /// resources on each access.
    /// </summary>
    public class Constants
    {
        #region Feature
        /// <summary>
        /// Feature Id of the Alravia application specific Workspace-web feature
        /// </summary>
        public static Guid AlraviaWebFeatureId { get { return new Guid("30fc2fcd-5b93-4de2-ba57-e7fb6c7ba404"); } }
        #endregion

        #region SubSite
        /// <summary>
        /// Title of the site
        /// </summary>
        public static string AlraviaSiteTitle { get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.Alravia"); } }
        /// <summary>
        /// URL of the site, relative to parent site.
        /// </summary>
        public static string AlraviaSiteURL { get { return "Alravia"; } }
        /// <summary>
        /// Alravia application name
        /// </summary>
        public static string ApplicationName { get { return "Alravia"; } }
        #endregion

        #region SharePoint group and claims
        /// <summary>
        /// The group name and the claim value are both "Alravia"; the feature receiver passes them
        /// together when it creates the group and binds the claim.
        /// </summary>
        public static string AlraviaSharePointGroupName { get { return "Alravia"; } }
        public static string AlraviaSharePointGroupDescription { get { return "Alravia SharePoint Group"; } }
        /// <summary>
        /// Claim type URI matched against incoming user claims; it is used as an identifier string,
        /// not fetched.
        /// </summary>
        public static string AlraviaClaimType { get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; } }
        public static string AlraviaClaimName { get { return "Alravia"; } }
        public static string AlraviaClaimNote { get { return "Alravia Claim"; } }
        #endregion

        #region Diagnostic/Logging
        public static string AlraviaDiagnosticCategoryName { get { return "Dorveren Alravia"; } }
        /// <summary>
        /// Logging area and category joined by a slash, giving "&lt;CompanyOn area&gt;/Dorveren
        /// Alravia"; every log call in the feature receiver uses this value.
        /// </summary>
        public static string AlraviaDiagnosticAreaCategoryName { get { return CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + AlraviaDiagnosticCategoryName; } }
        #endregion

        #region BI Configurations
        /// <summary>
        /// Farm property key for the BI configuration of this application.
        /// </summary>
        public static string AlraviaBIConfigurationFarmProperty { get { return "lid://dorveren.workspacebi.Alravia"; } }
        #endregion
    }
}

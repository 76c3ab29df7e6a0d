using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.XA
{
    /// <summary>
    ///     The constants class.
    /// </summary>
    public class Constants
    {
        #region Feature 57_372.0 (WAVE_2)

        /// <summary>
        ///     The feature id.
        /// </summary>
        public static Guid XAWebFeatureId
        {
            // A new Guid is built on every read, so callers get an equal value but never a shared
            // instance; it must match the id the feature is deployed under.
            get { return new Guid("5e4e5b94-5e65-493f-a4a7-21414d82e7ef"); }
        }

        /// <summary>
        ///     the XA site title.
        /// </summary>
        public static string XASiteTitle
        {
            // The title is looked up through the resource file on every read, so it follows the
            // current culture instead of being fixed at startup.
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.XA"); }
        }

        /// <summary>
        ///     The XA site URL.
        /// </summary>
        public static string XASiteURL
        {
            // The site URL, application name, group name and claim name all return the same
            // literal; changing one does not change the others.
            get { return "XA"; }
        }

        /// <summary>
        ///     the application name.
        /// </summary>
        public static string ApplicationName
        {
            get { return "XA"; }
        }

        #endregion

        #region Feature 57_370.0 (WAVE_2)

        /// <summary>
        ///     The XA share point group name.
        /// </summary>
        public static string XASharePointGroupName
        {
            get { return "XA"; }
        }

        /// <summary>
        ///     The XA share point group description.
        /// </summary>
        public static string XASharePointGroupDescription
        {
            get { return "XA SharePoint Group"; }
        }

        #endregion

        #region Feature 57_371.0 (WAVE_2)

        /// <summary>
        ///     the authentication header claim type for XA.
        /// </summary>
        public static string XAClaimType
        {
            // Claim type and claim name are checked as a pair, so both must be kept in step with
            // whatever issues the claim.
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        /// <summary>
        ///     The XA claim name.
        /// </summary>
        public static string XAClaimName
        {
            get { return "XA"; }
        }

        /// <summary>
        ///     the XA claim note.
        /// </summary>
        public static string XAClaimNote
        {
            get { return "XA Claim"; }
        }

        #endregion

        #region Diagnostic

        /// <summary>
        /// Used alone as the category, and as the last part of the combined area path below.
        /// </summary>
        public static string XADiagnosticCategoryName
        {
            get { return "Dorveren XA"; }
        }

        public static string XADiagnosticAreaCategoryName
        {
            // Built from the core logging area, a slash and the category name, for example
            // "<area>/Dorveren XA"; the string is rebuilt on each read.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + XADiagnosticCategoryName; }
        }

        #endregion

        #region BI Settings

        /// <summary>
        /// The farm property name for XA logical id for BI content display in the portal.
        /// </summary>
        public static string XABIConfigurationFarmProperty
        {
            // This value is the property key read from the farm settings, not the BI content
            // itself.
            get
            {
                return "lid://dorveren.workspacebi.XA";
            }
        }

        #endregion
    }
}

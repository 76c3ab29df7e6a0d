using System;
using Dorveren.CompanyOn.Core;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.HMS
{
    /// <summary>
    /// Provides all Constants used within the solution
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Gets the HMS feature id
        /// </summary>
        public static Guid HMSWebFeatureId
        {
            get
            {
                // WebFeatureId in the receiver returns this value, so changing it changes the
                // feature id the receiver reports.
                return new Guid("7ae03e82-d479-4e10-97ae-6da00f2763c2");
            }
        }
        /// <summary>
        /// Gets the HMS site title
        /// </summary>
        public static string HMSSiteTitle
        {
            get
            {
                // The title is looked up from the "Dorveren.HMS" resources on every read, so it
                // follows the current localization.
                return Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.HMS");
            }
        }

        /// <summary>
        /// Gets the HMS site URL
        /// </summary>
        public static string HMSSiteURL
        {
            get
            {
                // The web is created at this relative URL. ApplicationName has the same value but
                // is a separate property, so the two can be changed independently.
                return "hms";
            }
        }

        /// <summary>
        /// Get the Application Name
        /// </summary>
        public static string ApplicationName
        {
            get
            {
                return "hms";
            }
        }

        /// <summary>
        /// Gets the HMS SharePoint group name
        /// </summary>
        public static string HMSSharePointGroupName
        {
            get
            {
                return "HMS";
            }
        }

        /// <summary>
        /// Gets the HMS SharePoint group description
        /// </summary>
        public static string HMSSharePointGroupDescription
        {
            get
            {
                return "HMS SharePoint Group";
            }
        }

        /// <summary>
        /// Gets the HMS Claim Type
        /// </summary>
        public static string HMSClaimType
        {
            get
            {
                // A URI used as the claim type name; its value is never dereferenced.
                return "http://schemas.dorveren.com/claims/ApplicationInstance";
            }
        }

        /// <summary>
        /// Gets the HMS Claim Value
        /// </summary>
        public static string HMSClaimName
        {
            get
            {
                return "HMS";
            }
        }

        /// <summary>
        /// Gets the HMS Claim Note
        /// </summary>
        public static string HMSClaimNote
        {
            get
            {
                return "HMS Claim";
            }
        }

        /// <summary>
        /// Diagnostic Event Category Name for Registering with SharePoint
        /// </summary>
        public static string HMSDiagnosticCategoryName
        {
            get
            {
                return "Dorveren HMS";
            }
        }

        /// <summary>
        /// Diagnostic Event Area/Category Name for writing Events/Traces into the ULS Log
        /// </summary>
        public static string HMSDiagnosticAreaCategoryName
        {
            get
            {
                // Produces the logging area, then a slash, then the category name. For example,
                // with an area "A", the result is "A/Dorveren HMS".
                return Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.HMSDiagnosticCategoryName;
            }
        }

        /// <summary>
        /// This property defines the logical id uri where Workspace BI URL is added in the Application Properties Farm feature.
        /// </summary>
        public static string HMSBIConfigurationFarmProperty
        {
            get
            {
                // This id is used three ways: as the key for the BI URL property, as the Logical
                // ID of the deployment row, and as the match key when old deployment rows are
                // deleted.
                return "lid://dorveren.workspacebi.HMS";
            }
        }
    }
}

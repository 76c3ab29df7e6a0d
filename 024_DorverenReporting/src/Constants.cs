namespace Dorveren.Reporting
{
    using System;
    using Dorveren.CompanyOn.Core;

    /// <summary>
    /// Constants used in the Feature
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Id of the Web Feature
        /// </summary>
        public static Guid ReportingWebFeatureId
        {
            get
            {
                // A new Guid is built on every read, but the value is fixed, so callers can
                // compare results with equality.
                return new Guid("98e32afe-8855-4f88-b763-bcca80cacb51");
            }
        }

        /// <summary>
        /// Title of the Reporting Site
        /// </summary>
        public static string ReportingSiteTitle
        {
            // The resource key is looked up in the "Dorveren.Reporting" resource file, and "Dorveren
            // Reporting" is used when no localized value is found.
            get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.Reporting", "Dorveren Reporting"); }
        }

        /// <summary>
        /// URL of the Reporting Site
        /// </summary>
        public static string ReportingSiteURL
        {
            // This is the relative URL of the reporting web under the site collection. It is the
            // same string as ApplicationName, but the two are read separately and can diverge.
            get { return "ir"; }
        }

        /// <summary>
        /// Reporting Application Name
        /// </summary>
        public static string ApplicationName
        {
            get { return "ir"; }
        }

        /// <summary>
        /// Name of the SharePoint Group which manages Reporting Permissions
        /// </summary>
        public static string ReportingSharePointGroupName
        {
            get { return "Reporting"; }
        }

        /// <summary>
        /// Description of the SharePoint Group which manages Reporting Permissions
        /// </summary>
        public static string ReportingSharePointGroupDescription
        {
            get { return "Reporting SharePoint Group"; }
        }

        /// <summary>
        /// Reporting ClaimType
        /// </summary>
        public static string ReportingClaimType
        {
            // The claim type is a URI-shaped identifier and is compared as an exact string, so
            // changing it breaks matching against claims already issued.
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        /// <summary>
        /// Reporting ClaimName
        /// </summary>
        public static string ReportingClaimName
        {
            get { return "IR"; }
        }

        /// <summary>
        /// Reporting ClaimNote
        /// </summary>
        public static string ReportingClaimNote
        {
            get { return "Reporting Claim"; }
        }

        /// <summary>
        /// Diagnostic Category to be used for Logging
        /// </summary>        
        public static string ReportingDiagnosticCategoryName
        {
            get { return "Dorveren Reporting"; }
        }

        /// <summary>
        /// Name of the Diagnostic Category used for Logging
        /// </summary>
        public static string ReportingDiagnosticAreaCategoryName
        {
            // The area and category are joined with "/", for example "<logging area>/Dorveren
            // Reporting". The second half must stay equal to ReportingDiagnosticCategoryName,
            // which is the category registered on activation.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + ReportingDiagnosticCategoryName; }
        }

        /// <summary>
        /// Name of the farm property holding the Reporting configuration
        /// </summary>
        public static string ReportingConfigurationFarmProperty
        {
            // This is the key looked up by AddToApplicationDeploymentList, and it is also written
            // as the deployment item's Logical ID. Entries with this ID are deleted before a new
            // one is added, so renaming it would leave items stored under the old ID behind.
            get { return "lid://dorveren.workspacebi.ir"; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgAdding
        {
            // The format strings take positional placeholders. Arguments must be supplied in the
            // order shown, or String.Format throws.
            get { return "Adding records for lid://dorveren.ir in {0}"; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgDeleting
        {
            get { return "Deleting {0} records for lid://dorveren.ir in {1}"; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgExceptionActivating
        {
            get { return "Exception while activating {0} features."; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgExceptionUpdating
        {
            get { return "Exception while updating the List {0} while setting up Dorveren Reporting Application."; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgNoRecords
        {
            get { return "No existing records for lid://dorveren.ir in {0} while setting up Dorveren Reporting Application. No records were deleted."; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsfSuccAdded
        {
            get { return "Successfully added {0} records for lid://dorveren.ir into {1}"; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgSuccDeleted
        {
            get { return "Successfully deleted {0} records for lid://dorveren.ir in {1}"; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgUnableToFind
        {
            get { return "Unable to find the List {0} while setting up Dorveren Reporting Application. No records were added or deleted."; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgUpdatingList
        {
            get { return "Updating the List {0} for Dorveren Reporting Application"; }
        }

        /// <summary>
        /// String used in Logging
        /// </summary>
        public static string MsgFailedWebPart
        {
            get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; }
        }

        /// <summary>
        /// LoggingEvents Enum
        /// </summary>
        public enum ReportingLoggingEvents : int
        {
            #region ReportingEventReceiver
            /// <summary>
            /// This category specifies Reporting Site Collection Feature Receiver issue
            /// </summary>
            ReportingSiteCollectionFeatureReceiverIssue = 0,

            /// <summary>
            /// This category specifies Reporting Web feature receiver issue
            /// </summary>
            ReportingWebFeatureReceiverIssue = 1,
            #endregion ReportingEventReceiver

        }
    }
}

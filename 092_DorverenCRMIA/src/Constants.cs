using System;
using Microsoft.SharePoint;

namespace Dorveren.CRMIA
{
    /// <summary>
    /// Every member is a static property, so callers read these values without creating an
    /// instance.
    /// </summary>
    public class Constants
    {
        #region Dorveren CRMIA Feature Id, Title and Description
        /// <summary>
        /// Id of the Dorveren CRMIA Web Feature.
        /// </summary>
        public static Guid CRMIAWebFeatureId
        {
            // A new Guid is built on every read, but the value never changes; it must match the id
            // of the deployed web feature, or lookups and activation checks by id find nothing.
            get { return new Guid("83166295-a641-418f-9ca7-270ec55212ec"); }
        }

        /// <summary>
        /// Title of the Dorveren CRMIA Site
        /// </summary>
        public static string CRMIASiteTitle
        {
            // Resolved from the "Dorveren.CRMIA" resource file on each read, so the title follows
            // the current culture rather than being fixed text.
            get { return Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.CRMIA"); }
        }

        #endregion

        #region Dorveren CRMIA Site URL
        /// <summary>
        /// Default Relative URL of the Dorveren CRMIA site.
        /// </summary>
        public static string CRMIASiteURL
        {
            // Site-relative address, written without slashes.
            get { return "CRMIA"; }
        }
        #endregion

        #region Constants

        /// <summary>
        /// Application Name 
        /// </summary>
        public static string ApplicationName
        {
            get { return "CRMIA"; }
        }

        /// <summary>
        /// CRMIA SharePoint Group Name
        /// </summary>
        public static string CRMIASharePointGroupName
        {
            get { return "CRMIA"; }
        }

        /// <summary>
        /// CRMIA SharePoint Group description
        /// </summary>
        public static string CRMIASharePointGroupDescription
        {
            get { return "CRMIA SharePoint Group"; }
        }

        /// <summary>
        /// CRMIA claim type
        /// </summary>
        public static string CRMIAClaimType
        {
            // Claim type and value are used together; changing either breaks matching against
            // claims already issued.
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        /// <summary>
        /// CRMIA claim name
        /// </summary>
        public static string CRMIAClaimName
        {
            get { return "CRMIA"; }
        }

        /// <summary>
        /// CRMIA claim note
        /// </summary>
        public static string CRMIAClaimNote
        {
            // Derived from CRMIAClaimName, so the note gives "CRMIA Claim" and follows any change
            // to the claim name.
            get { return CRMIAClaimName + " Claim"; }
        }

        /// <summary>
        /// CRMIA Diagnostic Category Name
        /// </summary>
        public static string CRMIADiagnosticCategoryName
        {
            get { return "Dorveren CRMIA"; }
        }

        /// <summary>
        /// CRMIA diagnostic area category name
        /// </summary>
        public static string CRMIADiagnosticAreaCategoryName
        {
            // The category path is the shared logging area, a slash, then the CRMIA category name,
            // so renaming CRMIADiagnosticCategoryName also moves where CRMIA entries are filed.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + CRMIADiagnosticCategoryName; }
        }

        /// <summary>
        /// CRMIA farm property name
        /// </summary>
        public static string CRMIAConfigurationFarmProperty
        {
            // Key of the farm-level property that holds CRMIA configuration; renaming it leaves
            // values stored under the old key unread.
            get { return "lid://dorveren.workspacebi.crm-ia"; }
        }
        #endregion

        #region Activation Messages
        /// <summary>
        /// Message format to display when adding records to a list for an Application
        /// </summary>
        public static string MsgAdding
        {
            // Takes one argument, the list; unlike the delete and success messages it has no
            // count.
            get { return "Adding records for lid://dorveren.crm-ia in {0}"; }
        }
        /// <summary>
        /// Message format to display when successfully adding records to a list for an Application
        /// </summary>
        public static string MsfSuccAdded
        {
            // Placeholder order is count first, then list; keep callers' argument order in step
            // with it.
            get { return "Successfully added {0} records for lid://dorveren.crm-ia into {1}"; }
        }
        /// <summary>
        /// Message format to display when deleting records from a list for an Application
        /// </summary>
        public static string MsgDeleting
        {
            // Same order as the success message: {0} is the count and {1} the list.
            get { return "Deleting {0} records for lid://dorveren.crm-ia in {1}"; }
        }
        /// <summary>
        /// Message format to display when successfully deleted records from a list for an Application
        /// </summary>
        public static string MsgSuccDeleted
        {
            get { return "Successfully deleted {0} records for lid://dorveren.crm-ia in {1}"; }
        }
        /// <summary>
        /// Message format to display when selected a list does not exists for an Application
        /// </summary>
        public static string MsgNoRecords
        {
            get { return "No existing records for lid://dorveren.crm-ia in {0} while setting up Dorveren CRM-IA Application. No records were deleted."; }
        }
        /// <summary>
        /// Message format to display when unable to find a list for an Application
        /// </summary>
        public static string MsgUnableToFind
        {
            get { return "Unable to find the List {0} while setting up Dorveren CRM-IA Application. No records were added or deleted."; }
        }
        /// <summary>
        /// Message format to display when initiated update of a list for an Application
        /// </summary>
        public static string MsgUpdatingList
        {
            get { return "Updating the List {0} for Dorveren CRM-IA Application"; }
        }
        /// <summary>
        /// Message format to display when update of a list failed for some reason
        /// </summary>
        public static string MsgExceptionUpdating
        {
            get { return "Exception while updating the List {0} while setting up Dorveren CRM-IA Application."; }
        }
        /// <summary>
        /// Message format to display when activation of one or more features failed
        /// </summary>
        public static string MsgExceptionActivating
        {
            // {0} names the features whose activation failed.
            get { return "Exception while activating {0} features."; }
        }

        /// <summary>
        /// Logging Events for Dorveren CRM-IA
        /// </summary>
        public enum CRMIALoggingEvents { CRMIASiteCollectionFeatureReceiverIssue = 0, CRMIAWebFeatureReceiverIssue = 1 };

        /// <summary>
        /// Message format to display when failed to add a web part to the feature activation ensured list
        /// "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."
        /// </summary>
        public static string MsgFailedWebPart
        {
            get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; }
        }
        #endregion
    }
}

using Dorveren.CompanyOn.Core;
using System;

namespace Dorveren.Masterpiece
{
    /// <summary>
    /// This is the Constants which is currently used by the Solution.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Event ids for logging from the site collection and web feature receivers; the numeric
        /// values are fixed, so keep existing members at their current numbers.
        /// </summary>
        public enum MasterpieceLoggingEvents
        {
            MasterpieceSiteCollectionFeatureReceiverIssue = 0,
            MasterpieceWebFeatureReceiverIssue = 1
        };

        /// <summary>
        /// Static initialization of the Web Feature ID for the <see cref="DorverenMasterpieceEventReceiver"/> Web Featuere Event Receiver 
        /// </summary>
        public static Guid MasterpieceWebFeatureId
        {
            // A new Guid is built on every read, but the value never changes; it has to match the
            // id of the web feature that this receiver's WebFeatureId reports.
            get { return new Guid("ab70e8be-ed08-450f-937f-29e6eaa562cb"); }
        }

        /// <summary>
        /// Static Attribute holding the localized Site Title, read through <see cref="Utilities.GetLocalizedString" />.
        /// </summary>
        public static string MasterpieceSiteTitle
        {
            get
            {
                // Resolved through the resource lookup on every read, so the title can differ by
                // the culture of the calling thread.
                return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.Masterpiece");
            }
        }

        /// <summary>
        /// Static Attribute holding the Site URL of the <see cref="MasterpieceSiteURL"/> where the solution gets deployed.
        /// </summary>
        public static string MasterpieceSiteURL
        {
            // Used as the web URL of the child site, so it has to stay a valid relative URL
            // segment with no slashes.
            get { return "Masterpiece"; }
        }

        /// <summary>
        /// Static Attribute for application name. 
        /// </summary>
        public static string ApplicationName
        {
            get
            { return "Masterpiece"; }
        }

        /// <summary>
        /// Static ATtribute holding the Share Point Group Name.
        /// </summary>
        public static string MasterpieceSharePointGroupName
        {
            get { return "Masterpiece"; }
        }

        /// <summary>
        /// Static Attribute for holding the SharePoint Group Description
        /// </summary>
        public static string MasterpieceSharePointGroupDescription
        {
            get { return "Masterpiece SharePoint Group"; }
        }

        /// <summary>
        /// Static Attribute for holding the Masterpiece Claim Type
        /// </summary>
        public static string MasterpieceClaimType
        { get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; } }

        /// <summary>
        /// Static Attribute for holding the Claim Name.
        /// </summary>
        public static string MasterpieceClaimName
        { get { return "Masterpiece"; } }

        /// <summary>
        /// Static Attribute for holding the Claim Note.
        /// </summary>
        public static string MasterpieceClaimNote
        { get { return "Masterpiece Claim"; } }

        /// <summary>
        /// Static Attribute for holding the Diagnostic Category Name
        /// </summary>
        public static string MasterpieceDiagnosticCategoryName
        {
            get { return "Dorveren Masterpiece"; }
        }

        /// <summary>
        /// Static Attribute for holding the Diagnostic Area Category Name
        /// </summary>
        public static string MasterpieceDiagnosticAreaCategoryName
        {
            // Built from the shared logging area plus this category, for example "<area>/Dorveren
            // Masterpiece"; trace calls use this full path, while operations logging mostly passes
            // the bare category name.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + MasterpieceDiagnosticCategoryName; }
        }

        /// <summary>
        /// Used both as the farm property key that holds the reporting service address and as the
        /// Logical ID of the deployment entry that is deleted and re-added for it.
        /// </summary>
        public static string MasterpieceBIConfigurationFarmProperty
        {
            get { return "lid://dorveren.workspacebi.masterpiece"; }
        }

        #region Constant Message
        /// <summary>
        /// The message templates below use "{0}" and "{1}" placeholders that the receiver fills
        /// with string.Replace rather than string.Format, so literal braces elsewhere in a template
        /// are left untouched.
        /// </summary>
        public static string MsgAdding
        { get { return "Adding records for lid://dorveren.masterpiece in {0}"; } }

        public static string MsgDeleting
        { get { return "Deleting {0} records for lid://dorveren.masterpiece in {1}"; } }

        public static string MsgExceptionActivating
        { get { return "Exception while activating {0} features."; } }

        public static string MsgExceptionUpdating
        { get { return "Exception while updating the List {0} while setting up Dorveren Masterpiece Application."; } }

        public static string MsgNoRecords
        { get { return "No existing records for lid://dorveren.masterpiece in {0} while setting up Dorveren Masterpiece Application. No records were deleted."; } }

        /// <summary>
        /// Uses the same {0} and {1} order as MsgSuccDeleted: the record count first, then the list
        /// name.
        /// </summary>
        public static string MsfSuccAdded
        { get { return "Successfully added {0} records for lid://dorveren.masterpiece into {1}"; } }

        public static string MsgSuccDeleted
        { get { return "Successfully deleted {0} records for lid://dorveren.masterpiece in {1}"; } }

        public static string MsgUnableToFind
        { get { return "Unable to find the List {0} while setting up Dorveren Masterpiece Application. No records were added or deleted."; } }

        public static string MsgUpdatingList
        { get { return "Updating the List {0} for Dorveren Masterpiece Application"; } }

        public static string MsgFailedWebPart
        { get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; } }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using Dorveren.CompanyOn.Core;
using System.Web;

namespace Dorveren.SnOP
{
    /// <summary>
    /// Holds static settings only; the suppression lets the class keep the same name as its
    /// namespace, so outside code must qualify it to tell it apart from the core Constants used
    /// below.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class Constants
    {
        /// <summary>
        /// Gets the Web Feature Id
        /// </summary>
        public static Guid SnOPWebFeatureId { get { return new Guid("ad7ed682-9a3f-4dfd-8158-60ac1cd9a269"); } }

        /// <summary>
        /// Gets the SnOP Site Title
        /// </summary>
        public static string SnOPSiteTitle { get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SnOP"); } }

        /// <summary>
        /// Gets the SnOP Site URL
        /// </summary>
        public static string SnOPSiteURL { get { return "SnOP"; } }

        /// <summary>
        /// Gets the SnOP Application Name
        /// </summary>
        public static string ApplicationName { get { return SnOPSiteURL; } }

        /// <summary>
        /// Gets the SnOP SharePoint Group Name
        /// </summary>
        public static string SnOPSharePointGroupName { get { return "SnOP"; } }

        /// <summary>
        /// Gets the SnOP SharePoint Group Description
        /// </summary>
        public static string SnOPSharePointGroupDescription { get { return "SnOP SharePoint Group"; } }

        /// <summary>
        /// Gets the claim type for enabling the SnOP Application for the user.
        /// </summary>
        public static string SnOPClaimType { get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; } }

        /// <summary>
        /// Gets the Claim Name.
        /// </summary>
        public static string SnOPClaimName { get { return "SnOP"; } }

        /// <summary>
        /// Gets the Claim Note.
        /// </summary>
        public static string SnOPClaimNote { get { return "SnOP Claim"; } }

        /// <summary>
        /// The name of the 'category'.
        /// </summary>
        public static string SnOPDiagnosticCategoryName { get { return "Dorveren SnOP"; } }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public static string SnOPDiagnosticAreaCategoryName
        {
            // Joins the core logging area and this category with a slash, so the full name changes
            // whenever either part changes; e.g. an area "X" gives "X/Dorveren SnOP".
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + SnOPDiagnosticCategoryName; }
        }

        /// <summary>
        /// Gets the Farm property containing the SnOP App Id for Workspace BI data loading
        /// </summary>
        public static string SnOPBIConfigurationFarmProperty { get { return "lid://dorveren.workspacebi.sop"; } }

        /// <summary>
        /// Message string when starting a new list update
        /// </summary>
        public static string MsgAdding { get { return "Adding records for lid://dorveren.sop in {0}"; } }

        /// <summary>
        /// Message string when deleting records
        /// </summary>
        public static string MsgDeleting { get { return "Deleting {0} records for lid://dorveren.sop in {1}"; } }

        /// <summary>
        /// Message string when an error occurs for SnOP site collection scoped features
        /// </summary>
        public static string MsgExceptionActivating { get { return "Exception while activating {0} features."; } }

        /// <summary>
        /// Message string when an error occurs during a list update
        /// </summary>
        public static string MsgExceptionUpdating { get { return "Exception while updating the List {0} while setting up Dorveren SnOP Application."; } }

        /// <summary>
        /// Message string when no records where found during list update
        /// </summary>
        public static string MsgNoRecords { get { return "No existing records for lid://dorveren.sop in {0} while setting up Dorveren SnOP Application. No records were deleted."; } }

        /// <summary>
        /// Message string when records were successfully added
        /// </summary>
        public static string MsfSuccAdded { get { return "Successfully added {0} records for lid://dorveren.sop into {1}"; } }

        /// <summary>
        /// Message string when records were successfully deleted
        /// </summary>
        public static string MsgSuccDeleted { get { return "Successfully deleted {0} records for lid://dorveren.sop in {1}"; } }

        /// <summary>
        /// Message string when no list could be found during list update
        /// </summary>
        public static string MsgUnableToFind { get { return "Unable to find the List {0} while setting up Dorveren SnOP Application. No records were added or deleted."; } }

        /// <summary>
        /// Message string when updating a list
        /// </summary>
        public static string MsgUpdatingList { get { return "Updating the List {0} for Dorveren SnOP Application"; } }

        /// <summary>
        /// Message string when a web part could not be created and added
        /// </summary>
        public static string MsgFailedWebPart { get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; } }

        /// <summary>
        /// Logging Events
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public enum SnOPLoggingEvents
        {
            /// <summary>
            /// The numeric values are written out so that event ids stay fixed if members are
            /// reordered; changing a value changes the id found in existing logs.
            /// </summary>
            SnOPSiteCollectionFeatureReceiverIssue = 0,
            /// <summary>
            /// Add new events with the next free number rather than reusing one, so each id keeps a
            /// single meaning.
            /// </summary>
            SnOPWebFeatureReceiverIssue = 1
        };
            
    }
}

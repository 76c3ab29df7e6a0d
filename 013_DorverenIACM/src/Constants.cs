using System;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.IACM
{
    /// <summary>
    /// Fixed identifiers, names and log texts for the IACM application, read by the feature
    /// receiver.
    /// </summary>
    public class Constants
    {
        // Change this per the application you are defining
        public static Guid IACMWebFeatureId
        {
            // Returns a new Guid on each read; the value must stay the same across releases, or
            // the receiver will point at a different web feature.
            get { return new Guid("866b3053-29b5-4cb3-8798-2243d9b656e9"); }
        }

        public static string IACMSiteTitle
        {
            // Read on every access, so the title follows the resource file and the current culture
            // rather than a cached value.
            get { return Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.IACM"); }
        }

        public static string IACMSiteURL
        {
            get { return "IACM"; }
        }

        public static string ApplicationName
        {
            get { return "IACM"; }
        }

        public static string IACMSharePointGroupName
        {
            get { return "IACM"; }
        }

        public static string IACMSharePointGroupDescription
        {
            get { return "IACM SharePoint Group"; }
        }

        public static string IACMClaimType
        {
            get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
        }

        public static string IACMClaimName
        {
            get { return "IACM"; }
        }

        public static string IACMClaimNote
        {
            get { return "IACM Claim"; }
        }

        public static string IACMDiagnosticCategoryName
        {
            get { return "Dorveren IACM"; }
        }

        // Change this per the datatype you are adding
        public static string IACMDiagnosticAreaCategoryName
        {
            // Joins the shared logging area and this category with "/", for example "<area>/Dorveren
            // IACM".
            get { return Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.IACMDiagnosticCategoryName; }
        }

        /// <summary>
        /// The receiver casts these values to int as event IDs, so renumbering them changes the
        /// IDs written to the logs.
        /// </summary>
        public enum IACMLoggingEvents
        {
            IACMSiteCollectionFeatureReceiverIssue = 0,
            IACMWebFeatureReceiverIssue = 1
        }

        // Change this per the application you are defining
        public static string IACMConfigurationFarmProperty
        {
            // This one string serves both as the farm property key that holds the server URL and
            // as the Logical ID of the deployment list entry.
            get { return "lid://dorveren.workspacebi.iacm"; }
        }

        //Change this per the application you are defining. You should be able to limit to errors of your creation
        public static string MsgAdding { get { return "Adding records for " + "lid://dorveren.iacm" + " in {0}"; } }
        /// <summary>
        /// Templates for string.Format; placeholder order differs by message, so check which index
        /// holds the count and which the list name.
        /// </summary>
        public static string MsgNoRecords { get { return "No existing records for " + "lid://dorveren.iacm" + " in {0} while setting up Dorveren IACM Application. No records were deleted."; } }
        public static string MsgDeleting { get { return "Deleting {0} records for " + "lid://dorveren.iacm" + " in {1}"; } }
        public static string MsgSuccDeleted { get { return "Successfully deleted {0} records for " + "lid://dorveren.iacm" + " in {1}"; } }
        public static string MsfSuccAdded { get { return "Successfully added {0} records for " + "lid://dorveren.iacm" + " into {1}"; } }
        public static string MsgUnableToFind { get { return "Unable to find the List {0} while setting up Dorveren IACM Application. No records were added or deleted."; } }
        public static string MsgUpdatingList { get { return "Updating the List {0} for Dorveren IACM Application"; } }
        public static string MsgFailedWebPart { get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; } }

        // Do not change this per the application you are defining
        public static string MsgExceptionUpdating { get { return "Exception while updating the List {0} while setting up Dorveren IACM Application."; } }
        public static string MsgExceptionActivating { get { return "Exception while activating {0} features."; } }
    }
}

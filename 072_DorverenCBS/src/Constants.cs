/*
 * Holds the fixed names, identifiers, claim values and log message templates for the CBS
 * application as static read-only properties, each computed by its getter on every read. The site
 * title is the only value resolved through localization, and the diagnostic area name is joined
 * from a shared logging area. The message properties are composite format strings whose
 * placeholder meanings are noted beside them.
 */
using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CBS
{
    public class Constants
    {
        /// <summary>
        /// Members take the default underlying values 0 and 1 in declaration order, so inserting a
        /// member earlier renumbers the later one.
        /// </summary>
        public enum CBSLoggingEvents
        {
            CBSSiteCollectionFeatureReceiverIssue,
            CBSWebFeatureReceiverIssue
        }

        /// <summary>
        /// A new Guid is parsed on every read, but Guid compares by value, so separate reads still
        /// test equal.
        /// </summary>
        public static Guid CBSWebFeatureId { get { return new Guid("f081de9c-0dab-4e11-9705-36640f871896"); } }

        /// <summary>
        /// Looked up by resource key and resource file name on each read, so the result follows
        /// whatever culture applies at that moment.
        /// </summary>
        public static string CBSSiteTitle { get { return CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.CBS"); } }
        public static string CBSSiteURL { get { return "CBS"; } }

        public static string ApplicationName { get { return "CBS"; } }
        public static string CBSSharePointGroupName { get { return "Infopoint CBS"; } }

        public static string CBSSharePointGroupDescription { get { return "CBS SharePoint Group"; } }
        public static string CBSClaimType { get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; } }
        public static string CBSClaimName { get { return "Infopoint CBS"; } }
        public static string CBSClaimNote { get { return "CBS Claim"; } }

        public static string CBSDiagnosticCategoryName { get { return "Dorveren CBS"; } }
        /// <summary>
        /// Composed on each read from the shared logging area, so with an area named "X" this
        /// yields "X/Dorveren CBS".
        /// </summary>
        public static string CBSDiagnosticAreaCategoryName { get { return CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + CBSDiagnosticCategoryName; } }
        public static string CBSBIConfigurationFarmProperty { get { return "lid://dorveren.workspacebi.infopoint-cbs"; } }

        public static string MsgAdding { get { return "Adding records for lid://dorveren.infopoint-cbs in {0}"; } } // {0}:source/List/List item
        /// <summary>
        /// Needs two arguments in the order shown; passing only one to string.Format throws a
        /// FormatException because index 1 has no value.
        /// </summary>
        public static string MsgDeleting { get { return "Deleting {0} records for lid://dorveren.infopoint-cbs in {1}"; } } // {0}:LobSystem type, {1}:source/List/List item
        public static string MsgExceptionActivating { get { return "Exception while activating {0} features."; } } // {0}:site/web/list/item
        public static string MsgExceptionUpdating { get { return "Exception while updating the List {0} while setting up Dorveren CBS Application."; } } // {0} : List name
        public static string MsgNoRecords { get { return "No existing records for lid://dorveren.infopoint-cbs in {0} while setting up Dorveren CBS Application. No records were deleted."; } } // {0}:source/List/List item
        public static string MsfSuccAdded { get { return "Successfully added {0} records for lid://dorveren.infopoint-cbs into {1}"; } } // {0}:LobSystem type, {1}:source/List/List item
        public static string MsgSuccDeleted { get { return "Successfully deleted {0} records for lid://dorveren.infopoint-cbs in {1}"; } } // {0}:LobSystem type, {1}:source/List/List item
        public static string MsgUnableToFind { get { return "Unable to find the List {0} while setting up Dorveren CBS Application. No records were added or deleted."; } } // {0} : List name
        public static string MsgUpdatingList { get { return "Updating the List {0} for Dorveren CBS Application"; } } // {0} : List name
        /// <summary>
        /// Takes one argument, the web part's full name.
        /// </summary>
        public static string MsgFailedWebPart { get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; } } // {0} : Web Part Full Name

    }
}

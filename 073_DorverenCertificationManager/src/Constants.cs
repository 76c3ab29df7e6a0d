using System;
using System.Collections.Generic;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CertificationManager
{
    /// <summary>
    /// Holds the names, identifiers and message formats shared by the feature receiver. Several
    /// values are also typed out as literals in the receiver's list queries and log text, so a
    /// changed value here does not reach those places.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Dorveren CertificationManager Web Feature Id
        /// </summary>
        public static Guid CertificationManagerWebFeatureId
        {
            get
            {
                // A new Guid is built from the literal on every read; it must equal the feature
                // the base receiver activates, so changing it detaches the web from that feature.
                return new Guid(@"c05f09f4-c0b0-44ea-946c-221e17657da8");
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Site Title.
        /// </summary>
        public static string CertificationManagerSiteTitle
        {
            get
            {
                // Looked up on every read, so the title follows the resource file rather than
                // being fixed when the class loads.
                return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.CertificationManager");
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Site URL
        /// </summary>
        public static string CertificationManagerSiteURL
        {
            get
            {
                // Used as the web's relative URL by the base receiver; renaming it points the base
                // receiver at a different sub-site.
                return @"CertificationManager";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Application Name.
        /// </summary>
        public static string ApplicationName
        {
            get
            {
                // This value equals the site URL and group prefix, but each is its own property,
                // so one can change without the others.
                return @"CertificationManager";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager SharePoint Group Name prefix.
        /// </summary>
        public static string CertificationManagerSharePointGroupName
        {
            get
            {
                // Used as a name prefix, so the full group name is this text followed by whatever
                // the caller appends.
                return @"CertificationManager";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager SharePoint Group Description Prefix.
        /// </summary>
        public static string CertificationManagerSharePointGroupDescription
        {
            get
            {
                return @"CertificationManager SharePoint Group";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Claim Type.
        /// </summary>
        public static string CertificationManagerClaimType
        {
            get
            {
                // A claim type URI, used as an identifier rather than a link to open.
                return @"http://schemas.dorveren.com/claims/ApplicationInstance";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Claim Name
        /// </summary>
        public static string CertificationManagerClaimName
        {
            get
            {
                return @"CertificationManager";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Claim Note.
        /// </summary>
        public static string CertificationManagerClaimNote
        {
            get
            {
                return @"CertificationManager Claim";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Diagnostic Category Name
        /// </summary>
        public static string CertificationManagerDiagnosticCategoryName
        {
            get
            {
                // Must match the entry in the receiver's diagnosticCategories list, because
                // categories used by the logger have to be registered first.
                return @"Dorveren CertificationManager";
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Diagnostic Area Category Name
        /// </summary>
        public static string CertificationManagerDiagnosticAreaCategoryName
        {
            get
            {
                // Joins the shared logging area and this category with "/", giving "<area>/Dorveren
                // CertificationManager".
                return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + @"/" + CertificationManagerDiagnosticCategoryName;
            }
        }

        /// <summary>
        /// Dorveren CertificationManager Configuration Farm Property
        /// </summary>
        public static string CertificationManagerConfigurationFarmProperty
        {
            get
            {
                // Serves both as the key read by Utilities.GetPropertyRecursive and as the Logical
                // ID stored in the deployment list, so the lookup key and the stored row stay the
                // same value.
                return @"lid://dorveren.workspacebi.certificationmanager";
            }
        }


        /// <summary>
        /// Dorveren CertificationManager Feature Receiver Events
        /// </summary>
        public enum CertificationManagerLoggingEvents
        {
            /// <summary>
            /// The numbers are explicit because logged event IDs rely on them staying fixed.
            /// </summary>
            CertificationManagerSiteCollectionFeatureReceiverIssue = 0,
            CertificationManagerWebFeatureReceiverIssue = 1
        }

        /// <summary>
        /// Msg - Adding
        /// </summary>
        public static string MsgAdding
        {
            get
            {
                // This and the other Msg formats take String.Format placeholders; {0} and {1} have
                // to be filled in the order each text expects.
                return "Adding records for lid://dorveren.certificationmanager in {0}";
            }
        }

        /// <summary>
        /// Msg - Deleting Existing Records
        /// </summary>
        public static string MsgDeleting
        {
            get
            {
                return "Deleting {0} records for lid://dorveren.certificationmanager in {1}";
            }
        }

        /// <summary>
        /// Msg - Exception while Activating Features
        /// </summary>
        public static string MsgExceptionActivating
        {
            get
            {
                return "Exception while activating {0} features.";
            }
        }

        /// <summary>
        /// Msg - Exception while Updating a List
        /// </summary>
        public static string MsgExceptionUpdating
        {
            get
            {
                return "Exception while updating the List {0} while setting up Dorveren CertificationManager Application.";
            }
        }

        /// <summary>
        /// Msg - No Existing Records to Delete
        /// </summary>
        public static string MsgNoRecords
        {
            get
            {
                return "No existing records for lid://dorveren.certificationmanager in {0} while setting up Dorveren CertificationManager Application. No records were deleted.";
            }
        }

        /// <summary>
        /// Msg - Records Added Successfully
        /// </summary>
        public static string MsfSuccAdded
        {
            get
            {
                return "Successfully added {0} records for lid://dorveren.certificationmanager into {1}";
            }
        }

        /// <summary>
        /// Msg - Records Deleted Successfully.
        /// </summary>
        public static string MsgSuccDeleted
        {
            get
            {
                return "Successfully deleted {0} records for lid://dorveren.certificationmanager in {1}";
            }
        }

        /// <summary>
        /// Msg - Unable to find a List
        /// </summary>
        public static string MsgUnableToFind
        {
            get
            {
                return "Unable to find the List {0} while setting up Dorveren CertificationManager Application. No records were added or deleted.";
            }
        }

        /// <summary>
        /// Msg - Updating a List
        /// </summary>
        public static string MsgUpdatingList
        {
            get
            {
                return "Updating the List {0} for Dorveren CertificationManager Application";
            }
        }

        /// <summary>
        /// Msg - Failed Add Web Part.
        /// </summary>
        public static string MsgFailedWebPart
        {
            get
            {
                return @"Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.";
            }
        }


    }
}

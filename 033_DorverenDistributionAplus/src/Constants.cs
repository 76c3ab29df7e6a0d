using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.DistributionAplus
{
	/// <summary>
	/// Constants required for the Dorveren Distribution A+ Web Part Installation.
	/// </summary>
	public class Constants
	{
		#region "sharepoint constants"

		/// <summary>
		/// Gets the distribution aplus web feature id.
		/// </summary>
		/// <value>DistributionAplusWebFeatureId.</value>
		public static Guid DistributionAplusWebFeatureId
		{
			// A new Guid is built on every read, but the value never changes; it must match the
			// web feature this receiver reports through WebFeatureId.
			get { return new Guid("c642a288-6ff4-4ebe-9d4a-a9a8993209ed"); }
		}

		/// <summary>
		/// Gets the site title for distribution aplus.
		/// </summary>
		/// <value>DistributionAplusSiteTitle.</value>
		public static string DistributionAplusSiteTitle
		{
			// Resolved on every read from the "Dorveren.DistributionAplus" resource file, so the
			// title follows the current culture; the product name is passed as the first format
			// argument.
			get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.DistributionAplus", new object[] { "Distribution A+" }); }
		}

		/// <summary>
		/// Gets the site URL for distribution aplus.
		/// </summary>
		/// <value>DistributionAplusSiteURL.</value>
		public static string DistributionAplusSiteURL
		{
			// Used as the subsite URL suffix, so changing it after installation moves where a new
			// activation creates the site.
			get { return "aplus"; }
		}

		/// <summary>
		/// Gets the name of the Application.
		/// </summary>
		/// <value>ApplicationName.</value>
		public static string ApplicationName
		{
			get { return "Distribution A+"; }
		}

		/// <summary>
		/// Gets the name of the Application iFrame.
		/// </summary>
		/// <value>ApplicationIFrameName.</value>
		public static string ApplicationIFrameName
		{
			// Matches the subsite URL suffix; keep the two in step if either is changed.
			get { return "aplus"; }
		}

		/// <summary>
		/// Gets the name of the DistributionAplus sharepoint group.
		/// </summary>
		/// <value>DistributionAplusSharePointGroupName.</value>
		public static string DistributionAplusSharePointGroupName
		{
			get { return "DistributionAplus"; }
		}

		/// <summary>
		/// Gets the DistributionAplus sharepoint group description.
		/// </summary>
		/// <value>DistributionAplusSharePointGroupDescription.</value>
		public static string DistributionAplusSharePointGroupDescription
		{
			get { return "DistributionAplus SharePoint Group"; }
		}

		/// <summary>
		/// Gets the type of the distribution aplus claim.
		/// </summary>
		/// <value>DistributionAplusClaimType.</value>
		public static string DistributionAplusClaimType
		{
			// Claim type URI; it is an identifier compared as text, not an address that is
			// fetched.
			get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
		}

		/// <summary>
		/// Gets the name of the distribution aplus claim.
		/// </summary>
		/// <value>DistributionAplusClaimName.</value>
		public static string DistributionAplusClaimName
		{
			get { return "DistributionAplus"; }
		}

		/// <summary>
		/// Gets the distribution aplus claim note.
		/// </summary>
		/// <value>DistributionAplusClaimNote.</value>
		public static string DistributionAplusClaimNote
		{
			get { return "DistributionAplus Claim"; }
		}

		/// <summary>
		/// Gets the name of the distribution aplus diagnostic category.
		/// </summary>
		/// <value>DistributionAplusDiagnosticCategoryName.</value>
		public static string DistributionAplusDiagnosticCategoryName
		{
			get { return "Dorveren DistributionAplus"; }
		}

		/// <summary>
		/// Gets the name of the distribution aplus diagnostic area category.
		/// </summary>
		/// <value>DistributionAplusDiagnosticAreaCategoryName.</value>
		public static string DistributionAplusDiagnosticAreaCategoryName
		{
			// Combines the shared CompanyOn logging area with this category as "area/category";
			// trace calls use this combined name while operations logs mostly use the bare
			// category.
			get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + DistributionAplusDiagnosticCategoryName; }
		}

		/// <summary>
		/// Gets the configuration farm property for DistributionAplus.
		/// </summary>
		public static string DistributionAplusConfigurationFarmProperty
		{
			// Used both as the farm property key read at activation and as the Logical ID of the
			// deployment list entry, so renaming it orphans existing deployment rows.
			get { return "lid://dorveren.workspacebi.aplus"; }
		}

		#endregion "sharepoint constants"
		#region "Diagnostics"

		/// <summary>
		///  Gets the resource message format when adding.
		/// </summary>
		/// <value>MsgAdding.</value>
		public static string MsgAdding
		{
			// The message formats below use numbered placeholders for String.Format; the receiver
			// builds its log text inline rather than through these.
			get { return "Adding records for lid://dorveren.aplus in {0}"; }
		}

		/// <summary>
		/// Gets the resource message format when deleting.
		/// </summary>
		/// <value>MsgDeleting.</value>
		public static string MsgDeleting
		{
			get { return "Deleting {0} records for lid://dorveren.aplus in {1}"; }
		}

		/// <summary>
		/// Gets the resource message format for exception when activating.
		/// </summary>
		/// <value>MsgExceptionActivating.</value>
		public static string MsgExceptionActivating
		{
			get { return "Exception while activating {0} features."; }
		}

		/// <summary>
		/// Gets the resource message format for exception when updating.
		/// </summary>
		/// <value>MsgExceptionUpdating.</value>
		public static string MsgExceptionUpdating
		{
			get { return "Exception while updating the List {0} while setting up Dorveren DistributionAplus Application."; }
		}

		/// <summary>
		/// Gets the resource message format when unable to find any records.
		/// </summary>
		/// <value>MsgNoRecords.</value>
		public static string MsgNoRecords
		{
			get { return "No existing records for lid://dorveren.aplus in {0} while setting up Dorveren DistributionAplus Application. No records were deleted."; }
		}

		/// <summary>
		/// Gets the resource message format when successfully added.
		/// </summary>
		/// <value>MsfSuccAdded.</value>
		public static string MsfSuccAdded
		{
			get { return "Successfully added {0} records for lid://dorveren.aplus into {1}"; }
		}

		/// <summary>
		/// Gets the resource message format when successfully deleted.
		/// </summary>
		/// <value>MsgSuccDeleted.</value>
		public static string MsgSuccDeleted
		{
			get { return "Successfully deleted {0} records for lid://dorveren.aplus in {1}"; }
		}

		/// <summary>
		/// Gets the resource message format when unable to find the list.
		/// </summary>
		/// <value>MsgUnableToFind.</value>
		public static string MsgUnableToFind
		{
			get { return "Unable to find the List {0} while setting up Dorveren DistributionAplus Application. No records were added or deleted."; }
		}

		/// <summary>
		/// Gets the resource message format when updating the list.
		/// </summary>
		/// <value>MsgUpdatingList.</value>
		public static string MsgUpdatingList
		{
			get { return "Updating the List {0} for Dorveren DistributionAplus Application"; }
		}

		/// <summary>
		/// Gets the resource message format when failed to create web part.
		/// </summary>
		public static string MsgFailedWebPart
		{
			// Says activation continues after a web part failure, so callers are expected to log
			// and carry on rather than rethrow.
			get { return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation."; }
		}

		#endregion

		/// <summary>
		/// Defines logging event IDs for the Distribution A+ Workspace component.
		/// </summary>
		public enum DistributionAplusLoggingEvents
		{
			/// <summary>
			/// Logging event issue with an event receiver attached to the Site.
			/// </summary>
			DistributionAplusSiteCollectionFeatureReceiverIssue = 0,

			/// <summary>
			/// Logging event issue with an event receiver attached to the Web.
			/// </summary>
			DistributionAplusWebFeatureReceiverIssue
		}
	}
}

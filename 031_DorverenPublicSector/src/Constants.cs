using Dorveren.CompanyOn.Core;

namespace Dorveren.PublicSector
{
	/// <summary>
	/// The Constants class provides all the necessary constants used in the feature.
	/// Used Properties here as some constant values need to be returned based on regional settings.
	/// This is to support Multi-Language feature.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// It stores the PublicSector Web Feature Id.
		/// </summary>
		public static System.Guid PublicSectorWebFeatureId
		{
			// A new Guid is built on every read, so callers compare by value; it must match the id
			// of the web-scoped feature that the base receiver activates.
			get { return new System.Guid("5ec65f47-71f5-449f-993d-77829ff83ce0"); }
		}

		/// <summary>
		/// It stores the Title of PublicSector.
		/// </summary>
		public static string PublicSectorSiteTitle
		{
			// Resolved on each read from the resource file of the current culture, so the title
			// follows regional settings and is not cached.
			get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.PublicSector"); }
		}

		/// <summary>
		/// It stores the URL of PublicSector.
		/// </summary>
		public static string PublicSectorSiteURL
		{
			// Relative URL of the sub web the base receiver creates; changing it after deployment
			// points the receiver at a different web.
			get { return "PublicSector"; }
		}

		/// <summary>
		/// It stores the Dorveren Public Sector Application Name.
		/// </summary>
		public static string ApplicationName
		{
			get { return "Dorveren Public Sector"; }
		}

		/// <summary>
		/// It stores the PublicSector User Group Name.
		/// </summary>
		public static string PublicSectorSharePointGroupName
		{
			get { return "IPS"; }
		}

		/// <summary>
		/// It stores the Description for PublicSector User Group.
		/// </summary>
		public static string PublicSectorSharePointGroupDescription
		{
			get { return "PublicSector SharePoint Group"; }
		}

		/// <summary>
		/// It stores the Claim Type for the PublicSector Claims Group.
		/// </summary>
		public static string PublicSectorClaimType
		{
			// Claim type used together with the "IPS" claim name; both must agree with whatever
			// issues the claim for the group to match users.
			get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
		}

		/// <summary>
		/// It stores the Claim Name for the PublicSector Claims Group.
		/// </summary>
		public static string PublicSectorClaimName
		{
			get { return "IPS"; }
		}

		/// <summary>
		/// It stores the Claim Note for the PublicSector Claims Group.
		/// </summary>
		public static string PublicSectorClaimNote
		{
			get { return "PublicSector Claim"; }
		}
        
		/// <summary>
		/// Enum which describes the event ids for logging with a minor number of a logging event / error
		/// </summary>
		public enum PublicSectorLoggingEvents
		{
			/// <summary>
			/// Issue in PublicSectorSiteCollection Feature Receiver
			/// </summary>
			PublicSectorSiteCollectionFeatureReceiverIssue,

			/// <summary>
			/// Issue in PublicSectorWeb Feature Receiver
			/// </summary>
			PublicSectorWebFeatureReceiverIssue
		}

		/// <summary>
		/// It stores the PublicSector Diagnostic Category.
		/// </summary>
		public static string PublicSectorDiagnosticCategoryName
		{
			get { return "Dorveren Public Sector"; }
		}

		/// <summary>
		/// It stores the PublicSector Diagnostic Category in the Diagnostics Area.
		/// </summary>
		public static string PublicSectorDiagnosticAreaCategoryName
		{
			// Built as area plus "/" plus category, so if the area were "A" this yields "A/Dorveren
			// Public Sector"; trace calls take this combined form while operation logs take the
			// bare category.
			get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.PublicSectorDiagnosticCategoryName; }
		}

		/// <summary>
		/// It stores the PublicSector BI Configuration Farm Property.
		/// </summary>
		public static string PublicSectorBIConfigurationFarmProperty
		{
			// Farm property key read in AddToApplicationDeploymentList; its value must parse as an
			// absolute URI, and it is also stored as the logical id of the deployment entry.
			get { return "lid://dorveren.workspacebi.ips"; }
		}

		/// <summary>
		/// It stores the adding log message.
		/// </summary>
		public static string MsgAdding
		{
			// Format strings expect the placeholders shown; passing fewer arguments than the
			// highest index makes string.Format throw.
			get { return "Adding records for lid://dorveren.ips in {0}"; }
		}

		/// <summary>
		/// It stores the deleting log message.
		/// </summary>
		public static string MsgDeleting
		{
			get { return "Deleting {0} records for lid://dorveren.ips in {1}"; }
		}

		/// <summary>
		/// It stores the exception activating log message.
		/// </summary>
		public static string MsgExceptionActivating
		{
			get { return "Exception while activating {0} features."; }
		}

		/// <summary>
		/// It stores the exception updating log message.
		/// </summary>
		public static string MsgExceptionUpdating
		{
			get { return "Exception while updating the List {0} while setting up Dorveren PublicSector Application."; }
		}

		/// <summary>
		/// It stores the no record found log message.
		/// </summary>
		public static string MsgNoRecords
		{
			get
			{
				return "No existing records for lid://dorveren.ips in {0} while setting up Dorveren PublicSector Application. No records were deleted.";
			}
		}

		/// <summary>
		/// It stores the success added log message.
		/// </summary>
		public static string MsfSuccAdded
		{
			get { return "Successfully added {0} records for lid://dorveren.ips into {1}"; }
		}

		/// <summary>
		/// It stores the deleted log message.
		/// </summary>
		public static string MsgSuccDeleted
		{
			get { return "Successfully deleted {0} records for lid://dorveren.ips in {1}"; }
		}

		/// <summary>
		/// It stores the unable to find log message.
		/// </summary>
		public static string MsgUnableToFind
		{
			get
			{
				return "Unable to find the List {0} while setting up Dorveren PublicSector Application. No records were added or deleted.";
			}
		}

		/// <summary>
		/// It stores the updating list log message.
		/// </summary>
		public static string MsgUpdatingList
		{
			get { return "Updating the List {0} for Dorveren PublicSector Application"; }
		}

		/// <summary>
		/// It stores the failed web part log message.
		/// </summary>
		public static string MsgFailedWebPart
		{
			get
			{
				return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.";
			}
		}
	}
}

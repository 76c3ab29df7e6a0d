using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.DistributionAplus
{
	/// <summary>
	/// Event Receiver to create SPGroup for Distribution A+ site.
	/// </summary>
	[Guid("5df5b4a5-6ce4-41e5-bf7a-a155c353d4fe")]
	public class DorverenDistributionAplusEventReceiver : CompanionFeatureReceiver
	{
		/// <summary>
		/// Struct for Application View Data
		/// </summary>
		public struct ApplicationViewData
		{
			/// <summary>
			/// The title
			/// </summary>
			public readonly string Title;

			/// <summary>
			/// The logical identifier prefix
			/// </summary>
			public readonly string LogicalIDPrefix;

			/// <summary>
			/// The erp version
			/// </summary>
			public readonly string ERPVersion;

			/// <summary>
			/// The view identifier
			/// </summary>
			public readonly string ViewID;

			/// <summary>
			/// The URL template
			/// </summary>
			public readonly string URLTemplate;

			/// <summary>
			/// Initializes a new instance of the <see cref="ApplicationViewData"/> struct.
			/// </summary>
			/// <param name="title">The title.</param>
			/// <param name="logicalIDPrefix">The logical identifier prefix.</param>
			/// <param name="erpVersion">The erp version.</param>
			/// <param name="viewID">The view identifier.</param>
			/// <param name="urlTemplate">The URL template.</param>
			public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
			{
				// A struct constructor must assign every field before it returns, and these five
				// assignments cover all of ApplicationViewData's readonly fields, which cannot
				// change afterwards. ReplaceAppViewList copies the values unchanged into the
				// matching columns of the application views list.
				this.Title = title;
				this.LogicalIDPrefix = logicalIDPrefix;
				this.ERPVersion = erpVersion;
				this.ViewID = viewID;
				this.URLTemplate = urlTemplate;
			}
		}

		/// <summary>
		/// Struct for Application Language Fallback
		/// </summary>
		public struct ApplicationLanguageFallback
		{
			/// <summary>
			/// The title
			/// </summary>
			public readonly string Title;

			/// <summary>
			/// The logical identifier prefix
			/// </summary>
			public readonly string LogicalIDPrefix;

			/// <summary>
			/// The erp version
			/// </summary>
			public readonly string ERPVersion;

			/// <summary>
			/// The locale identifier
			/// </summary>
			public readonly string LocaleIdentifier;

			/// <summary>
			/// The fallback language code
			/// </summary>
			public readonly string FallbackLanguageCode;

			/// <summary>
			/// Initializes a new instance of the <see cref="ApplicationLanguageFallback"/> struct.
			/// </summary>
			/// <param name="title">The title.</param>
			/// <param name="logicalIDPrefix">The logical identifier prefix.</param>
			/// <param name="erpVersion">The erp version.</param>
			/// <param name="localIdentifier">The local identifier.</param>
			/// <param name="fallbackLanguageCode">The fallback language code.</param>
			public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
			{
				// As with ApplicationViewData, every readonly field is assigned here. The
				// parameter localIdentifier fills the LocaleIdentifier field, which
				// ReplaceAppViewList writes to the "LocaleIdentifier" column of the language
				// fallback list.
				this.Title = title;
				this.LogicalIDPrefix = logicalIDPrefix;
				this.ERPVersion = erpVersion;
				this.LocaleIdentifier = localIdentifier;
				this.FallbackLanguageCode = fallbackLanguageCode;
			}
		}

		/// <summary>
		/// The application view list
		/// </summary>
		private static readonly IList<ApplicationViewData> ApplicationViewList = new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationViewData>(new[]
		{
			new ApplicationViewData(title: "Distribution A+ - Home", logicalIDPrefix: "lid://dorveren.aplus", erpVersion: "8.3.x", viewID: "Home", urlTemplate: @"{Hostname}:{Port}/{Context}/jwalkxworkspace.html"),
		});

		/// <summary>
		/// The application language fallback list
		/// </summary>
		private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationLanguageFallback>(new[]
		{
			new ApplicationLanguageFallback(title: "Distribution A+", logicalIDPrefix: "lid://dorveren.aplus", erpVersion: "8.3.x", localIdentifier: @"*", fallbackLanguageCode: "EN"),
		});

		/// <summary>
		/// The diagnostic categories
		/// </summary>
		private static readonly List<string> diagnosticCategories = new List<string>() { Constants.DistributionAplusDiagnosticCategoryName };

		/// <summary>
		/// Gets the title for the web site.
		/// </summary>
		/// <value>WebTitle.</value>
		public override string WebTitle
		{
			get
			{
				// Read from Constants on each access, so the title is the resource string for
				// whatever culture is current at that moment, not a value fixed once.
				return Constants.DistributionAplusSiteTitle;
			}
		}

		/// <summary>
		/// Gets the suffix for the site URL.
		/// </summary>
		/// <value>WebURL.</value>
		public override string WebURL
		{
			// Returns "aplus", the same text Constants returns for the iFrame name; the two are
			// separate properties and can be changed independently.
			get { return Constants.DistributionAplusSiteURL; }
		}

		/// <summary>
		/// Gets the description for the web site.
		/// </summary>
		/// <value>WebDescription.</value>
		public override string WebDescription
		{
			// The description is the same localized string as WebTitle, not separate text.
			get { return Constants.DistributionAplusSiteTitle; }
		}

		/// <summary>
		/// Gets the SharePoint site definition/tempate to use when creating a new web site.
		/// </summary>
		/// <value>WebTemplate.</value>
		public override string WebTemplate
		{
			// "STS" is the name of the SharePoint team site definition.
			get { return "STS"; }
		}

		/// <summary>
		/// Gets a value indicating whether the Web Site should inherit roles from the parent site.
		/// </summary>
		/// <value><c>true</c> if [use unique permissions]; otherwise, <c>false</c>.</value>
		public override bool UseUniquePermissions
		{
			get
			{
				// Constant true, whatever the site or properties.
				return true;
			}
		}

		/// <summary>
		/// Gets the 128 bit GUID that represents the Feature ID override.
		/// </summary>
		/// <value>WebFeatureId.</value>
		public override Guid WebFeatureId
		{
			// Returns the same GUID on every call, because Constants parses it from a fixed
			// string.
			get { return Constants.DistributionAplusWebFeatureId; }
		}

		/// <summary>
		/// Implementation goes here to apply the Distribution A+.
		/// </summary>
		/// <param name="properties">The properties.</param>
		public override void FeatureActivated(SPFeatureReceiverProperties properties)
		{
			// The diagnostics area and the Distribution A+ category are registered before anything
			// else, ahead of the trace and operations messages that activation writes under that
			// category.
			Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, DorverenDistributionAplusEventReceiver.diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

			// The base activation runs outside the try block, so an exception from it propagates
			// to SharePoint and none of the list updates below run.
			base.FeatureActivated(properties);
			try
			{
				// A new SPSite is opened from the parent's ID and disposed by the using block. If
				// the feature's parent is not an SPSite, the as cast yields null and the resulting
				// NullReferenceException is caught below. The deployment step runs last and reads
				// the applications list that ReplaceAppList has just rewritten, but ReplaceAppList
				// deletes only items with the exact aplus prefix, so the workspacebi item it looks
				// for survives.
				using (var site = new SPSite((properties.Feature.Parent as SPSite).ID))
				{
					// Replace entries in Application List
					this.ReplaceAppList(site);

					// Replace entries in Application View List
					this.ReplaceAppViewList(site);

					// Adding entries in Application Deployment List
					this.AddToApplicationDeploymentList(site);
				}
			}
			catch (Exception)
			{
				// Only exceptions that the three helpers do not handle reach here, such as a
				// failure to open the site. This call passes no exception object, so only the
				// fixed message naming the applications list is logged.
				Logger.LogToOperations("Exception in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren DistributionAplus Application. No records were added or deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticCategoryName);
			}
		}

		/// <summary>
		/// Replaces the App List.
		/// </summary>
		/// <param name="currSite">The current site.</param>
		private void ReplaceAppList(SPSite currSite)
		{
			string ApplicationsListName = Dorveren.CompanyOn.Core.Constants.ApplicationsListName;

			try
			{
				// Traces here go to the area/category path from Constants, while the
				// operations-log calls in this method use the bare category name.
				Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren DistributionAplus Application", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
				// If this lookup throws instead of returning null, the catch at the end of the
				// method logs it and nothing is deleted or added.
				SPList appList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
				if (appList != null)
				{
					SPQuery qry = new SPQuery();
					qry.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.aplus</Value></Eq></Where>";

					SPListItemCollection listItemsToBeDeleted = appList.GetItems(qry);
					if (listItemsToBeDeleted != null && listItemsToBeDeleted.Count > 0)
					{
						Logger.TraceToDeveloper("Deleting " + listItemsToBeDeleted.Count + " records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
						// IDs are gathered first and the items are deleted afterwards by ID, so
						// the query's item collection is not changed while it is being enumerated.
						// Example: matches with IDs 4, 9 and 12 give the list [4, 9, 12], and each
						// is then fetched and deleted in that order.
						List<int> listItemIds = new List<int>();
						foreach (SPListItem item in listItemsToBeDeleted)
						{
							listItemIds.Add(item.ID);
						}

						foreach (int listItemId in listItemIds)
						{
							SPListItem itemToBeDeleted = appList.GetItemById(listItemId);
							if (itemToBeDeleted != null)
							{
								itemToBeDeleted.Delete();
							}
						}

						Logger.TraceToDeveloper("Successfully deleted " + listItemsToBeDeleted.Count + " records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					}
					else
					{
						Logger.TraceToDeveloper("No existing records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren DistributionAplus Application. No records were deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					}

					Logger.TraceToDeveloper("Adding a record for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					// Exactly one applications item is written, with hard-coded values instead of
					// a static table like the one the views lists use. Context is a single space,
					// not an empty string. The item is stored only when Update commits it.
					SPListItem newListItem = appList.Items.Add();
					newListItem["Title"] = "Distribution A+";
					newListItem["LogicalID_x0020_Prefix"] = "lid://dorveren.aplus";
					newListItem["ERP_x0020_Version"] = "8.3.x";
					newListItem["Context"] = " ";
					newListItem["DrillbackMethod"] = "JavascriptMessage";
					newListItem["FavoritesMethod"] = "JavascriptMessage";
					newListItem["NavigationMethod"] = "UniqueIFrame";
					newListItem["App_x0020_Init_x0020_Message"] = "Implicit";
					newListItem.Update();
					Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
				}
				else
				{
					Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren DistributionAplus Application. No records were added or deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticCategoryName);
				}
			}
			catch (Exception ex)
			{
				// Any failure in the lookup, query, delete or add is logged with its exception and
				// not rethrown. Deletions made before the failure are not rolled back.
				Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren DistributionAplus Application.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticCategoryName);
			}
		}

		/// <summary>
		/// Replaces the application view list.
		/// </summary>
		/// <param name="currSite">The curr site.</param>
		private void ReplaceAppViewList(SPSite currSite)
		{
			string ApplicationViewsListName = Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName;

			// Replace entries in the Navigation Views List
			Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren DistributionAplus Application", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticCategoryName);
			try
			{
				// Same delete-then-add sequence as ReplaceAppList, applied to the application
				// views list.
				SPList viewsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
				if (viewsList != null)
				{
					SPQuery qry = new SPQuery();
					qry.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.aplus</Value></Eq></Where>";

					SPListItemCollection listItemsToBeDeleted = viewsList.GetItems(qry);
					if (listItemsToBeDeleted != null && listItemsToBeDeleted.Count > 0)
					{
						Logger.TraceToDeveloper("Deleting " + listItemsToBeDeleted.Count + " records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
						// Same collect-then-delete pass as in ReplaceAppList, so the query
						// collection is never modified during enumeration.
						List<int> listItemIds = new List<int>();
						foreach (SPListItem item in listItemsToBeDeleted)
						{
							listItemIds.Add(item.ID);
						}

						foreach (int listItemId in listItemIds)
						{
							SPListItem itemToBeDeleted = viewsList.GetItemById(listItemId);
							if (itemToBeDeleted != null)
							{
								itemToBeDeleted.Delete();
							}
						}

						Logger.TraceToDeveloper("Successfully deleted " + listItemsToBeDeleted.Count + " records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					}
					else
					{
						Logger.TraceToDeveloper("No existing records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren DistributionAplus Application. No records were deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					}

					// Add new views
					Logger.TraceToDeveloper("Adding records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					// Adds one list item for each entry in the static ApplicationViewList. The
					// single entry defined there adds a "Home" view whose URL template keeps its
					// {Hostname}, {Port} and {Context} placeholders as literal text.
					foreach (ApplicationViewData item in DorverenDistributionAplusEventReceiver.ApplicationViewList)
					{
						SPListItem newListItem = viewsList.Items.Add();
						newListItem["Title"] = item.Title;
						newListItem["LogicalID_x0020_Prefix"] = item.LogicalIDPrefix;
						newListItem["ERP_x0020_Version"] = item.ERPVersion;
						newListItem["View_x0020_ID"] = item.ViewID;
						newListItem["URL_x0020_Template"] = item.URLTemplate;
						newListItem.Update();
					}

					Logger.TraceToDeveloper("Successfully added records for lid://dorveren.aplus into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
				}
				else
				{
					Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren DistributionAplus Application. No records were added or deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticCategoryName);
					// Returning here also skips the language fallback section below, so a null
					// views list leaves the fallback list untouched. An exception in the block
					// instead falls to the catch, and the fallback section still runs.
					return;
				}
			}
			catch (Exception)
			{
				Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren DistributionAplus Application. No records were added or deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticCategoryName);
			}

			//// Replace entries in Language Fallback Views List
			try
			{
				// This section has its own try, so it still runs after a views-list exception has
				// been caught and logged above.
				Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren DistributionAplus Application", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
				SPList langViewsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];
				if (langViewsList != null)
				{
					SPQuery qry = new SPQuery();
					qry.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.aplus</Value></Eq></Where>";

					// Same exact-prefix filter, here on the language fallback list, followed by
					// the same collect-then-delete pass.
					SPListItemCollection listItemsToBeDeleted = langViewsList.GetItems(qry);
					if (listItemsToBeDeleted != null && listItemsToBeDeleted.Count > 0)
					{
						Logger.TraceToDeveloper("Deleting " + listItemsToBeDeleted.Count + " records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
						List<int> listItemIds = new List<int>();
						foreach (SPListItem item in listItemsToBeDeleted)
						{
							listItemIds.Add(item.ID);
						}

						foreach (int listItemId in listItemIds)
						{
							SPListItem itemToBeDeleted = langViewsList.GetItemById(listItemId);
							if (itemToBeDeleted != null)
							{
								itemToBeDeleted.Delete();
							}
						}

						Logger.TraceToDeveloper("Successfully deleted " + listItemsToBeDeleted.Count + " records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					}
					else
					{
						Logger.TraceToDeveloper("No existing records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren DistributionAplus Application. No records were deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					}

					// Add views
					Logger.TraceToDeveloper("Adding records for lid://dorveren.aplus in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
					// Writes each ApplicationLanguageFallbackList entry. The single entry maps
					// locale "*" to fallback language "EN" for the aplus prefix and ERP version
					// "8.3.x".
					foreach (ApplicationLanguageFallback item in DorverenDistributionAplusEventReceiver.ApplicationLanguageFallbackList)
					{
						SPListItem newListItem = langViewsList.Items.Add();
						newListItem["Title"] = item.Title;
						newListItem["LogicalID_x0020_Prefix"] = item.LogicalIDPrefix;
						newListItem["ERP_x0020_Version"] = item.ERPVersion;
						newListItem["LocaleIdentifier"] = item.LocaleIdentifier;
						newListItem["FallbackLanguageCode"] = item.FallbackLanguageCode;
						newListItem.Update();
					}

					Logger.TraceToDeveloper("Successfully added - " + DorverenDistributionAplusEventReceiver.ApplicationViewList.Count + " records for lid://dorveren.aplus into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.DistributionAplusDiagnosticAreaCategoryName);
				}
				else
				{
					Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren DistributionAplus Application. No records were added or deleted.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticAreaCategoryName);
				}
			}
			catch (Exception ex)
			{
				// As in ReplaceAppList, the failure is logged and not rethrown, and fallback items
				// already deleted are not restored.
				Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren DistributionAplus Application.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticAreaCategoryName);
			}
		}

		/// <summary>
		/// add DistributionAplus entry to application deployment list.
		/// </summary>
		/// <param name="currentSite">The current site.</param>
		private void AddToApplicationDeploymentList(SPSite currentSite)
		{
			try
			{
				// The returned value is parsed below as an absolute URL. A null or empty result
				// skips the whole deployment step without logging anything.
				string dAplusDeploymentDetails = Utilities.GetPropertyRecursive(Constants.DistributionAplusConfigurationFarmProperty);
				if (!string.IsNullOrEmpty(dAplusDeploymentDetails))
				{
					SPList currentAppList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
					// The deployment item depends on Workspace BI already being registered in the
					// applications list. Without that item, nothing is deleted or added here.
					bool isWorkspaceBIEntryExists = this.CheckIfWorkspaceBIEntryExistsInAppList(currentAppList);
					if (isWorkspaceBIEntryExists)
					{
					    // generate hostname, port & Https
						Uri u = new Uri(dAplusDeploymentDetails);
						var hostName = u.Host;
						var port = u.Port.ToString();
						var scheme = u.Scheme.ToString();

						// If this lookup returns null, the parsed values go unused and nothing is
						// written.
						SPList currentDeploymentList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
						if (currentDeploymentList != null)
						{
							// Existing items with the same Logical_x0020_ID are removed first, so
							// activating again leaves a single deployment item for this property.
							this.DeleteExistingDeploymentListEnteries(currentDeploymentList, Constants.DistributionAplusConfigurationFarmProperty);

							SPListItem newListItem = currentDeploymentList.Items.Add();
							newListItem["Title"] = @"Dorveren Workspace BI - DistributionAplus";
							newListItem["ContentTypeId"] = string.Empty;
							// The ERP version comes from the shared in-context BI version
							// constant, not the "8.3.x" written to the other lists.
							newListItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
							newListItem["Logical_x0020_ID"] = Constants.DistributionAplusConfigurationFarmProperty;
							// A new braced GUID is generated on every activation, so this value
							// never matches the one in an earlier, now deleted, item.
							newListItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
							newListItem["Hostname"] = hostName;
							newListItem["Port"] = port;
							newListItem["Context"] = string.Empty;
							newListItem["TenantId"] = string.Empty;
							// Example: scheme "https" becomes "HTTPS" and stores true; "http"
							// stores false.
							newListItem["Use_x0020_HTTPS"] = scheme.ToUpper().Equals("HTTPS");
							newListItem.Update();

							Logger.TraceToDeveloper("Successfully added records for " + Constants.DistributionAplusConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, (int)DistributionAplus.Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, category: DistributionAplus.Constants.DistributionAplusDiagnosticAreaCategoryName);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged with the exception and not rethrown. If the old items were
				// already deleted, they are not restored.
				Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren DistributionAplus Application.", (int)Constants.DistributionAplusLoggingEvents.DistributionAplusSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.DistributionAplusDiagnosticAreaCategoryName);
			}
		}

		/// <summary>
		/// check if entry for WorkspaceBI is exsists or not
		/// </summary>
		/// <param name="appList">app list.</param>
		/// <returns>boolean value.</returns>
		private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
		{
			// Starts as false, which is also the result for a null list.
			bool entryExists = false;
			if (appList != null)
			{
				SPQuery qry = new SPQuery();
				qry.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";

				SPListItemCollection listItemsToBeDeleted = appList.GetItems(qry);
				// Nothing is deleted here; the collection is only counted. A null or empty result
				// gives false, and one or more matches give true.
				if (listItemsToBeDeleted == null || listItemsToBeDeleted.Count <= 0)
				{
					entryExists = false;
				}
				else
				{
					entryExists = true;
				}
			}

			return entryExists;
		}

		/// <summary>
		/// delete existing enteries in deployment list based of logical id passed.
		/// </summary>
		/// <param name="appDeploymentList">app deployment list.</param>
		/// <param name="logicalId">logicalId to be searched.</param>
		private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
		{
			SPQuery qry = new SPQuery();
			// SecurityElement.Escape replaces XML special characters such as & and < with
			// entities, so the ID is embedded in the CAML as literal text. The only caller shown
			// passes the farm property name.
			qry.Query = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";

			SPListItemCollection listItemsToBeDeleted = appDeploymentList.GetItems(qry);
			// A null or empty result leaves the list unchanged.
			if (listItemsToBeDeleted != null)
			{
				if (listItemsToBeDeleted.Count <= 0)
				{
					return;
				}

				// Same collect-then-delete pass as in the other helpers: IDs first, then each item
				// is fetched and deleted by ID.
				List<int> listItemIds = new List<int>();
				foreach (SPListItem item in listItemsToBeDeleted)
				{
					listItemIds.Add(item.ID);
				}

				foreach (int listItemId in listItemIds)
				{
					SPListItem itemToBeDeleted = appDeploymentList.GetItemById(listItemId);
					if (itemToBeDeleted != null)
					{
						itemToBeDeleted.Delete();
					}
				}
			}
		}
	}
}

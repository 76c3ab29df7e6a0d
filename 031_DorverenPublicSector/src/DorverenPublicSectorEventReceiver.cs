/*
 * When the feature is activated on a site collection, this receiver registers the application in
 * SharePoint lists kept on the root web. It first registers a diagnostics category for logging,
 * then runs the base receiver's activation, which reads the web title, URL, template, permission
 * flag and feature id overrides below. It then opens the site collection by ID and runs three
 * steps in a fixed order: replace this application's row in the applications list, replace its
 * rows in the views and language fallback lists, and add a BI deployment entry when a farm
 * property is set. Each list step deletes the rows that match a fixed logical ID before adding
 * fresh ones, so activating again replaces the rows instead of duplicating them. Each step wraps
 * its list work in its own try/catch and logs the failure, so one failing list does not block the
 * next step.
 */
using Dorveren.CompanyOn.Core;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Dorveren.PublicSector
{
	/// <summary>
	/// This class handles events raised during feature activation, deactivation, installation, upgrade, or deletion.
	/// </summary>
	[Guid("42a1db76-6e71-468e-b86e-a5bc810fe5cf")]
	public class DorverenPublicSectorEventReceiver : CompanionFeatureReceiver
	{
		/// <summary>
		/// The list of views to be scripted.
		/// </summary>
		private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>
		(
			new[] 
			{ 
				new ApplicationViewData("Dorveren Public Sector - Home", "lid://dorveren.ips", "8.3", "Home", "{Hostname}:{Port}/{Context}")
			}
		);

		/// <summary>
		/// The list of language fallbacks to be scripted.
		/// </summary>
		private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>
		(
			new[] 
			{ 
				new ApplicationLanguageFallback("Dorveren Public Sector - default", "lid://dorveren.ips", "8.3", "*", "EN")
			}
		);

		/// <summary>
		/// Holds the only category registered under the logging area at activation. The same name
		/// is the category used for the operations logs below. The list is static, so every
		/// receiver instance shares it.
		/// </summary>
		private static readonly List<string> diagnosticCategories = new List<string> { Constants.PublicSectorDiagnosticCategoryName };
		
		#region Overriden implementation methods of CompanionFeatureReciever

		/// <summary>
		/// It returns the Web Title.
		/// </summary>
		public override string WebTitle
		{
			// Read from a localized resource, so the title follows regional settings. The
			// description below reuses the same string.
			get { return Constants.PublicSectorSiteTitle; }
		}

		/// <summary>
		/// It returns the Web URL.
		/// </summary>
		public override string WebURL
		{
			// A fixed segment that is not localized, unlike the title.
			get { return Constants.PublicSectorSiteURL; }
		}

		/// <summary>
		/// It returns the Web Description.
		/// </summary>
		public override string WebDescription
		{
			get { return Constants.PublicSectorSiteTitle; }
		}

		/// <summary>
		/// It returns the Web Template.
		/// </summary>
		public override string WebTemplate
		{
			// STS is the SharePoint team site template name.
			get { return "STS"; }
		}

		/// <summary>
		/// It returns the Unique Permissions
		/// </summary>
		public override bool UseUniquePermissions
		{
			// Always true; the base receiver decides what this flag does.
			get{ return true; }
		}

		/// <summary>
		/// It returns the Web Feature Id.
		/// </summary>
		public override System.Guid WebFeatureId
		{
			// The fixed feature id from Constants.
			get { return Constants.PublicSectorWebFeatureId; }
		}

		#endregion implementation methods

		#region EventReceiver class Overriden Methods

		/// <summary>
		/// FeatureActivated
		/// </summary>
		/// <param name="properties">SPFeatureReceiverProperties</param>
		public override void FeatureActivated(SPFeatureReceiverProperties properties)
		{
			// create diagnostic area for logging if it does not exist
			Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

			// Runs after the diagnostics area is registered and outside the try below. If base
			// activation throws, the exception propagates and none of the list updates run.
			base.FeatureActivated(properties);

			// Each step catches its own exceptions, so this catch mostly sees failures in opening
			// the site. For example, if the parent is not an SPSite, the `as` cast yields null and
			// reading ID throws.
			try
			{
				// A separate SPSite is opened from the parent's ID, and the using block disposes
				// only this new object.
				using (var site = new SPSite((properties.Feature.Parent as SPSite).ID))
				{
					ReplaceAppList(site);
					ReplaceAppViewList(site);
					AddToApplicationDeploymentList(site);
				}
			}
			catch (Exception)
			{
				// The exception object is not logged, only a fixed message with the
				// site-collection event id. Activation then returns normally.
				Logger.LogToOperations(string.Format("Exception in {0} while setting up Dorveren PublicSector Application. No records were added or deleted.", CompanyOn.Core.Constants.ApplicationsListName), 
					(int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
			}
		}

		/// <summary>
		/// Replaces the application entry from the Application List
		/// </summary>
		/// <param name="currSite">SPSite</param>
		private void ReplaceAppList(SPSite currSite)
		{
			string appListName = CompanyOn.Core.Constants.ApplicationsListName;
			try
			{
				// Developer traces use the combined area/category name, while operations logs pass
				// the bare category.
				Logger.TraceToDeveloper(string.Format("Updating the List - {0} for Dorveren PublicSector Application", CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
				SPList appList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];
				if (appList != null)
				{
					SPQuery spQuery = new SPQuery();
					string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ips</Value></Eq></Where>";
					spQuery.Query = caml;
					SPListItemCollection appListCollection = appList.GetItems(spQuery);
					
					// A null or empty result skips deletion, but a new row is still added below.
					if (appListCollection != null && appListCollection.Count > 0)
					{
						Logger.TraceToDeveloper(string.Format("Deleting {0} records for lid://dorveren.ips in {1}", appListCollection.Count, CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);

						// adding records to delete in a temp list 
						List<int> appListItemIds = new List<int>();
						// The IDs are gathered first and deleted in a second loop, so the queried
						// collection is not changed while it is being enumerated.
						foreach (SPListItem appListItem in appListCollection)
						{
							appListItemIds.Add(appListItem.ID);
						}
						foreach (int appListItemId in appListItemIds)
						{
						    // Each item is fetched again by ID and deleted only if it is found.
						    SPListItem appListItem = appList.GetItemById(appListItemId);
						    if (appListItem != null)
						    {
                                // deleting one by one
						        appListItem.Delete();
						    }
						}
						Logger.TraceToDeveloper(string.Format("Successfully deleted {0} records for lid://dorveren.ips in {1}", appListCollection.Count, CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
					}
					else
					{
						Logger.TraceToDeveloper(string.Format("No existing records for lid://dorveren.ips in {0} while setting up Dorveren PublicSector Application. No records were deleted.", CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
					}

					// adding the record
					Logger.TraceToDeveloper("Adding a record for lid://dorveren.ips in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
					// Exactly one row is added, however many were deleted. When the deletions
					// succeed, the list ends up with a single row for this prefix.
					SPListItem appListItem1 = appList.Items.Add();
						
					appListItem1["Title"] = "Dorveren Public Sector";
					// The prefix written here matches the CAML filter above, which is how the next
					// activation finds this row and replaces it.
					appListItem1["LogicalID_x0020_Prefix"] = "lid://dorveren.ips";
					appListItem1["ERP_x0020_Version"] = "8.3";
					appListItem1["DrillbackMethod"] = "JavascriptMessage";
					appListItem1["FavoritesMethod"] = "JavascriptMessage";
					appListItem1["NavigationMethod"] = "UniqueIFrame";
					appListItem1["App_x0020_Init_x0020_Message"] = "Implicit";
					
					// Update commits the new item; without it the added item is not saved to the
					// list.
					appListItem1.Update();
					Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.ips in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
				}
				else
				{
					// A missing list is logged to operations, and nothing is deleted or added.
					Logger.LogToOperations(string.Format("Unable to find the List - {0} while setting up Dorveren PublicSector Application. No records were added or deleted.", CompanyOn.Core.Constants.ApplicationsListName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
				}
			}
			catch (Exception ex)
			{
				// This catch logs the exception object and returns, so FeatureActivated moves on
				// to the views step.
				Logger.LogToOperations(ex, string.Format("Exception while updating the List - {0} while setting up Dorveren PublicSector Application.", CompanyOn.Core.Constants.ApplicationsListName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
			}
		}

		/// <summary>
		/// Replaces the application entry from the Application Views List
		/// </summary>
		/// <param name="currSite">SPSite</param>
		private void ReplaceAppViewList(SPSite currSite)
		{
			string appViewListName = CompanyOn.Core.Constants.ApplicationViewsListName;
			Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren PublicSector Application", 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticCategoryName);

			try
			{
				SPList appViewList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationViewsListName];
				// The return leaves the whole method, so the language fallback list handled in the
				// second try below is also left unchanged.
				if (appViewList == null)
				{
					Logger.LogToOperations(string.Format("Unable to find the List - {0} while setting up Dorveren PublicSector Application. No records were added or deleted.", CompanyOn.Core.Constants.ApplicationViewsListName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
					return;
				}
				
				SPQuery spQuery = new SPQuery();
				string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ips</Value></Eq></Where>";
				spQuery.Query = caml;

				SPListItemCollection appViewListCollection = appViewList.GetItems(spQuery);
				if (appViewListCollection != null && appViewListCollection.Count > 0)
				{
					Logger.TraceToDeveloper(string.Format("Deleting {0} records for lid://dorveren.ips in {1}", appViewListCollection.Count, CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);

					// adding records to delete in a temp list 
					List<int> appViewListItemIds = new List<int>();
					// Two passes again: first collect the IDs, then delete each item by ID.
					foreach (SPListItem appViewListItem in appViewListCollection)
					{
						appViewListItemIds.Add(appViewListItem.ID);
					}
					foreach (int appViewListItemId in appViewListItemIds)
					{
					    SPListItem appViewListItem = appViewList.GetItemById(appViewListItemId);
					    if (appViewListItem != null)
					    {
					        // deleting one by one
					        appViewListItem.Delete();
					    }
					}

					Logger.TraceToDeveloper(string.Format("Successfully deleted {0} records for lid://dorveren.ips in {1}", appViewListCollection.Count, CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
				}
				else
				{
					Logger.TraceToDeveloper(string.Format("No existing records for lid://dorveren.ips in {0} while setting up Dorveren PublicSector Application. No records were deleted.", CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
				}

				Logger.TraceToDeveloper("Adding records for lid://dorveren.ips in " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
				// Adds one row per entry in the static view list, which holds one entry. The URL
				// template, with its brace placeholders, is stored as given.
				foreach (var appView in ApplicationViewList)
				{
					var appViewListItem = appViewList.Items.Add();
						
					appViewListItem["Title"] = appView.Title;
					appViewListItem["LogicalID_x0020_Prefix"] = appView.LogicalIDPrefix;
					appViewListItem["ERP_x0020_Version"] = appView.ERPVersion;
					appViewListItem["View_x0020_ID"] = appView.ViewID;
					appViewListItem["URL_x0020_Template"] = appView.URLTemplate;
					
					// Each new row is committed on its own, so a failure partway through leaves
					// the rows added before it in place.
					appViewListItem.Update();
				}
				
				Logger.TraceToDeveloper("Successfully added records for lid://dorveren.ips into " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
			}
			catch (Exception)
			{
				// This catch does not rethrow, so the language fallback update below still runs
				// after an exception here.
				Logger.LogToOperations(string.Format("Unable to find the List - {0} while setting up Dorveren PublicSector Application. No records were added or deleted.", CompanyOn.Core.Constants.ApplicationViewsListName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.PublicSectorDiagnosticCategoryName);
			}

			// This block is independent of the views block. It runs whenever the method did not
			// return early above.
			try
			{
				Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren PublicSector Application", 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
				// The name appViewList is reused in this scope, but here it refers to the language
				// fallback list.
				SPList appViewList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];
				if (appViewList != null)
				{
					SPQuery spQuery = new SPQuery();
					string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ips</Value></Eq></Where>";
					spQuery.Query = caml;

					SPListItemCollection appViewListCollection = appViewList.GetItems(spQuery);
					if (appViewListCollection != null && appViewListCollection.Count > 0)
					{
						Logger.TraceToDeveloper(string.Format("Deleting {0} records for lid://dorveren.ips in {1}", appViewListCollection.Count, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);

						// adding records to delete in a temp list 
						List<int> appViewListItemIds = new List<int>();
						// The same collect-then-delete pattern, keyed on the same prefix.
						foreach (SPListItem appViewListItem in appViewListCollection)
						{
							appViewListItemIds.Add(appViewListItem.ID);
						}
						foreach (int appViewListItemId in appViewListItemIds)
						{
						    SPListItem appViewListItem = appViewList.GetItemById(appViewListItemId);
						    if (appViewListItem != null)
						    {
						        // deleting one by one
						        appViewListItem.Delete();
						    }
						}

						Logger.TraceToDeveloper(string.Format("Successfully deleted {0} records for lid://dorveren.ips in {1}", appViewListCollection.Count, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
					}
					else
					{
						Logger.TraceToDeveloper(string.Format("No existing records for lid://dorveren.ips in {0} while setting up Dorveren PublicSector Application. No records were deleted.", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
					}

					Logger.TraceToDeveloper("Adding records for lid://dorveren.ips in " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
					// Adds one row per language fallback entry. The single entry has locale
					// identifier "*" and fallback code EN, both stored as plain text.
					foreach (var appView in ApplicationLanguageFallbackList)
					{
						var appViewListItem = appViewList.Items.Add();
						
						appViewListItem["Title"] = appView.Title;
						appViewListItem["LogicalID_x0020_Prefix"] = appView.LogicalIDPrefix;
						appViewListItem["ERP_x0020_Version"] = appView.ERPVersion;
						appViewListItem["LocaleIdentifier"] = appView.LocaleIdentifier;
						appViewListItem["FallbackLanguageCode"] = appView.FallbackLanguageCode;
					
						appViewListItem.Update();
					}
					Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.ips into " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);

				}
				else
				{
					Logger.LogToOperations(string.Format("Unable to find the List - {0} while setting up Dorveren PublicSector Application. No records were added or deleted.", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.PublicSectorDiagnosticAreaCategoryName);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged with the object attached. The method then returns to
				// FeatureActivated, which runs the deployment step next.
				Logger.LogToOperations(ex, string.Format("Exception while updating the List - {0} while setting up Dorveren PublicSector Application.", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.PublicSectorDiagnosticAreaCategoryName);
			}
		}

		/// <summary>
		/// Adds the BI configuration entry to the Application Deployment List
		/// </summary>
		/// <param name="currentSite">SPSite</param>
		private void AddToApplicationDeploymentList(SPSite currentSite)
		{
			try
			{
				// The value is looked up under the BI configuration key. Null or empty skips the
				// whole step silently, with no log entry.
				string workspaceBiConfigurationProperty = Utilities.GetPropertyRecursive(Constants.PublicSectorBIConfigurationFarmProperty);
				if (!string.IsNullOrEmpty(workspaceBiConfigurationProperty))
				{
					SPList appList = currentSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];
					bool entryExistsInApplicationsList = CheckIfWorkspaceBIEntryExistsInAppList(appList);

					if (entryExistsInApplicationsList)
					{
						// The property must hold an absolute URI; a malformed or relative value
						// throws and lands in the catch below. For an https value with no explicit
						// port, Port gives the scheme default, 443.
						Uri myUri = new Uri(workspaceBiConfigurationProperty);
						string hostName = myUri.Host;
						string port = myUri.Port.ToString();
						string scheme = myUri.Scheme.ToString();

						SPList appDeploymentList = currentSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationDeploymentListName];
						if (appDeploymentList != null)
						{
							// Rows whose Logical ID equals the property key are deleted first.
							// Because the new row below uses that same key, repeated activation
							// keeps a single entry.
							DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.PublicSectorBIConfigurationFarmProperty);

							SPListItem appDeploymentItem;
							appDeploymentItem = appDeploymentList.Items.Add();

							appDeploymentItem["Title"] = "Dorveren Workspace BI - PublicSector";
							appDeploymentItem["ContentTypeId"] = string.Empty;
							appDeploymentItem["ERP_x0020_Version"] = CompanyOn.Core.Constants.DorverenInContextBIVersion;
							// This must be the same key passed to the delete above; otherwise old
							// rows would not be found and replaced.
							appDeploymentItem["Logical_x0020_ID"] = Constants.PublicSectorBIConfigurationFarmProperty;
							// A new random GUID in braces is written on every activation, so this
							// value changes each time the entry is replaced.
							appDeploymentItem["DorverenSiteLookup"] = "{" + System.Guid.NewGuid().ToString() + "}";
							appDeploymentItem["Hostname"] = hostName;
							appDeploymentItem["Port"] = port;
							appDeploymentItem["Context"] = string.Empty;
							appDeploymentItem["TenantId"] = string.Empty;
							// ToUpper makes the comparison case-insensitive. The flag is true only
							// for the https scheme, so http or any other scheme gives false.
							appDeploymentItem["Use_x0020_HTTPS"] = (scheme.ToUpper().Equals("HTTPS")) ? true : false;

							// Commits the new deployment row. Nothing is written when the
							// deployment list is null.
							appDeploymentItem.Update();
							Logger.TraceToDeveloper("Successfully added records for " + Constants.PublicSectorBIConfigurationFarmProperty + " in " + CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.PublicSectorDiagnosticAreaCategoryName);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is logged with the object attached; a bad URI, a missing list or a
				// failed update all end here.
				Logger.LogToOperations(ex, string.Format("Exception while updating the List - {0} while setting up Dorveren PublicSector Application.", CompanyOn.Core.Constants.ApplicationDeploymentListName), (int)Constants.PublicSectorLoggingEvents.PublicSectorSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.PublicSectorDiagnosticAreaCategoryName);
			}
		}

		/// <summary>
		/// CheckIfWorkspaceBIEntryExistsInAppList
		/// </summary>
		/// <param name="appList">appList</param>
		/// <returns>bool</returns>
		private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
		{
			// The result stays false when the list is null or the query returns null or no rows.
			bool entryExists = false;
			if (appList != null)
			{
				SPQuery query = new SPQuery();
				string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
				query.Query = caml;
				SPListItemCollection collection = appList.GetItems(query);
				if (collection != null && collection.Count > 0)
				{
					entryExists = true;
				}
				else
				{
					entryExists = false;
				}
			}
			return entryExists;
		}

		/// <summary>
		/// DeleteExistingDeploymentListEnteries
		/// </summary>
		/// <param name="appDeploymentList">appDeploymentList</param>
		/// <param name="logicalId">logicalId</param>
		private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
		{
			SPQuery query = new SPQuery();
			// SecurityElement.Escape XML-escapes characters such as &, < and > so the value cannot
			// break the CAML XML. The current key contains none of them, so it passes through
			// unchanged.
			string caml = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
			query.Query = caml;

			SPListItemCollection itemCollection = appDeploymentList.GetItems(query);
			if (itemCollection != null)
			{
				// An empty result returns at once; a null collection also leads to no deletions.
				if (itemCollection.Count <= 0)
				{
					return;
				}
				// The IDs are copied first so the items can be deleted by ID without changing the
				// collection being enumerated.
				List<int> itemIdsToBeDeleted = new List<int>();
				foreach (SPListItem listItem in itemCollection)
				{
					itemIdsToBeDeleted.Add(listItem.ID);
				}

				foreach (int ItemId in itemIdsToBeDeleted)
				{
				    // Each item is looked up again by ID and deleted only if it is found.
				    SPListItem listItem = appDeploymentList.GetItemById(ItemId);
				    if (listItem != null)
				    {
						listItem.Delete();
				    }
				}
			}
		}


		#endregion EventReceiver Overriden Methods

		/// <summary>
		/// It stores the appivew list.
		/// </summary>
		public struct ApplicationViewData
		{
			/// <summary>
			/// It stores the title.
			/// </summary>
			public readonly string Title;
			/// <summary>
			/// It stores the logicalidprefix.
			/// </summary>
			public readonly string LogicalIDPrefix;
			/// <summary>
			/// It stores the erpversion.
			/// </summary>
			public readonly string ERPVersion;
			/// <summary>
			/// It stores the viewid.
			/// </summary>
			public readonly string ViewID;
			/// <summary>
			/// It stores the urltemplate.
			/// </summary>
			public readonly string URLTemplate;

			/// <summary>
			/// It initializes the appview data.
			/// </summary>
			/// <param name="title">title</param>
			/// <param name="logicalIDPrefix">logicalIDPrefix</param>
			/// <param name="erpVersion">erpVersion</param>
			/// <param name="viewID">viewID</param>
			/// <param name="urlTemplate">urlTemplate</param>
			public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
			{
				// Stores the values exactly as given, with no checks. Each field maps to one
				// column written in ReplaceAppViewList: Title, prefix, version, view ID and URL
				// template.
				this.Title = title;
				this.LogicalIDPrefix = logicalIDPrefix;
				this.ERPVersion = erpVersion;
				this.ViewID = viewID;
				this.URLTemplate = urlTemplate;
			}
		}

		/// <summary>
		/// It stores the ApplicationLanguageFallback list.
		/// </summary>
		public struct ApplicationLanguageFallback
		{
			/// <summary>
			/// It stores the title.
			/// </summary>
			public readonly string Title;
			/// <summary>
			/// It stores the logicalidprefix.
			/// </summary>
			public readonly string LogicalIDPrefix;
			/// <summary>
			/// It stores the erpversion.
			/// </summary>
			public readonly string ERPVersion;
			/// <summary>
			/// It stores the LocaleIdentifier.
			/// </summary>
			public readonly string LocaleIdentifier;
			/// <summary>
			/// It stores the FallbackLanguageCode.
			/// </summary>
			public readonly string FallbackLanguageCode;

			/// <summary>
			/// It initializes the ApplicationLanguageFallback data.
			/// </summary>
			/// <param name="title">title</param>
			/// <param name="logicalIDPrefix">logicalIDPrefix</param>
			/// <param name="erpVersion">erpVersion</param>
			/// <param name="localIdentifier">localIdentifier</param>
			/// <param name="fallbackLanguageCode">fallbackLanguageCode</param>
			public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
			{
				// The parameter localIdentifier is stored in LocaleIdentifier. Each field maps to
				// one column of the language fallback list, written in the second block of
				// ReplaceAppViewList.
				this.Title = title;
				this.LogicalIDPrefix = logicalIDPrefix;
				this.ERPVersion = erpVersion;
				this.LocaleIdentifier = localIdentifier;
				this.FallbackLanguageCode = fallbackLanguageCode;
			}
		}
	}

}

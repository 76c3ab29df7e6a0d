/*
 * Rewrites the Dorveren BI rows in the root web's application lists whenever the feature is
 * activated. FeatureActivated registers a diagnostics category and runs the base activation. It
 * then opens the parent site and updates four lists in turn: the Applications list, the
 * application views list and the language fallback list, and finally the deployment list when a
 * workspace BI host is configured and registered. Each list step deletes the rows matching its
 * logical ID before adding fresh rows from static data, so repeated activations replace rows
 * rather than pile up copies. Every step has its own catch, so a failing list is logged and the
 * next step still runs; the two private helpers serve only the deployment step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using Dorveren.CompanyOn.Core;

namespace ZalneZa
{
	[Guid("f120f1df-b1d7-4d9a-8b3a-508220185a98")]
    public class ZalneZaEventReceiver : CompanionFeatureReceiver
	{
		/// <summary>
		/// Immutable row for the application views list. Each field is written to the column of
		/// matching meaning, e.g. ViewID to View_x0020_ID and URLTemplate to URL_x0020_Template,
		/// and the readonly fields can only be set through the constructor.
		/// </summary>
		public struct ApplicationViewData
		{
			public readonly string Title;
			public readonly string LogicalIDPrefix;
			public readonly string ERPVersion;
			public readonly string ViewID;
			public readonly string URLTemplate;

			public ApplicationViewData( string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate )
			{
				Title = title;
				LogicalIDPrefix = logicalIDPrefix;
				ERPVersion = erpVersion;
				ViewID = viewID;
				URLTemplate = urlTemplate;
			}
		}

		private static readonly IList<ApplicationViewData> applicationViewList = new ReadOnlyCollection<ApplicationViewData>( new ApplicationViewData[] { 
			new ApplicationViewData("Dorveren10 ION BI - Home", "lid://dorveren.bi", "10.3", "Home", "{Hostname}:{Port}/{Context}/default.aspx?directLink=true&loginAuthSys=Windows&loginRepository={BIRepository}&loginProject={BIProject}&loginReportCatalog={BIReportCatalog}&useStartReport=1&showTopFrame=0&InstanceId=1"),
			new ApplicationViewData("Dorveren10 ION BI - Metadata Request", "lid://dorveren.bi", "10.3", "MetadataRequest", "{Hostname}:{Port}/{Context}/Handlers/1.0/MetaDataHandler.ashx")
		});


		/// <summary>
		/// Immutable row for the language fallback list; LocaleIdentifier and FallbackLanguageCode
		/// go to columns with those same names.
		/// </summary>
		public struct ApplicationLanguageFallback
		{
			public readonly string Title;
			public readonly string LogicalIDPrefix;
			public readonly string ERPVersion;
			public readonly string LocaleIdentifier;
			public readonly string FallbackLanguageCode;

			public ApplicationLanguageFallback( string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode )
			{
				Title = title;
				LogicalIDPrefix = logicalIDPrefix;
				ERPVersion = erpVersion;
				LocaleIdentifier = localIdentifier;
				FallbackLanguageCode = fallbackLanguageCode;
			}
		}

		private static readonly IList<ApplicationLanguageFallback> langaugeFallBackList = new ReadOnlyCollection<ApplicationLanguageFallback>( new ApplicationLanguageFallback[] { 
			new ApplicationLanguageFallback("Dorveren10 ION BI - All Languages", "lid://dorveren.bi", "10.3", "*", "EN"),
		});

		public struct ApplicationVersionCompatibilities
		{
			public readonly string Title;
			public readonly string LogicalIDPrefix;
			public readonly string ERPVersion;
			public readonly string BackwardCompatibilityVersion;

			public ApplicationVersionCompatibilities( string title, string logicalIDPrefix, string erpVersion, string backwardCompatibilityVersion )
			{
				Title = title;
				LogicalIDPrefix = logicalIDPrefix;
				ERPVersion = erpVersion;
				BackwardCompatibilityVersion = backwardCompatibilityVersion;
			}
		}
      
		/// <summary>
		/// One category, Dorveren BI, registered under the core logging area at the start of
		/// activation. The category string passed to each log call below joins that area and this
		/// name with a slash.
		/// </summary>
		private static readonly List<string> diagnosticCategories = new List<string> { Constants.BIDiagnosticCategoryName };

		/// <summary>
		/// Web settings overriding the base receiver: the team site template STS, unique
		/// permissions, and the title, URL, description and feature ID taken from Constants.
		/// </summary>
		public override string WebTitle { get { return Constants.BISiteTitle; } }
		public override string WebURL { get { return Constants.BISiteURL; } }
		public override string WebDescription { get { return Constants.BISiteTitle; } }
		public override string WebTemplate { get { return "STS"; } }
		public override bool UseUniquePermissions { get { return true; } }
        public override Guid WebFeatureId { get { return Constants.BIWebFeatureId; } }
      
		public override void FeatureActivated( SPFeatureReceiverProperties properties )
		{
			// Registered first, so the category exists before the base activation and before the
			// list steps log under it.
			Logger.AddDiagnosticsArea( Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium );
			
			// This call runs outside the try blocks, so an exception from the base activation
			// propagates to the caller and none of the list updates below run.
			base.FeatureActivated( properties ); 
			
			try
			{
				// Opens a separate SPSite by the parent's ID and disposes it on leaving the using
				// block. If Parent is not an SPSite, the as cast yields null and the resulting
				// exception goes to the outer catch.
				using( SPSite site = new SPSite( (properties.Feature.Parent as SPSite).ID ) )
				{				
					// Function to update Applications List Items
					try
					{
						Logger.TraceToDeveloper( "Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "for Dorveren BI Application", 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );						
						SPList list = site.RootWeb.Lists[ Dorveren.CompanyOn.Core.Constants.ApplicationsListName ];
						if( list != null )
						{
							SPQuery query = new SPQuery();
							string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren." + Constants.ApplicationName + "</Value></Eq></Where>";
							query.Query = queryString;
							SPListItemCollection items = list.GetItems( query );
							if( ( items != null ) && ( items.Count > 0 ) )
							{
								Logger.TraceToDeveloper( "Deleting " + items.Count + " records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
								// IDs are collected first and each item is re-fetched by ID for
								// deletion, because deleting inside the enumeration of items would
								// change the collection being walked.
								List<int> itemIDsToDelete = new List<int>();
								foreach( SPListItem item in items )
								{
									itemIDsToDelete.Add( item.ID );
								}

								foreach( int id in itemIDsToDelete )
								{
									SPListItem item = list.GetItemById( id );
									if( item != null )
									{
										item.Delete();
									}
								}
								// items.Count is the count returned by the query, not a recount
								// after the deletions.
								Logger.TraceToDeveloper( "Successfully deleted " + items.Count + " records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							}
							else
							{
								Logger.TraceToDeveloper( "No existing records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren BI Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							}

							Logger.TraceToDeveloper( "Adding a record for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							// The prefix written here matches the query above, which is what lets
							// the next activation find and delete this row. The Context, method
							// and init message values are stored exactly as given.
							SPListItem newItem = list.Items.Add();
							newItem[ "Title" ] = "Dorveren10 ION BI";
							newItem[ "LogicalID_x0020_Prefix" ] = "lid://dorveren." + Constants.ApplicationName;
							newItem[ "ERP_x0020_Version" ] = "10.3";
							newItem[ "Context" ] = "ZalneZa";
							newItem[ "DrillbackMethod" ] = "JavascriptMessage";
							newItem[ "FavoritesMethod" ] = "JavascriptMessage";
							newItem[ "NavigationMethod" ] = "UniqueIFrame";
							newItem[ "App_x0020_Init_x0020_Message" ] = "Implicit";

							// Update commits the new row; without it, Items.Add only builds an
							// unsaved item.
							newItem.Update();
							Logger.TraceToDeveloper( "Successfully added a record for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
						}
						else
						{
							// A null list is reported to operations at Error severity and nothing
							// in this list changes; the later steps still run.
							Logger.LogToOperations( "Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren BI Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
						}
					}
					catch( Exception exception )
					{
						// Catching here keeps a failure in the Applications list from skipping the
						// views, fallback and deployment steps.
						Logger.LogToOperations( exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren BI Application.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
					}

					// Function to update ApplicationViews List Items
					try
					{
						// Step two repeats the delete-then-add pattern on the application views
						// list, writing one row per entry of applicationViewList (two) instead of
						// one fixed row.
						Logger.TraceToDeveloper( "Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + "for Dorveren BI Application", 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );						
						SPList list = site.RootWeb.Lists[ Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName ];
						if( list != null )
						{
							SPQuery query = new SPQuery();
							string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren." + Constants.ApplicationName + "</Value></Eq></Where>";
							query.Query = queryString;
							SPListItemCollection items = list.GetItems( query );
							if( ( items != null ) && ( items.Count > 0 ) )
							{
								Logger.TraceToDeveloper( "Deleting " + items.Count + " records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
								List<int> itemIDsToDelete = new List<int>();
								foreach( SPListItem item in items )
								{
									itemIDsToDelete.Add( item.ID );
								}

								foreach( int id in itemIDsToDelete )
								{
									SPListItem item = list.GetItemById( id );
									if( item != null )
									{
										item.Delete();
									}
								}
								Logger.TraceToDeveloper( "Successfully deleted " + items.Count + " records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							}
							else
							{
								Logger.TraceToDeveloper( "No existing records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren BI Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							}

							Logger.TraceToDeveloper( "Adding records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							// Each entry becomes its own row with its own Update call. If one
							// Update throws, rows already saved remain, the rest are skipped, and
							// the catch below logs it.
							foreach( ApplicationViewData applicationView in applicationViewList )
							{
								SPListItem newItem = list.Items.Add();
								newItem[ "Title" ] = applicationView.Title;
								newItem[ "LogicalID_x0020_Prefix" ] = applicationView.LogicalIDPrefix;
								newItem[ "ERP_x0020_Version" ] = applicationView.ERPVersion;
								newItem[ "View_x0020_ID" ] = applicationView.ViewID;
								newItem[ "URL_x0020_Template" ] = applicationView.URLTemplate;
								newItem.Update();
							}
							// Reports applicationViewList.Count, the number attempted; this line
							// is reached only when every Update succeeded.
							Logger.TraceToDeveloper( "Successfully added - " + applicationViewList.Count + " records for lid://dorveren." + Constants.ApplicationName + " into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
						}
						else
						{
							Logger.LogToOperations( "Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren BI Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
						}
					}
					catch( Exception exception )
					{
						// Failures in the views step are logged here, and the fallback and
						// deployment steps still run.
						Logger.LogToOperations( exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren BI Application.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
					}

					// Function to update ApplicationLanguageFallbacks List Items                
					try 
					{
						// Step three applies the same pattern to the language fallback list, whose
						// name comes from ApplicationLanguageFallbackViewName, adding the single
						// entry of langaugeFallBackList.
						Logger.TraceToDeveloper( "Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren BI Application", 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );						
						SPList list = site.RootWeb.Lists[ Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName ];
						if( list != null )
						{
							SPQuery query = new SPQuery();
							string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren." + Constants.ApplicationName + "</Value></Eq></Where>";
							query.Query = queryString;
							SPListItemCollection items = list.GetItems( query );
							if( ( items != null ) && ( items.Count > 0 ) )
							{
								Logger.TraceToDeveloper( "Deleting " + items.Count + " records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
								List<int> itemIDsToDelete = new List<int>();
								foreach( SPListItem item in items )
								{
									itemIDsToDelete.Add( item.ID );
								}

								foreach( int id in itemIDsToDelete )
								{
									SPListItem item = list.GetItemById( id );
									if( item != null )
									{
										item.Delete();
									}
								}
								Logger.TraceToDeveloper( "Successfully deleted " + items.Count + " records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							}
							else
							{
								Logger.TraceToDeveloper( "No existing records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren BI Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							}

							Logger.TraceToDeveloper( "Adding records for lid://dorveren." + Constants.ApplicationName + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
							// With one entry, the loop adds a single row with LocaleIdentifier "*"
							// and FallbackLanguageCode EN.
							foreach( ApplicationLanguageFallback languageFallback in langaugeFallBackList )
							{
								SPListItem newItem = list.Items.Add();
								newItem[ "Title" ] = languageFallback.Title;
								newItem[ "LogicalID_x0020_Prefix" ] = languageFallback.LogicalIDPrefix;
								newItem[ "ERP_x0020_Version" ] = languageFallback.ERPVersion;
								newItem[ "LocaleIdentifier" ] = languageFallback.LocaleIdentifier;
								newItem[ "FallbackLanguageCode" ] = languageFallback.FallbackLanguageCode;
								newItem.Update();
							}
							Logger.TraceToDeveloper( "Successfully added - " + langaugeFallBackList.Count + " records for lid://dorveren." + Constants.ApplicationName + " into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName );
						}
						else
						{
							Logger.LogToOperations( "Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren BI Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
						}
					}
					catch( Exception exception )
					{
						// Failures in the fallback step are logged here; the deployment step still
						// runs afterwards.
						Logger.LogToOperations( exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren BI Application.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
					}

					// Function to update ApplicationDeployment List Items                
				    try
				    {
                        string workspaceBIHostName = Utilities.GetPropertyRecursive(Constants.BIBIConfigurationFarmProperty);

				        if (!string.IsNullOrEmpty(workspaceBIHostName))
				        {
                            // The Applications list is looked up again here; if the lookup yields
                            // null, the helper returns false and the step is skipped.
                            SPList workspaceBIAppList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                            bool workspaceBIAppExists = CheckIfWorkspaceBIEntryExistsInAppList(workspaceBIAppList);
				            if (workspaceBIAppExists)
				            {
                                // The configured value must be an absolute URI, or the constructor
                                // throws and the catch below logs it. Only host, port and scheme
                                // are kept: a value with scheme https and no explicit port gives
                                // Port 443, because Uri supplies the scheme default.
                                Uri workspaceBIUri = new Uri(workspaceBIHostName);
				                String workspaceBIUriHostName = workspaceBIUri.Host;
				                String workspaceBIUriPort = workspaceBIUri.Port.ToString();
				                String workspaceBIUriScheme = workspaceBIUri.Scheme.ToString();

                                // A null deployment list ends the step without a log entry.
                                SPList deploymentList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];

                                if (deploymentList != null)
                                {
                                    // Adding below method because upon multiple times upgrade or deatctivation plus activation the 'BI' logical ID deployment entry 
                                    // is getting duplicated.
                                    DeleteExistingDeploymentListEnteries(deploymentList, Constants.BIBIConfigurationFarmProperty);
				                
									// Added only after the old rows are removed, so the deployment
									// list keeps one row under this logical ID. Its
									// Logical_x0020_ID matches the value the delete helper
									// searches for.
									SPListItem newItem = deploymentList.Items.Add();
									newItem["Title"] = "Dorveren Workspace BI - BI";
									newItem["ContentTypeId"] = string.Empty;
									newItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                    newItem["Logical_x0020_ID"] = Constants.BIBIConfigurationFarmProperty;
									// A new braced GUID is generated on every activation, so
									// DorverenSiteLookup differs each time the row is recreated.
									newItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
									newItem["Hostname"] = workspaceBIUriHostName;
									newItem["Port"] = workspaceBIUriPort;
									newItem["Context"] = string.Empty;
									newItem["TenantId"] = string.Empty;
									// Uri.Scheme is already lowercase, and ToUpper makes the
									// comparison case-insensitive either way; only https maps to
									// true, while http or any other scheme maps to false.
									newItem["Use_x0020_HTTPS"] = workspaceBIUriScheme.ToUpper().Equals("HTTPS") ? true : false;
									newItem.Update();
				                   Logger.TraceToDeveloper("Successfully added records for " + Constants.BIBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.BIDiagnosticAreaCategoryName);
                                    
                                }
				            }
				        }
				    }
				    catch (Exception exception)
				    {
				        // Covers the property read, URI parsing, helper calls and the new row. A
				        // failure here leaves the three earlier lists already updated.
				        Logger.LogToOperations(exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren BI Application.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName);
				        
				    }
				}
			}
			catch( Exception exception )
			{
				// Reached when opening the site fails or when an exception escapes the inner
				// catches.
				Logger.LogToOperations( exception, "Exception while updating the Lists - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + ", " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + ", and " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren BI Application.", 0, EventSeverity.Error, Constants.BIDiagnosticAreaCategoryName );
			}
		}

        /// <summary>
        /// Check's for the 'Dorveren LHS Workspace BI' entry in Applications List
        /// </summary>
        /// <param name="appList">SharePoint List Object</param>
        /// <returns>returns true if the LogicalId entry already exists else false</returns>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool retValue = false;
            // A null list returns false just as zero matches do, so the caller treats a missing
            // Applications list like an unregistered workspace BI application.
            if (appList != null)
            {
                SPQuery query = new SPQuery();
                string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = queryString;
                SPListItemCollection items = appList.GetItems(query);
                // Any count of one or more gives true; the exact number of matches is not used.
                if ((items == null) || (items.Count <= 0))
                {
                    retValue = false;
                }
                else
                {
                    retValue = true;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Do cleanup of existing deployment entries, so as to avoid duplicate entries in a single fresh installation)
        /// </summary>
        /// <param name="appDeploymentList">SharePoint Deployment List Object</param>
        /// <param name="logicalId">i.e BI, Portal, Search, Businessprocess etc</param>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            // The caller must pass a non-null list; FeatureActivated checks this before calling.
            SPQuery query = new SPQuery();
            string queryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = queryString;
            SPListItemCollection itemsColl = appDeploymentList.GetItems(query);
            // A null collection or zero matches returns with nothing deleted.
            if (itemsColl != null)
            {
                if (itemsColl.Count <= 0)
                {
                    return;
                }

                // Uses the same two-pass delete as FeatureActivated: IDs are gathered first, then
                // each item is fetched by ID and deleted, so the collection is never changed while
                // it is enumerated.
                List<int> itemIDsToDelete = new List<int>();
                foreach (SPListItem item in itemsColl)
                {
                    itemIDsToDelete.Add(item.ID);
                }

                foreach (int id in itemIDsToDelete)
                {
                    SPListItem item = appDeploymentList.GetItemById(id);
                    if (item != null)
                    {
                        item.Delete();
                    }
                }
            }
        }
	}
}

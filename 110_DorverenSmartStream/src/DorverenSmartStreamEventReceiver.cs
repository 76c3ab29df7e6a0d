namespace Dorveren.SmartStream
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using Dorveren.CompanyOn.Core;
  using Microsoft.SharePoint;
  using Microsoft.SharePoint.Administration;
  using Microsoft.SharePoint.WebControls;
  using Microsoft.SharePoint.WebPartPages;
  using Core = Dorveren.CompanyOn.Core;
  using WebPartPages = Microsoft.SharePoint.WebPartPages;

  /// <summary>
  /// Gives the class a fixed type GUID through System.Runtime.InteropServices instead of one
  /// generated for the assembly.
  /// </summary>
  [Guid("fe6632f1-af29-4dda-be9c-fcc30ec2b8ab")]
  /// <summary>
  /// Class which inherits from Companion Feature Receiver Class
  /// </summary>
  public class DorverenSmartStreamEventReceiver : CompanionFeatureReceiver
  {
    /// <summary>
    /// List of DiagnosticCategories for which an entry is made by the logger into
    /// the operations trace
    /// </summary>
    private static readonly List<string> diagnosticCategories = new List<string>
        {
            Constants.SmartStreamDiagnosticCategoryName
        };

    /// <summary>
    /// Gets the web's title that will be created during feature activation
    /// </summary>
    public override string WebTitle
    {
      get
      {
        // Resolved through the resource lookup on every read, so the web title follows the
        // localized resource string rather than a fixed literal.
        return Constants.SmartStreamSiteTitle;
      }
    }

    /// <summary>
    /// Gets the web's relative URL that will be created during feature activation
    /// </summary>
    public override string WebURL
    {
      get
      {
        return Constants.SmartStreamSiteURL;
      }
    }

    /// <summary>
    /// Gets the web's description that will be created during feature activation
    /// </summary>
    public override string WebDescription
    {
      get
      {
        // The description reuses the localized site title; there is no separate description
        // resource.
        return Constants.SmartStreamSiteTitle;
      }
    }

    /// <summary>
    /// Gets the web's template that will be created during feature activation
    /// </summary>
    public override string WebTemplate
    {
      get
      {
        // STS is the SharePoint team site template name.
        return "STS";
      }
    }

    /// <summary>
    /// Gets a value indicating whether unique permissions will
    /// be created for this web within the Sharepoint farm
    /// </summary>
    public override bool UseUniquePermissions
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets the feature id for the web that is created by this class
    /// </summary>
    public override System.Guid WebFeatureId
    {
      get
      {
        // Built from the same fixed string on every read, so each call returns an equal Guid
        // value.
        return Constants.SmartStreamWebFeatureId;
      }
    }

    /// <summary>
    ///  Add the diagnostics area for the company on
    /// </summary>
    /// <param name="properties">A Microsoft.SharePint.SPFeatureReceiverProperties object that contains the feature receiver's properties. </param>
    public override void FeatureActivated(SPFeatureReceiverProperties properties)
    {
      // Runs before base.FeatureActivated, so the area and its single category are registered
      // before the base activation and the list helpers write traces.
      Logger.AddDiagnosticsArea(Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
      // The base activation runs to completion before any of the list updates below start.
      base.FeatureActivated(properties);
      try
      {
        // The feature parent is cast with 'as'. A parent that is not an SPSite yields null, and
        // reading .ID then throws, which the catch below logs. The new SPSite is opened from the
        // parent's ID and disposed by the using block once all four helpers return.
        using (SPSite piSite = new SPSite((properties.Feature.Parent as SPSite).ID))
        {
          // The order matters only for logging. Each helper swallows its own exceptions, so a
          // failing list leaves the next ones to run.
          ReplaceAppList(piSite);
          ReplaceAppViewList(piSite);
          ReplaceAppLanguageFallback(piSite);
          AddToApplicationDeploymentList(piSite);
        }
      }
      catch (Exception ex)
      {
        // Reached only for failures outside the helpers, such as opening the site. The text is
        // formatted to "Exception while activating SmartStream features."
        LogToOperations(ex, Constants.MsgExceptionActivating, Constants.SmartStreamSiteURL);
      }
    }

    /// <summary>
    /// Method to Replace the entry in the Application list
    /// </summary>
    /// <param name="currSite">an SPSite object representing the site to be updated</param>
    private void ReplaceAppList(SPSite currSite)
    {
      string listName = Core.Constants.ApplicationsListName;
      try
      {
        // This trace goes to the combined area/category name, while the later traces in this
        // method use either that name or the bare category name.
        Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationsListName + " for Dorveren SmartStream Application", 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
        // The list is looked up by title on the root web of the site collection, not on the web
        // the base activation creates.
        SPList appList = currSite.RootWeb.Lists[Core.Constants.ApplicationsListName];
        if (appList != null)
        {
          SPQuery appQuery = new SPQuery();
          System.Text.StringBuilder whereStatement = new System.Text.StringBuilder();
          whereStatement.Append("<Where>");
          whereStatement.Append("            <Eq>");
          whereStatement.Append("                <FieldRef Name='LogicalID_x0020_Prefix' />");
          whereStatement.Append("                <Value Type='Text'>lid://dorveren.ss</Value>");
          whereStatement.Append("            </Eq>");
          whereStatement.Append("</Where>");
          appQuery.Query = whereStatement.ToString();
          SPListItemCollection itemCollection = appList.GetItems(appQuery);
          if (itemCollection != null && itemCollection.Count > 0)
          {
            Logger.TraceToDeveloper("Deleting " + itemCollection.Count + " records for lid://dorveren.ss in " + Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
            // Ids are copied out first and the rows are deleted in a second loop, because deleting
            // items while enumerating the SharePoint item collection would change it
            // mid-enumeration.
            List<int> ids = new List<int>();
            foreach (SPListItem listItems in itemCollection)
            {
              ids.Add(listItems.ID);
            }

            foreach (int id in ids)
            {
              // Each row is fetched again by id, and a null result is skipped rather than treated
              // as an error.
              SPListItem item = appList.GetItemById(id);
              if (item != null)
              {
                item.Delete();
              }
            }

            // The reported count is the number of rows the query matched, not a tally of
            // successful Delete calls.
            Logger.TraceToDeveloper("Successfully deleted " + itemCollection.Count + " records for lid://dorveren.ss in " + Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
          }
          else
          {
            Logger.TraceToDeveloper("No existing records for lid://dorveren.ss in " + Core.Constants.ApplicationsListName + " while setting up Dorveren SmartStream Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
          }

          Logger.TraceToDeveloper("Adding a record for lid://dorveren.ss in " + Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
          appList.IsApplicationList = false;
          {
            // Deleting and then adding one row keeps the list idempotent. On a first activation
            // the query finds 0 rows and 1 is added. A second activation finds that 1 row, deletes
            // it and adds 1 again, so the count stays 1.
            SPListItem appItem = appList.Items.Add();
            appItem["Title"] = "Dorveren SmartStream Version 8.0";
            appItem["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
            appItem["ERP_x0020_Version"] = "8.0";
            appItem["Context"] = "portalweb";
            appItem["DrillbackMethod"] = "JavascriptMessage";
            appItem["FavoritesMethod"] = "JavascriptMessage";
            appItem["NavigationMethod"] = "UniqueIFrame";
            appItem["App_x0020_Init_x0020_Message"] = "Implicit";
            // Update commits the new row and its field values to the list; without it nothing is
            // saved.
            appItem.Update();
            Logger.TraceToDeveloper("Successfully added a 2nd record for lid://dorveren.ss in " + Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
          }
        }
        else
        {
          // A missing list is logged at error level to the operations log, and the method returns
          // without touching anything.
          Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationsListName + " while setting up Dorveren SmartStream Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
        }
      }
      catch (Exception e)
      {
        // Any exception ends this list's update here; FeatureActivated still goes on to the
        // Application Views list.
        Logger.LogToOperations(e, "Exception while updating the List - " + Core.Constants.ApplicationsListName + " while setting up Dorveren SmartStream Application.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
      }
    }

    /// <summary>
    /// Method to Replace the entry in the Application View list
    /// </summary>
    /// <param name="currSite">an SPSite object representing the site to be updated</param>
    private void ReplaceAppViewList(SPSite currSite)
    {
      string listName = Core.Constants.ApplicationViewsListName;
      // This trace sits outside the try, so it is written even when the list lookup below fails.
      Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationViewsListName + " for Dorveren SmartStream Application", 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
      try
      {
        SPList appViewList = currSite.RootWeb.Lists[Core.Constants.ApplicationViewsListName];

        if (appViewList == null)
        {
          // The helper formats MsgUnableToFind with the list name, for example "Unable to find the
          // List <name> while setting up Dorveren SmartStream Application. No records were added
          // or deleted."
          this.LogToOperations(Constants.MsgUnableToFind, listName);
          return;
        }

        // Uses the same prefix filter as the Applications list, so only SmartStream view rows are
        // replaced.
        SPQuery appViewQuery = new SPQuery();
        System.Text.StringBuilder whereStatement = new System.Text.StringBuilder();
        whereStatement.Append("<Where>");
        whereStatement.Append("            <Eq>");
        whereStatement.Append("                <FieldRef Name='LogicalID_x0020_Prefix' />");
        whereStatement.Append("                <Value Type='Text'>lid://dorveren.ss</Value>");
        whereStatement.Append("            </Eq>");
        whereStatement.Append("</Where>");
        appViewQuery.Query = whereStatement.ToString();
        SPListItemCollection itemCollection = appViewList.GetItems(appViewQuery);
        if (itemCollection != null && itemCollection.Count > 0)
        {
          Logger.TraceToDeveloper("Deleting " + itemCollection.Count + " records for lid://dorveren.ss in " + Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
          // The ids are collected before any delete for the same reason as in ReplaceAppList: the
          // queried collection is not modified while it is being enumerated.
          List<int> ids = new List<int>();
          foreach (SPListItem listItems in itemCollection)
          {
            ids.Add(listItems.ID);
          }

          foreach (int id in ids)
          {
            SPListItem item = appViewList.GetItemById(id);
            if (item != null)
            {
              item.Delete();
            }
          }

          Logger.TraceToDeveloper("Successfully deleted " + itemCollection.Count + " records for lid://dorveren.ss in " + Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        }
        else
        {
          Logger.TraceToDeveloper("No existing records for lid://dorveren.ss in " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren Smartstream Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        }

        Logger.TraceToDeveloper("Adding records for lid://dorveren.ss in " + Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        {
          SPListItem appViewItem = appViewList.Items.Add();
          appViewItem = appViewList.Items.Add();
          // The Home and Documentation view rows both keep {Hostname}, {Port} and {Context} as
          // literal placeholders; nothing in this method fills them in.
          appViewItem["Title"] = "Dorveren SmartStream 8.0 - Home";
          appViewItem["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
          appViewItem["ERP_x0020_Version"] = "8.0";
          appViewItem["View_x0020_ID"] = "Home";
          appViewItem["URL_x0020_Template"] = "{Hostname}:{Port}/{Context}/portal.aspx";
          // Each row is committed with its own Update call before the next row is added.
          appViewItem.Update();

          appViewItem = appViewList.Items.Add();
          appViewItem["Title"] = "Dorveren SmartStream 8.0 - Documentation";
          appViewItem["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
          appViewItem["ERP_x0020_Version"] = "8.0";
          appViewItem["View_x0020_ID"] = "Documentation";
          appViewItem["URL_x0020_Template"] = "{Hostname}:{Port}/{Context}/portaldoc.aspx";
          appViewItem.Update();

          Logger.TraceToDeveloper("Successfully added records for lid://dorveren.ss into " + Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        }
      }
      catch (Exception)
      {
        Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren SmartStream Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
      }
    }

    /// <summary>
    /// Method to Replace the entry in the Application Language Fallback list
    /// </summary>
    /// <param name="currSite">an SPSite object representing the site to be updated</param>
    private void ReplaceAppLanguageFallback(SPSite currSite)
    {
      string listName = Core.Constants.ApplicationLanguageFallbackViewName;
      Logger.TraceToDeveloper(Constants.MsgUpdatingList + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
      try
      {
        // The local listName holds ApplicationLanguageFallbackViewName, and that title is used for
        // the lookup.
        SPList appLanguageFallbackList = currSite.RootWeb.Lists[listName];
        if (appLanguageFallbackList == null)
        {
          Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren SmartStream Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
          return;
        }

        SPQuery deleteExistingQuery = new SPQuery();
        // The same prefix filter as the other lists, written as a single verbatim literal.
        var whereStatement = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ss</Value></Eq></Where>";
        deleteExistingQuery.Query = whereStatement;

        SPListItemCollection itemCollection = appLanguageFallbackList.GetItems(deleteExistingQuery);
        if (itemCollection != null && itemCollection.Count > 0)
        {
          Logger.TraceToDeveloper(Constants.MsgDeleting + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
          // Rows are deleted by id after the enumeration finishes, as in the other list helpers.
          List<int> ids = new List<int>();
          foreach (SPListItem listItems in itemCollection)
          {
            ids.Add(listItems.ID);
          }

          foreach (int id in ids)
          {
            SPListItem item = appLanguageFallbackList.GetItemById(id);
            if (item != null)
            {
              item.Delete();
            }
          }
        }
        else
        {
          Logger.TraceToDeveloper(Constants.MsgNoRecords + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        }

        Logger.TraceToDeveloper(Constants.MsgSuccDeleted + ":" + itemCollection.Count.ToString() + " " + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        Logger.TraceToDeveloper(Constants.MsgAdding + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        {
          SPListItem appFallbackItem = appLanguageFallbackList.Items.Add();
          appFallbackItem = appLanguageFallbackList.Items.Add();
          // The single fallback row stores the literal locale identifier "*" with fallback
          // language code EN for version 8.0.
          appFallbackItem["Title"] = "Dorveren SmartStream version 8.0";
          appFallbackItem["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
          appFallbackItem["ERP_x0020_Version"] = "8.0";
          appFallbackItem["LocaleIdentifier"] = "*";
          appFallbackItem["FallbackLanguageCode"] = "EN";
          appFallbackItem.Update();
          Logger.TraceToDeveloper(Constants.MsfSuccAdded + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticCategoryName);
        }
      }
      catch (Exception e)
      {
        // Logs only the exception, with no message text, at error level under the bare category
        // name.
        Logger.LogToOperations(e, 0, EventSeverity.Error, Constants.SmartStreamDiagnosticCategoryName);
      }
    }

    /// <summary>
    /// Method to Replace the entry in the Application Deployment list
    /// </summary>
    /// <param name="currentSite">an SPSite object representing the site to be updated</param>
    private void AddToApplicationDeploymentList(SPSite currentSite)
    {
      try
      {
        var biFarmUrl = Utilities.GetPropertyRecursive(Constants.SmartStreamBIConfigurationFarmProperty);
        if (string.IsNullOrEmpty(biFarmUrl) == false)
        {
          var appList = currentSite.RootWeb.Lists[Core.Constants.ApplicationsListName];
          // A missing Applications list reaches the helper as null, and the helper returns false
          // for it, so no deployment row is written.
          var hasWorkspaceBIInAppList = CheckIfWorkspaceBIEntryExistsInAppList(appList);
          if (hasWorkspaceBIInAppList)
          {
            var biFarmUri = new Uri(biFarmUrl);
            var biFarmHost = biFarmUri.Host;
            var biFarmPort = biFarmUri.Port.ToString();
            var biFarmScheme = biFarmUri.Scheme.ToString();
            var appDeploymentList = currentSite.RootWeb.Lists[Core.Constants.ApplicationDeploymentListName];
            if (appDeploymentList != null)
            {
              // Existing rows with the same Logical_x0020_ID are removed first, so repeated
              // activations leave exactly one deployment row for this id. If the removal throws,
              // the add below is skipped.
              DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.SmartStreamBIConfigurationFarmProperty);
              SPListItem appDepListItem = appDeploymentList.Items.Add();
              appDepListItem["Title"] = "Dorveren Workspace BI - SmartStream";
              appDepListItem["ContentTypeId"] = string.Empty;
              appDepListItem["ERP_x0020_Version"] = Core.Constants.DorverenInContextBIVersion;
              appDepListItem["Logical_x0020_ID"] = Constants.SmartStreamBIConfigurationFarmProperty;
              // A new braced GUID is generated on every activation, so this value differs each
              // time the row is recreated.
              appDepListItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
              appDepListItem["Hostname"] = biFarmHost;
              appDepListItem["Port"] = biFarmPort;
              appDepListItem["Context"] = string.Empty;
              appDepListItem["TenantId"] = string.Empty;
              // The comparison is case-insensitive because of ToUpper, so "https" gives true and
              // "http" gives false.
              appDepListItem["Use_x0020_HTTPS"] = (biFarmScheme.ToUpper().Equals("HTTPS")) ? true : false;
              appDepListItem.Update();
              Logger.TraceToDeveloper("Successfully added records for " + Constants.SmartStreamBIConfigurationFarmProperty + " in " + Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
            }
          }
        }
      }
      catch (Exception exception)
      {
        // Catches failures from the property read, the URI parse, the old-row deletion and the
        // new-row update alike.
        Logger.LogToOperations(exception, "Exception while updating the List - " + Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren SmartSteam Application.", 0, EventSeverity.Error, Constants.SmartStreamDiagnosticAreaCategoryName);
      }
    }

    /// <summary>
    /// Mathod to verify whether workspace bi exists in application list.
    /// </summary>
    /// <param name="appList">application list</param>
    /// <returns>true or false</returns>
    private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
    {
      // Starts at false, so a null list also reports no workspace BI entry.
      var retVal = false;
      if (appList != null)
      {
        SPQuery deleteExistingQuery = new SPQuery();
        var whereStatement = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
        deleteExistingQuery.Query = whereStatement;
        SPListItemCollection itemCollection = appList.GetItems(deleteExistingQuery);
        // One or more matching rows is enough for true; the number of rows is not otherwise used.
        if (itemCollection != null && itemCollection.Count > 0)
        {
          retVal = true;
        }
        else
        {
          retVal = false;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Method to delete old records in Workspace BI list before inserting.
    /// </summary>
    /// <param name="appDeploymentList">application deployment list</param>
    /// <param name="logicalId">logical id to be checked for</param>
    private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
    {
      SPQuery deleteExistingQuery = new SPQuery();
      // SecurityElement.Escape replaces the XML special characters <, >, &, " and ', so the id
      // cannot break the CAML. For example, "a&b" becomes "a&amp;b".
      var whereStatement = @"<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
      deleteExistingQuery.Query = whereStatement;
      SPListItemCollection itemCollection = appDeploymentList.GetItems(deleteExistingQuery);
      // A null collection or a zero count returns without deleting anything. This method does no
      // exception handling of its own, so failures propagate to AddToApplicationDeploymentList's
      // catch.
      if (itemCollection != null)
      {
        if (itemCollection.Count <= 0)
        {
          return;
        }

        // The ids are gathered before deletion so the queried collection is not changed during
        // enumeration.
        List<int> ids = new List<int>();
        foreach (SPListItem listItems in itemCollection)
        {
          ids.Add(listItems.ID);
        }

        foreach (int id in ids)
        {
          SPListItem item = appDeploymentList.GetItemById(id);
          if (item != null)
          {
            item.Delete();
          }
        }
      }
    }

    /// <summary>
    /// Prepare the string to log to from parameter
    /// </summary>
    /// <param name="message">message property</param>
    /// <param name="parm1">parm1 property</param>
    private void TraceToDeveloper(string message, object parm1)
    {
      string msg = string.Format(message, parm1);
      Logger.TraceToDeveloper(msg, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
    }

    /// <summary>
    /// Prepare the string to log to from parameter
    /// </summary>
    /// <param name="message">message property</param>
    /// <param name="parm1">parm1 property</param>
    /// <param name="parm2">parm2 property</param>
    private void TraceToDeveloper(string message, object parm1, object parm2)
    {
      string msg = string.Format(message, parm1, parm2);
      Logger.TraceToDeveloper(msg, 0, TraceSeverity.Medium, Constants.SmartStreamDiagnosticAreaCategoryName);
    }

    /// <summary>
    /// Prepare the string to log to from parameter
    /// </summary>
    /// <param name="message">message property</param>
    /// <param name="parm1">parm1 property</param>
    private void LogToOperations(string message, object parm1)
    {
      // Writes at error level to the operations log under the combined area/category name, with no
      // exception attached.
      string msg = string.Format(message, parm1);
      Logger.LogToOperations(msg, 0, EventSeverity.Error, Constants.SmartStreamDiagnosticAreaCategoryName);
    }

    /// <summary>
    /// Prepare the string to log to from parameter
    /// </summary>
    /// <param name="e">Exception property</param>
    /// <param name="message">message property</param>
    /// <param name="parm1">parm1 property</param>
    private void LogToOperations(Exception e, string message, object parm1)
    {
      // Like the overload above, but passes the exception to the logger together with the
      // formatted text.
      string msg = string.Format(message, parm1);
      Logger.LogToOperations(e, msg, 0, EventSeverity.Error, Constants.SmartStreamDiagnosticAreaCategoryName);
    }
  }
}

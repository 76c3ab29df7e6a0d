namespace Dorveren.SmartStream
{
  using System;
  using Dorveren.CompanyOn.Core;
  using Core = Dorveren.CompanyOn.Core;

  /// <summary>
  /// Define constants used by the SmartStreamEventReceiver and the SmartStreamConfiguration web parts
  /// </summary>
  public class Constants
  {
    /// <summary>
    /// This Guid is that defined by the manifest.xml file inside the feature folder
    /// </summary>
    public static Guid SmartStreamWebFeatureId
    {
      get
      {
        // The feature receiver compares against this id, so it must stay equal to the id in the
        // feature manifest or activation will look for the wrong feature.
        return new Guid("996d18d6-9db4-47dc-84b1-acaa539c6999");
      }
    }

    /// <summary>
    /// The value displayed as page title for the 'SmartStream' site
    /// </summary>
    public static string SmartStreamSiteTitle
    {
      get
      {
        return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SmartStream");
      }
    }

    /// <summary>
    /// The value used as the url for the 'SmartStream' site
    /// </summary>
    public static string SmartStreamSiteURL
    {
      get
      {
        // Relative URL of the subsite. The activation error message also uses it as the feature
        // name.
        return "SmartStream";
      }
    }

    /// <summary>
    ///  The title that will appear in the RelatedWeb.application.xml file
    /// within web.config
    /// </summary>
    public static string ApplicationName
    {
      get
      {
        return "SmartStream";
      }
    }

    /// <summary>
    /// The name used for the Sharepoint user group created for the deployment of the SmartStream feature
    /// </summary>
    public static string SmartStreamSharePointGroupName
    {
      get
      {
        return "SmartStream";
      }
    }

    /// <summary>
    /// The description used for the Sharepoint user group created for the deployment of the SmartStream feature
    /// </summary>
    public static string SmartStreamSharePointGroupDescription
    {
      get
      {
        return "SmartStream SharePoint Group";
      }
    }

    /// <summary>
    /// The type of claim that is used for granting access permissions to the
    /// SmartStream Web site
    /// </summary>
    public static string SmartStreamClaimType
    {
      get
      {
        // The claim type URI identifies the claim and is not fetched. Changing it breaks any
        // permission already granted under the old type.
        return "http://schemas.dorveren.com/claims/ApplicationInstance";
      }
    }

    /// <summary>
    /// The value of the claim tied to this application for access permissions
    /// </summary>
    public static string SmartStreamClaimName
    {
      get
      {
        return "SmartStream";
      }
    }

    /// <summary>
    /// A user friendly explanation of the claim being created
    /// </summary>
    public static string SmartStreamClaimNote
    {
      get
      {
        return "SmartStream Claim";
      }
    }

    /// <summary>
    /// Diagnostic category that the SmartStreamEventReceiver class is associated with
    /// that is logged to developer and operations traces
    /// </summary>
    public static string SmartStreamDiagnosticCategoryName
    {
      get
      {
        return "Dorveren SmartStream Web";
      }
    }

    /// <summary>
    /// Diagnostic Area Category that the SmartStreamEventReceiver class is associated with
    /// that is logged to operations traces
    /// </summary>
    public static string SmartStreamDiagnosticAreaCategoryName
    {
      get
      {
        // Combines the shared logging area with this category, giving "<area>/Dorveren SmartStream
        // Web". Some traces log under this combined name and others under the bare category name.
        return Core.Constants.DorverenCompanyOnLoggingArea + "/" + SmartStreamDiagnosticCategoryName;
      }
    }

    public static string SmartStreamBIConfigurationFarmProperty
    {
      get
      {
        // Farm property key that holds the reporting server URL. It is also written as the Logical
        // ID of the deployment entry, so finding and replacing old entries depends on this value.
        return "lid://dorveren.workspacebi.ss";
      }
    }

    /// <summary>
    /// Common Loggging messages Adding
    /// </summary>
    public static string MsgAdding
    {
      get
      {
        // The format strings use {0} and {1} placeholders for string.Format. Where they are
        // concatenated with a list name instead, the placeholders stay in the logged text as
        // written.
        return "Adding records for lid://dorveren.ss in {0}";
      }
    }

    /// <summary>
    /// Common Loggging messages Deleting
    /// </summary>
    public static string MsgDeleting
    {
      get
      {
        return "Deleting {0} records for lid://dorveren.ss in {1}";
      }
    }

    /// <summary>
    /// exception activation msg
    /// </summary>
    public static string MsgExceptionActivating
    {
      get
      {
        return "Exception while activating {0} features.";
      }
    }

    /// <summary>
    /// Msg Updating the list message during activation
    /// </summary>
    public static string MsgExceptionUpdating
    {
      get
      {
        return "Exception while updating the List {0} while setting up Dorveren SmartStream Application.";
      }
    }

    /// <summary>
    /// Msg for no record fooud in list
    /// </summary>
    public static string MsgNoRecords
    {
      get
      {
        // Written for one argument, the list name.
        return "No existing records for lid://dorveren.ss in {0} while setting up Dorveren SmartStream Application. No records were deleted.";
      }
    }

    /// <summary>
    /// msg once adding successfully
    /// </summary>
    public static string MsfSuccAdded
    {
      get
      {
        return "Successfully added {0} records for lid://dorveren.ss into {1}";
      }
    }

    /// <summary>
    /// msg once delted successfully
    /// </summary>
    public static string MsgSuccDeleted
    {
      get
      {
        return "Successfully deleted {0} records for lid://dorveren.ss in {1}";
      }
    }

    /// <summary>
    /// Msg for unable to find list message during activating
    /// </summary>
    public static string MsgUnableToFind
    {
      get
      {
        // Callers pass the list name as {0}. The text says nothing was changed because the method
        // returns before any delete or add.
        return "Unable to find the List {0} while setting up Dorveren SmartStream Application. No records were added or deleted.";
      }
    }

    /// <summary>
    /// Message for updating list
    /// </summary>
    public static string MsgUpdatingList
    {
      get
      {
        return "Updating the List {0} for Dorveren SmartStream Application";
      }
    }

    /// <summary>
    /// msg for fail craeting web part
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

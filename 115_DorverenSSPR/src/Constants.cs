/*
 * Holds the fixed identifiers, names and message templates that the SSPR feature uses to provision
 * its site and list records, and exposes each through a read-only static property. The backing
 * fields are private statics set once when the type loads, so every caller reads the same values.
 * The message properties return composite-format strings that the caller fills in with
 * string.Format. In most templates {0} is the list name, but in some templates {0} is a record
 * count and {1} is the list name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.SharePoint;
using Dorveren.CompanyOn.Core;

namespace Dorveren.SSPR
{
   public class Constants
   {
      #region SSPR

      /// <summary>
      /// Returned through SSPRWebFeatureId, which the event receiver passes back as its
      /// WebFeatureId override.
      /// </summary>
      static Guid sSPRWebFeatureId = new Guid("4D542CA6-036A-4030-9468-9BB3A0949E20");
      /// <summary>
      /// The receiver uses this as the web URL it reports to its base class. The site title is not
      /// stored in a field like this one; it is resolved from resources each time it is read.
      /// </summary>
      static string sSPRSiteURL = "SSPR";
      static string applicationName = "SSPR";

      static string sSPRSharePointGroupName = "SSPR";
      static string sSPRSharePointGroupDescription = "SSPR SharePoint Group";

      /// <summary>
      /// The claim type, name and note are kept together here and reach callers only through the
      /// matching properties below.
      /// </summary>
      static string sSPRClaimType = "http://schemas.dorveren.com/claims/ApplicationInstance";
      static string sSPRClaimName = "SSPR";
      static string sSPRClaimNote = "SSPR Claim";

      static string diagnosticCategoryName = "Dorveren SSPR";

      /// <summary>
      /// One string with two roles. It is the name of the farm property read to find the BI server
      /// URL. It is also the Logical ID written to, and matched against, the Application Deployment
      /// list records.
      /// </summary>
      static string sSPRBIConfigurationFarmProperty = "lid://dorveren.workspacebi.sspr";

      #endregion

      #region SSPR properties

      public static Guid SSPRWebFeatureId
      {
         get { return sSPRWebFeatureId; }
      }

      public static string SSPRSiteTitle
      {
         // Resolved through the resource lookup on every read rather than cached, so each caller
         // gets whatever the lookup returns at that moment.
         get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SSPR"); }
      }

      public static string SSPRSiteURL
      {
         get { return sSPRSiteURL; }
      }

      /// <summary>
      /// Dorveren Application Name
      /// </summary>
      public static string ApplicationName
      {
         get { return applicationName; }
      }

      /// <summary>
      /// SharePoint Group
      /// </summary>
      public static string SSPRSharePointGroupName
      {
         get { return sSPRSharePointGroupName; }
      }

      /// <summary>
      /// SharePoint Group Description
      /// </summary>
      public static string SSPRSharePointGroupDescription
      {
         get { return sSPRSharePointGroupDescription; }
      }

      /// <summary>
      /// Claim Type
      /// </summary>
      public static string SSPRClaimType
      {
         get { return sSPRClaimType; }
      }

      /// <summary>
      ///  Claim Name
      /// </summary>
      public static string SSPRClaimName
      {
         get { return sSPRClaimName; }
      }

      /// <summary> 
      /// Claim Note
      /// </summary>

      public static string SSPRClaimNote
      {
         get { return sSPRClaimNote; }
      }

      /// <summary>
      /// SSPR Diagnostic Category name
      /// </summary>
      public static string SSPRDiagnosticCategoryName
      {
         get { return diagnosticCategoryName; }
      }

      /// <summary>
      /// SSPR Diagnostic Area Category name
      /// </summary>
      public static string SSPRDiagnosticAreaCategoryName
      {
         // Built as area + "/" + category. For example, an area "X" gives "X/Dorveren SSPR". Some
         // trace calls use this combined form while operations logs use the bare category, so both
         // must stay registered.
         get { return CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + diagnosticCategoryName; }
      }

      /// <summary>
      /// BI configuration farm Property
      /// </summary>
      public static string SSPRBIConfigurationFarmProperty
      {
         get { return sSPRBIConfigurationFarmProperty; }
      }


      #endregion

      #region SSPR Messages

      public static string MsgExceptionUpdating
      {
          get
          {
              // The string concatenation produces one literal in which {0} stays a placeholder for
              // the list name, to be filled in by string.Format.
              return "Exception while updating the List " + "{0}" + " while setting up Dorveren SSPR Application.";
          }
      }
      public static string MsgUnableToFind
      {
          get
          {
              return "Unable to find the List " + "{0}" + " while setting up Dorveren SSPR Application. No records were added or deleted.";
          }
      }

      public static string MsgUpdatingList
      {
          get
          {
              return "Updating the List " + "{0}" + " for Dorveren SSPR Application";
          }
      }

      public static string MsgAdding
      {
          get
          {
              // Takes only the list name as {0}. MsgDeleting, MsgSuccDeleted and MsfSuccAdded take
              // the record count as {0} and the list name as {1}, so swapping the arguments gives
              // a readable but wrong message.
              return  "Adding records for " + "lid://dorveren.sspr" + " in " + "{0}";
          }
      }

      public static string MsgNoRecords
      {
          get
          {
              // Takes the list name as {0}; the receiver formats it when a prefix query returns no
              // matching items.
              return "No existing records for " + "lid://dorveren.sspr" + " in " + "{0}" + " while setting up Dorveren SSPR Application. No records were deleted.";
          }
      }

      public static string MsgDeleting
      {
          get
          {
              return "Deleting " + "{0}" + " records for "+  "lid://dorveren.sspr" + " in "+ "{1}";
          }
      }

      public static string MsgSuccDeleted
      {
          get
          {
              return "Successfully deleted "+ "{0}" + " records for " + "lid://dorveren.sspr" + " in "+ "{1}";
          }
      }

      public static string MsfSuccAdded
      {
          get
          {
              return "Successfully added " + "{0}" + " records for " + "lid://dorveren.sspr" + " into " + "{1}";
          }
      }

      public static string MsgFailedWebPart
      {
          get
          {
              // Takes the web part name as {0}. The text states that activation carries on after
              // the failure.
              return "Exception while creating an instance of {0} Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.";
          }
      }

      public static string MsgExceptionActivating
      {
          get
          {
              return "Exception while activating {0} features.";
          }
      }


      #endregion

      /// <summary>
      /// The receiver casts these values to int when logging, so the first member is event ID 0 and
      /// the second is 1. Reordering or inserting members changes the IDs written to the logs.
      /// </summary>
      public enum SSPRLoggingEvents
      {
          SSPRSiteCollectionFeatureReceiverIssue,
          SSPRWebFeatureReceiverIssue
      }
   }
}

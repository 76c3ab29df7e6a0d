using System;
using System.Data.Common;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Determines degree of implementation Analysis Services OLEDB for OLAP.
   /// </summary>
   public enum ASVersion
   {
      /// <summary>
      /// Unknown is 0, so an unset version reads as Unknown.
      /// </summary>
      Unknown = 0,
      V2000,
      V2005,
      V2008,
   }

   /// <summary>
   /// Determines where queries are executed.
   /// </summary>
   public enum ExecutionLocationType
   {
      Default = 0,
      /// <summary>
      /// Numbering starts at 2 after Default, and Unknown is 255.
      /// </summary>
      ClientSide = 2,
      ServerSide = 3,
      Unknown = 255,
   }

   /// <summary>
   /// Summary description for IASSettings.
   /// </summary>
   public interface IASSettings : IOlapDatabaseAliasSettings
   {
      /// <summary>
      /// Gets/Sets unique name style.
      /// </summary>
      UniqueNameStyleType UniqueNameStyle
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets a flag that determines, whether placeholder members are exposed.
      /// </summary>
      bool ExposePlaceHolderMembers
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets execution location property.
      /// </summary>
      ExecutionLocationType ExecutionLocation
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the language identifier.
      /// </summary>
      /// <value>The language identifier.</value>
      int LanguageIdentifier
      {
         get;
         set;
      }     

      /// <summary>
      /// Timeout applied to commands.
      /// </summary>
      int CommandTimeOut
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets AS Version.
      /// </summary>
      ASVersion ASVersion
      {         
         get;
         set;
      }
   }

   /// <summary>
   /// Summary description for IASUserSettings.
   /// </summary>
   public interface IASUserSettings : IDatabaseAliasUserSettings
   {
      /// <summary>
      /// Gets/Sets log file.
      /// </summary>
      string LogFile
      {
         get;
         set;
      }      
   }
}

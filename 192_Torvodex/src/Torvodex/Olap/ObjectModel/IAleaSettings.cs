using System.Data.Common;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Summary description for IAleaSettings.
   /// </summary>
   public interface IAleaSettings : IOlapDatabaseAliasSettings
   {
      /// <summary>
      /// Gets/Sets last opened client handle.
      /// </summary>
      long ClientHandle
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets last opened server cursor.
      /// </summary>
      long ServerCursor
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets socket port number used to connect to Alea engine.
      /// </summary>
      int Port
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets nature of the connection, secured or not.
      /// </summary>
      bool Secured
      {
         get;
         set;
      }

      int LanguageIdentifier
      {
         get;
         set;
      }
   }
}

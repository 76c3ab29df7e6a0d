using System;
using QuateTo.ObjectModel;
using EltaNor.CommonObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Determines authentication types.
   /// </summary>
   public enum AuthenticationType
   {
      /// <summary>
      /// Unknown is 0, the default for an unset field.
      /// </summary>
      Unknown = 0,
      Basic = 1,
      DecisionWare = 2,
      Windows = 3,
      Kerberos = 4,
      Http = 5,
      Dorveren = 6,
      // The names the client forms (186) use.
      AnonymousUser = 7,
      Default = 8,
      DefaultIntegrated = 9,
      Internet = 10,
      Intranet = 11,
   }

	/// <summary>
	/// Summary description for IDatabaseAliasUserSettings.
	/// </summary>
   public interface IDatabaseAliasUserSettings
   {
      /// <summary>
      /// Gets unique identifier of alias's user settings
      /// </summary>
      Guid ID
      {
         get;
      }

      /// <summary>
      /// Gets inheritance flag
      /// </summary>
      bool IsInherited
      {
         get;
      }

      /// <summary>
      /// Gets a flag indicating that there is enough user settings (db login info).
      /// </summary>
      bool HasSufficientLoginInfo
      {
         get;
      }

      /// <summary>
      /// Gets/Sets a flag that should be considered during database log in.
      /// </summary>
      bool Connect
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets authentication flag
      /// </summary>
      AuthenticationType Authentication
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets a flag that determines, whether to save user name or not
      /// </summary>
      bool RememberUserName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets user name
      /// </summary>
      string UserName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets a flag that determines, whether to save password or not
      /// </summary>
      bool RememberPassword
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets password
      /// </summary>
      string Password
      {
         get;
         set;
      }

      /// <summary>
      /// Copies contents into target
      /// </summary>
      void Copy(IDatabaseAliasUserSettings target);

      /// <summary>
      /// Refreshes contents with data stored in back end
      /// </summary>
      /// <returns>true for success; otherwise false</returns>
      bool Refresh();

      /// <summary>
      /// Update/Store contents in backend
      /// </summary>
      /// <returns>true for success; otherwise false</returns>
      bool Update();

      /// <summary>
      /// Delete backend temporary resources used for storing of the settings contents
      /// </summary>
      /// <returns>true for success; otherwise false</returns>
      bool Delete();

      /// <summary>
      /// Checks out alias' user settings
      /// </summary>
      /// <returns>true for success; otherwise false</returns>
      bool CheckOut();

      /// <summary>
      /// Checks in alias' user settings
      /// </summary>
      /// <returns>true for success; otherwise false</returns>
      bool CheckIn();

      /// <summary>
      /// Undo alias' user settings check out
      /// </summary>
      /// <returns>true for success; otherwise false</returns>
      bool UndoCheckOut();

      /// <summary>
      /// Gets/Sets customly defined database properties.
      /// Accepts a ";" delimited string.
      /// </summary>
      string CustomProperties
      {         
         get;
        set;
      }
   }
}

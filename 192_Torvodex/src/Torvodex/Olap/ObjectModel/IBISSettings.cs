using System;
using System.Data.Common;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Unknown is the default value when no version is set.
   /// </summary>
   public enum BISVersion
   {
      Unknown,
      V112,
      V120,
      // The names the client forms (186) use.
      BIS,
      MyDay11 = V112,
      MyDay12 = V120,
   }

   /// <summary>
   /// BIS database alias settings
   /// </summary>
   public interface IBISSettings : IDatabaseAliasSettings
   {
      /// <summary>
      /// Gets/Sets BIS accesor Version
      /// </summary>
      BISVersion BISVersion
      {
         get;
         set;
      }
      /// <summary>
      /// Gets/Sets the port of the BIS CPS Server
      /// </summary>
      int Port
      {
         get;
         set;
      }
      ///<summary>
      /// Gets/Sets the name of the CAS server hosting the  authentication service.
      /// </summary>
      string CASServerName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets the port number of the CAS server hosting the authentication service.
      /// </summary>
      int CASServerPort
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets the name of the LDAP servere.
      /// </summary>
      string LDAPServerName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets the port number of the LDAP server.
      /// </summary>
      int LDAPServerPort
      {
         get;
         set;
      }
   }
}

using System;
using System.Collections.Generic;
using QuateTo.ObjectModel;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines read-only database provider interface
   /// </summary>
   public interface IDatabaseProvider
   {
      /// <summary>
      /// Gets unique identifier of the provider
      /// </summary>
      Guid ID
      {
         get;
      }

      /// <summary>
      /// Gets type of the provider
      /// </summary>
      DatabaseAliasType Type
      {
         get;
      }

      /// <summary>
      /// Gets ODBO flag
      /// </summary>
      bool IsODBO
      {
         get;
      }

      /// <summary>
      /// Gets name of the provider
      /// </summary>
      string Name
      {
         get;
      }

      /// <summary>
      /// Gets supported authentication
      /// </summary>
      List<AuthenticationType> SupportedAuthentications
      {
         get;
      }
   }
}

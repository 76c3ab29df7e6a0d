using System;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines read-only database providers collection interface
   /// </summary>
   public interface IDatabaseProviders : IEnumerable<IDatabaseProvider>
   {
      /// <summary>
      /// Gets a number of authorized providers
      /// </summary>
      int Count
      {
         get;
      }

      /// <summary>
      /// Gets a provider at the requested position
      /// </summary>
      IDatabaseProvider this[int index]
      {
         get;
      }

      /// <summary>
      /// Gets a provider with the requested unique identifier
      /// </summary>
      IDatabaseProvider this[Guid id]
      {
         get;
      }

      /// <summary>
      /// Gets a provider of the requested type
      /// </summary>
      IDatabaseProvider this[DatabaseAliasType type]
      {
         get;
      }
   }
}

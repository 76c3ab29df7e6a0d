using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the database provider type collection type.
   /// </summary>
   public interface IDatabaseProviderTypes : INamedRepositoryObjects<IDatabaseProviderType, DatabaseProviderTypeEventArgs>, IEnumerable<IDatabaseProviderType>
   {
      /// <summary>
      /// Adds a new one to the collection...
      /// </summary>
      IDatabaseProviderType Add(IDatabaseProvider provider, string uniqueName);

      /// <summary>
      /// Adds a new one to the collection...
      /// </summary>
      IDatabaseProviderType Add(IDatabaseProvider provider, string uniqueName, string caption);

      /// <summary>
      /// Adds a new one to the collection...
      /// </summary>
      IDatabaseProviderType Add(IDatabaseProvider provider, string uniqueName, string caption, string description);
   }
}

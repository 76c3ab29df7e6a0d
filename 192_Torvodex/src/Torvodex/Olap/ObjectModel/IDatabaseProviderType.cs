using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
   public interface IDatabaseProviderType : INamedRepositoryObject
   {
      /// <summary>
      /// Gets or sets the caption.
      /// </summary>
      string Caption
      {
         get; set;
      }

      /// <summary>
      /// Gets string ID.
      /// </summary>
      StringID StringID
      {
         get;
      }

      /// <summary>
      /// Gets database provider.
      /// </summary>
      IDatabaseProvider Provider
      {
         get;
      }
   }
}

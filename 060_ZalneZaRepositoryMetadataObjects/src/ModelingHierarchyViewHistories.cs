/*
 * Holds the history entries of a ModelingHierarchyView; the single override builds each
 * ModelingHierarchyViewHistory through the repository factory instead of its internal constructor.
 */
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Contains and manages a list of <see><cref>ModelingHierarchyViewHistory</cref></see> objects.
  /// </summary>
  public class ModelingHierarchyViewHistories : HistoryCollectionBase<ModelingHierarchyViewHistory>
  {
    #region Methods

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase{ModelingHierarchyViewHistory}.CreateHistory"/>
    protected override ModelingHierarchyViewHistory CreateHistory()
    {
      // Parent ties each new entry to the view whose past values it exposes.
      return Repository.Factory.CreateModelingHierarchyViewHistory(Repository, Parent);
    }
    #endregion
  }
}

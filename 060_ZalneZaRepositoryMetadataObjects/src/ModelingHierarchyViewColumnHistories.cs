/*
 * Holds the history entries of one ModelingHierarchyViewColumn, as returned by its History
 * property; the single override builds each entry through the repository factory.
 */
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Contains and manages a list of <see><cref>ModelingHierarchyViewColumnHistory</cref></see> objects.
  /// </summary>
  public class ModelingHierarchyViewColumnHistories : HistoryCollectionBase<ModelingHierarchyViewColumnHistory>
  {
    #region Methods

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase{ModelingHierarchyViewColumnHistory}.CreateHistory"/>
    protected override ModelingHierarchyViewColumnHistory CreateHistory()
    {
      // Parent binds each new entry to the column it describes.
      return Repository.Factory.CreateModelingHierarchyViewColumnHistory(Repository, Parent);
    }
    #endregion
  }
}

/*
 * Supplies the shared string history collection with its entries by overriding the creation hook
 * to ask the repository factory, passing the repository and parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Collection type for <c>ProjectSharedStringHistory</c> objects.
  /// </summary>

  public class ProjectSharedStringHistories : HistoryCollectionBase<ProjectSharedStringHistory>
  {
    protected override ProjectSharedStringHistory CreateHistory()
    {
      return Repository.Factory.CreateProjectSharedStringHistory(Repository, Parent);
    }
  }

}

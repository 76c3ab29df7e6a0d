/*
 * Supplies the shared media history collection with its entries by overriding the creation hook to
 * ask the repository factory, passing the repository and parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Collection type for <c>ProjectSharedMediaHistory</c> objects.
  /// </summary>
  public class ProjectSharedMediaHistories : HistoryCollectionBase<ProjectSharedMediaHistory>
  {
    protected override ProjectSharedMediaHistory CreateHistory()
    {
      return Repository.Factory.CreateProjectSharedMediaHistory(Repository, Parent);
    }
  }
}

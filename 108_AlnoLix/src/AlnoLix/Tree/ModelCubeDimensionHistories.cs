using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  /// <summary>
  /// Represents the history entries for ModelCubeDimension
  /// </summary>
  public class ModelCubeDimensionHistories : HistoryCollectionBase<ModelCubeDimensionHistory>
  {
    /// <summary>
    /// Creates a History-Object
    /// </summary>
    /// <returns>new History-Object</returns>
    protected override ModelCubeDimensionHistory CreateHistory()
    {
      // A new history object is created on every call, tied to the collection's root and parent.
      return Root.Factory.CreateModelCubeDimensionHistory(Root, Parent);
    }
  }
}

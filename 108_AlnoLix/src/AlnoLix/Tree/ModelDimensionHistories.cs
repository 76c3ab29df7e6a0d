namespace AlnoLix.Tree
{
   using AlnoLix.Tree;

   /// <summary>
   /// History table for <see cref="AlnoLix.Tree.ModelDimension"/>
   /// </summary>
   public class ModelDimensionHistories : HistoryCollectionBase<ModelDimensionHistory>
   {
    /// <summary>
    /// Overrides the HistoryCollectionBase CreateHistory (internal) method.
    /// </summary>
    /// <returns>Creates the history file</returns>
    protected override ModelDimensionHistory CreateHistory()
    {
      // History rows share this collection's root and parent.
      return this.Root.Factory.CreateModelDimensionHistory(this.Root, Parent);
    }
   }
}

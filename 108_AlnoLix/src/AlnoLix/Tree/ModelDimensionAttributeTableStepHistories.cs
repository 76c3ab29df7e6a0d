namespace AlnoLix.Tree
{
   using AlnoLix.Tree;

   /// <summary>
   /// History table for <see cref="AlnoLix.Tree.ModelDimensionAttributeTableStep"/>
   /// </summary>
   public class ModelDimensionAttributeTableStepHistories : HistoryCollectionBase<ModelDimensionAttributeTableStepHistory>
   {
    /// <summary>
    /// Overrides the HistoryCollectionBase CreateHistory (internal) method.
    /// </summary>
    /// <returns>Creates the history file</returns>
    protected override ModelDimensionAttributeTableStepHistory CreateHistory()
    {
      // History rows share this collection's root and parent.
      return this.Root.Factory.CreateModelDimensionAttributeTableStepHistory(this.Root, Parent);
    }
   }
}

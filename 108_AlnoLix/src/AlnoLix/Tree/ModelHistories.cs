namespace AlnoLix.Tree
{
   using AlnoLix.Tree;

   /// <summary>
   /// History table for <see cref="AlnoLix.Tree.Model"/>
   /// </summary>
   public class ModelHistories : HistoryCollectionBase<ModelHistory>
   {
    /// <summary>
    /// Overrides the HistoryCollectionBase CreateHistory (internal) method.
    /// </summary>
    /// <returns>Creates the history file</returns>
    protected override ModelHistory CreateHistory()
    {
      // Each history row is created through the factory with the same root and parent as this
      // collection.
      return this.Root.Factory.CreateModelHistory(this.Root, Parent);
    }
   }
}

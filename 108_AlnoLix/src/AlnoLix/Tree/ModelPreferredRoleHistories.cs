namespace AlnoLix.Tree
{
    /// <summary>
    /// Class representing a Collection of ModelPreferredRoleHistory objects.
    /// *** This code is generated ***
    /// </summary>    
    public class ModelPreferredRoleHistories : HistoryCollectionBase<ModelPreferredRoleHistory>
    {
        /// <summary>
        /// Create a History Element 
        /// </summary> 
        protected override ModelPreferredRoleHistory CreateHistory()
        {
            // Each history element is created through the factory with this collection's root and
            // parent object.
            return this.Root.Factory.CreateModelPreferredRoleHistory(this.Root, this.Parent);
        }
    }
}

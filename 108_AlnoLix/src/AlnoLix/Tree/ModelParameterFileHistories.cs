namespace AlnoLix.Tree
{
    /// <summary>
    /// Class representing a Collection of ModelParameterFileHistory objects.
    /// *** This code is generated ***
    /// </summary>    
    public class ModelParameterFileHistories : HistoryCollectionBase<ModelParameterFileHistory>
    {
        /// <summary>
        /// Create a History Element 
        /// </summary> 
        protected override ModelParameterFileHistory CreateHistory()
        {
            // Each history element is created through the factory with this collection's root and
            // parent object.
            return this.Root.Factory.CreateModelParameterFileHistory(this.Root, this.Parent);
        }
    }
}

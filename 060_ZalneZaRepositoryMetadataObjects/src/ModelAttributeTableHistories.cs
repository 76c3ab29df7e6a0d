namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection for all or selected instances of object <see cref="ModelAttributeTableHistory"/> from Repository.
    /// </summary>
    public class ModelAttributeTableHistories : HistoryCollectionBase<ModelAttributeTableHistory>
    {
        #region Other
        /// <summary>
        /// Creates a new instance of the <see cref="ModelAttributeTableHistory"/> class.
        /// </summary>
        /// <returns></returns>
        protected override ModelAttributeTableHistory CreateHistory()
        {
            // Each history entry is bound to the object whose history this collection holds.
            return this.Repository.Factory.CreateModelAttributeTableHistory(this.Repository, this.Parent);
        }
        #endregion
    }
}

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection for all or selected instances of object <see cref="ModelAttributeHistory"/> from Repository.
    /// </summary>
    public class ModelAttributeHistories : HistoryCollectionBase<ModelAttributeHistory>
    {
        #region Other
        /// <summary>
        /// Creates a new instance of the <see cref="ModelAttributeHistory"/> class.
        /// </summary>
        /// <returns></returns>
        protected override ModelAttributeHistory CreateHistory()
        {
            // Each history entry is bound to the attribute whose history this collection holds.
            return this.Repository.Factory.CreateModelAttributeHistory(this.Repository, this.Parent);
        }
        #endregion
    }
}

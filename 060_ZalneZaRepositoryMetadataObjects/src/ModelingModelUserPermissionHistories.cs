
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para/>
    /// Contains collection of all changes of instance of <see cref="ModelingModelUserPermission" /> object
    /// </summary>
    public class ModelingModelUserPermissionHistories : HistoryCollectionBase<ModelingModelUserPermissionHistory>
    {
        /// <summary>
        /// Each entry is created against the same parent permission record.
        /// </summary>
        protected override ModelingModelUserPermissionHistory CreateHistory()
        {
            return Repository.Factory.CreateModelingModelUserPermissionHistory(Repository, Parent);
        }

        public ModelingModelUserPermissionHistories()
        {
        }
    }
}

using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ModelTableHistory"/> objects
    /// </summary>
    public class ModelTableHistories : HistoryCollectionBase<ModelTableHistory>
    {
        /// <summary>
        /// Each entry is created for the table that owns this list.
        /// </summary>
        protected override ModelTableHistory CreateHistory()
        {
            return Repository.Factory.CreateModelTableHistory(Repository, Parent);
        }
    }
}

#region

using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using System.Drawing.Design;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of archived <see cref="ModelSet"/> objects
    /// </summary>
    public class ModelSetHistories : HistoryCollectionBase<ModelSetHistory>
    {
        /// <summary>
        /// Create new <see cref="ModelSetHistory"/> object
        /// </summary>
        /// <returns>Returns new <see cref="ModelSetHistory"/> object</returns>
        protected override ModelSetHistory CreateHistory()
        {
            // Each history entry is bound to the same parent ModelSet as the collection.
            return this.Repository.Factory.CreateModelSetHistory(this.Repository, this.Parent);
        }
    }
}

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
    /// Collection of archived <see cref="ModelScriptParameter"/> objects
    /// </summary>
    public class ModelScriptParameterHistories : HistoryCollectionBase<ModelScriptParameterHistory>
    {
        /// <summary>
        /// Create new <see cref="ModelScriptParameterHistory"/> object
        /// </summary>
        /// <returns>Returns new <see cref="ModelScriptParameterHistory"/> object</returns>
        protected override ModelScriptParameterHistory CreateHistory()
        {
            // Each history entry is tied to the same parent object as the collection.
            return this.Repository.Factory.CreateModelScriptParameterHistory(this.Repository, this.Parent);
        }
    }
}

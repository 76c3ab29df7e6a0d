/*
 * Supplies the history collection for a model. Its one model-specific step builds each
 * ModelHistory entry, whose IDProject, Name, Description and IDDefaultTarget fields are read-only.
 */
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414

using System.Runtime.CompilerServices;
using ZalneZa.Common.Validation;

using ZalneZa.Log;
using ZalneZa.Common.Database;
using ZalneZa.Common.Content;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Metadata.Objects;



namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of histories
    /// </summary>
    public partial class ModelHistories : HistoryCollectionBase<ModelHistory>
    {
        /// <summary>
        /// Creates the history.
        /// </summary>
        /// <returns></returns>
        protected override ModelHistory CreateHistory()
        {
            // The repository factory builds each entry from this collection's Repository and
            // Parent. ModelHistory needs that parent to be non-null.
            return this.Repository.Factory.CreateModelHistory(this.Repository, this.Parent);
        }
    }
}

using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para>Collection of Status bar item action histories.</para>
    /// <para>Derived from <see cref="HistoryCollectionBase{T}">HistoryCollectionBase</see>.</para>
    /// <para>Contains list of <see cref="VisualFrameworkStatusBarItemActionHistory">Status bar item action history</see>.</para>
    /// </summary>
    public class VisualFrameworkStatusBarItemActionHistories : HistoryCollectionBase<VisualFrameworkStatusBarItemActionHistory>
    {
        /// <summary>
        /// Creates VisualFrameworkStatusBarItemAction history instance
        /// </summary>
        protected override VisualFrameworkStatusBarItemActionHistory CreateHistory()
        {
            // Every history entry is created against the action that owns this collection.
            return Repository.Factory.CreateVisualFrameworkStatusBarItemActionHistory(Repository, Parent);
        }
    }
}

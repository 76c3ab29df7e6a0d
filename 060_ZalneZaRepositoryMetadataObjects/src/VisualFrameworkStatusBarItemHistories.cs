using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para>Collection of Status bar item histories.</para>
    /// <para>Derived from <see cref="HistoryCollectionBase{T}">HistoryCollectionBase</see>.</para>
    /// <para>Contains list of <see cref="VisualFrameworkStatusBarItemHistory">Status bar item history</see>.</para>
    /// </summary>
    public class VisualFrameworkStatusBarItemHistories : HistoryCollectionBase<VisualFrameworkStatusBarItemHistory>
    {
        /// <summary>
        /// Creates VisualFrameworkStatusBarItem history instance
        /// </summary>
        protected override VisualFrameworkStatusBarItemHistory CreateHistory()
        {
            // Every history entry is created against the status bar item that owns this
            // collection.
            return Repository.Factory.CreateVisualFrameworkStatusBarItemHistory(Repository, Parent);
        }
    }
}

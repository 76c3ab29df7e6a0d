/*
 * Gives the history collection for status bar items its one custom step: it overrides the base
 * class's creation hook so that new history entries come from the repository factory.
 */
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;

using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class that represents collection of VisualFrameworkStatusBarItemHistory objects. 
    /// </summary>
    public class VisualFrameworkStatusBarItemHistories : HistoryCollectionBase<VisualFrameworkStatusBarItemHistory>
    {
        protected override VisualFrameworkStatusBarItemHistory CreateHistory()
        {
            // The factory gets this collection's repository and parent, and whatever it returns,
            // null included, is passed back unchanged.
            return Repository.Factory.CreateVisualFrameworkStatusBarItemHistory(this.Repository, this.Parent);
        }
    }
}

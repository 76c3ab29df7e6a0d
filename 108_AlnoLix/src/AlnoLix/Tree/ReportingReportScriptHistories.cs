/*
 * Defines the history collection for reporting report scripts; its one added behaviour is making
 * each new history entry through the root object's factory.
 */
using AlnoLix.ServerAPI.Aggregation;
using AlnoLix.ServerAPI.MetaObject;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Metadata;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Metadata.Property;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ReportingReportScriptHistories: HistoryCollectionBase<ReportingReportScriptHistory>
    {
#region Constructor
        public ReportingReportScriptHistories() {}

        #region CreateHistory
        /// <summary>
        /// Overridden. See <see cref="HistoryCollectionBase.CreateHistory()"/>.
        /// </summary>
        protected override ReportingReportScriptHistory CreateHistory()
        {
            // The factory gets this collection's Root and Parent, so each new entry is tied to the
            // same tree root and owner as the collection.
            return this.Root.Factory.CreateReportingReportScriptHistory(this.Root, this.Parent);
        }
        #endregion

#endregion Constructor
    }
}

/*
 * Collection of ReportingBookUserPermissionHistory entries. CreateHistory obtains each item from
 * the root's factory, bound to the collection's Root and Parent.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using AlnoLix.Client;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree {
    #region ReportingBookUserPermissionHistories
    public class ReportingBookUserPermissionHistories : HistoryCollectionBase<ReportingBookUserPermissionHistory> {

        protected override ReportingBookUserPermissionHistory CreateHistory() {
            return Root.Factory.CreateReportingBookUserPermissionHistory(Root, Parent);
        }
    }



    #endregion ReportingBookUserPermissionHistories
}

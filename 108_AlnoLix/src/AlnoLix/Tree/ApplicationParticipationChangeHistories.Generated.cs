/*
 * Collection of ApplicationParticipationChangeHistory entries. CreateHistory makes each item
 * through the root's factory, bound to the collection's Root and Parent.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using AlnoLix.Client;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree {
    #region ApplicationParticipationChangeHistories
    public class ApplicationParticipationChangeHistories : HistoryCollectionBase<ApplicationParticipationChangeHistory> {

        protected override ApplicationParticipationChangeHistory CreateHistory() {
            return Root.Factory.CreateApplicationParticipationChangeHistory(Root, Parent);
        }
    }



    #endregion ApplicationParticipationChangeHistories
}

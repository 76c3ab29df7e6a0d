/*
 * Collection of ApplicationPlanningPreferredRoleHistory entries. CreateHistory builds each item
 * through the root's factory, bound to the collection's Root and Parent.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using AlnoLix.Client;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree {
    #region ApplicationPlanningPreferredRoleHistories
    public class ApplicationPlanningPreferredRoleHistories : HistoryCollectionBase<ApplicationPlanningPreferredRoleHistory> {

        protected override ApplicationPlanningPreferredRoleHistory CreateHistory() {
            return Root.Factory.CreateApplicationPlanningPreferredRoleHistory(Root, Parent);
        }
    }



    #endregion ApplicationPlanningPreferredRoleHistories
}

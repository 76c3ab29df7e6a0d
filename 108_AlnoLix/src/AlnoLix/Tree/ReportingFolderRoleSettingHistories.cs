/*
 * Supplies the history list for ReportingFolderRoleSettingHistory entries, where each new entry is
 * created by the root's factory using this collection's root and parent.
 */
using AlnoLix.Factory;
using AlnoLix.Tree;
using AlnoLix.Query;
using AlnoLix.Diagnostics;
using AlnoLix.DataPersistence;
using AlnoLix.Helpers;
using AlnoLix.Tools;
using AlnoLix.License;
using AlnoLix.Model.References.BaseReferenceClasses;

namespace AlnoLix.Tree
{
    public partial class ReportingFolderRoleSettingHistories : HistoryCollectionBase<ReportingFolderRoleSettingHistory>
    {
        protected override ReportingFolderRoleSettingHistory CreateHistory()
        {
            return this.Root.Factory.CreateReportingFolderRoleSettingHistory(this.Root, this.Parent);
        }
    }
}

/*
 * Supplies the history entries for this record type by overriding CreateHistory, so
 * HistoryCollectionBase receives each entry from the root's factory.
 */
namespace AlnoLix.Tree
{
    using System.Windows.Forms;
    using System.Web;
    using ZalneZa.Common.Configuration;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Client;
    using AlnoLix.GUI;
    using AlnoLix.OleDBAPI;
    using AlnoLix.Tools;
    using Torvodex.LogicLayerConfigurator;

    public class VisualFrameworkRegisterredRolePermissionHistories : HistoryCollectionBase<VisualFrameworkRegisterredRolePermissionHistory>
    {
        protected override VisualFrameworkRegisterredRolePermissionHistory CreateHistory()
        {
            // Each new entry is created by the root's factory and bound to the root and to the
            // owning object whose history the collection holds.
            return this.Root.Factory.CreateVisualFrameworkRegisterredRolePermissionHistory(this.Root, this.Parent);
        }
        public VisualFrameworkRegisterredRolePermissionHistories() { }
    }
}

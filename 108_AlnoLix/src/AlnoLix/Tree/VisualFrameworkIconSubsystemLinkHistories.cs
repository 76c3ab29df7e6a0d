/*
 * Supplies the history entries for this record type by overriding CreateHistory, so
 * HistoryCollectionBase gets each entry from the root's factory.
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

    public class VisualFrameworkIconSubsystemLinkHistories : HistoryCollectionBase<VisualFrameworkIconSubsystemLinkHistory>
    {
        protected override VisualFrameworkIconSubsystemLinkHistory CreateHistory()
        {
            // The factory receives both the root and the owning object, which ties each new
            // history entry to the object whose history this is.
            return this.Root.Factory.CreateVisualFrameworkIconSubsystemLinkHistory(this.Root, this.Parent);
        }
        public VisualFrameworkIconSubsystemLinkHistories() { }
    }
}

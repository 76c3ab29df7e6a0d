/*
 * Describes one list placed in the slicer: the server list and its chosen members, both created by
 * the constructor. Unlike DrilledList it carries no subtotals or drill state, so ViewDefinition
 * resets subtotals only on the DrilledList side when a list moves between the slicer and an axis.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using QuaneRa.Executor.ListObjectModel;
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class Slicer : ViewFireEvents
    {
        private MemberArray selectedMembers;
        private ServerListModel serverList;

        public Slicer()
        {
            this.selectedMembers = new MemberArray();
            this.serverList = new ServerListModel();
        }

        [XmlArray("SelectedMembers"), XmlArrayItem("MemberUName", typeof(string))]
        public MemberArray SelectedMembers
        {
            get { return this.selectedMembers; }
            set { this.selectedMembers = value; }
        }

        public ServerListModel ServerList
        {
            get { return this.serverList; }
            set { this.serverList = value; }
        }
    }
}

/*
 * Describes one list placed on a row or column axis: the server list it shows, the chosen members,
 * the drill path, subtotal flags, a named set name and the drill state. The constructor creates
 * the member arrays, the subtotals and the server list, and sets the drill state to NoDrillDown.
 * ViewDefinition can therefore fill SelectedMembers or reset SubTotals on a new instance without
 * null checks. Both member arrays serialize each entry as a MemberUName string element.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using QuaneRa.Executor.ListObjectModel;
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class DrilledList : ViewFireEvents
    {
        private MemberArray selectedMembers;
        private MemberArray drillPath;
        private string drilledMember;
        private string namedSetName;
        private SubTotals subTotals;
        private DrillDownType drilledDown;
        private ServerListModel serverList;

        public DrilledList()
        {
            this.selectedMembers = new MemberArray();
            this.drillPath = new MemberArray();
            this.subTotals = new SubTotals();
            this.serverList = new ServerListModel();
            this.drilledDown = DrillDownType.NoDrillDown;
        }

        [XmlArrayItem("MemberUName", typeof(string)), XmlArray("SelectedMembers")]
        public MemberArray SelectedMembers
        {
            get { return this.selectedMembers; }
            set { this.selectedMembers = value; }
        }

        [XmlArray("DrillPath"), XmlArrayItem("MemberUName", typeof(string))]
        public MemberArray DrillPath
        {
            get { return this.drillPath; }
            set { this.drillPath = value; }
        }

        /// <summary>
        /// With no XML attribute, XmlSerializer writes this under its property name. NamedSetName
        /// and DrilledMember below start null, since the constructor leaves them unset.
        /// </summary>
        public ServerListModel ServerList
        {
            get { return this.serverList; }
            set { this.serverList = value; }
        }

        public string NamedSetName
        {
            get { return this.namedSetName; }
            set { this.namedSetName = value; }
        }

        [XmlElement("SubTotals")]
        public SubTotals SubTotals
        {
            get { return this.subTotals; }
            set { this.subTotals = value; }
        }

        [XmlElement("DrilledDown")]
        public DrillDownType DrilledDown
        {
            get { return this.drilledDown; }
            set { this.drilledDown = value; }
        }

        [XmlElement("DrilledMember")]
        public string DrilledMember
        {
            get { return this.drilledMember; }
            set { this.drilledMember = value; }
        }
    }
}

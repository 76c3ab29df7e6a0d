/*
 * Represents one axis of a view for XML serialization: its type, written as the Name attribute, an
 * ordered list of drilled lists, and a suppression filter. The constructor creates the list and
 * the filter, so a new axis can take drilled lists and filter settings at once.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class Axis : ViewFireEvents
    {
        private AxisType axisType;
        private DrilledListArray drilledLists;
        private AxisFilter axisFilter;

        public Axis()
        {
            this.drilledLists = new DrilledListArray();
            this.axisFilter = new AxisFilter();
        }

        [XmlAttribute("Name")]
        public AxisType AxisType
        {
            get { return this.axisType; }
            set { this.axisType = value; }
        }

        [XmlArray("DrilledLists"), XmlArrayItem("DrilledList", typeof(DrilledList))]
        public DrilledListArray DrilledLists
        {
            get { return this.drilledLists; }
            set { this.drilledLists = value; }
        }

        [XmlElement("AxisFilter")]
        public AxisFilter AxisFilter
        {
            get { return this.axisFilter; }
            set { this.axisFilter = value; }
        }
    }
}

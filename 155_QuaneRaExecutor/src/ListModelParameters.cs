/*
 * Holds a list model's parameter entries and an enable flag for XML serialization. Items are
 * written as elements whose names depend on each entry's concrete type. Enable reads as true when
 * unset, and the XML form drops a plain true so that only non-default states are written.
 */
using System;
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;

using System.Xml.Serialization;

namespace QuaneRa.Executor
{
    public class ListModelParameters
    {
        private GenericList<ListModelParameter> items;
        private TypedBool enable;

        /// <summary>
        /// XmlSerializer chooses the element name from each item's runtime type, and chooses the
        /// type from the element name when reading.
        /// </summary>
        [XmlElement("Single", typeof(ListModelSingleParameter))]
        [XmlElement("List", typeof(ListModelListParameter))]
        [XmlElement("HierarchyNodes", typeof(ListModelHierarchyNodesParameter))]
        [XmlElement("Range", typeof(ListModelRangeParameter))]
        public GenericList<ListModelParameter> Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// The Ignore tag keeps this property out of ListModelScanner's collected properties.
        /// </summary>
        [XmlElement("Enable"), ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                // Returning null for a plain true value leaves the element out of the XML. On
                // reading, the missing element leaves the field null, and Enable then supplies
                // true.
                if (enable != null && enable.Type == ListObjectModel.ValueType.Value && enable.Value) return null;
                return enable;
            }
            set
            {
                enable = value;
            }
        }

        [XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                // The first read creates and stores a true flag, so this getter changes state.
                if (enable == null) enable = new TypedBool(true);
                return enable;
            }
            set
            {
                enable = value;
            }
        }
    }
}

/*
 * Holds the sorting settings of a list set for XML serialization: the Criteria elements and an
 * enable flag that the code exposes through two properties. Enable reads as true when no flag is
 * set. XmlEnable hides a plain true value, so the Enable element is written only for a false or
 * non-Value-typed flag.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    using EltaNor.Common;
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    public class BISListModelSorting
    {
        private QuaneRa.Executor.ListObjectModel.TypedBool enable;
        private GenericList<BISListModelSortingCriteria> criterias;

        [XmlElement("Criteria")]
        public GenericList<BISListModelSortingCriteria> Criterias
        {
            get
            {
                return this.criterias;
            }
            set
            {
                this.criterias = value;
            }
        }

        [XmlIgnore]
        public QuaneRa.Executor.ListObjectModel.TypedBool Enable
        {
            get
            {
                // The default flag is created on first read and stored, so later reads return the
                // same object and sorting counts as enabled when the XML had no Enable element.
                if (this.enable == null)
                {
                    this.enable = new QuaneRa.Executor.ListObjectModel.TypedBool(true);
                }
                return this.enable;
            }
            set
            {
                this.enable = value;
            }
        }

        [XmlElement("Enable"), ListProperty(ListPropertyValueType.Ignore)]
        public QuaneRa.Executor.ListObjectModel.TypedBool XmlEnable
        {
            get
            {
                // Returning null for a Value-typed true flag makes XmlSerializer leave out the
                // Enable element, since true is already the default. A false flag, or one whose
                // Type is not Value, is returned and written.
                if (((this.enable != null) && (this.enable.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value)) && this.enable.Value)
                {
                    return null;
                }
                return this.enable;
            }
            set
            {
                this.enable = value;
            }
        }
    }
}

/*
 * Models one leaf filter condition: what it filters by, up to two operators and values, a compare
 * type, and optional member property, dataspace, custom MDX and aggregation level. Operator1 and
 * Type each pair two properties over one field: the public one is XmlIgnore and falls back to None
 * or String when unset, while the Xml-prefixed one is what XmlSerializer writes and returns null
 * for that literal default so the element is omitted.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuaneRa.Executor;


namespace QuaneRa.Executor.ListObjectModel
{
    public class Filter : FilterBase
    {
        #region Private Fields

        /// <summary>
        /// Enum fields start at zero, so a new Filter filters by Caption with AggregationLevel
        /// BaseMembers.
        /// </summary>
        private FilterBy			filterBy;
        private TypedComparisonOperator		operator1;
        private TypedComparisonOperator		operator2;
        private TypedString				value1;
        private TypedString				value2;
        private TypedCompareType			type;
        private MemberProperty		memberProperty;
        private Dataspace			dataspace;
        private TypedString				customMDX;
        private AggregationLevel		aggregationLevel;

        #endregion

        #region Properties
        [XmlElement("FilterBy")]
        public FilterBy FilterBy
        {
            get
            {
                return filterBy;
            }
            set
            {
                filterBy = value;
            }
        }

        [XmlIgnore]
        public TypedComparisonOperator Operator1
        {
            get
            {
                if (operator1 == null)
                {
                    operator1 = new TypedComparisonOperator(ComparisonOperator.None);
                }
                return operator1;
            }
            set
            {
                operator1 = value;
            }
        }
        /// <summary>
        /// Only a literal None is dropped; an operator whose Type is not Value is always written.
        /// Reading XML without an Operator element leaves the field null, and Operator1 then yields
        /// None again, so the default survives a round trip.
        /// </summary>
        [ListPropertyAttribute(ListPropertyValueType.Ignore)]
        [XmlElement("Operator")]
        public TypedComparisonOperator XmlOperator1
        {
            get
            {
                if (operator1 != null)
                {
                    if (operator1.Type == ValueType.Value)
                    {
                        if ((ComparisonOperator)operator1.Value == ComparisonOperator.None)
                        {
                            return null;
                        }
                    }
                }
                return operator1;
            }
            set
            {
                operator1 = value;
            }
        }

        /// <summary>
        /// XmlIgnore with no Xml counterpart, so Operator2 is never serialized and a deserialized
        /// Filter reads it as None.
        /// </summary>
        [XmlIgnore]
        public TypedComparisonOperator Operator2
        {
            get
            {
                if (operator2 == null)
                {
                    operator2 = new TypedComparisonOperator(ComparisonOperator.None);
                }
                return operator2;
            }
            set
            {
                operator2 = value;
            }
        }

		/// <summary>
		/// Serialized under the element name Value; ListProperty marks it Generic.
		/// </summary>
		[XmlElement("Value")]
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedString Value1
		{
			set
			{
				value1 = value;
			}
			get
			{
				return value1;
			}
		}

		/// <summary>
		/// XmlIgnore, so Value2 is never written and a deserialized Filter has it null.
		/// </summary>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedString Value2
		{
			set
			{
				value2 = value;
			}
			get
			{
				return value2;
			}
		}

        /// <summary>
        /// Falls back to String when unset, the same value XmlType leaves out of the XML.
        /// </summary>
        [XmlIgnore]
        public TypedCompareType Type
        {
            get
            {
                if (type == null)
                {
                    type = new TypedCompareType(CompareType.String);
                }
                return type;
            }
            set
            {
                type = value;
            }
        }
        /// <summary>
        /// Drops only a literal String compare type; for example WildCard is written as a Type
        /// element, while String is omitted.
        /// </summary>
        [ListPropertyAttribute(ListPropertyValueType.Ignore)]
        [XmlElement("Type")]
        public TypedCompareType XmlType
        {
            get
            {
                if (type != null)
                {
                    if (type.Type == ValueType.Value)
                    {
                        if ((CompareType)type.Value == CompareType.String)
                        {
                            return null;
                        }
                    }
                }
                return type;
            }
            set
            {
                type = value;
            }
        }
        [XmlElement("MemberProperty")]
        public MemberProperty MemberProperty
        {
            get
            {
                return memberProperty;
            }
            set
            {
                memberProperty = value;
            }
        }
        [XmlElement("Dataspace")]
        public Dataspace Dataspace
        {
            get
            {
                return dataspace;
            }
            set
            {
                dataspace = value;
            }
        }

        [XmlElement("CustomMDX")]
        public TypedString CustomMDX
        {
            get
            {
                return customMDX;
            }
            set
            {
                customMDX = value;
            }
        }

        [XmlElement("AggregationLevel")]
        public AggregationLevel AggregationLevel
        {
            get
            {
                return aggregationLevel;
            }
            set
            {
                aggregationLevel = value;
            }
        }

        #endregion

        #region APIs
        /// <summary>
        /// customMDX, dataspace, memberProperty and value1 are copied through their own DeepCopy
        /// when present; operator1 and type are assigned as the same objects, and the enums copy by
        /// value. Enable is read through its getter, so a source with no flag first gets a literal
        /// true, and the copy's flag is never null.
        /// </summary>
        public override FilterBase DeepCopy()
        {
            Filter copyNewFilter = new Filter();
            if (customMDX != null)
            {
                copyNewFilter.customMDX = customMDX.DeepCopy();
            }
            if (dataspace != null)
            {
                copyNewFilter.dataspace = dataspace.DeepCopy();
            }
            if (memberProperty != null)
            {
                copyNewFilter.memberProperty = memberProperty.DeepCopy();
            }            
            if (operator1 != null)
            {
                copyNewFilter.operator1 = operator1;
            }
            if (value1 != null)
            {
                copyNewFilter.value1 = Value1.DeepCopy();
            }
            if (type != null)
            {
                copyNewFilter.type = type;
            }
            copyNewFilter.filterBy = filterBy;
            copyNewFilter.aggregationLevel = aggregationLevel;
            copyNewFilter.Enable = Enable;
            return copyNewFilter;
        }
        #endregion
    }
}

/*
 * Attribute that tags a property with a ListPropertyValueType. The value type defaults to Generic
 * and can be set through the constructor or the property. Match treats two instances as matching
 * when their value types are equal, ignoring everything else.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaneRa.Executor.ListObjectModel
{
    public class ListPropertyAttribute : Attribute
    {
        ListPropertyValueType _valueType = ListPropertyValueType.Generic;
        public ListPropertyAttribute(ListPropertyValueType valueType) : base()
        {
            _valueType = valueType;
        }

        public ListPropertyValueType PropertyValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
            }
        }

        public override bool Match(object obj)
        {
            // Null, or any object that is not a ListPropertyAttribute, never matches.
            if (obj == null)
                return false;
            ListPropertyAttribute attribute = obj as ListPropertyAttribute;
            if (attribute == null)
                return false;
            return _valueType == attribute._valueType;
        }
    }
}

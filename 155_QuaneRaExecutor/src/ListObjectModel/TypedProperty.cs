/*
 * Immutable pair of a typed list-model value and the kind under which ListModelScanner found it.
 * The scanner's enumerables filter on both the value type and the kind.
 */
using System;
using System.Collections.Generic;

namespace QuaneRa.Executor.ListObjectModel
{
    internal class TypedProperty : ITypedProperty
    {
        private readonly TypedBase _property;
        private readonly ListPropertyValueType _valueType;

        public TypedProperty(TypedBase property, ListPropertyValueType valueType)
        {
            _property = property;
            _valueType = valueType;
        }

        public TypedBase Property
        {
            get { return _property; }
        }

        public ListPropertyValueType Type
        {
            get { return _valueType; }
        }
    }
}

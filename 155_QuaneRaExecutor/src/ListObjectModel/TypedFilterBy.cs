/*
 * Wraps a FilterBy as a literal value or a formula string through TypedEnum. Each constructor
 * records typeof(FilterBy) in enumType. The implicit operator converts a plain FilterBy.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedFilterBy : TypedEnum
    {
        public TypedFilterBy()
        {
            this.enumType = localType;
        }

        public TypedFilterBy(FilterBy value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedFilterBy(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedFilterBy(FilterBy value)
        {
            return new TypedFilterBy(value);
        }

        static Type localType = typeof(FilterBy);
    }
}

/*
 * Wraps a SortBy as a literal value or a formula string through TypedEnum. Each constructor
 * records typeof(SortBy) in enumType. The implicit operator converts a plain SortBy.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedSortBy : TypedEnum
    {
        public TypedSortBy()
        {
            this.enumType = localType;
        }

        public TypedSortBy(SortBy value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedSortBy(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedSortBy(SortBy value)
        {
            return new TypedSortBy(value);
        }

        static Type localType = typeof(SortBy);
    }
}

/*
 * Wraps a SortOrder as a literal value or a formula string through TypedEnum. Each constructor
 * records typeof(SortOrder) in enumType. The implicit operator converts a plain SortOrder.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedSortOrder : TypedEnum
    {
        public TypedSortOrder()
        {
            this.enumType = localType;
        }

        public TypedSortOrder(SortOrder value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedSortOrder(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedSortOrder(SortOrder value)
        {
            return new TypedSortOrder(value);
        }

        static Type localType = typeof(SortOrder);
    }
}

/*
 * Wraps a SetOperator as a literal value or a formula string through TypedEnum. Each constructor
 * stores typeof(SetOperator) in enumType. The implicit operator converts a plain SetOperator.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedSetOperator : TypedEnum
    {
        public TypedSetOperator()
        {
            this.enumType = localType;
        }

        public TypedSetOperator(SetOperator value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedSetOperator(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedSetOperator(SetOperator value)
        {
            return new TypedSetOperator(value);
        }

        static Type localType = typeof(SetOperator);
    }
}

/*
 * Wraps a LogicalOperator as a literal value or a formula string through TypedEnum. Each
 * constructor stores typeof(LogicalOperator) in enumType. The implicit operator converts a plain
 * LogicalOperator.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedLogicalOperator : TypedEnum
    {
        public TypedLogicalOperator()
        {
            this.enumType = localType;
        }

        public TypedLogicalOperator(LogicalOperator value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedLogicalOperator(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedLogicalOperator(LogicalOperator value)
        {
            return new TypedLogicalOperator(value);
        }

        static Type localType = typeof(LogicalOperator);
    }
}

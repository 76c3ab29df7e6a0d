/*
 * Wraps a ComparisonOperator as a literal value or a formula string through TypedEnum. Each
 * constructor records typeof(ComparisonOperator) in enumType after the base constructor runs. The
 * implicit operator converts a plain ComparisonOperator.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedComparisonOperator : TypedEnum
    {
        public TypedComparisonOperator()
        {
            this.enumType = localType;
        }

        public TypedComparisonOperator(ComparisonOperator value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedComparisonOperator(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedComparisonOperator(ComparisonOperator value)
        {
            return new TypedComparisonOperator(value);
        }

        /// <summary>
        /// Static initializer, run before the first instance is built.
        /// </summary>
        static Type localType = typeof(ComparisonOperator);
    }
}

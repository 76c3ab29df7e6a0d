/*
 * Wraps an AggregationLevel as either a literal enum value or a formula string through TypedEnum.
 * Each constructor stores typeof(AggregationLevel) in enumType after the base constructor runs.
 * The implicit operator lets a plain AggregationLevel be assigned directly.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedAggregationLevel : TypedEnum
    {
        public TypedAggregationLevel()
        {
            this.enumType = localType;
        }

        public TypedAggregationLevel(AggregationLevel value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedAggregationLevel(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedAggregationLevel(AggregationLevel value)
        {
            return new TypedAggregationLevel(value);
        }

        /// <summary>
        /// Static initializers run before the first instance is built, so every constructor sees
        /// this non-null.
        /// </summary>
        static Type localType = typeof(AggregationLevel);
    }
}

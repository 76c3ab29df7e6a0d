/*
 * Wraps a CompareType as either a literal enum value or a formula string through TypedEnum. Each
 * constructor stores typeof(CompareType) in enumType. The implicit operator allows direct
 * assignment from CompareType.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{

    public class TypedCompareType : TypedEnum
    {
        public TypedCompareType()
        {
            this.enumType = localType;
        }

        public TypedCompareType(CompareType value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedCompareType(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedCompareType(CompareType value)
        {
            return new TypedCompareType(value);
        }

        /// <summary>
        /// Initialized before any instance is constructed, so constructors always find it set.
        /// </summary>
        static Type localType = typeof(CompareType);
    }
}

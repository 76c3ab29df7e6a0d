/*
 * Wraps a DimensionEntryType as a literal enum value or a formula string through TypedEnum. Each
 * constructor records typeof(DimensionEntryType) in enumType. The implicit operator converts a
 * plain DimensionEntryType.
 */
using System;
using System.Collections.Generic;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedDimensionEntryType : TypedEnum
    {
        public TypedDimensionEntryType()
        {
            this.enumType = localType;
        }

        public TypedDimensionEntryType(DimensionEntryType value)
            : base(value)
        {
            this.enumType = localType;
        }


        public TypedDimensionEntryType(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedDimensionEntryType(DimensionEntryType value)
        {
            return new TypedDimensionEntryType(value);
        }

        /// <summary>
        /// Readonly, so the recorded type cannot be reassigned after initialization.
        /// </summary>
        readonly static Type localType = typeof(DimensionEntryType);

    }
}

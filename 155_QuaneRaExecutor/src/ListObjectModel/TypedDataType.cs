/*
 * Wraps a DataType as a literal value or a formula string through TypedEnum. Each constructor
 * records typeof(DataType) in enumType. The implicit operator converts a plain DataType.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedDataType : TypedEnum
    {
        public TypedDataType()
        {
            this.enumType = localType;
        }

        public TypedDataType(DataType value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedDataType(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }


        public static implicit operator TypedDataType(DataType value)
        {
            return new TypedDataType(value);
        }

        static Type localType = typeof(DataType);
    }
}

/*
 * Wraps a CustomMDXType as a literal enum value or a formula string through TypedEnum, recording
 * typeof(CustomMDXType) in enumType. It adds an Empty instance and an IsEmpty test for the
 * formula-mode, empty-text state.
 */
using System;
using System.Collections.Generic;


namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedCustomMDXType : TypedEnum
    {
        public TypedCustomMDXType()
        {
            this.enumType = localType;
        }

        public TypedCustomMDXType(CustomMDXType value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedCustomMDXType(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }

        public static implicit operator TypedCustomMDXType(CustomMDXType value)
        {
            return new TypedCustomMDXType(value);
        }

        public static TypedCustomMDXType Empty
        {
            get
            {
                // Type is set through the property and the text directly. This is the only state
                // IsEmpty reports as empty.
                return new TypedCustomMDXType() { Type = ValueType.Formula, stringVal = String.Empty };
            }
        }

        public bool IsEmpty
        {
            get
            {
                // A null formula string or Value mode is not empty.
                return Type == ValueType.Formula && stringVal != null && stringVal.Length == 0;
            }
        }

        static Type localType = typeof(CustomMDXType);

    }
}

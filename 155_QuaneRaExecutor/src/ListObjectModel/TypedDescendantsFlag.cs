/*
 * Wraps a DescendantsFlag as a literal value or a formula string through TypedEnum, recording
 * typeof(DescendantsFlag) in enumType. Its string constructor parses the value itself rather than
 * calling the base string constructor.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedDescendantsFlag : TypedEnum
    {
        public TypedDescendantsFlag()
        {
            this.enumType = localType;
        }

        public TypedDescendantsFlag(DescendantsFlag value)
            : base(value)
        {
            this.enumType = localType;
        }

        public TypedDescendantsFlag(string value, ValueType type)
        {
            this.enumType = localType;
            // Enum.Parse ignores case and throws on a null or unknown name. In Formula mode the
            // text is stored unparsed.
            if (type == ValueType.Value)
                this.enumVal = (DescendantsFlag)Enum.Parse(typeof(DescendantsFlag), value, true);
            else
                this.stringVal = value;
            // Type is set after the value so that the mode matches what was stored.
            this.Type = type;
        }


        public static implicit operator TypedDescendantsFlag(DescendantsFlag value)
        {
            return new TypedDescendantsFlag(value);
        }

        static Type localType = typeof(DescendantsFlag);
    }
}

/*
 * Wraps a Hide value as a literal or a formula string through TypedEnum. Each constructor records
 * typeof(Hide) in enumType. The implicit operator converts a plain Hide.
 */
using System;

namespace QuaneRa.Executor.ListObjectModel
{
    public class TypedHide : TypedEnum
    {
        public TypedHide()
        {
            this.enumType = localType;
        }

        public TypedHide(Hide value) : base(value)
        {
            this.enumType = localType;
        }

        public TypedHide(string value, ValueType type)
            : base(value, type)
        {
            this.enumType = localType;
        }

        public static implicit operator TypedHide(Hide value)
        {
            return new TypedHide(value);
        }

        static Type localType = typeof(Hide);
    }
}

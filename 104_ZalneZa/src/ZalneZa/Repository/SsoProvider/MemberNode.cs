/*
 * Defines the common shape of a user or group entry in the SSO registration UI. Two nodes are
 * equal when they are the same object, or when both are non-null and their SsoMember values are
 * equal. The hash code is taken from SsoMember, so it matches that equality.
 */
namespace ZalneZa.Repository.SsoProvider
{
    using System;
    using ZalneZa.Repository.SsoApi;

    internal abstract class MemberNode
    {
        public abstract String Name { get; }
        public abstract String Description { get; }
        public abstract String Identity { get; }
        public abstract Boolean IsGroup { get; }
        public abstract SsoMember SsoMember { get; }

        public static Boolean operator ==(MemberNode x, MemberNode y)
        {
            if (Object.ReferenceEquals(x, y))
            {
                return true;
            }
            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
            {
                return false;
            }
            // Two nodes whose SsoMember is null count as equal. A null value on the left only
            // equals a null value on the right.
            if (x.SsoMember == null)
            {
                return y.SsoMember == null;
            }
            return x.SsoMember.Equals(y.SsoMember);
        }
        public static Boolean operator !=(MemberNode x, MemberNode y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            // An argument that is not a MemberNode becomes null through as, so the comparison
            // returns false.
            return (this == (obj as MemberNode));
        }
        public override int GetHashCode()
        {
            // Uses the same SsoMember that operator == compares, so nodes that compare equal hash
            // alike whenever SsoMember's own Equals and GetHashCode agree.
            return SsoMember.GetHashCode();
        }
    }
}

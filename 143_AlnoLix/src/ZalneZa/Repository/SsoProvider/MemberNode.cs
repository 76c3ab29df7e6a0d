/*
 * Defines registration tree nodes whose equality rests on the SsoMember they expose. The ==
 * operator settles matching references and nulls first, treats two nodes with null members as
 * equal, and otherwise defers to SsoMember.Equals. Equals and != route through ==, and GetHashCode
 * uses the member's hash.
 */
using System;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    internal abstract class MemberNode
    {
        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract string Identity { get; }

        public abstract bool IsGroup { get; }

        public abstract SsoMember SsoMember { get; }

        public static bool operator ==(MemberNode x, MemberNode y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
            {
                return false;
            }

            if (x.SsoMember == null)
            {
                return y.SsoMember == null;
            }

            return x.SsoMember.Equals(y.SsoMember);
        }

        public static bool operator !=(MemberNode x, MemberNode y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return this == obj as MemberNode;
        }

        public override int GetHashCode()
        {
            // Requires a non-null SsoMember. Nodes that compare equal then share a hash code,
            // provided SsoMember's own Equals and GetHashCode agree.
            return SsoMember.GetHashCode();
        }

        protected MemberNode()
        {
        }
    }
}

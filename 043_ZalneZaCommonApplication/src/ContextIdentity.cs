/*
 * Identifies a context as the primary one or as a secondary one keyed by a Type. Equality and
 * hashing compare only that Type, so the shared Primary object equals any identity built with a
 * null Type.
 */
using System;

namespace ZalneZa.Common.Application
{
    public sealed class ContextIdentity
    {
        private static ContextIdentity _primary = new ContextIdentity();

        public static ContextIdentity Primary { get { return _primary; } }

        private readonly Type _identity;

        private ContextIdentity()
        {
        }

        public ContextIdentity(Type type)
        {
            _identity = type;
        }

        public override string ToString()
        {
            if (_identity != null)
            {
                return string.Format("secondary ({0})", _identity.Name);
            }
            
            return "primary";
        }

        public override bool Equals(object obj)
        {
            ContextIdentity identity2 = obj as ContextIdentity;
            if (identity2 == null)
            {
                return false;
            }

            // Two secondaries built from the same Type are equal, e.g. two new
            // ContextIdentity(typeof(X)) objects match, which lets separate objects serve as the
            // same dictionary key.
            return _identity == identity2._identity;
        }

        public override int GetHashCode()
        {
            return _identity != null ? _identity.GetHashCode() : 0;
        }

        public static bool operator ==(ContextIdentity a, ContextIdentity b)
        {
            // Null-safe, so a null identity (GetIdentity can return one) can be compared with
            // Primary without throwing; two nulls count as equal.
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;

            return a.Equals(b);
        }

        public static bool operator !=(ContextIdentity a, ContextIdentity b)
        {
            return !(a == b);
        }
    }
}

/*
 * Holds an ordered list of members that forms a tuple, with value-style equality so that tuples
 * can act as dictionary keys, as in MDXTupleCollection's count map. Equals compares members by
 * reference, position by position. GetHashCode XORs the member hashes and caches the result until
 * the member count changes, and Clear resets that cache. Copy and MergeTuple build or extend
 * tuples from existing member objects without copying them.
 */
namespace Ixritra.PM.Database
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Stores a collection of members, forming a compound member, also called a tuple.
    /// </summary>
    public class MDXTuple
    {
        private List<MDXMember> _members = new List<MDXMember>(20);

        /// <summary>
        /// An empty tuple hashes to -1, because with zero members the count matches the initial
        /// _lastHashMemberCount of 0 and no recompute happens.
        /// </summary>
        private int _hashCode = -1;

        private int _lastHashMemberCount;

        public List<MDXMember> Members
        {
            get
            {
                return this._members;
            }
        }

        /// <summary>
        /// XOR makes the hash independent of member order; for example, hashes 5 and 3 give 6
        /// either way. This stays consistent with Equals, since equal tuples hold the same members.
        /// </summary>
        public override int GetHashCode()
        {
            int memberCount = this._members.Count;

            // The cached value is reused while the member count equals the count at the last
            // computation.
            if (memberCount != this._lastHashMemberCount)
            {
                this._lastHashMemberCount = memberCount;
                this._hashCode = 0;
                for (int i = 0; i < this._lastHashMemberCount; i++)
                {
                    this._hashCode ^= this._members[i].GetHashCode();
                }
            }

            return this._hashCode;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            MDXTuple tuple = obj as MDXTuple;
            if (tuple == null)
            {
                return false;
            }

            int memberCount = this.Members.Count;

            if (tuple.Members.Count != memberCount)
            {
                return false;
            }

            // Position matters: (A, B) does not equal (B, A), and members are matched by
            // reference, not by unique name.
            for (int i = 0; i < memberCount; i++)
            {
                if (!ReferenceEquals(this.Members[i], tuple.Members[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public void Clear()
        {
            this._members.Clear();
            // Resetting both fields makes a cleared tuple hash to -1, like a new one.
            this._lastHashMemberCount = 0;
            this._hashCode = -1;
        }

        public static bool TuplesAreEquivalent(MDXTuple t1, MDXTuple t2)
        {
            if ((t1 == null) && (t2 == null))
            {
                return true;
            }

            if ((t1 == null) || (t2 == null))
            {
                return false;
            }

            // Equivalence here is decided by Equals.
            if (t1.Equals(t2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override string ToString()
        {
            string s = string.Empty;
            foreach (MDXMember mem in this.Members)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += ", ";
                }

                s += mem.UniqueName;
            }

            s = "(" + s + ")";

            return s;
        }

        /// <summary>
        /// The copy shares the member objects, so it equals the original under Equals.
        /// </summary>
        public MDXTuple Copy()
        {
            MDXTuple ret = new MDXTuple();

            for (int i = 0; i < this._members.Count; i++)
            {
                ret.Members.Add(this._members[i]);
            }

            return ret;
        }

        /// <summary>
        /// Appends each incoming member whose dimension unique name is absent from this tuple's
        /// members as they were on entry. For example, (Time, Product) merged with (Product', Geo)
        /// gives (Time, Product, Geo). Every member needs a non-null ParentLevel, ParentHierarchy
        /// and ParentDimension.
        /// </summary>
        public void MergeTuple(MDXTuple mdxTuple)
        {
            List<string> parentUniqueNames = new List<string>();
            foreach (MDXMember member in Members)
            {
                parentUniqueNames.Add(member.ParentLevel.ParentHierarchy.ParentDimension.UniqueName);
            }

            foreach (MDXMember member in mdxTuple.Members)
            {
                if (!parentUniqueNames.Contains(member.ParentLevel.ParentHierarchy.ParentDimension.UniqueName))
                {
                    Members.Add(member);
                }
            }
        }
    }
}

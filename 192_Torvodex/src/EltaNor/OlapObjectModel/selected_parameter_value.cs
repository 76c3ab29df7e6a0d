/*
 * Models a chosen OLAP member for a context object: SimpleMemberSelection pairs a fixed
 * ContextObjectID with a replaceable SimpleMember, and SimpleMember carries a fixed unique name
 * plus an editable caption. Equality between members looks only at the unique name, and the
 * internal comparer applies that rule in hash-based collections such as Dictionary or HashSet.
 */
using System.Collections.Generic;
using EltaNor.Common;

namespace EltaNor.OlapObjectModel
{
    public class SimpleMemberSelection
    {
        private ContextObjectID id;
        private SimpleMember selection;

        public SimpleMemberSelection(ContextObjectID id, SimpleMember selection)
        {
            this.id = id;
            this.selection = selection;
        }

        public ContextObjectID Id
        {
            get { return this.id; }
        }

        public SimpleMember Selection
        {
            get { return this.selection; }
            set { this.selection = value; }
        }
    }

    public class SimpleMember
    {
        private string uniqueName;
        private string caption;

        public SimpleMember(string uniqueName, string caption)
        {
            this.uniqueName = uniqueName;
            this.caption = caption;
        }

        public string UniqueName
        {
            get { return this.uniqueName; }
        }

        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }

        public bool Equals(SimpleMember other)
        {
            // Uses a case-sensitive, culture-aware string.Compare and ignores captions, so two
            // members with the same unique name but different captions count as equal.
            return string.Compare(this.uniqueName, other.uniqueName, false) == 0;
        }
    }

    internal class ParameterValueEqUniqueName : EqualityComparer<SimpleMember>
    {
        public override int GetHashCode(SimpleMember member)
        {
            return member.UniqueName.GetHashCode();
        }

        public override bool Equals(SimpleMember member1, SimpleMember member2)
        {
            // Two nulls are equal here before the null check below runs; exactly one null is
            // unequal.
            if (ReferenceEquals(member1, member2))
                return true;
            if (member1 == null || member2 == null)
                return false;
            return member1.Equals(member2);
        }
    }  
}

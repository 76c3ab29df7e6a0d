/*
 * Wraps a string identifier whose equality and hash ignore letter case, so "Build" and "build"
 * compare equal; Create yields null for null or whitespace input, while Empty holds a single
 * empty-string instance.
 */
using System;

namespace QuateTo.Tools.CliTools.Help
{
    public class GroupId
    {
        private readonly string _id;
        public const bool CmpIgnoreCase = true;

        private GroupId(string id)
        {
            _id = id;
        }

        public string AsString
        {
            get { return _id; }
        }

        public static readonly GroupId Empty = new GroupId(string.Empty);

        public static GroupId Create(string id)
        {
            GroupId gi = null;
            if (!string.IsNullOrWhiteSpace(id))
            {
                gi = new GroupId(id);
            }
            return gi;
        }

        public override bool Equals(object obj)
        {
            GroupId gi = obj as GroupId;
            if (gi == null) return false;
            return String.Compare(_id, gi._id, CmpIgnoreCase) == 0; 
        }

        public override int GetHashCode()
        {
            // Lowercasing makes ids that Equals treats as equal give the same hash.
            return _id.ToLower().GetHashCode();
        }
    }
}

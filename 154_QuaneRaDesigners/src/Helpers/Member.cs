/*
 * Holds a display name, a unique name and a cardinality for one member. The two-argument
 * constructor leaves Cardinality at 0, and IsEmpty tells whether either name is missing.
 */
using System;

namespace QuaneRa.Designers.Helpers
{
    #region Member
    internal class Member
    {
        public string Name { get; set; }
        public string UniqueName { get; set; }
        public int Cardinality { get; set; }

        public Member(string name, string uniqueName)
        {
            Name = name;
            UniqueName = uniqueName;
        }

        public Member(string name, string uniqueName, int cardinality)
        {
            Name = name;
            UniqueName = uniqueName;
            Cardinality = cardinality;
        }

        /// <summary>
        /// True when either name is null or empty. Cardinality is not checked, so a member with
        /// both names set is not empty even when its cardinality is 0.
        /// </summary>
        public bool IsEmpty()
        {
            return (String.IsNullOrEmpty(Name) || String.IsNullOrEmpty(UniqueName));
        }
    }
    #endregion
}

/*
 * Builds hierarchies and member readers from member collections, and implements a parent-child
 * hierarchy over one flat IMembers list. The lookups read structure from list order and
 * LevelNumber, with 0 for top members. GetMembers treats the run of deeper entries right after a
 * member as its subtree. The sibling and child lookups scan the list comparing LevelNumber and
 * Parent references. The list given to the constructor is held rather than copied, and
 * MembersCollection hands it back out, so later changes to it show up in every lookup.
 */
using System;
using System.Collections.Generic;
 using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel.Custom
{
    #region CustomHierarchyFactory
    public static class CustomHierarchyFactory
    {
       public static IMemberDataReader MemberCollectionToMemberDataReader(IMembers memberCollection)
	   {

            IMemberDataReader result = new CustomMemberDataReader(memberCollection);
            return result;
	   }

       /// <summary>
       /// An empty hierarchyGuid makes the new hierarchy generate its own random ID.
       /// </summary>
       public static ICustomHierarchy MemberCollectionToCustomHierarchy(IMembers memberCollection, Guid hierarchyGuid)
	   {
            ICustomHierarchy result = new CustomHierarchy(memberCollection, hierarchyGuid);
            return result;
	   }

       public static ICustomHierarchy GetOlapMetaDataHierarchy(IOlapMetaDataMember rootMember, Guid hierarchyGuid)
       {
           return new OlapMetaDataHierarchy(rootMember, hierarchyGuid);
       }
    }

    #endregion


    #region CustomHierarchy
    internal class CustomHierarchy :ICustomHierarchy
    {

        #region local data

        protected IMembers _members;

        protected Guid _guid;

        #endregion

        #region constructor

        public CustomHierarchy(IMembers members, Guid guid)
        {
            if (members == null)
            {
                throw new ArgumentNullException("Argument 'members' must not be null.");
            }
            _members = members;
            // Guid.Empty counts as no ID given, so a new Guid is made; two hierarchies built with
            // Guid.Empty therefore get different IDs.
            if (!guid.Equals(Guid.Empty))
            {
                _guid = guid;
            }
            else
            {
                _guid = Guid.NewGuid();
            }
        }
        #endregion

        #region ICustomHierarchy Members

        public HierarchyOrigin HierarchyOrigin
        {
            get { return HierarchyOrigin.ParentChildHierarchy; }
        }
        public long Cardinality
        {
            // Counts every member in the list at all levels, not one level's members.
            get { 
                // CustomMemberCollections should allways consist of the proper amount of members
                return _members.Count; 
            }
        }
        

        public IMemberDataReader GetDescendantsOfCollapsedMember(string collapsedMember, List<string> allChildrenOf)
        {
            return null;
        }

        public IMemberDataReader GetDescendantsOfExpandedMember(string expandedMember)
        {
            return null;
        }


        public IMemberDataReader GetGetParentOfParentOfMember(string member)
        {
            return null;
        }

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes, bool supressEmptyElements)
        {
            return GetMembers(parentUniqueName, rootMembersOnly, addCalculated, supressEmptyElements);
        }

        #endregion

        #region IHierarchy Members
        public IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers, bool supressEmptyElements)
        {
            return null;
        }

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes)
        {
            return GetMembers(parentUniqueName, rootMembersOnly, addCalculated);
        }

        /// <summary>
        /// With no parent name, returns the whole list, or only its level 0 members when
        /// rootMembersOnly is set. With a parent, scans forward from the entry after it and stops
        /// at the first member not deeper than the children's level, so the subtree must sit in one
        /// run right after the parent. For A(0), B(1), C(2), D(1), E(0) and parent A, the scan
        /// visits B, C, D and stops at E; rootMembersOnly keeps B and D, otherwise B, C and D come
        /// back. If the parent lookup yields null, the reader is empty.
        /// </summary>
        public IMemberDataReader GetMembers(string parentName, bool rootMembersOnly, bool addCalculatedMembers)
        {
            MemberBaseCollection filteredMembers = new MemberBaseCollection();

            if (String.IsNullOrEmpty(parentName))
            {
                foreach (IMember member in _members)
                {
                    if (rootMembersOnly)
                    {
                        if (member.LevelNumber == 0) filteredMembers.Add(member);
                    }
                    else
                    {
                        filteredMembers.Add(member);
                    }
                }
            }
            else
            {
                IMember parentMember = _members[parentName];
                if (parentMember != null)
                {
                    long childrenLevelNumber = parentMember.LevelNumber + 1;
                    for (int i = _members.IndexOf(parentMember) + 1; i < _members.Count && _members[i].LevelNumber >= childrenLevelNumber; i++)
                    {
                        if (rootMembersOnly)
                        {
                            if (_members[i].LevelNumber == childrenLevelNumber) filteredMembers.Add(_members[i]);
                        }
                        else
                        {
                            filteredMembers.Add(_members[i]);
                        }
                    }
                }
            }
            return new CustomMemberDataReader(filteredMembers);
        }

        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers, bool supressEmptyElements)
        {
            return null;
        }

        /// <summary>
        /// Scans the whole list for members at the same level whose Parent is the same object, so
        /// the result includes the member itself and keeps list order; a name that yields no member
        /// returns null instead of an empty reader.
        /// </summary>
        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers)
        {
            MemberBaseCollection filteredMembers = new MemberBaseCollection();
            IMember member = _members[memberName];
            if (member == null) return null;

            for (int i = 0; i < _members.Count; i++)
            {
                IMember test = _members[i];
                if (test.LevelNumber == member.LevelNumber && test.Parent == member.Parent) filteredMembers.Add(test);
            }
            return new CustomMemberDataReader(filteredMembers);
        }

		/// <summary>
		/// For each requested name, adds the member and then every ancestor reached through Parent,
		/// all recorded under that name; names that yield no member add nothing, and a null array
		/// gives an empty result.
		/// </summary>
		public IAscendants GetAscendants(string[] members)
        {
            Ascendants _ascendants = new Ascendants();

            if (members != null)
            {

                foreach (string member in members)
                {
                    IMember node = _members[member];
                    while (node != null)
                    {
                        _ascendants.AddAscendantMember(member, node);
                        node = node.Parent;
                    }
                }
            }
            return _ascendants;
        }

        public HierarchyType HierarchyType
        {
            get { return HierarchyType.Unknown; }
        }

        public IMemberDataReader Members
        {
            get { return new CustomMemberDataReader(_members); }
        }

        public string DefaultMember
        {
            get { return "";  }
        }

        public Guid ID
        {
            get { return _guid; }
        }

        #endregion

        #region IHierarchyCacheable Members

        public IMembers MembersCollection
        {
            get { return _members; }
        }

        #endregion

        #region Member management
        public IMember GetMember(string memberName)
        {
            return _members[memberName];
        }

        /// <summary>
        /// Searches forward from the member's position for the next entry with the same level and
        /// the same Parent reference, skipping members of other branches in between.
        /// </summary>
        public IMember GetNext(IMember member)
        {
            if (member == null) return null;

            int pos = _members.IndexOf(member);
            for (int i = pos + 1; i < _members.Count; i++)
            {
                if (_members[i].LevelNumber == member.LevelNumber && _members[i].Parent == member.Parent) return _members[i];
            }
            return null;
        }

        public IMember GetPrevious(IMember member)
        {
            if (member == null) return null;
            int pos = _members.IndexOf(member);
            for (int i = pos - 1; i >= 0; i--)
            {
                if (_members[i].LevelNumber == member.LevelNumber && _members[i].Parent == member.Parent) return _members[i];
            }
            return null;
        }

        /// <summary>
        /// Walks one list position at a time in the direction of index's sign and counts down only
        /// on true siblings, so 2 means the second matching sibling after the member. With siblings
        /// B at position 1 and D at 3, GetSibling(B, 1) passes C at 2, matches D and returns it;
        /// running off the list returns null.
        /// </summary>
        public IMember GetSibling(IMember member, int index)
        {
            if (member == null) return null;
            if (index == 0) return member;

            int pos = _members.IndexOf(member);

            while (index != 0)
            {
                pos = index>0?(pos +1):(pos-1);
                if (pos < 0 || pos >= _members.Count) return null;

                IMember test = _members[pos];

                if (test.LevelNumber == member.LevelNumber && test.Parent == member.Parent)
                    index = index > 0 ? (index - 1) : (index + 1);
            }
            return _members[pos];
        }

        /// <summary>
        /// Returns the index-th member, counting from 0 in list order, whose Parent is the given
        /// member by reference; a negative index or too few children gives null.
        /// </summary>
        public IMember GetChild(IMember member, int index)
        {
            if (member == null) return null;
            if (index < 0) return null;
 
            for (int i = 0; i < _members.Count; i++)
            {
                if (_members[i].Parent == member)
                {
                    if (index == 0) return _members[i];
                    index--;
                }

            }
            return null;
        }
        #endregion
    }
    #endregion

}

/*
 * Implements the same custom hierarchy contract over a tree of IOlapMetaDataMember objects reached
 * from a single root member, instead of a flat list. Name lookups go through the root's
 * FindMember, parents through OlapMetaDataParent, and siblings and children through each node's
 * Children list. The flat views MembersCollection, Members and Cardinality are rebuilt from
 * GetDescendants(true) on every read, so their cost grows with the tree and they follow its
 * current state. The default member is the root's unique name.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel.Custom
{
    #region OlapMetaDataHierarchy
    internal class OlapMetaDataHierarchy : ICustomHierarchy
    {

        #region Fields (2) 

        protected Guid _guid;

        protected IOlapMetaDataMember rootMember;

        #endregion Fields 

        #region Constructors (1) 
        
        public OlapMetaDataHierarchy(IOlapMetaDataMember rootMember, Guid guid)
        {
            if (rootMember == null)
            {
                throw new ArgumentNullException("Argument 'members' must not be null.");
            }
            this.rootMember = rootMember;
            // Guid.Empty counts as no ID given and gets a newly generated Guid in its place.
            if (!guid.Equals(Guid.Empty))
            {
                _guid = guid;
            }
            else
            {
                _guid = Guid.NewGuid();
            }
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Builds a new collection on each read by copying the members from the root's
        /// GetDescendants(true), so adding to the result leaves the tree unchanged.
        /// </summary>
        public IMembers MembersCollection
        {
            get
            {
                MemberBaseCollection result = new MemberBaseCollection();
                foreach (IMember member in rootMember.GetDescendants(true))
                {
                    result.Add(member);
                }
                return result;
            }
        }

        #endregion Properties 


        #region IHierarchy Members

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes, bool supressEmptyElements)
        {
            return GetMembers(parentUniqueName, rootMembersOnly, addCalculated, supressEmptyElements);
        }
        #endregion

        #region IHierarchyDataProvider Members

        public IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers, bool supressEmptyElements)
        {
            return null;
        }

        #endregion


        #region ICustomHierarchy Members


        public HierarchyOrigin HierarchyOrigin
        {
            get { return HierarchyOrigin.ParentChildHierarchy; }
        }

        public long Cardinality
        {
            get { 
                // OlapMetaDataHierarchy consists of the proper amount of members
                return rootMember.GetDescendants(true).Count; 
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

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes)
        {
            return GetMembers(parentUniqueName, rootMembersOnly, addCalculated);
        }

        /// <summary>
        /// With no parent name, rootMembersOnly returns just the root member, otherwise every
        /// member from MembersCollection. With a parent, collects its children, going down
        /// recursively unless rootMembersOnly is set, in depth-first order. For root R with
        /// children A and B, where A has child A1, GetMembers("R", false, ...) yields A, A1, B, and
        /// with true yields A and B. A parent name that FindMember does not resolve leaves the
        /// reader empty.
        /// </summary>
        public IMemberDataReader GetMembers(string parentName, bool rootMembersOnly, bool addCalculatedMembers)
        {
            MemberBaseCollection filteredMembers = new MemberBaseCollection();

            if (String.IsNullOrEmpty(parentName))
            {
                if (!rootMembersOnly)
                {
                    return Members;
                }
                else
                {
                    filteredMembers.Add(rootMember);
                }
            }
            else
            {
                GetChildMembers(filteredMembers, rootMember.FindMember(parentName), !rootMembersOnly);
            }
            return new CustomMemberDataReader(filteredMembers);
        }

        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers, bool supressEmptyElements)
        {
            return null;
        }

        /// <summary>
        /// Returns every child of the member's parent, the member included, in the parent's
        /// Children order; an unknown name, a member that is not an IOlapMetaDataMember, or the
        /// root, which has no parent, all give null.
        /// </summary>
        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers)
        {
            MemberBaseCollection filteredMembers = new MemberBaseCollection();
            IMember member = rootMember.FindMember(memberName);
            if (member == null) return null;

            IOlapMetaDataMember olapMetaDataMember = member as IOlapMetaDataMember;
            if (olapMetaDataMember == null) return null;

            IOlapMetaDataMember parent = olapMetaDataMember.OlapMetaDataParent;
            if (parent == null) return null;

            List<IOlapMetaDataMember> children = parent.Children;
            for (int i = 0; i < children.Count; i++)
            {
                filteredMembers.Add(children[i]);
            }
            return new CustomMemberDataReader(filteredMembers);

        }

        /// <summary>
        /// Appends each child before its own descendants; recursion goes only into children whose
        /// ChildrenCardinality is above zero, so a child reporting 0 is added but not opened.
        /// </summary>
        private void GetChildMembers(MemberBaseCollection result, IOlapMetaDataMember parent, bool recursive)
        {
            if (parent != null)
            {
                foreach (IOlapMetaDataMember child in parent.Children)
                {
                    result.Add(child);
                    if (recursive && (child.ChildrenCardinality > 0))
                    {
                        GetChildMembers(result, child, recursive);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the member only when Contains does not already find it, keeping entries unique.
        /// </summary>
        private void AddOnce(MemberBaseCollection collection, IMember member)
        {
            if (collection.Contains(member) == false)
            {
                collection.Add(member);
            }
        }

 		/// <summary>
 		/// Records each found member and then each ancestor up the OlapMetaDataParent chain under
 		/// the requested name; unresolved names and a null array add nothing.
 		/// </summary>
 		public IAscendants GetAscendants(string[] members)
        {
            Ascendants _ascendants = new Ascendants();

            if (members != null)
            {

                foreach (string member in members)
                {
                    IOlapMetaDataMember node = rootMember.FindMember(member);
                    if (node != null)
                    {
                        while (node != null)
                        {
                            _ascendants.AddAscendantMember(member, node);
                            node = node.OlapMetaDataParent;
                        }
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
            get { return new CustomMemberDataReader(MembersCollection); }
        }

        public string DefaultMember
        {
            get { return rootMember.UniqueName; }
        }

        public Guid ID
        {

            get { return _guid; }
        }

        #endregion

        #region Member management
        public IMember GetMember(string memberName)
        {
            return rootMember.FindMember(memberName);
        }

        public IMember GetNext(IMember member)
        {
            return GetSibling(member, 1);
        }

        public IMember GetPrevious(IMember member)
        {
            return GetSibling(member, -1);
        }

        /// <summary>
        /// Moves index places within the parent's Children list rather than scanning a flat list.
        /// With children A, B, C, GetSibling(B, 1) returns C, and GetSibling(B, -2) computes
        /// position -1 and returns null. Index 0 returns the member unchanged, even null, before
        /// any checks; otherwise the root, having no parent, gets null.
        /// </summary>
        public IMember GetSibling(IMember member, int index)
        {
            if (index == 0) return member;

            IOlapMetaDataMember omdMember = member as IOlapMetaDataMember;
            if (omdMember == null) return null;
            
            IOlapMetaDataMember parent = omdMember.OlapMetaDataParent;
            if (parent == null) return null;

            List<IOlapMetaDataMember> children = parent.Children;

            int index2 = children.IndexOf(omdMember) + index;

            if (index2 >= 0 && index2 < children.Count) return children[index2];

            return null;
        }

        /// <summary>
        /// Reads the child directly by position in Children; positions outside 0 to Count - 1 and
        /// members that are not IOlapMetaDataMember give null.
        /// </summary>
        public IMember GetChild(IMember member, int index)
        {
            IOlapMetaDataMember omdMember = member as IOlapMetaDataMember;
            if (omdMember == null) return null;

            List<IOlapMetaDataMember> children = omdMember.Children;

            if (index >= 0 && index < children.Count) return children[index];

            return null;
        }
        #endregion
    }
    #endregion

}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel
{
    /// <summary>
    /// Members enumerator.
    /// </summary>
    public interface IMembers : IEnumerable<IMember>
    {
        /// <summary>
        /// Gets number of members.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets member by index.
        /// </summary>
        IMember this[int index] { get; }

        /// <summary>
        /// Gets member by Guid.
        /// </summary>
        IMember this[Guid guid] { get; }

        /// <summary>
        /// Gets member by unique name.
        /// </summary>
        IMember this[string uniqueName] { get; }

        /// <summary>
        /// Membership and lookup by member instance.
        /// </summary>
        int IndexOf(IMember member);
        bool Contains(IMember member);
        /// <summary>
        /// Nearest ancestor of the member that is visible in this collection.
        /// </summary>
        IMember VisibleParent(IMember member);
        void Add(IMember member);
        void Remove(IMember member);
    }

    /// <summary>
    /// Member data reader structure.
    /// </summary>
    public interface IMemberDataReader : IDisposable
    {
        /// <summary>
        /// Gets member caption.
        /// </summary>
        string MEMBER_CAPTION { get; }

        /// <summary>
        /// Gets member unique name.
        /// </summary>
        string MEMBER_UNIQUE_NAME { get; }

        /// <summary>
        /// Gets member level unique name.
        /// </summary>
        string LEVEL_UNIQUE_NAME { get; }

        /// <summary>
        /// Gets member level number.
        /// </summary>
        int LEVEL_NUMBER { get; }

        /// <summary>
        /// Gets parent unique name.
        /// </summary>
        string PARENT_UNIQUE_NAME { get; }

        /// <summary>
        /// Gets parent level.
        /// </summary>
        int PARENT_LEVEL { get; }

        /// <summary>
        /// Gets children cardinality.
        /// </summary>
        int CHILDREN_CARDINALITY { get; }

        /// <summary>
        /// Gets member description.
        /// </summary>
        string DESCRIPTION { get; }

        /// <summary>
        /// Gets member type.
        /// </summary>
        MemberType MEMBER_TYPE { get; }

        /// <summary>
        /// Gets specified member property.
        /// </summary>
        string DIMENSION_PROPERTY(string name);

        /// <summary>
        /// Typed property value, as opposed to DIMENSION_PROPERTY's string.
        /// </summary>
        MemberPropertyValue GetMemberPropertyValue(string name);

        /// <summary>
        /// Implementations may return null and ignore the setter when members have no levels.
        /// </summary>
        List<List<string>> PropertiesAndLevels { get; set; }

        /// <summary>
        /// Names of the source result columns.
        /// </summary>
        IEnumerable<string> Columns { get; }

        /// <summary>
        /// Setter only. Implementations may ignore it.
        /// </summary>
        bool BreakHierarchy { set; }

        /// <summary>
        /// Setter only. Implementations may throw NotSupportedException.
        /// </summary>
        bool Flatten { set; }

        /// <summary>
        /// Gets number of rows per page.
        /// </summary>
        int PageSize { get; }

        /// <summary>
        /// Gets number of pages.
        /// </summary>
        int PageCount { get; }


        /// <summary>
        /// Advances to the next row and returns false at the end. Member properties refer to the
        /// current row.
        /// </summary>
        bool Read();
        void Close();
        /// <summary>
        /// Moves to an absolute row position, and returns false if that position cannot be reached.
        /// </summary>
        bool Seek(long position);
    }

    /// <summary>
    /// Member structure.
    /// </summary>
    public interface IMember
    {
        /// <summary>
        /// Gets OLAP member id.
        /// </summary>
        Guid ID { get; }

        /// <summary>
        /// Gets OLAP member unique name.
        /// </summary>
        string UniqueName { get; }

        /// <summary>
        /// Gets OLAP member caption.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Gets OLAP member description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets OLAP number.
        /// </summary>
        long LevelNumber { get; }

        /// <summary>
        /// Gets OLAP member parent instance.
        /// </summary>
        IMember Parent { get; }

        /// <summary>
        /// Gets OLAP member children cardinality.
        /// </summary>
        long ChildrenCardinality { get; }

        /// <summary>
        /// Gets OLAP member property value.
        /// </summary>
        MemberPropertyValue MemberProperty(string name);
    }

    /// <summary>
    /// Hierarchy structure.
    /// </summary>
    public interface IHierarchyBase
    {
        /// <summary>
        /// Gets hierarchy Guid.
        /// </summary>
        Guid ID { get; }

        /// <summary>
        /// Gets hierarchy origin.
        /// </summary>
        HierarchyOrigin HierarchyOrigin { get; }

        /// <summary>
        /// Gets hierarchy type.
        /// </summary>
        HierarchyType HierarchyType { get; }

        /// <summary>
        /// Gets cardinality.
        /// </summary>
        long Cardinality { get; }

        /// <summary>
        /// Gets default member.
        /// </summary>
        string DefaultMember { get; }

        /// <summary>
        /// Gets hierarchy members.
        /// </summary>
        IMemberDataReader Members { get; }

        #region OLAP members selection

        /// <summary>
        /// Gets descendant or root members.
        /// </summary>
        IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers);

        /// <summary>
        /// Gets descendant members and supresses the elements
        /// </summary>
        IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers, bool supressEmptyElements);

        /// <summary>
        /// Gets  root members and parent attributes.
        /// </summary>
        IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes);

        /// <summary>
        /// Gets  root members and parent attributes and supresses the elements.
        /// </summary>
        IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated, List<string> attributes, bool supressEmptyElements);

        /// <summary>
        /// Gets ascendants.
        /// </summary>
        IAscendants GetAscendants(string[] members);

        /// <summary>
        /// Gets siblings.
        /// </summary>
        IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers);

        /// <summary>
        /// Gets siblings and supresses the elements
        /// </summary>
        IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers, bool supressEmptyElements);

        /// <summary>
        /// Gets descendants of collapsed member.
        /// </summary>
        IMemberDataReader GetDescendantsOfCollapsedMember(string collapsedMember, List<string> allChildrenOf);

        /// <summary>
        /// Gets descendants of expanded member.
        /// </summary>
        IMemberDataReader GetDescendantsOfExpandedMember(string expandedMember);

        /// <summary>
        /// Gets parent of parent of member.
        /// </summary>
        IMemberDataReader GetGetParentOfParentOfMember(string member);

        #endregion
    }

    /// <summary>
    /// Hierarchies enumerator.
    /// </summary>
    public interface IHierarchies : IEnumerable<IHierarchyBase>
    {
        /// <summary>
        /// Get hierarchy by unique name.
        /// </summary>
        IHierarchyBase this[string uniqueName] { get; }
    }

    /// <summary>
    /// Ascendants.
    /// </summary>
    public interface IAscendants
    {
        /// <summary>
        /// Path of ancestor unique names for a member, optionally including the member itself.
        /// </summary>
        List<string> GetPath(string uniqueName, bool includingSelf);
        bool Contains(string uniqueName);

        bool ContainsKey(string uniqueName);

        /// <summary>
        /// True when no ascendants were loaded.
        /// </summary>
        bool IsEmpty { get;  }
    }
}

using System.Collections.Generic;
using AlnoLix.Tools;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// A hierarchy of a dimension with its levels, member properties, named sets and member
    /// lookups.
    /// </summary>
    public interface IHierarchy : IHierarchyBase, IOlapObject
    {
        /// <summary>
        /// Flag specifing whether hierarchy contains information created by adding subcube's dimension and specifying attribute name
        /// and subcube's dimension filter includes one or more ATTRIBUTE == VALUE expressions
        /// </summary>
        bool IsAttributeHierarchy
        {
            get;
        }
        /// <summary>
        /// Value indicating whether Hierarchy consists of time member
        /// </summary>
        bool IsTimeHierarchy
        {
            get;
        }
        /// <summary>
        /// Gets object to manages levels
        /// </summary>
        ILevels Levels
        {
            get;
        }
        /// <summary>
        /// Gets collection of properties of hierarchy (Defines relationship between Dimension members
        /// and Member Properties )
        /// </summary>
        IHierarchyProperties HierarchyProperties
        {
            get;
        }
        /// <summary>
        /// Returns all members of this hierarchy using alread initialized mdx thanks to AbstractMetadataFacotry.
        /// MemberType property is obsolete means not initialized.
        /// </summary>
        /// <param name="mdx">mdx query must be from the same type as this hierarchy</param>
        IMemberDataReader GetMembers(string mdx);
        /// <summary>
        /// Gets subset of members of this hierarchy.
        /// </summary>
        /// <param name="memberNames">List of unique names of members</param>
        IMemberDataReader GetMembers(List<string> memberNames);
        /// <summary>
        /// Gets information about named sets defined withing this hierarchy
        /// </summary>
        INamedSets NamedSets
        {
            get;
        }
        /// <summary>
        /// Unique name of the All member of the hierarchy.
        /// </summary>
        string AllMember
        {
            get;
        }
        /// <summary>
        /// Additional information about hierarchy
        /// </summary>
        string Annotations
        {
            get;
        }

        /// <summary>
        /// Folder the hierarchy is shown under in client tools.
        /// </summary>
        string DisplayFolder
        {
            get;
        }

        /// <summary>
        /// Reads a named hierarchy property as a string.
        /// </summary>
        string GetHierarchyProperty(string propertyName);
        /// <summary>
        /// Gives the member unique name; bCaption says whether sName is a caption or already a
        /// unique name.
        /// </summary>
        string GetMemberUniqueName(string sName, bool bCaption);
        /// <summary>
        /// Gives the member's level; bCaption says whether uniqueName is really a caption.
        /// </summary>
        string GetMemberLevel(string uniqueName, bool bCaption);
    }
}

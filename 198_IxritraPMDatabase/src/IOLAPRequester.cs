/*
 * Declares the contract for talking to an OLAP source: testing the connection, looking up
 * dimensions, hierarchies, levels and members, walking member relationships, reading cell values
 * and filling properties. It fixes only method signatures, so behaviour comes from the classes
 * that implement it. Those classes receive and return the element and collection types of this
 * namespace.
 */
namespace Ixritra.PM.Database
{
    using System.Data;
    /// <summary>
    /// This interface is the only way the application should communicate to the OLAP database.
    /// </summary>
    public interface IOLAPRequester
    {
        bool TestConnection();
        MDXElement GetObjectFromUniquename(string uniqueName);
        MDXHierarchyCollection GetHierarchies();
        MDXDimensionCollection GetDimensions();
        MDXDimensionCollection GetDimensions(string cubeName);
        int[] GetDimensionIndexMap(string cubeName);
        MDXLevel GetLevel(string hierarchyUniqueName, int levelNumber, string levelName);
        MDXMember GetDefaultMember(MDXDimension dimension, MDXHierarchy hierarchy);
        void RetrieveMemberInfo(MDXMemberCollection members);
        void RetrieveMemberInfo(MDXMember member);
        void RetrieveLevelInfo(MDXLevel destLevel);

        MDXMemberCollection GetAllHierarchyMembers(MDXElement element);
        MDXMemberCollection GetRootHierarchyMembers(MDXHierarchy hierarchy, SelectionType selectionType);
        /// <summary>
        /// The two GetDescendants overloads give the depth either as a distance or as a target
        /// level. The flag may join one base DescendantsFlags value with INCLUDECALCULATED (0x100);
        /// for example, 0x101 is SelfAndAfter with calculated members.
        /// </summary>
        MDXMemberCollection GetDescendants(MDXMember member, int distance, DescendantsFlags flag, SelectionType selectionType);
        MDXMemberCollection GetDescendants(MDXMember member, MDXLevel level, DescendantsFlags flag, SelectionType selectionType);
        MDXMemberCollection GetSiblings(MDXMember member, SelectionType selectionType);
        MDXMemberCollection GetAscendants(MDXMember member);
        MDXMember GetAncestor(MDXMember member, int distance);
        MDXMember GetAncestor(MDXMember member, MDXLevel level);

        /// <summary>
        /// Unlike GetDescendants and GetAncestor, this method takes distance before member, so the
        /// two integer-like arguments are easy to swap by mistake.
        /// </summary>
        MDXMemberCollection GetMembersAtSameLevel(int distance, MDXMember member, SelectionType selectionType);
        MDXMemberCollection GetRange(MDXMember member1, MDXMember member2);
        MDXMemberCollection PeriodsToDate(MDXLevel level, MDXMember member);

        int GetGeneration(MDXMember member);
        void Hierarchize(MDXSet set, bool post);

        object[] GetCellValues(MDXCellCollection cellCollection, string cubeName);

        string FormatUniquenameForClient(string uniquename);

        MDXProperty GetPropertyObject(string uniquename);
        void FillProperties(object obj);

        DataTable GetAttributesForDimension(MDXDimension dim);
    }
}

/*
 * Declares a hierarchy that holds its own member collection and adds navigation by name, to next
 * or previous members, and to siblings or children by index.
 */
namespace EltaNor.DatabaseObjectModel.Custom
{
    public interface ICustomHierarchy : IHierarchyBase
    {
        /// <summary>
        /// Gets all members.
        /// </summary>
        IMembers MembersCollection { get;  }

        IMember GetMember(string memberName);
        IMember GetNext(IMember member);
        IMember GetPrevious(IMember member); 
        IMember GetSibling(IMember member, int index);
        IMember GetChild(IMember member, int index);
    }
}

/*
 * Kinds of member navigation an additional parameter can request, from children and descendants to
 * next, previous, first, parent and sibling members; Unknown, the zero value, is the default.
 */
#pragma warning disable 1591
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
    public enum AdditionalPramType
    {
        Unknown = 0,

        Children,

        AllDescendants,

        DescendantsOnLevels,

        DescendantsOnNamedLevels,

        NextMemebr,

        PrevMember,

        SelfMember,

        FirstMember,

        ParentMember,

        SiblingMember,

        Child
    }
}
#pragma warning restore 1591

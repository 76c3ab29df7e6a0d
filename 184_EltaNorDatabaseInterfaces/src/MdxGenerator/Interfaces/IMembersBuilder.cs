/*
 * Creates members from a single string, a list or an enumerator of strings, and composes member
 * collections by placing a separator member between them, applying a decorator, or gathering
 * several collections into a bundle that more are added to later.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMembersBuilder
    {
        IMember CreateMember(string member);

        IMembers CreateMembers(string member);

        IMembers CreateMembers(IList<string> members);

        IMembers CreateMembers(IEnumerator<string> membersEnumerator);
        
        IMembers CreateSeparatedMembers(IMembers members, IMember memberSeparator);

        IMembers CreateDecorableMembers(IMembers members, IMemberDecorator memberDecorator);

        IMembersBundle CreateMembersBundle();

        IMemberDecorator CreateMemberPropertyDecorator(MemberAdditionalParam memberAdditionalParam);
    }
#pragma warning restore 1591
}

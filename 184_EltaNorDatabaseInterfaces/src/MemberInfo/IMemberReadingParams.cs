/*
 * Parameters for reading member info: the unique name of the member to read, and a callback that
 * receives the resulting list of SimpleMemberInfo instead of a return value.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MemberInfo;

namespace EltaNor.DatabaseInterfaces.MemberInfo
{
#pragma warning disable 1591
    public interface IMemberReadingParams
    {
        string MemberUniqeName { get; }

        ISetMemberInfoCallback SetMemberInfoCallback { get; }
    }

    public interface ISetMemberInfoCallback
    {
        void SetMemberInfo(IList<SimpleMemberInfo> membersInfo);
    }
#pragma warning restore 1591
}

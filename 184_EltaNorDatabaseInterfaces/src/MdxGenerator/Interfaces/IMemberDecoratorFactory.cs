/*
 * Returns the member decorator that matches a given MemberAdditionalParam; IMembersBuilder has a
 * creation method taking the same parameter type.
 */
using EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMemberDecoratorFactory
    {
        IMemberDecorator GetMemberPropertyDecorator(MemberAdditionalParam additionalParams);
    }
#pragma warning restore 1591
}

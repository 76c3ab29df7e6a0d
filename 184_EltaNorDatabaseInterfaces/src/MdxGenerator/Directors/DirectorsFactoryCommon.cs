/*
 * Supplies a new MemberGetDirector each time the member-get director is requested.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Directors
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class DirectorsFactoryCommon
    {

        internal IDirector GetMemberGetParamsDirector()
        {
            return new MemberGetDirector();
        }

    }
}

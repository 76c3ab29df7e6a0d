/*
 * A member collection that holds further member collections added one at a time through Add.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMembersBundle : IMembers
    {
        void Add(IMembers members);
    }
#pragma warning restore 1591
}

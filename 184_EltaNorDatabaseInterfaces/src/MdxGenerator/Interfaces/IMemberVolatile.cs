/*
 * A member whose name can be replaced after creation through a write-only MemberName.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMemberVolatile : IMember
    {
        string MemberName { set; }
    }
#pragma warning restore 1591
}

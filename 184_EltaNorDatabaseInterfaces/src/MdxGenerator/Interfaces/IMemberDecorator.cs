/*
 * A member that wraps another member set through SetMember, and that can return a clone of itself.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IMemberDecorator : IMember
    {
        void SetMember(IMember member);

        IMemberDecorator Clone();
    }
#pragma warning restore 1591
}

/*
 * A WITH clause that collects calculated members, finds one again by its member name, and renders
 * into MDX.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IWith : IResult
    {
        void AddCalculatedMember(ICalculatedMember calculatedMember);

        ICalculatedMember GetCalculatedMember(string memberName);
    }
#pragma warning restore 1591
}

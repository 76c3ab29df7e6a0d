/*
 * A calculated member that renders into MDX and exposes the member it defines.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface ICalculatedMember : IResult
    {
        IMember Member { get; }
    }
#pragma warning restore 1591
}

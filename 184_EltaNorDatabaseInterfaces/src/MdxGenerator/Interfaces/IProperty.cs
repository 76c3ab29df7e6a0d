/*
 * A single MDX property that renders into a command and can also return its text.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IProperty : IResult
    {
        string GetAsString();
    }
#pragma warning restore 1591
}

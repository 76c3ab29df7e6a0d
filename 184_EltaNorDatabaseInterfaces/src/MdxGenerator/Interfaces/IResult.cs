/*
 * Base contract through which the MDX parts add their text to a shared MdxCommand via GenerateMDX.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IResult
    {
        void GenerateMDX(MdxCommand command);
    }
#pragma warning restore 1591
}

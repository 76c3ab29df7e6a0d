/*
 * Drives an MDX builder with the given parameters to produce a finished MdxCommand.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IDirector
    {
        MdxCommand BuildMdx(IMdxBuilder builder, MdxParams mdxParams);
    }
#pragma warning restore 1591
}

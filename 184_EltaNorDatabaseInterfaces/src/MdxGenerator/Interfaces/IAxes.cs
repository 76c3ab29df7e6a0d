/*
 * A collection of query axes, filled through AddAxis and rendered into MDX through IResult.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IAxes : IResult
    {
        void AddAxis(IAxis axis);
    }
#pragma warning restore 1591
}

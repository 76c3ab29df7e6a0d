namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    /// <summary>
    /// FROM clause naming the cubes a query reads.
    /// </summary>
    internal interface IFrom : IResult
    {
    }
#pragma warning restore 1591
}

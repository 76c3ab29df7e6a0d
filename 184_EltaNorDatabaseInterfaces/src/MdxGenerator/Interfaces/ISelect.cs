namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    /// <summary>
    /// SELECT clause with its axes.
    /// </summary>
    internal interface ISelect : IResult
    {
    }
#pragma warning restore 1591
}

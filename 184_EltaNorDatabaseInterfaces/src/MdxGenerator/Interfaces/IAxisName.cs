namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    /// <summary>
    /// MDX axis keyword (COLUMNS, ROWS, AXIS(n), ...) that an axis is placed on.
    /// </summary>
    internal interface IAxisName : IResult
    {
        string GetAsString();
    }
#pragma warning restore 1591
}

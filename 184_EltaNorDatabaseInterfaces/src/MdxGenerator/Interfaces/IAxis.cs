namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    /// <summary>
    /// One query axis: a set, optional dimension properties and the axis it is placed on.
    /// </summary>
    internal interface IAxis : IResult
    {
    }
#pragma warning restore 1591
}

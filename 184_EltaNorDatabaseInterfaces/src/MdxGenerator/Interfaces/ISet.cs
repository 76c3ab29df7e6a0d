namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    /// <summary>
    /// A set of members, written in MDX inside braces.
    /// </summary>
    internal interface ISet : IResult
    {
    }
#pragma warning restore 1591
}

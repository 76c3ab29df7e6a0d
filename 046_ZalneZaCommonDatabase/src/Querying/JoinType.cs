/*
 * Enumerates eight join kinds that the querying types can use.
 */
namespace ZalneZa.Common.Database.Querying
{
    public enum JoinType
    {
        Left,
        Right,
        Inner,
        Natural,
        Cross,
        LeftOuter,
        RightOuter,
        FullOuter
    }
}

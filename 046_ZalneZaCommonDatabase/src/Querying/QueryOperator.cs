/*
 * Chooses whether combined query criteria are joined with AND or OR.
 */
namespace ZalneZa.Common.Database.Querying
{
    public enum QueryOperator
    {
        And,
        Or
    }
}

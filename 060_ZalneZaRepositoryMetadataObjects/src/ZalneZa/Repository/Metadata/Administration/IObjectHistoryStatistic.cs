/*
 * Holds two counts for one object type's history: a total and a date-based count.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IObjectHistoryStatistic
    {
        ObjectDescriptor ObjectType { get; }

        int CountAll { get; }

        int CountDate { get; }
    }
}

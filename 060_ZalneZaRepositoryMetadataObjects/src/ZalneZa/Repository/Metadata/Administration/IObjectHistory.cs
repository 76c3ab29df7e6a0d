/*
 * The history of one object type, which can be switched on or off, queried for statistics, or
 * dropped using a date.
 */
using ZalneZa.Repository.Common.Metadata;
using System;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IObjectHistory
    {
        ObjectDescriptor ObjectType { get; }

        bool Enabled { get; set; }

        IObjectHistoryStatistic GetStatistic(DateTime beforeDate);

        void Drop(DateTime beforeDate);
    }
}

/*
 * An enumerable set of per-object-type histories that can be looked up by type name or by
 * descriptor, and that reports statistics for a given date.
 */
using ZalneZa.Repository.Common.Metadata;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IMetadataHistory: IEnumerable<IObjectHistory>
    {
        IObjectHistory this[string objectTypeName] { get; }

        IObjectHistory this[ObjectDescriptor objectType] { get; }

        IEnumerable<IObjectHistoryStatistic> GetStatistics(DateTime beforeDate);
    }
}

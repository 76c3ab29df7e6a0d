/*
 * Schema metadata rows as returned by IODBOConnection.GetSchemaMetaData: a counted, indexable list
 * of rows, each a counted row whose columns are read as strings through the indexer or converted
 * by typed accessors.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.ODBO
{
#pragma warning disable 1591
    public interface ISchemaRow
    {
        Int32 Count { get; }

        String this[Int32 index] { get; }

        Boolean Bool(Int32 index);

        Int32 Int32(Int32 index);

        Int64 Int64(Int32 index);

        DateTime Time(Int32 index);

        Guid Guid(Int32 index);
    }

    public interface ISchemaRows : IEnumerable<ISchemaRow>
    {
        int Count { get; }

        ISchemaRow this[Int32 index] { get; }
    }
#pragma warning restore 1591
}

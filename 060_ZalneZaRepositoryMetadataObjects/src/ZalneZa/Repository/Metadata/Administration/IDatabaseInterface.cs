/*
 * Describes one database interface: read-only id, name, description, interface string and version,
 * with only the enabled flag writable.
 */
using ZalneZa.Common;
using System;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IDatabaseInterface
    {
        ObjectId Id { get; }

        String Name { get; }

        String Description { get; }

        String Interface { get; }

        Version Version { get; }

        bool Enabled { get; set; }
    }
}

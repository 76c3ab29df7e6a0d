/*
 * Mutable holder for an Oracle repository's name, tablespace and creation time, which the
 * constructor assigns directly.
 */
using System;

namespace ZalneZa.Repository.Connector
{
    public class OracleRepositoryDescriptor
    {
        public OracleRepositoryDescriptor(string name, string tablespace, DateTime created)
        {
            Name = name;
            Tablespace = tablespace;
            Created = created;
        }

        public string Name { get; set; }
        public string Tablespace { get; set; }
        public DateTime Created { get; set; }
    }
}

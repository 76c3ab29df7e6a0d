/*
 * Internal contract that adds a settable database name to a database actions descriptor.
 */
using System.Data.Common;

namespace ZalneZa.Common.Database.Schema.Internal
{
    internal interface ISqlServerConnectionStringProvider : IDatabaseActionsDescriptor
    {
        string DatabaseName { get; set; }
    }
}

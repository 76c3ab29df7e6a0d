using System;

namespace ZalneZa.Common.Database.Connection
{
    /// <summary>
    /// FullAddress combines ServerName and InstanceName into the form used to connect.
    /// </summary>
    public interface ISqlServerDataSource
    {
        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// Gets the name of the instance.
        /// </summary>
        string InstanceName { get; }

        /// <summary>
        /// Gets the full address.
        /// </summary>
        string FullAddress { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Indicates whether it is local server.
        /// </summary>
        bool IsLocal { get; }

        /// <summary>
        /// Builds a connection string builder pointing at this server and instance.
        /// </summary>
        ISqlConnectionStringBuilder GetConnectionStringBuilder();
    }
}

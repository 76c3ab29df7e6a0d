using System;

namespace Ixritra.PM
{
    /// <summary>
    /// The database type.
    /// </summary>
    [Serializable()]
    public enum DatabaseType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Microsoft SQL Server
        /// </summary>
        SqlServer = 0,

        /// <summary>
        /// Oracle Database
        /// </summary>
        Oracle = 1,

        /// <summary>
        /// Microsoft Analysis Services
        /// </summary>
        AS = 2,

        /// <summary>
        /// Alea Close
        /// </summary>
        Alea = 3
    }
}

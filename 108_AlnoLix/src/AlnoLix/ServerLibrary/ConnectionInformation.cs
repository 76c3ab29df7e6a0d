using System;
using AlnoLix.Resource ;

using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Helper object to hold settings need to connect to the Repository Manager along with additional 
    /// Mined Object Store settings when require.
    /// </summary>
    internal class ConnectionInformation
    {
        private readonly string _connectionString = null;
        private readonly DatabaseProviderType _providerType;
        private readonly IRepositoryRegistration _cos = null;

        #region Constructor and Destructor

        /// <summary>
        /// Constructor taking details to connect to the Repository Manager database.
        /// </summary>
        /// <param name="connectionString">The connection to use to connect to the database server.</param>
        /// <param name="providerType">The type of database server being connected to.</param>
        public ConnectionInformation(string connectionString, DatabaseProviderType providerType)
        {
            _connectionString = connectionString;
            _providerType = providerType;
        }

        /// <summary>
        /// Constructor taking details to connect to the Repository Manager database and to a Mined Object Store.
        /// </summary>
        /// <param name="cos">The connection information for the Mined Object Store database.</param>
        public ConnectionInformation(IRepositoryRegistration cos )
        {
            _cos = cos;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the connection string to be used to connect to the Repository Manager Database Server.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        /// Gets the type of database server being connected to, or the type of Mined Object Store connected to.
        /// </summary>
        public DatabaseProviderType DatabaseProviderType
        {
            get { return _providerType; }
        }

        /// <summary>
        /// Gets the Common Object Store configuration, which defines the Mined Object Store connection details.
        /// </summary>
        public IRepositoryRegistration CommonObjectStoreConfig
        {
            get { return _cos; }
        }

        #endregion

    }
}

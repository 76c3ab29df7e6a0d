/*
 * Holds the settings needed to reach a data store: either a connection string paired with a
 * provider type, or a repository registration object. The values cannot be changed after
 * construction.
 */
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerLibrary
{
    internal class ConnectionInformation
    {
        #region Members

        private string m_ConnectionString;
        private DatabaseProviderType m_ProviderType;
        private IRepositoryRegistration m_COS;

        #endregion //Members

        #region Constructors

        /// <summary>
        /// Fills only the connection string and provider type; CommonObjectStoreConfig stays null
        /// for objects built this way.
        /// </summary>
        public ConnectionInformation(string ConnectionString, DatabaseProviderType ProviderType)
        {
            m_ConnectionString = ConnectionString;
            m_ProviderType = ProviderType;
        }//public ConnectionInformation(string ConnectionString, DatabaseProviderType ProviderType)

        /// <summary>
        /// Fills only the registration; ConnectionString is then null and DatabaseProviderType
        /// keeps the enum's default value.
        /// </summary>
        public ConnectionInformation(IRepositoryRegistration cos)
        {
            m_COS = cos;
        }//public ConnectionInformation(IRepositoryRegistration cos)

        #endregion //Constructors

        #region Properties

        public string ConnectionString
        {
            get
            {
                return m_ConnectionString;
            }
        }

        public DatabaseProviderType DatabaseProviderType
        {
            get
            {
                return m_ProviderType;
            }
        }

        public IRepositoryRegistration CommonObjectStoreConfig
        {
            get
            {
                return m_COS;
            }
        }

        #endregion //Properties
    }//internal class ConnectionInformation
}

using AlnoLix.ServerAPI;
using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database {
    /// <summary>
    /// Builds provider connection strings from individual settings. Many numeric settings are
    /// strings, so an empty value can mean the setting is omitted.
    /// </summary>
    public interface IConnectionStringBuilder {

        #region Methods:Public

        /// <summary>
        /// Wraps the connection in a database entry with a name, a description and the primary and
        /// activated flags.
        /// </summary>
        object GetDatabase(string name, string description, bool primary, bool activated);

        #endregion Methods:Public

        #region Properties:Public

        /// <summary>
        /// Oracle privilege used when connecting. Default means no elevated privilege.
        /// </summary>
        OracleDBAPrivileg DbaPrivilege { get; set; }
        #region AdvanceDataSource
        /// <summary>
        /// Specifies whether the IP address of the database server to connect
        /// to should be taken from the DATA_SOURCE to connect faster to the database
        /// </summary>
        bool AdvanceDataSource { get; set; }
        #endregion AdvanceDataSource

        #region ConnectionLifetime
        /// <summary>
        /// Gets or sets the lifetime of the connection in seconds used when
        /// connection is enlisted in distributed transaction.
        /// </summary>
        string ConnectionLifetime { get; set; }
        #endregion ConnectionLifetime

        #region ConnectionReset
        /// <summary>
        /// Specifies whether the database connection is pulled from the connection pool,
        /// the session is reset, prior to use.
        /// </summary>
        bool ConnectionReset { get; set; }
        #endregion ConnectionReset

        #region ConnectTimeout
        /// <summary>
        /// Gets or sets time in seconds that the connection waits for a valid response.
        /// </summary>
        string ConnectTimeout { get; set; }
        #endregion ConnectTimeout

        #region DataSource
        /// <summary>
        /// Gets or sets the Oracle net service name or connect identifier
        /// for the remote database.
        /// </summary>
        string DataSource { get; set; }
        #endregion DataSource

        #region DecrPoolSize
        /// <summary>
        /// The number of connections that are created when the connection pool is created.
        /// </summary>
        string DecrPoolSize { get; set; }
        #endregion DecrPoolSize

        #region Encrypt
        /// <summary>
        /// Whether to encrypts and decrypts the SSO authenticator and response messages.
        /// </summary>
        bool Encrypt { get; set; }
        #endregion Encrypt

        #region Enlist
        /// <summary>
        /// Whether the database server connection pooler automatically enlists the connection in the creation
        /// thread's current transaction context.
        /// </summary>
        bool Enlist { get; set; }
        #endregion Enlist

        #region IncrPoolSize
        /// <summary>
        /// The number of connections by which the connection pool is incremented, after there are no
        /// available connections in the pool and a new connection needs to be opened.
        /// </summary>
        string IncrPoolSize { get; set; }
        #endregion IncrPoolSize

        #region InitialCatalog
        /// <summary>
        /// Gets or sets the initial catalog.
        /// </summary>
        string InitialCatalog { get; set; }
        #endregion InitialCatalog

        #region IntegratedSecurity
        /// <summary>
        /// Whether a SSO connection is estblished.
        /// </summary>
        string IntegratedSecurity { get; set; }
        #endregion IntegratedSecurity

        #region MaxPoolSize
        /// <summary>
        /// The maximum number of connection objects permitted in the pool for this particular
        /// connection string.
        /// </summary>
        string MaxPoolSize { get; set; }
        #endregion MaxPoolSize
        
        #region MinPoolSize
        /// <summary>
        /// The minimum number of connection objects to be maintained in the pool for this particular
        /// connection string.
        /// </summary>
        string MinPoolSize { get; set; }
        #endregion MinPoolSize

        #region Password
        /// <summary>
        /// Gets or sets the password to be authenticated.
        /// </summary>
        string Password { get; set; }
        #endregion Password

        #region PersistSecurityInfo
        /// <summary>
        /// Determines whether the element should contains the password or not.
        /// </summary>
        bool PersistSecurityInfo { get; set; }
        #endregion PersistSecurityInfo

        #region Pooling
        /// <summary>
        /// Whether connection created in the connection pool
        /// </summary>
        bool Pooling { get; set; }
        #endregion Pooling

        #region UserId
        /// <summary>
        /// Gets or sets the user Id to be authenticated.
        /// </summary>
        string UserId { get; set; }
        #endregion UserId

        #endregion Properties:Public

        #region MethodsConstruction MakeOracleNetService

        /// <summary>
        /// Returns the Oracle Net service description that these settings form.
        /// </summary>
        OracleNetServiceDescription GetOracleNetServiceDescription();
        #endregion

        #region GetDatabase

        /// <summary>
        /// Redeclared here. Prefer ToString(bool) to choose explicitly whether the password is
        /// included.
        /// </summary>
        string ToString();

        /// <summary>
        /// Gets the info string of this object.
        /// </summary>
        /// <param name="withPassword">password included or not?</param>
        /// <returns>string with some information about this object</returns>
        string ToString(bool withPassword);

    #endregion GetDatabase
    }
}

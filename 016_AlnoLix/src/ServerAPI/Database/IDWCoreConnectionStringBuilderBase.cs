using System;

namespace AlnoLix.ServerAPI.Database
{
	/// <summary>
	/// datamartwizard core connection string builder interface
	/// </summary>
	public interface IDWCoreConnectionStringBuilderBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to change the way the
        /// <see langword="Data Source" /> key is interpreted. The default value is
        /// <see langword="false" />.
        /// </summary>
        bool AdvanceDataSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the lifetime in seconds. The value will be written
        /// if Connection Pooling is enabled, is off by default. Set the value to 0 to disable.
        /// </summary>
        string ConnectionLifetime { get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether to reset the connection. The default value
        /// is <see langword="true" />.
        /// </summary>
        bool ConnectionReset { get;set;}
        /// <summary>
        ///  Gets the default value for the connection timeout.
        /// </summary>
        string ConnectTimeout { get; set; }
        
        /// <summary>
        /// Gets or sets the data source to connect to.
        /// </summary>
        string DataSource { get; set; }
        
        /// <summary>
        /// Gets or sets the connections privileges. The default value is <see langword="Default" />,
        /// which means that the connection is neither as SYSDBA nor as SYSOPER.
        /// </summary>
        OracleDBAPrivileg DBAPrivilege { get;set;}

        /// <summary>
        /// Gets or sets a value indicating the amount to decrement, must be an integer or empty
        /// string
        /// </summary>
        string DecrPoolSize { get;set;}
        
        /// <summary>
        /// Gets or sets a value indicating whether to require encryption. The default value is
        /// <see langword="false" />.
        /// </summary>
        bool Encrypt { get;set;}

        
        /// <summary>
        /// Gets or sets a value indicating whether the Provider indicates whether the connection
        /// is supposed to enlist in an open transaction of the current thread in a connection
        /// pooling environment. The default value is <see langword="true" />.
        /// </summary>
        bool Enlist { get; set;}

        /// <summary>
        /// Gets or sets a value indicating the amount to increment, must be an integer or empty
        /// string
        /// </summary>
        string IncrPoolSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        string InitialCatalog { get; set; }
        
        /// <summary>
        /// Gets or sets the supported Windows authentication. The default value is <see langword="false" />.
        /// </summary>
        string IntegratedSecurity { get; set; }
        
        /// <summary>
        /// Gets or sets the maximum amount of connections in the pool, must be an integer or empty
        /// string
        /// </summary>
        string MaxPoolSize { get; set; }
        
        /// <summary>
        /// Gets or sets the minimum amount of connections in the pool, must be an integer or empty
        /// string
        /// </summary>
        string MinPoolSize { get; set; }
        
        /// <summary>
        /// Gets or sets the oracle password. The default value is <see langword="String.Empty" />.
        /// </summary>
        string Password { get;set;}
        
        /// <summary>
        /// Gets or sets a value indicating whether security information is persisted.
        /// </summary>
        bool PersistSecurityInfo { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether connection pooling is used.
        /// </summary>
        bool Pooling { get;set;}

        /// <summary>
        /// Gets or sets the oracle user name. The default value is <see langword="System" />
        /// </summary>
        string UserID { get;set;}
        #endregion

        #region Operations

        /// <summary>
        /// Constructs the <see cref="OracleNetServiceDescription"/> from the given connection string
        /// description.
        /// </summary>
        /// <remarks>
        /// If Port is left out CN defaults to 1521.
        /// </remarks>
        /// <returns>The Net Service Description as a value type.</returns>
        OracleNetServiceDescription GetOracleNetServiceDescription();
        
        /// <summary>
        /// Returns the connection string associated with the builder object.
        /// </summary>
        /// <param name="bWithPassword">if <see langword="True" /> the string is returned with the password
        /// encoded as <see cref="String" /> of <see cref="Char" />
        /// - otherwise it is encoded like <see cref="String" />
        /// </param>
        /// <returns>
        /// Returns the connection string associated with the builder
        /// object without the password information.
        /// </returns>
        string ToString(bool bWithPassword);

        /// <summary>
        /// Returns the connection string associated with the builder object.
        /// </summary>
        /// <returns>
        /// Returns the connection string associated with the builder
        /// object without the password information.
        /// </returns>
        string ToString();

        /// <summary>
        /// return the information of the connection string as enumerable object
        /// </summary>
        object GetDatabase(string name, string description, bool primary, bool activated);

        #endregion
    }
}

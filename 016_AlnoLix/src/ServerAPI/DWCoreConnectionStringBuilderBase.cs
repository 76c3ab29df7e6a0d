/*
 * Defines the abstract contract for a connection string builder that covers both SQL Server and
 * Oracle settings: common keywords first, then a group marked SqlConnectionStringBuilder specific
 * and a group marked OracleConnectionStringBuilder specific. Every property and method is
 * abstract, so a subclass owns all storage, parsing and formatting, and callers reach it through
 * the IDWCoreConnectionStringBuilderBase interface.
 */
using System;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Summary description for DWCoreConnectionStringBuilderBase.
    /// </summary>
    public abstract class DWCoreConnectionStringBuilderBase : IDWCoreConnectionStringBuilderBase
    {
        /// <summary>
        /// Consructors
        /// </summary>
        #region Constructors

        public DWCoreConnectionStringBuilderBase()
        {
        }

        /// <summary>
        /// The connection string argument is ignored here, so a subclass that needs the text parsed
        /// must do it in its own constructor body.
        /// </summary>
        public DWCoreConnectionStringBuilderBase(string sConnectionString)
        {
        }

        #endregion

        /// <summary>
        /// Properties
        /// </summary>
        #region Properties

        public abstract String ConnectionLifetime
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Timeout and lifetime values are typed as strings, not numbers, so any range check or
        /// numeric conversion is left to the implementing class.
        /// </summary>
        public abstract String ConnectTimeout
        {
            get;
            set;
        }

        public abstract String DataSource
        {
            get;
            set;
        }

        public abstract bool Enlist
        { 
            get; 
            set; 
        }

        public abstract bool PersistSecurityInfo
        {
            get;
            set;
        }

        public abstract bool Pooling
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Pool sizes are strings as well, and nothing here ties MinPoolSize to MaxPoolSize.
        /// </summary>
        public abstract String MaxPoolSize
        { 
            get; 
            set; 
        }

        public abstract String MinPoolSize
        {
            get; 
            set; 
        }

        public abstract String Password
        {
            get;
            set;
        }

        public abstract String UserID
        { 
            get; 
            set; 
        }

        // SqlConnectionStringBuilder specific properties
        public abstract bool ConnectionReset
        {
            get;
            set;
        }

        public abstract bool Encrypt
        {
            get;
            set;
        }

        public abstract String InitialCatalog
        { 
            get;
            set;
        }

        public abstract String IntegratedSecurity
        {
            get; 
            set;
        }

        // OracleConnectionStringBuilder specific properties
        public abstract OracleDBAPrivileg DBAPrivilege
        {
            get;
            set;
        }

        public abstract String DecrPoolSize 
        { 
            get; 
            set; 
        }

        public abstract String IncrPoolSize 
        { 
            get;
            set; 
        }

        public abstract bool AdvanceDataSource
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Methods
        /// </summary>
        #region Methods

        public abstract OracleNetServiceDescription GetOracleNetServiceDescription();

        /// <summary>
        /// Declared as an abstract override, so every concrete subclass must supply its own
        /// ToString in place of the one inherited from Object.
        /// </summary>
        public abstract override string ToString();

        public abstract object GetDatabase(string name, string description, bool primary, bool activated);

        /// <summary>
        /// The flag is part of the signature only; each implementation decides whether the password
        /// is written into the result.
        /// </summary>
        public abstract string ToString(bool bWithPassword);
        #endregion
    }
}

/*
 * Logs the database's version details and checks whether the repository schema in the database
 * fits the version this assembly expects. CheckRepositoryVersion first lets the connector verify
 * the repository. CompareDbSchemaVersion then reads and stores the schema version, and
 * FindActivatedInterface looks for an activated interface of the expected version; the fields both
 * methods set fill the returned SchemaVerificationResult. Whether a mismatch throws
 * NotSupportedDatabaseVersionException or comes back as Older or Newer depends on that interface
 * and on whether database updates are allowed. ProtocolDbVersion is separate and only writes to
 * the log.
 */
using ZalneZa.Log;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Core.Connection
{
    using System;
    using System.Data;
    using System.Reflection;

    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Connector;
    internal class SchemaVerificationResult
    {
        /// <summary>
        /// Describes the database schema relative to the version this assembly expects: Older means
        /// the database is behind it, Newer means it is ahead.
        /// </summary>
        public enum SchemaVersionStatus
        {
            Same,
            Older,
            Newer
        }

        public SchemaVerificationResult.SchemaVersionStatus SchemaStatus { get; set; }

        public string InterfaceVersion { get; set; }

        public DatabaseVersion SchemaVersion { get; set; }

        public int DiffDbVersion { get; set; }
    }

    internal class SchemaVerificator
    {
        private readonly IDatabaseConnector _connector;

        private DatabaseVersion _databaseSchemaVersion;
        private string _interfaceVersion;
        /// <summary>
        /// Set only by FindActivatedInterface, which stores 0 when it finds the activated
        /// interface.
        /// </summary>
        private int _diffDbVersion;

        private static readonly Log.ILogger Logger = Log.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal SchemaVerificator(IDatabaseConnector connector)
        {
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }

            _connector = connector;
        }

        internal int DiffDbVersion
        {
            get { return _diffDbVersion; }
        }

        /// <summary>
        /// Writes the program version, the provider, every schema entry and every interface with
        /// its activation state to the log; on SQL Server it also logs the domain and server
        /// collation descriptions.
        /// </summary>
        internal void ProtocolDbVersion()
        {
            if (_connector == null)
            {
                return;
            }
            
            try
            {
                // Connected program
                Logger.Info(2200, "COS Version : {0}", new object[1] { Assembly.GetAssembly(GetType()).GetName().Version});

                // Database provider
                Logger.Info(2200, "COS Database Provider : {0}", new object[1] { _connector.ProviderInformation });
                // Database Structure
                using (DataTable table = _connector.RunSql("select Name,Version,Stamp from sObjStore #NOLOCKHINT#"))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        string schemaName = row["Name"].ToString();
                        string versionString = row["Version"].ToString();
                        // A blank version is logged as the text NULL so that the log line stays
                        // readable.
                        if (string.IsNullOrWhiteSpace(versionString))
                        {
                            versionString = "NULL";
                        }
                        string stamp = row["Stamp"].ToString();
                        Logger.Info(2200, "COS Database Schema {0} : {1}   created {2} ", new object[] { schemaName, versionString, stamp });
                    }
                }

                // Activated interfaces and Description
                using (DataTable table = _connector.RunSql("select Name,Description,Generated from sVersion #NOLOCKHINT# order by Name"))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        string name = row["Name"].ToString();
                        string description = row["Description"].ToString();
                        bool generated = DataConversion.ToBoolean(row["Generated"]);
                        string activated = (generated) ? "activated" : "not activated";
                        Logger.Info(2200, "COS Supported Interfaces {0} - {1} - {2}", new object[] { name, description, activated });
                    }
                }

                // Important SQLServer Settings 
                if (_connector.ProviderType == ProviderType.SqlServer)
                {
                    // Begin Domain Collation 
                    using (DataTable table = _connector.RunSql(@"select h.description from INFORMATION_SCHEMA.DOMAINS as d, ::fn_helpcollations() as h WHERE d.DOMAIN_NAME='dwname' collate database_default AND Upper(d.COLLATION_NAME)=Upper(h.name) collate database_default"))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            string resultString = row["description"].ToString();
                            Logger.Info(2200, string.Format("COS Database Info: {0}", resultString));
                        }
                    }
                    // End Domain Collation

                    // Begin Server Collation  
                    using (DataTable table = _connector.RunSql(@"select h.description from (SELECT SERVERPROPERTY( 'Collation' ) AS Server_Default_Collation) as i, ::fn_helpcollations() as h WHERE UPPER(CAST(i.Server_Default_Collation as varchar)) = Upper(h.name)"))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            string resultString = row["description"].ToString();
                            Logger.Info(2200, string.Format("COS Server Info: {0}", resultString));
                        }
                    }
                    // End Server Collation
                }

            }
            catch (Exception)
            {
                //Unable to read database schema
                throw new UnknownDatabaseStructureException(GetType());
            }
        }

        /// <summary>
        /// Returns the comparison outcome, or throws when the database cannot be used as it stands;
        /// allowDatabaseUpdate decides whether an older database is acceptable.
        /// </summary>
        internal SchemaVerificationResult CheckRepositoryVersion(bool allowDatabaseUpdate)
        {
            // Starts as Same; later branches change it only when the versions differ.
            var verifResult = new SchemaVerificationResult { SchemaStatus = SchemaVerificationResult.SchemaVersionStatus.Same };

            // Repository Check
            _connector.VerifyRepository();
            // Both calls store state in fields that are copied into the result at the end, so they
            // must run before that point.
            int versionDiff = CompareDbSchemaVersion();
            bool thereIsActivatedInterface = FindActivatedInterface();
            
            // Without an activated interface of the expected version, a newer or equal database
            // always throws, and an older one throws unless updates are allowed.
            if (!thereIsActivatedInterface)
            {
                if (versionDiff > 0)  // Minor Update or Major Update
                {
                    verifResult.SchemaStatus = SchemaVerificationResult.SchemaVersionStatus.Newer; // Database Newer
                    throw new NotSupportedDatabaseVersionException(GetType(), _databaseSchemaVersion, RepositoryDefinition.DatabaseVersion, RepositoryDefinition.DatabaseVersion.InterfaceVersion, false, true);
                }
                if (versionDiff == 0)
                {
                    verifResult.SchemaStatus = SchemaVerificationResult.SchemaVersionStatus.Same; // Interface Same
                    throw new NotSupportedDatabaseVersionException(GetType(), _databaseSchemaVersion, _databaseSchemaVersion.InterfaceVersion, false, false);
                }
                verifResult.SchemaStatus = SchemaVerificationResult.SchemaVersionStatus.Older; // Database Older
                if (!allowDatabaseUpdate)
                {
                    throw new NotSupportedDatabaseVersionException(GetType(), _connector.ServerName, _connector.DbName, GetServerNameLocalizedString(_connector.ProviderType), _databaseSchemaVersion, RepositoryDefinition.DatabaseVersion, true, false);
                }
            }

            // With an activated interface, an older database still needs updates allowed; without
            // one, this repeats a check that has already passed.
            if (versionDiff < 0) // Database Older
            {
                verifResult.SchemaStatus = SchemaVerificationResult.SchemaVersionStatus.Older;
                if (!allowDatabaseUpdate)
                {
                    throw new NotSupportedDatabaseVersionException(GetType(), _connector.ServerName, _connector.DbName, GetServerNameLocalizedString(_connector.ProviderType), _databaseSchemaVersion, RepositoryDefinition.DatabaseVersion, true, false);
                }
            }
            // A newer database gets this far only when an activated interface was found, so the
            // call succeeds with status Newer; for example, an older database with updates allowed
            // returns Older instead.
            if (versionDiff > 0)
            {
                verifResult.SchemaStatus = SchemaVerificationResult.SchemaVersionStatus.Newer;
            }
            verifResult.InterfaceVersion = _interfaceVersion;
            verifResult.SchemaVersion = _databaseSchemaVersion;
            verifResult.DiffDbVersion = _diffDbVersion;

            return verifResult;
        }

        /// <summary>
        /// Maps the provider to the localized server name used in exception text; any provider
        /// other than these three throws ArgumentException.
        /// </summary>
        private static string GetServerNameLocalizedString(ProviderType type)
        {
            if (type == ProviderType.SqlServer)
            {
                return Strings_Server.SQLServer;
            }
            if (type == ProviderType.Oracle)
            {
                return Strings_Server.Oracle;
            }
            if (type == ProviderType.PostgreSql)
            {
                return Strings_Server.PostgreSQL;
            }
            throw new ArgumentException("Unexpected provider type."); // this should never happen
        }

        /// <summary>
        /// Method laczy sie z tabela sVersion, ktora prezentuje aktywowane wspierajace interfejsy Repozytorium.
        /// Metoda szuka aktywowanego interfejsu pasujacego do ostatniej wersji Repozytorium
        /// </summary>
        /// <returns>
        /// True if activated interface is found. This interface corresponds to this release of Repository.dll
        /// False - no activated interface is found
        /// </returns>
        private bool FindActivatedInterface()
        {
            string supportedInterface = RepositoryDefinition.DatabaseVersion.InterfaceVersion;
            // Looks up the Generated flag of the interface named after the expected interface
            // version.
            string selectText = string.Format("select Generated from sVersion #NOLOCKHINT# where Name='{0}'", supportedInterface);
            object retObj = _connector.RunSqlScalar(selectText);
            if (retObj != null)
            {
                string str = retObj.ToString();
                // The flag is accepted either as the boolean text True or as the digit 1; a
                // missing row or any other value means not activated.
                if (str == "True" || str == "1")
                {
                    _interfaceVersion = supportedInterface;
                    _diffDbVersion = 0;
                    return true;
                }
            }
            return false;
        }

        /// <returns>
        /// 0 - versions are equal
        /// 1 - repository is major/minor newer
        /// -1 - repository is major/minor older
        ///</returns>
        private int CompareDbSchemaVersion()
        {
            string text = "select Version from sObjStore #NOLOCKHINT# where ( Name = 'Schema Version' )";

            object retObj = _connector.RunSqlScalar(text);
            // No row means no stored version: the method returns -1, which treats the database as
            // older, and leaves _databaseSchemaVersion unchanged.
            if (retObj != null)
            {
                _databaseSchemaVersion = new DatabaseVersion(retObj.ToString());
                // Uses DatabaseVersion's equality and ordering operators; a stored version above
                // the expected one returns +1, and anything lower falls through to -1.
                if (_databaseSchemaVersion == RepositoryDefinition.DatabaseVersion)
                    return 0;
                if (_databaseSchemaVersion > RepositoryDefinition.DatabaseVersion)
                    return +1;
            }
            return -1;
        }
    }
}

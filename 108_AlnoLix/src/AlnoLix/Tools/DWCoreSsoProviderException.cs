/*
 * Single-case exceptions for SSO providers, database providers, obsolete methods and servers,
 * deadlocks and disallowed characters. Each constructor chooses an Errors code and a resource
 * message, then passes either format arguments or an inner exception to DWCoreException.
 * DWCoreSsoProviderException also accepts any code. DWCoreOutdatedSsoProviderException uses that
 * to stay catchable as an SSO provider exception while reporting its own code.
 * DWCoreMissingSsoLinkRepositoryException likewise reuses the missing-repository message under a
 * different code.
 */
using System;
using AlnoLix.Resource;
using ZalneZa.Common.Extenders;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreSsoProviderException : DWCoreException
    {
        /// <summary>
        /// The caller supplies the message and its arguments; only the error code is fixed here.
        /// </summary>
        public DWCoreSsoProviderException(string message, params object[] args) :
            base((int)(Errors.ERR_DWCORE_SSOPROVIDEREXCEPTION), message, args)
        { }

        /// <summary>
        /// Wraps a provider failure under the fixed SSO provider resource message.
        /// </summary>
        public DWCoreSsoProviderException(Exception inner) :
            base((int)(Errors.ERR_DWCORE_SSOPROVIDEREXCEPTION), inner,
                Strings_Exceptions.Exp_DWCoreSsoProviderException)
        { }

        // General purpose constructor for derived classes
        public DWCoreSsoProviderException(int id, Exception inner, string message) :
            base(id, inner, message) { }
    }

    // Excepciones concretas 

    [Serializable]
    public class DWCoreOutdatedSsoProviderException : DWCoreSsoProviderException
    {
        /// <summary>
        /// The provider name is formatted into the message here with RFormat, so no format
        /// arguments reach the base.
        /// </summary>
        public DWCoreOutdatedSsoProviderException(Exception inner, string provider) : 
            base((int)(Errors.ERR_DWCORE_SSOPROVIDEROUTDATED), inner,
                Strings_Exceptions.Exp_OutdatedSsoProviderException.RFormat(provider)) 
        { }
    }

    [Serializable]
    public class DWCoreOracleProviderMissingException : DWCoreException
    {
        /// <summary>
        /// The file name is the only message argument.
        /// </summary>
        public DWCoreOracleProviderMissingException(string file) :
            base((int)(Errors.ERR_ORACLEPROVIDERMISSING_EXCEPTION),
                Strings_Exceptions.Exp_OracleProviderMissing, file)
        { }
    }

    [Serializable]
    public class DWCoreMethodIsObsoleteException : DWCoreException
    {
        /// <summary>
        /// The method name is the only message argument.
        /// </summary>
        public DWCoreMethodIsObsoleteException(string method) :
            base((int)(Errors.ERR_DWCORE_METHOD_OBSOLETE_EXCEPTION),
                Strings_Exceptions.Exp_DWCoreMethodIsObsoleteException, method)
        { }
    }

    [Serializable]
    public class DWCoreInvalidOperationException : DWCoreException
    { 
        /// <summary>
        /// Takes a ready-made message with no format arguments.
        /// </summary>
        public DWCoreInvalidOperationException(string message) : 
            base((int)(Errors.ERR_DWCORE_INVALIDOPERATION_EXCEPTION), message) { }
    }

    [Serializable]
    public class DWCoreDeadlockInDatabaseException: DWCoreException
    { 
        /// <summary>
        /// Keeps the database error as the inner exception under a fixed deadlock message.
        /// </summary>
        public DWCoreDeadlockInDatabaseException(Exception inner) : 
            base((int)(Errors.ERR_DWCORE_DEADLOCK_IN_DATABASEEXCEPTION), inner,
                Strings_Exceptions.Exp_DWCoreDeadlockInDatabaseException ) { }
    }

    [Serializable]
    public class DWCoreServerVersionIsObsoleteException : DWCoreException
    {
        /// <summary>
        /// isSqlServer picks the message: true gives the SQL Server text and false the Oracle text.
        /// The server version string and then the required Version follow as arguments.
        /// </summary>
        public DWCoreServerVersionIsObsoleteException(bool isSqlServer, string serverVersion,
            Version requiredVersion) :
            base((int)(Errors.ERR_DWCORE_SERVER_VERSION_OBSOLETE),
                isSqlServer ? Strings_Exceptions.Exp_Obsolete_SQL_Server : Strings_Exceptions.Exp_Obsolete_Oracle_Server,
                serverVersion, requiredVersion)
        { }


        /// <summary>
        /// Same message choice and arguments as the constructor above, and also keeps the failure
        /// that exposed the version.
        /// </summary>
        public DWCoreServerVersionIsObsoleteException(bool isSqlServer, string serverVersion, 
            Version requiredVersion, Exception inner) :
            base((int)(Errors.ERR_DWCORE_SERVER_VERSION_OBSOLETE), inner,
                isSqlServer ? Strings_Exceptions.Exp_Obsolete_SQL_Server : Strings_Exceptions.Exp_Obsolete_Oracle_Server,
                serverVersion, requiredVersion)
        { }
    }

    [Serializable]
    public class DWCoreCharacterNotAllowedException : DWCoreException
    {
        /// <summary>
        /// The character goes first and the property name second in the message arguments.
        /// </summary>
        public DWCoreCharacterNotAllowedException(char character, string property) :
            base((int)(Errors.ERR_DWCORE_CHARACTERNOTALLOWED),
               Strings_Exceptions.Exp_DWCoreCharacterNotAllowedException, character, property)
        { }
    }

    [Serializable]
    public class DWCoreMissingSsoLinkRepositoryException : DWCoreMissingRepositoryException
    {
        /// <summary>
        /// Calls the protected repository constructor, so the message still names the repository
        /// while the code becomes ERR_DWCORE_SSOLINK_MISSING_REPOSITORY.
        /// </summary>
        public DWCoreMissingSsoLinkRepositoryException(string repository, System.Exception inner) :
            base((int)(Errors.ERR_DWCORE_SSOLINK_MISSING_REPOSITORY), repository, inner)
        { }
    }

    [Serializable]
    public class DWCoreSqlServerProviderMissingException : DWCoreException
    {
        /// <summary>
        /// The file name is the only message argument, as in the Oracle variant.
        /// </summary>
        public DWCoreSqlServerProviderMissingException(string file) :
            base((int)(Errors.ERR_DWCORE_SQLSERVERPROVIDERMISSING_EXCEPTION),
                Strings_Exceptions.Exp_SQLServerProviderMissing, file)
        { }
    }

    
    
}

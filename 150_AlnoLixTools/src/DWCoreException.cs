/*
 * Defines exception types for the DWCore tools, each deriving from DWCoreException except the SSO
 * link repository one, which derives from DWCoreMissingRepositoryException. Each constructor fixes
 * an error number in the range 1007 to 1023 and passes it to the base. With it go a message, an
 * inner exception placed before the message where there is one, and any arguments after it.
 * Messages come from the Strings_Exceptions resources unless the caller supplies its own text.
 * Only the 1007 messages go through RTranslate first.
 */
using System;

using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    // DWCore own exceptions follow

    #region ABDLG Settings

    /// <summary>
    /// class representing the exception that is thrown when the database version is not supported.
    /// </summary>
    [Serializable]
    public class DWCoreNotSupportedDatabaseVersionException : DWCoreException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="server">Server name.</param>
        /// <param name="database">Database name</param>
        /// <param name="serverKind">server kind.</param>
        /// <param name="dbVersion">Version of the database.</param>
        /// <param name="requiredVersion">Required version of the database by BI-tool.</param>
        public DWCoreNotSupportedDatabaseVersionException(string server, string database, string serverKind, string dbVersion, string requiredVersion)
             : base(1007, AlnoLix.Resource.Strings_Exceptions.Exp_DBOutOfDate.RTranslate(),
                    server, database, serverKind, dbVersion, requiredVersion)
        {
        }

        /// <summary>
        /// Shares error number 1007 with the five-argument constructor but uses a different
        /// resource message, followed by three arguments: the database version, the required
        /// version and the required interface.
        /// </summary>
        public DWCoreNotSupportedDatabaseVersionException(string dbVersion, string requiredVersion, string requiredInterface)
            : base(1007, AlnoLix.Resource.Strings_Exceptions.Exp_DBOutOfDate_New.RTranslate(),
                dbVersion, requiredVersion, requiredInterface)
        {
        }
    }

    // 1008 . Unknown database structure

    [Serializable]
    public class DWCoreUnknownDatabaseStructureException : DWCoreException
    {
        /// <summary>
        /// Error 1008 with a fixed message and no arguments.
        /// </summary>
        public DWCoreUnknownDatabaseStructureException()
            : base(1008, AlnoLix.Resource.Strings_Exceptions.Exp_UnknownDatabaseStructure)
        {
        }
    }

    [Serializable]
    public class DWCorePasswordTooLargeException : DWCoreException
    {
        /// <summary>
        /// Error 1011 with a fixed message and no arguments.
        /// </summary>
        public DWCorePasswordTooLargeException()
            : base(1011, AlnoLix.Resource.Strings_Exceptions.Exp_PasswordTooLargeException)
        {
        }
    }

    [Serializable]
    public class DWCorePropertyLengthIsTooLongException : DWCoreException
    {
        /// <summary>
        /// Error 1012; passes the property name and then maxLength as arguments after the message.
        /// </summary>
        public DWCorePropertyLengthIsTooLongException(string property, int maxLength)
            : base(1012, AlnoLix.Resource.Strings_Exceptions.Exp_PropertyLengthIsTooLong,
            property, maxLength)
        {
        }
    }

    [Serializable]
    public class DWCorePropertyIsEmptyException : DWCoreException
    {
        /// <summary>
        /// Error 1013 with the property name as the only argument.
        /// </summary>
        public DWCorePropertyIsEmptyException(string property)
            : base(1013, AlnoLix.Resource.Strings_Exceptions.Exp_PropertyLengthIsEmpty,
            property)
        {
        }
    }

    #endregion ABDLG Settings

    #region Delete exception

    [Serializable]
    public class DWCoreDeleteAdminPermissionException : DWCoreException
    {
        /// <summary>
        /// Error 1014; the inner exception goes to the base ahead of the fixed message, and no
        /// arguments follow.
        /// </summary>
        public DWCoreDeleteAdminPermissionException(Exception inner)
            : base(1014, inner, AlnoLix.Resource.Strings_Exceptions.Exp_DWCoreDeleteAdminPermissionException)
        {
        }
    }

    #endregion Delete exception

    #region SSOProvider
    [Serializable]
    public class DWCoreSsoProviderException : DWCoreException
    {
        /// <summary>
        /// Error 1015 with a message and arguments from the caller, used as given without a
        /// resource lookup.
        /// </summary>
        public DWCoreSsoProviderException(string message, params object[] args)
            : base(1015,  message, args)
        {
        }

        /// <summary>
        /// Keeps error number 1015 but wraps inner with the fixed resource message instead of text
        /// from the caller.
        /// </summary>
        public DWCoreSsoProviderException(Exception inner) 
            : base(1015, inner, AlnoLix.Resource.Strings_Exceptions.Exp_DWCoreSsoProviderException)
        {
        }
    }
    #endregion SSOProvider

    #region Deprecated Sso Provider Exception
    [Serializable]
    public class DWCoreOutdatedSsoProviderException : DWCoreException
    {
        /// <summary>
        /// Error 1023; the provider name is applied to the message through RFormat here rather than
        /// being passed to the base as an argument.
        /// </summary>
        public DWCoreOutdatedSsoProviderException(Exception inner, string provider)
            : base(1023, inner, AlnoLix.Resource.Strings_Exceptions.Exp_OutdatedSsoProviderException.RFormat(provider)) {
        }
    }
    #endregion Deprecated Sso Provider Exception

    [Serializable]
    public class DWCoreOracleProviderMissingException : DWCoreException
    {
        /// <summary>
        /// Error 1016 with the file name as the only argument.
        /// </summary>
        public DWCoreOracleProviderMissingException(string file)
            : base(1016, AlnoLix.Resource.Strings_Exceptions.Exp_OracleProviderMissing,
            file)
        {
        }
    }

    [Serializable]
    public class DWCoreMethodIsObsoleteException : DWCoreException
    {
        /// <summary>
        /// Error 1017 with the method name as the only argument.
        /// </summary>
        public DWCoreMethodIsObsoleteException(string method)
            : base(1017, AlnoLix.Resource.Strings_Exceptions.Exp_DWCoreMethodIsObsoleteException,
            method)
        {
        }
    }

    [Serializable]
    public class DWCoreInvalidOperationException : DWCoreException
    {
        /// <summary>
        /// Error 1018 with a message from the caller and no arguments.
        /// </summary>
        public DWCoreInvalidOperationException(string message)
            : base(1018, message)
        {
        }
    }

    [Serializable]
    public class DWCoreDeadlockInDatabaseException : DWCoreException
    {
        /// <summary>
        /// Error 1019; wraps the inner exception with a fixed message.
        /// </summary>
        public DWCoreDeadlockInDatabaseException(Exception inner)
            : base(1019, inner, AlnoLix.Resource.Strings_Exceptions.Exp_DWCoreDeadlockInDatabaseException)
        {
        }
    }

    [Serializable]
    public class DWCoreServerVersionIsObsoleteException : DWCoreException
    {

        /// <summary>
        /// Error 1020; isSqlServer picks the message, so true selects Exp_Obsolete_SQL_Server and
        /// false selects Exp_Obsolete_Oracle_Server. The server version string and the required
        /// Version follow as arguments.
        /// </summary>
        public DWCoreServerVersionIsObsoleteException(bool isSqlServer, string serverVersion, System.Version requiredVersion) 
            : base(1020, (isSqlServer) ? Strings_Exceptions.Exp_Obsolete_SQL_Server : Strings_Exceptions.Exp_Obsolete_Oracle_Server, serverVersion, requiredVersion)
        {
        }
        /// <summary>
        /// Uses the same message choice and arguments as the other constructor, with inner passed
        /// to the base ahead of the message.
        /// </summary>
        public DWCoreServerVersionIsObsoleteException(bool isSqlServer, string serverVersion, System.Version requiredVersion, Exception inner) 
            : base(1020, inner, (isSqlServer) ? Strings_Exceptions.Exp_Obsolete_SQL_Server : Strings_Exceptions.Exp_Obsolete_Oracle_Server, serverVersion, requiredVersion)
        {
        }
    }

    [Serializable]
    public class DWCoreCharacterNotAllowedException : DWCoreException
    {
        /// <summary>
        /// Error 1021; the character and the property name follow the message, in that order.
        /// </summary>
        public DWCoreCharacterNotAllowedException(char character, string property)
            : base(1021, Strings_Exceptions.Exp_DWCoreCharacterNotAllowedException,
            character, property)
        {
        }
    }

    [Serializable]
    public class DWCoreMissingSsoLinkRepositoryException : DWCoreMissingRepositoryException
    {
        /// <summary>
        /// Passes 1022, the repository name and inner to DWCoreMissingRepositoryException rather
        /// than giving a message directly.
        /// </summary>
        public DWCoreMissingSsoLinkRepositoryException(string repository, Exception inner)
            : base(1022, repository, inner)
        {
        }
    }
}

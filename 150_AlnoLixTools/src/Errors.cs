/*
 * Numbers the event ids of two exception families. Errors covers the core exceptions, one value
 * each from 1000 to 1023, and DWCoreErrorLevel covers the configuration exceptions from 3000 to
 * 3022. Every value is written out, so adding, removing or reordering members never shifts the
 * number of another member, and the two blocks keep their own ranges.
 */
namespace AlnoLix.Tools
{
    /// <summary>
    /// The event ids of the DWCore exceptions (DWCoreException and its subclasses), from 1000 on;
    /// the database errors use 2000 + DWCoreDatabaseExceptionType, copying data to the designer 2700 on.
    /// </summary>
    public enum Errors
    {
        ERR_GENERIC = 1000,
        ERR_ARGUMENT = 1001,
        ERR_ARGUMENT_EMPTY = 1002,
        ERR_ARGUMENT_NOTSUPPORTED = 1003,
        ERR_MISSING_CONNECTION = 1004,
        ERR_MISSING_REPOSITORY = 1005,
        ERR_INVALID_PERMISSION = 1006,
        ERR_READ_ONLY = 1007,
        ERR_OUTOFDATE = 1008,
        ERR_PASSWORDTOOLARGE = 1009,
        ERR_PROPERTYISEMPTY = 1010,
        ERR_PROPERTYISTOOLONG = 1011,
        ERR_SSO_LINK_EXCEPTION = 1012,
        ERR_DWCORE_CHARACTERNOTALLOWED = 1013,
        ERR_DWCORE_DEADLOCK_IN_DATABASEEXCEPTION = 1014,
        ERR_DWCORE_DELETEADMINPERMISSIONEXCEPTION = 1015,
        ERR_DWCORE_INVALIDOPERATION_EXCEPTION = 1016,
        ERR_DWCORE_METHOD_OBSOLETE_EXCEPTION = 1017,
        ERR_DWCORE_SERVER_VERSION_OBSOLETE = 1018,
        ERR_DWCORE_SQLSERVERPROVIDERMISSING_EXCEPTION = 1019,
        ERR_DWCORE_SSOLINK_MISSING_REPOSITORY = 1020,
        ERR_DWCORE_SSOPROVIDEREXCEPTION = 1021,
        ERR_DWCORE_SSOPROVIDEROUTDATED = 1022,
        /// <summary>
        /// The last id of this block; a new member that continues the run takes 1024.
        /// </summary>
        ERR_ORACLEPROVIDERMISSING_EXCEPTION = 1023
    }

    /// <summary>
    /// The event ids of the configuration exceptions (AlnoLix.Tools.Configuration), from 3000 on.
    /// </summary>
    public enum DWCoreErrorLevel
    {
        /// <summary>
        /// Opens the configuration block at 3000, so ids from the 1000 block and from this one
        /// never share a number while each list stays under a thousand members.
        /// </summary>
        CommonObjectStoreException = 3000,
        CommonObjectStoreConfigurationException = 3001,
        CommonObjectStoreDatabaseException = 3002,
        CommonObjectStoreAlreadyExistException = 3003,
        DWCoreToolsConfigurationBadLogFilterMatchException = 3004,
        DWCoreToolsConfigurationBadLogFilterValue = 3005,
        DWCoreToolsConfigurationEmptyConnectionStringException = 3006,
        DWCoreToolsConfigurationFilterIDInvalidException = 3007,
        DWCoreToolsConfigurationFilterIDOverflowException = 3008,
        DWCoreToolsConfigurationInvalidNameException = 3009,
        InvalidComputerForLogServiceException = 3010,
        InvalidConfigurationVersionException = 3011,
        InvalidFileOrPathName = 3012,
        InvalidMaximumFileCountException = 3013,
        InvalidMaximumFileSizeException = 3014,
        InvalidPortNumberException = 3015,
        InvalidRegistryAccessException = 3016,
        InvalidServiceUrlException = 3017,
        NoAdministrationAccessToRegistrationServiceException = 3018,
        ReadonlyConfigurationException = 3019,
        RegistrationServiceAccessException = 3020,
        StringValueIsTooLongException = 3021,
        /// <summary>
        /// The last id of this block; the next member would take 3023.
        /// </summary>
        ValueIsNullOrEmptyException = 3022
    }
}

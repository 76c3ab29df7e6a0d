/*
 * Lists the repository exception kinds as an enum whose values are LogId constants. Each member's
 * numeric value is the LogId it names, so a plain cast to int yields that id.
 */
namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Event ids of the repository exceptions, taken from the LogId ranges.
    /// </summary>
    public enum RepExceptionNumber
    {
        /// <summary>
        /// Enum members can only be initialized with constants, so every LogId used here must be a
        /// constant integral value. Changing a LogId value changes the member too.
        /// </summary>
        ConnectionStringException = LogId.ConnectionString,
        RepositoryRegistrationNotFound = LogId.RepositoryRegistrationMissing,
        RepositoryClosed = LogId.RepositoryConnectionClosed,
        SsoSecurity_PasswordMismatch = LogId.SsoSecurityException,
        SsoProvider_RegisterException = LogId.SsoProviderRegistrationFailed,
        SsoProvider_NotConfiguredException = LogId.SsoProviderNotConfigured,
        /// <summary>
        /// This member and the next take the same LogId, so they have the same numeric value.
        /// ToString or Enum.GetName on that value returns only one of the two names, and a switch
        /// cannot list both as separate cases.
        /// </summary>
        SsoProvider_ConfigurationException = LogId.SsoProviderInvalidConfiguration,
        SsoProvider_ConfigurationExceptionDetail = LogId.SsoProviderInvalidConfiguration,
        SsoProvider_NotKnownException = LogId.SsoProviderNotKnown,
        SourceConnectionMissingException = LogId.ReplicationSourceConnectionMissing,
        TargetConnectionMissingException = LogId.ReplicationTargetConnectionMissing,
        BothConnectionsMissingException = LogId.ReplicationBothConnectionsMissing,
        SourceTableMissingException = LogId.ReplicationSourceUserTableMissing,
        TargetTableMissingException = LogId.ReplicationTargetUserTableMissing,
        CheckoutTableMissingException = LogId.ReplicationCheckoutTableMissing,
        ReplicationConnectNotInitializedException = LogId.ReplicationReplicationConnectNotInitialized,
        InvalidDataAdapterTypeException = LogId.ReplicationInvalidDataAdapterType,
        UnsupportedProviderTypeException = LogId.ReplicationUnsupportedProviderType,
        InvalidConnectionTypeException = LogId.ReplicationInvalidConnectionType,
        VersionMismatch = LogId.ReplicationVersionMismatch,
        InvalidImportFileException = LogId.ReplicationInvalidImportFile,
        TargetAuthObjNotUpdatedException = LogId.ReplicationTargetAuthObjNotUpdated,
        TargetUserNotUpdatedException = LogId.ReplicationTargetUserNotUpdated,
        SourceSettingsNotCheckedInException = LogId.ReplicationSourceSettingsNotCheckedIn,
        TargetSettingsNotCheckedInException = LogId.ReplicationTargetSettingsNotCheckedIn,
        ObjectExportException = LogId.ReplicationObjectExport,
        ObjectImportException = LogId.ReplicationObjectImport,
        ObjectAlreadyExistImportException = LogId.ReplicationObjectAlreadyExist,
        ContentReplicationVersionMismatchException2 = LogId.ReplicationContentReplicationVersionMismatch,
        PropertyLengthIsTooLong = LogId.PropertyTooLong,
        XmlPropertyWrongSchemaException = LogId.InvalidXmlSchema,
        /// <summary>
        /// Casting an int that matches no member still gives a RepExceptionNumber. Enum.IsDefined
        /// shows whether the value is one of those listed.
        /// </summary>
        StorageSaveException = LogId.StorageSaveError
    }
}

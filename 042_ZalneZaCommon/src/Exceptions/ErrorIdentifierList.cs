namespace ZalneZa.Common.Exceptions
{
    /// <summary>
    /// Event ids of the framework exceptions, taken from the general LogId range.
    /// </summary>
    public enum ErrorIdentifierList
    {
        FrameworkVersionMismatch = LogId.Infrastructure,
        FrameworkSecurityFailure = LogId.InfrastructureSecurity,
        FrameworkCommunicationError = LogId.InfrastructureCommunication,
        FrameworkConfigurationError = LogId.FrameworkConfiguration
    }
}

/*
 * Gathers the ids of user, ticket and SSO provider failures in one enum. Each member's value is
 * the LogId constant it names, so a plain cast to int gives the log id.
 */
namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Event ids of the user, ticket and SSO provider exceptions, taken from the LogId ranges.
    /// </summary>
    public enum UserExceptions
    {
        CannotEditStaticUserException = LogId.CannotEditStaticUser,
        PasswordExpiredException = LogId.PasswordExpired,
        ForceNewPasswordException = LogId.ForceNewPassword,
        BadLoginCountException = LogId.BadLoginCount,
        AccountDisabled = LogId.AccountDisabled,
        TicketExpiredException = LogId.TicketExpired,
        TicketVersionException = LogId.TicketVersion,
        /// <summary>
        /// The member name and the LogId name differ here. The member's value is still
        /// LogId.TicketSerialization.
        /// </summary>
        TicketDeserializationException = LogId.TicketSerialization,
        SsoProviderUnregisterException = LogId.SsoProviderUnregistrationFailed,
        SsoProviderLoadException = LogId.SsoProviderNotLoaded,
        SsoProviderConfigSaveException = LogId.SsoProviderConfigurationNotSaved,
        SsoProviderAlreadyRegistered = LogId.SsoProviderAlreadyRegistered,
        SsoProviderNotRegistered = LogId.SsoProviderNotRegistered
    }
}

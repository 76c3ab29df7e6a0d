using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Represents authentication provider already registered exceptions.
    /// </summary>
    [Serializable]
    public class SsoProviderAlreadyRegisteredException : SsoProviderException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        public SsoProviderAlreadyRegisteredException(Type type, AuthenticationSystem system)
            : base(type, (int)UserExceptions.SsoProviderAlreadyRegistered, Strings_Exceptions.Exp_SsoProvider_AlreadyRegistered, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        /// <param name="inner">Inner exception</param>
        public SsoProviderAlreadyRegisteredException(Type type, AuthenticationSystem system, Exception inner)
            : base(type, (int)UserExceptions.SsoProviderAlreadyRegistered, inner, Strings_Exceptions.Exp_SsoProvider_AlreadyRegistered, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SsoProviderAlreadyRegisteredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents authentication provider load exceptions.
    /// </summary>
    [Serializable]
    public class SsoProviderLoadException : SsoProviderException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        public SsoProviderLoadException(Type type, AuthenticationSystem system)
            : base(type, (int)UserExceptions.SsoProviderLoadException, Strings_Exceptions.Exp_SsoProvider_LoadException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        /// <param name="inner">Inner exception</param>
        public SsoProviderLoadException(Type type, AuthenticationSystem system, Exception inner)
            : base(type, (int)UserExceptions.SsoProviderLoadException, inner, Strings_Exceptions.Exp_SsoProvider_LoadException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SsoProviderLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents authentication providers not registered exceptions.
    /// </summary>
    [Serializable]
    public class SsoProviderNotRegisteredException : SsoProviderException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        public SsoProviderNotRegisteredException(Type type, AuthenticationSystem system)
            : base(type, (int)UserExceptions.SsoProviderNotRegistered, Strings_Exceptions.Exp_SsoProvider_NotRegisteredException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        /// <param name="inner">Inner exception</param>
        public SsoProviderNotRegisteredException(Type type, AuthenticationSystem system, Exception inner)
            : base(type, (int)UserExceptions.SsoProviderNotRegistered, inner, Strings_Exceptions.Exp_SsoProvider_NotRegisteredException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SsoProviderNotRegisteredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents authentication provider configuration save exceptions.
    /// </summary>
    [Serializable]
    public class SsoProviderConfigSaveException : SsoProviderException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        public SsoProviderConfigSaveException(Type type, AuthenticationSystem system)
            : base(type, (int)UserExceptions.SsoProviderConfigSaveException, Strings_Exceptions.Exp_SsoProvider_ConfigSaveException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        /// <param name="inner">Inner exception</param>
        public SsoProviderConfigSaveException(Type type, AuthenticationSystem system, Exception inner)
            : base(type, (int)UserExceptions.SsoProviderConfigSaveException, inner, Strings_Exceptions.Exp_SsoProvider_ConfigSaveException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SsoProviderConfigSaveException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents authentication provider unregister exceptions.
    /// </summary>
    [Serializable]
    public class SsoProviderUnregisterException : SsoProviderException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        public SsoProviderUnregisterException(Type type, AuthenticationSystem system)
            : base(type, (int)UserExceptions.SsoProviderUnregisterException, Strings_Exceptions.Exp_SsoProvider_UnregisterException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="system">Authentication system</param>
        /// <param name="inner">Inner exception</param>
        public SsoProviderUnregisterException(Type type, AuthenticationSystem system, Exception inner)
            : base(type, (int)UserExceptions.SsoProviderUnregisterException, inner, Strings_Exceptions.Exp_SsoProvider_UnregisterException, system.DisplayName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SsoProviderUnregisterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents account disabled exceptions.
    /// </summary>
    [Serializable]
    public class AccountDisabledException : AuthenticationException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public AccountDisabledException(Type type)
            : base(type, (int)UserExceptions.AccountDisabled, Strings_Exceptions.Exp_SsoSecurity_AccountDisabled)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected AccountDisabledException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents bad login count exceptions.
    /// </summary>
    [Serializable]
    public class BadLoginCountException : AuthenticationException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public BadLoginCountException(Type type)
            : base(type, (int)UserExceptions.BadLoginCountException, Strings_Exceptions.Exp_SsoSecurity_BadLoginCount)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BadLoginCountException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents force new password exceptions.
    /// </summary>
    [Serializable]
    public class ForceNewPasswordException : PasswordException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="settings">User security settings</param>
        public ForceNewPasswordException(Type type, UserSecuritySettings settings)
            : base(type, (int)UserExceptions.ForceNewPasswordException, Strings_Exceptions.Exp_SsoSecurity_PasswordForceChange)
        {
            // The settings go onto the exception so the code that catches it can read them from
            // SecuritySettings while it handles the forced change. The message takes no format
            // arguments. A null settings value is stored as given, because nothing here checks it.
            SecuritySettings = settings;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ForceNewPasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents password expired exceptions.
    /// </summary>
    [Serializable]
    public class PasswordExpiredException : PasswordException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="settings">User security settings</param>
        public PasswordExpiredException(Type type, UserSecuritySettings settings)
            : base(type, (int)UserExceptions.PasswordExpiredException, Strings_Exceptions.Exp_SsoSecurity_PasswordLifeTime)
        {
            // As with the forced change, the settings travel with the exception so the handler can
            // read them from SecuritySettings. A null value is kept without a check. The message
            // key gets no format arguments.
            SecuritySettings = settings;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected PasswordExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents ticket deserialization exceptions.
    /// </summary>
    [Serializable]
    public class TicketDeserializationException : SecurityException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public TicketDeserializationException(Type type) :
            base(type, (int)UserExceptions.TicketDeserializationException, Strings_Exceptions.Exp_TicketDeserializationException)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="inner">Inner exception</param>
        public TicketDeserializationException(Type type, Exception inner) :
            base(type, (int)UserExceptions.TicketDeserializationException, inner, Strings_Exceptions.Exp_TicketDeserializationException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TicketDeserializationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents ticket serialization exceptions.
    /// </summary>
    [Serializable]
    public class TicketSerializationException : SecurityException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public TicketSerializationException(Type type) :
            base(type, (int)UserExceptions.TicketDeserializationException, Strings_Exceptions.Exp_TicketSerializationException)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        /// <param name="inner">Inner exception</param>
        public TicketSerializationException(Type type, Exception inner) :
            base(type, (int)UserExceptions.TicketDeserializationException, inner, Strings_Exceptions.Exp_TicketSerializationException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TicketSerializationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents ticket expired exceptions.
    /// </summary>
    [Serializable]
    public class TicketExpiredException : SecurityException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public TicketExpiredException(Type type)
            : base(type, (int)UserExceptions.TicketExpiredException, Strings_Exceptions.Exp_TicketExpiredException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TicketExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents ticket version exceptions.
    /// </summary>
    [Serializable]
    public class TicketVersionException : SecurityException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public TicketVersionException(Type type) :
            base(type, (int)UserExceptions.TicketVersionException, Strings_Exceptions.Exp_AuthenticationTicketVersionException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TicketVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Represents static user cannot be edited exceptions.
    /// </summary>
    [Serializable]
    public class CannotEditStaticUserException : SecurityException
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Class type</param>
        public CannotEditStaticUserException(Type type)
            : base(type, (int)UserExceptions.CannotEditStaticUserException, Strings_Exceptions.Exp_CannotEditStaticUserException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CannotEditStaticUserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}

using System;
using System.Runtime.Serialization;

using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Provides information about an exception when starting the authentication system.
    /// </summary>
    [Serializable]
    public class SsoProviderRegisterException : SsoProviderException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderRegisterException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="system">The authentication system that could not start.</param>
        public SsoProviderRegisterException(Type type, AuthenticationSystem system)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_RegisterException,
            Strings_Exceptions.Exp_SsoProvider_RegisterException,
            system.DisplayName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderRegisterException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="system">The authentication system that could not start.</param>
        /// <param name="inner">The inner exception</param>
        public SsoProviderRegisterException(Type type, AuthenticationSystem system, Exception inner)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_RegisterException,
            inner,
            Strings_Exceptions.Exp_SsoProvider_RegisterException,
            system.DisplayName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderRegisterException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected SsoProviderRegisterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Provides information about an exception when a requested authentication system can not be found.
    /// </summary>
    [Serializable]
    public class SsoProviderNotKnownException : SsoProviderException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderNotKnownException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="id">The authentication system id.</param>
        public SsoProviderNotKnownException(Type type, ObjectId id)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_NotKnownException,
            Strings_Exceptions.Exp_SsoProvider_NotKnownException,
            id)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderNotKnownException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="id">The authentication system id.</param>
        /// <param name="inner">The inner exception</param>
        public SsoProviderNotKnownException(Type type, ObjectId id, Exception inner)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_NotKnownException,
            inner,
            Strings_Exceptions.Exp_SsoProvider_NotKnownException,
            id)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderNotKnownException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected SsoProviderNotKnownException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Provides information about an exception when a requested authentication system is not configured.
    /// </summary>
    [Serializable]
    public class SsoProviderNotConfiguredException : SsoProviderException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderNotConfiguredException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="system">The authentication system that could not start.</param>
        public SsoProviderNotConfiguredException(Type type, AuthenticationSystem system)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_NotConfiguredException,
            Strings_Exceptions.Exp_SsoProvider_NotConfiguredException,
            system.DisplayName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderNotConfiguredException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="system">The authentication system that could not start.</param>
        /// <param name="inner">The inner exception</param>
        public SsoProviderNotConfiguredException(Type type, AuthenticationSystem system, Exception inner)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_NotConfiguredException,
            inner,
            Strings_Exceptions.Exp_SsoProvider_NotConfiguredException,
            system.DisplayName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderNotConfiguredException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected SsoProviderNotConfiguredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Provides information about an exception in the configuration of the authentication system.
    /// </summary>
    [Serializable]
    public class SsoProviderConfigurationException : SsoProviderException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderConfigurationException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="system">The authentication system.</param>
        /// <param name="detail">The detailed information.</param>
        public SsoProviderConfigurationException(Type type, AuthenticationSystem system, string detail)
            : base(type, 
            (int)RepExceptionNumber.SsoProvider_ConfigurationExceptionDetail,
            Strings_Exceptions.Exp_SsoProvider_ConfigurationExceptionDetail,
            system.DisplayName, detail)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderConfigurationException"/> class.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="system">The authentication system.</param>
        /// <param name="inner">The inner exception</param>
        public SsoProviderConfigurationException(Type type, AuthenticationSystem system, Exception inner)
            : base(type,
            (int)RepExceptionNumber.SsoProvider_ConfigurationException,
            inner,
            Strings_Exceptions.Exp_SsoProvider_ConfigurationException,
            system.DisplayName)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderConfigurationException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected SsoProviderConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Exception that is thrown when password is not valid.
    /// </summary>
    [Serializable]
    public abstract class PasswordException : AuthenticationException
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of <see cref="PasswordException"/>.
        /// </summary>
        /// <param name="type">Type that throws this exception.</param>
        /// <param name="message">Message.</param>
        /// <param name="args">Message arguments.</param>
        protected PasswordException(Type type, string message, params object[] args)
            : base(type, (int)RepositoryComponentExceptionId.AuthenticationFailed, message, args)
        {
        }


        /// <summary>
        /// Creates new instance of <see cref="PasswordException"/>.
        /// </summary>
        /// <param name="type">Type that throws this exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Message.</param>
        /// <param name="args">Message arguments.</param>
        protected PasswordException(Type type, Exception inner, string message, params object[] args)
            : base(type, (int)RepositoryComponentExceptionId.AuthenticationFailed, inner, message, args)
        {
        }


        /// <summary>
        /// Creates new instance of <see cref="PasswordException"/>.
        /// </summary>
        /// <param name="type">Type that throws this exception.</param>
        /// <param name="id">Exception id.</param>
        /// <param name="message">Message.</param>
        /// <param name="args">Message arguments.</param>
        protected PasswordException(Type type, int id, string message, params object[] args)
            : base(type, id, message, args)
        {
        }


        /// <summary>
        /// Creates new instance of <see cref="PasswordException"/>.
        /// </summary>
        /// <param name="type">Type that throws this exception.</param>
        /// <param name="id">Exception id.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Message.</param>
        /// <param name="args">Message arguments.</param>
        protected PasswordException(Type type, int id, Exception inner, string message, params object[] args)
            : base(type, id, inner, message, args)
        {
        }


        /// <summary>
        /// Invoked by serialization mechanism.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        protected PasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key is always written by GetObjectData, possibly with a null value, so GetString
            // finds it and returns null rather than failing on a missing entry.
            string securitySettings = info.GetString("SecuritySettings");
            if (securitySettings != null)
            {
                // The settings travel as the string produced by UserSecuritySettings.Serialize, so
                // the two sides must agree on that format.
                SecuritySettings = UserSecuritySettings.Deserialize(securitySettings);
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets connection security settings.
        /// </summary>
        public UserSecuritySettings SecuritySettings { get; protected set; }

        #endregion


        #region Overriden methods

        /// <inheritdoc />
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null key is still added so that the serialization constructor can always read
            // "SecuritySettings" and tell an absent value by null.
            if (SecuritySettings != null)
            {
                info.AddValue("SecuritySettings", SecuritySettings.Serialize());
            }
            else
            {
                info.AddValue("SecuritySettings", null);
            }

            // The base data is added after the settings; the order does not matter to
            // SerializationInfo, which looks values up by name.
            base.GetObjectData(info, context);
        }

        #endregion
    }
}

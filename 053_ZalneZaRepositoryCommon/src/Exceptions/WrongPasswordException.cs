using System;
using System.Runtime.Serialization;

using ZalneZa.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Provides information about an exception because of wrong password.
    /// </summary>
    [Serializable]
    public class WrongPasswordException : PasswordException
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WrongPasswordException"/>.
        /// </summary> 
        /// <param name="type">The component where this exception was throwing</param>
        public WrongPasswordException(Type type)
            : base(type, (int)RepExceptionNumber.SsoSecurity_PasswordMismatch, Strings_Exceptions.Exp_SsoSecurity_PasswordMismatch)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WrongPasswordException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        public WrongPasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

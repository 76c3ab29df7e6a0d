using System;

namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// The exception that is thrown when an error occurs in SSO provider.
    /// </summary>
    [Serializable()]
    public class SsoProviderException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        public SsoProviderException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="args">Arguments of the messsage.</param>
        public SsoProviderException(string message, params object[] args) : base(string.Format(message, args)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="innerException">Exception that contains the original error.</param>
        /// <param name="message">Message that describes the error.</param>
        public SsoProviderException(Exception innerException, string message) : base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderException"/> class.
        /// </summary>
        /// <param name="innerException">Exception that contains the original error.</param>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="args">Arguments of the message.</param>
        public SsoProviderException(Exception innerException, string message, params object[] args) : base(string.Format(message, args), innerException) { }
    }
}

using System;

namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// An exception caused by failure in the provider. Internal only.
    /// </summary>
    [Serializable]
    public class SsoProviderException : ApplicationException
    {
        /// <summary>
        /// Default constructor for the SsoProviderException.
        /// <param name="message">This is the message that you receive when you call the Message property.</param>
        /// </summary>
        public SsoProviderException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor for the SsoProviderException with formated arguments. You would use this especially
        /// if you use the string resources.
        /// <param name="message">This is the format of the message that you receive when you call the Message property.</param>
        /// <param name="args">This is the arguments to the format.</param>
        /// </summary>
        public SsoProviderException(string message, params object[] args) : base(String.Format(message, args))
        {
        }

        /// <summary>
        /// Constructor for the SsoProviderException with an inner exception.
        /// <param name="innerException">This parameter is optional. It stores an exception. A link can be created between new exceptions and old exceptions. This will allow the parent method to handle the exception.</param>
        /// <param name="message">This is the message that you receive when you call the Message property.</param>
        /// </summary>
        public SsoProviderException(Exception innerException, string message) : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructor for the SsoProviderException with an inner exception, and given message's argumenets.
        /// <param name="innerException">This parameter is optional. It stores an exception. A link can be created between new exceptions and old exceptions. This will allow the parent method to handle the exception.</param>
        /// <param name="message">This is the message that you receive when you call the Message property.</param>
        /// <param name="args">This is the arguments to the format.</param>
        /// </summary>
        public SsoProviderException(Exception innerException, string message, params object[] args) : base(
            String.Format(message, args), innerException)
        {
        }
    }
}

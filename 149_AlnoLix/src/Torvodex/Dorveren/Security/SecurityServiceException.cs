using System;

namespace Torvodex.Dorveren.Security
{
    /// <summary>
    /// Base class of general security service exception.
    /// </summary>
    public sealed class SecurityServiceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityServiceException"/> class.
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        public SecurityServiceException(string error)
            : base(error)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityServiceException"/> class.
        /// </summary>
        /// <param name="format">
        /// The format string.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public SecurityServiceException(string format, params object[] parameters)
            : base(string.Format(format, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityServiceException"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        /// <param name="error">
        /// The error.
        /// </param>
        public SecurityServiceException(Exception inner, string error)
            : base(error, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityServiceException"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        /// <param name="format">
        /// The format string.
        /// </param>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public SecurityServiceException(Exception inner, string format, params object[] parameters)
            : base(string.Format(format, parameters), inner)
        {
        }
    }
}

using System;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// Thrown when the user cancels the cube processing.
    /// </summary>
    public class UserCancelException : ApplicationException
    {
        /// <summary>
        /// Initializes an instance of UserCancelException.
        /// </summary>
        public UserCancelException()
            : base()
        {
        }

        /// <summary>
        /// Initializes an instance of UserCancelException.
        /// </summary>
        /// <param name="message">Exception specific message.</param>
        public UserCancelException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes an instance of UserCancelException.
        /// </summary>
        /// <param name="message">Exception specific message.</param>
        /// <param name="innerException">Exception that caused this exception to be thrown.</param>
        public UserCancelException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

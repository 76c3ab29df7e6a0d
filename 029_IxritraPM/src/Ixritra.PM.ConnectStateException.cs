/*
 * Exception type that adds no state of its own; each constructor passes the message, inner
 * exception or serialization data straight to ApplicationException.
 */
using System;
using System.Runtime.Serialization;

namespace Ixritra.PM
{
    [Serializable]
    public class ConnectStateException : ApplicationException
    {
        protected ConnectStateException(SerializationInfo data, StreamingContext context)
            : base(data, context)
        {
        }

        public ConnectStateException(string message)
            : base(message)
        {
        }

        public ConnectStateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

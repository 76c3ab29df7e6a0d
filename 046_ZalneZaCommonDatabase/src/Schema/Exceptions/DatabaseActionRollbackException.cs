/*
 * A DatabaseActionException that carries a second exception, actionException, besides the inner
 * exception. It writes and reads that exception under the key "DatabaseActionException" during
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Schema.Exceptions
{
    [Serializable]
    public class DatabaseActionRollbackException : DatabaseActionException
    {
        public DatabaseActionRollbackException(Type type, Exception actionException, Exception innerException, string message)
            : base(type, innerException, message)
        {
            DatabaseActionException = actionException;
        }

        protected DatabaseActionRollbackException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            DatabaseActionException = (Exception)info.GetValue("DatabaseActionException", typeof(Exception));
        }

        public Exception DatabaseActionException { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This key must match the one read in the serialization constructor, and the stored
            // exception must itself be serializable for serialization to succeed.
            info.AddValue("DatabaseActionException", DatabaseActionException);
            base.GetObjectData(info, context);
        }
    }
}

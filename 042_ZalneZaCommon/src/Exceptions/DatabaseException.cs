/*
 * Database-level CommonException that adds no state of its own. Each constructor forwards the
 * caller type, event id, message, optional format args and optional inner exception straight to
 * the base class.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    /// <summary>
    /// Database exception.
    /// </summary>
    [Serializable]
    public class DatabaseException : CommonException
    {
        public DatabaseException(Type type, Int32 eventId, String message)
            : base(type, eventId, message)
        {
        }

        public DatabaseException(Type type, Int32 eventId, String message, params Object[] args)
            : base(type, eventId, message, args)
        {
        }

        /// <summary>
        /// A DbException argument binds to this overload in preference to the Exception one. Both
        /// pass the same arguments on to the base class.
        /// </summary>
        public DatabaseException(Type type, Int32 eventId, DbException ex, String message)
            : base(type, eventId, ex, message)
        {
        }

        public DatabaseException(Type type, Int32 eventId, Exception ex, String message)
            : base(type, eventId, ex, message)
        {
        }

        /// <summary>
        /// Args are format values for message, applied by the base class.
        /// </summary>
        public DatabaseException(Type type, Int32 eventId, DbException ex, String message, params Object[] args)
            : base(type, eventId, ex, message, args)
        {
        }

        public DatabaseException(Type type, Int32 eventId, Exception ex, String message, params Object[] args)
            : base(type, eventId, ex, message, args)
        {
        }

        /// <summary>
        /// Deserialization constructor. There are no fields of its own to restore.
        /// </summary>
        protected DatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

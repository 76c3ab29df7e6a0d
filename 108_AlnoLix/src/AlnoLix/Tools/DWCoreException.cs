/*
 * Defines a serializable exception type built on CommonException, where every constructor hands a
 * source type, a numeric event id and a message, and optionally format arguments and an inner
 * exception, to the base constructor. The public constructors without a type use
 * typeof(DWCoreException), and any constructor without an id uses 1000. Each constructor body then
 * writes EventId to debug output. ErrorNumber reads and writes that same EventId.
 */
using System;
using System.Runtime.Serialization;

using ZalneZa.Common.Exceptions;
using System.Diagnostics;

namespace AlnoLix.Tools
{
    /// <summary>
    /// The class adds no fields, so the protected serialization constructor at the end only needs
    /// to pass info and context to the base.
    /// </summary>
    [Serializable]
    public class DWCoreException : CommonException
    {
        #region self constructor

        /// <summary>
        /// These fix both the type and the id, so new DWCoreException("x") calls
        /// base(typeof(DWCoreException), 1000, "x").
        /// </summary>
        public DWCoreException(string message) : base(typeof(DWCoreException), 1000, message)
        {
            // Debug.WriteLine only runs in DEBUG builds. The base constructor has already run, so
            // EventId is set.
            Debug.WriteLine(base.EventId);
        }
        /// <summary>
        /// The args array goes to the base together with the message, unchanged.
        /// </summary>
        public DWCoreException(string message, params object[] args) : base(typeof(DWCoreException), 1000, message, args)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Exception inner, string message) : base(typeof(DWCoreException), 1000, inner, message)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Exception inner, string message, params object[] args) : base(typeof(DWCoreException), 1000, inner, message, args)
        {
            Debug.WriteLine(base.EventId);
        }

        #endregion

        #region common constructor

        /// <summary>
        /// The caller names the source type, and the id stays 1000; new
        /// DWCoreException(typeof(Foo), "m") calls base(typeof(Foo), 1000, "m").
        /// </summary>
        public DWCoreException(Type type, string message) : base(type, 1000, message)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Type type, string message, params object[] args) : base(type, 1000, message, args)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Type type, Exception inner, string message) : base(type, 1000, inner, message)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Type type, Exception inner, string message, params object[] args) : base(type, 1000, inner, message, args)
        {
            Debug.WriteLine(base.EventId);
        }
        /// <summary>
        /// Here the caller's id replaces 1000 as well.
        /// </summary>
        public DWCoreException(Type type, int id, string message) : base(type, id, message)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Type type, int id, string message, params object[] args) : base(type, id, message, args)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Type type, int id, Exception inner, string message) : base(type, id, inner, message)
        {
            Debug.WriteLine(base.EventId);
        }
        public DWCoreException(Type type, int id, Exception inner, string message, params object[] args) : base(type, id, inner, message, args)
        {
            Debug.WriteLine(base.EventId);
        }
        /// <summary>
        /// These are protected, so only derived classes can pick an id while the type stays
        /// DWCoreException.
        /// </summary>
        protected DWCoreException(int id, string message) : base(typeof(DWCoreException), id, message)
        {
            Debug.WriteLine(base.EventId);
        }
        protected DWCoreException(int id, string message, params object[] args) : base(typeof(DWCoreException), id, message, args)
        {
            Debug.WriteLine(base.EventId);
        }
        protected DWCoreException(int id, Exception inner, string message) : base(typeof(DWCoreException), id, inner, message)
        {
            Debug.WriteLine(base.EventId);
        }
        protected DWCoreException(int id, Exception inner, string message, params object[] args) : base(typeof(DWCoreException), id, inner, message, args)
        {
            Debug.WriteLine(base.EventId);
        }

        #endregion

        /// <summary>The event id under its older name (DWCoreDatabaseException sets it).</summary>
        public int ErrorNumber
        {
            get { return EventId; }
            // The setter writes through to EventId, so ErrorNumber and EventId never differ.
            protected set { EventId = value; }
        }

        #region constructor use only by derived classes

        /// <summary>
        /// Deserialization uses this constructor, which the [Serializable] type needs in order to
        /// be rebuilt.
        /// </summary>
        protected DWCoreException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }
}

/*
 * Base exception that records the originating Type and an optional event id, captures a stack
 * trace with file and line details when built, and logs itself through LogProvider from every
 * public constructor. Binary serialization stores EventId and the type's full name; the
 * deserializing constructor reads them back and resolves the type with Type.GetType, then
 * NativeType.FromString.
 */
namespace ZalneZa.Common.Exceptions
{
    using System;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using ZalneZa.Common.Utils;

    [Serializable]
    public class CommonException : ApplicationException, ISerializable
    {
        #region Constructors and Destructors
        /// <summary>
        /// Constructors without an event id leave EventId at 0.
        /// </summary>
        public CommonException(Type type, int eventId, string message)
            : base(message)
        {
            this.Type = type;
            this.EventId = eventId;
            this._stack = new StackTrace(true);
            // Log is virtual and runs inside the base constructor, so a subclass override runs
            // before that subclass's own constructor body and sees its fields unset.
            this.Log();
        }

        /// <summary>
        /// The message is a format string: "Method '{0}'" with the argument "Run" gives "Method
        /// 'Run'".
        /// </summary>
        public CommonException(Type type, int eventId, string message, params object[] args)
            : base(string.Format(message, args))
        {
            this.Type = type;
            this.EventId = eventId;
            this._stack = new StackTrace(true);
            this.Log();
        }

        public CommonException(Type type, int eventId, Exception innerException, string message)
            : base(message, innerException)
        {
            this.Type = type;
            this.EventId = eventId;
            this._stack = new StackTrace(true);
            this.Log();
        }

        public CommonException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
            this.Type = type;
            this.EventId = eventId;
            this._stack = new StackTrace(true);
            this.Log();
        }

        // NoEventId-es
        public CommonException(Type type, string message)
            : base(message)
        {
            this.Type = type;
            this._stack = new StackTrace(true);
            this.Log();
        }

        public CommonException(Type type, string message, params object[] args)
            : base(string.Format(message, args))
        {
            this.Type = type;
            this._stack = new StackTrace(true);
            this.Log();
        }

        public CommonException(Type type, Exception innerException, string message)
            : base(message, innerException)
        {
            this.Type = type;
            this._stack = new StackTrace(true);
            this.Log();
        }

        public CommonException(Type type, Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
            this.Type = type;
            this._stack = new StackTrace(true);
            this.Log();
        }

        protected CommonException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Any read or lookup failure is swallowed, keeping whatever was set before it; at
            // worst EventId stays 0 and Type stays null.
            try
            {
                this.EventId = info.GetInt32("EventId");
                string type = info.GetString("Type");
                // Type.GetType with a name lacking assembly details finds only types in the
                // calling assembly or the core library; a null result moves on to
                // NativeType.FromString.
                this.Type = Type.GetType(type) ?? NativeType.FromString(type);
            }
            catch (Exception)
            {
                // ignored
            }
        }
        #endregion
        #region Public Properties
        public int EventId { get; protected set; }

        public Type Type { get; private set; }

        public override string StackTrace
        {
            get
            {
                // Returns the trace captured at construction, not at the throw site; after
                // deserialization _stack is null and this is empty.
                return this._stack == null ? string.Empty : this._stack.ToString();
            }
        }
        #endregion

        #region Public Methods

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("EventId", this.EventId);
            // Stored as FullName, the form the deserializing constructor reads back.
            info.AddValue("Type", this.Type.FullName);
        }
        #endregion

        #region Methods
        protected virtual void Log()
        {
            LogProvider.LogException(this);
        }
        /// <summary>
        /// Set only by the public constructors; the serialized form does not carry it.
        /// </summary>
        private StackTrace _stack;
        #endregion
    }
}

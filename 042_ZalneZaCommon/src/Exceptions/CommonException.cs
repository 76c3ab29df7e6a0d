using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Exceptions
{
    /// <summary>
    /// A exception that provides extra information such as the module and error id.
    /// </summary>
    [Serializable]
    public class CommonException : System.ApplicationException, ISerializable
    {
        /// <summary>
        /// Holds the stack trace of the exception if it's available.
        /// </summary>
        private StackTrace _stack;

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="eventId">The ID of the event that occurred.</param>
        /// <param name="message">A message to describe the exception.</param>
        public CommonException(Type type, int eventId, string message)
            : base(message)
        {
            // Every constructor validates the type first, then records the stack trace and logs,
            // so an exception is logged as soon as it is created, even if it is never thrown.
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            EventId = eventId;
            // The stack is captured at construction with file and line info; the overridden
            // StackTrace property reports this captured trace, not the point of throw.
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="eventId">The ID of the event that occurred.</param>
        /// <param name="message">A message to describe the exception.</param>
        /// <param name="args">An object array of arguments to format the message with.</param>
        public CommonException(Type type, int eventId, string message, params object[] args)
            : base(string.Format(message, args))
        {
            // string.Format runs in the base call before this check, so a malformed message format
            // fails before the type is validated.
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            EventId = eventId;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="eventId">The ID of the event that occurred.</param>
        /// <param name="innerException">The actual exception thrown.</param>
        /// <param name="message">A message to describe the exception.</param>
        public CommonException(Type type, int eventId, Exception innerException, string message)
            : base(message, innerException)
        {
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            EventId = eventId;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="eventId">The ID of the event that occurred.</param>
        /// <param name="innerException">The actual exception thrown.</param>
        /// <param name="message">A message to describe the exception.</param>
        /// <param name="args">An object array of arguments to format the message with.</param>
        public CommonException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            EventId = eventId;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="message">A message to describe the exception.</param>
        public CommonException(Type type, string message)
            : base(message)
        {
            // Overloads without an event id leave EventId at zero.
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="message">A message to describe the exception.</param>
        /// <param name="args">An object array of arguments to format the message with.</param>
        public CommonException(Type type, string message, params object[] args)
            : base(string.Format(message, args))
        {
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="innerException">The actual exception thrown.</param>
        /// <param name="message">A message to describe the exception.</param>
        public CommonException(Type type, Exception innerException, string message)
            : base(message, innerException)
        {
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes an instance of the exception.
        /// </summary>
        /// <param name="type">The type throwing the exception.</param>
        /// <param name="innerException">The actual exception thrown.</param>
        /// <param name="message">A message to describe the exception.</param>
        /// <param name="args">An object array of arguments to format the message with.</param>
        public CommonException(Type type, Exception innerException, string message, params object[] args)
            : base(string.Format(message, args), innerException)
        {
            ArgumentValidator.IsNotNull("type", type);
            Type = type;
            _stack = new StackTrace(true);
            Log();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="info"/> parameter is null.
        /// </exception> 
        /// <filterpriority>2</filterpriority>
        protected CommonException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialization failures here are swallowed, leaving EventId at zero and Type
            // possibly null.
            try
            {
                EventId = info.GetInt32("EventId");
                string typeName = info.GetString("Type");
                // Falls back to NativeType.FromString when the type name cannot be resolved
                // through Type.GetType.
                Type = Type.GetType(typeName) ?? NativeType.FromString(typeName);
            }
            catch (Exception)
            {
                // we are outside of try-catch around deserialization
            }
        }

        /// <summary>
        /// Gets the unique identifier for the event that occurred.
        /// </summary>
        public int EventId { get; protected set; }

        /// <summary>
        /// Gets the type that threw the exception.
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// Gets the exception stack trace.
        /// </summary>
        public override string StackTrace => _stack == null ? string.Empty : _stack.ToString();

        /// <summary>
        /// Required to set a private serializable member.
        /// </summary>
        /// <param name="info">The serialization info</param>
        /// <param name="context">The serialization context.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Type.FullName throws if Type is null, which can happen after a deserialization that
            // could not restore it.
            base.GetObjectData(info, context);
            info.AddValue("EventId", EventId);
            info.AddValue("Type", Type.FullName);
        }

        /// <summary>
        /// Writes the error log entry to the exception logger. 
        /// </summary>
        protected virtual void Log()
        {
            // Without a registered IExceptionLogger, the exception text is written to the console
            // instead.
            IExceptionLogger logger = FrameworkServices.Service<IExceptionLogger>();
            if (logger != null)
            {
                logger.LogException(this);
            }
            else
            {
                Console.WriteLine("Exception logger service not available.\nException:\n{0}", this);
            }
        }
    }
}

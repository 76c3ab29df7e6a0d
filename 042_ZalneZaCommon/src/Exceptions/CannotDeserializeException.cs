/*
 * Carries the details of an exception that could not be deserialized: its type name, its message
 * and, optionally, its assembly, all raised with event id 31. The values round-trip through
 * runtime serialization. GetObjectData writes the three properties under fixed keys, and the
 * protected constructor reads them back, so the key strings in both places must stay identical.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class CannotDeserializeException : CommonException
    {
        public CannotDeserializeException(Type type, string exceptionType, string assembly, string message)
            : base(type, 31, message)
        {
            AssemblyName = assembly;
            ExceptionType = exceptionType;
            ExceptionMessage = message;
        }

        public CannotDeserializeException(Type type, string exceptionType, string message)
            : base(type, 31, message)
        {
            // When no assembly is given, an empty string is stored here rather than null.
            AssemblyName = String.Empty;
            ExceptionType = exceptionType;
            ExceptionMessage = message;
        }

        public string AssemblyName { get; private set; }

        public string ExceptionType { get; private set; }

        public string ExceptionMessage { get; private set; }

        protected CannotDeserializeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            AssemblyName = info.GetString("AssemblyName");
            ExceptionType = info.GetString("ExceptionType");
            ExceptionMessage = info.GetString("ExceptionMessage");
        } // Constructor

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, so the inherited fields are saved alongside these three
            // values.
            base.GetObjectData(info, context);
            info.AddValue("AssemblyName", AssemblyName);
            info.AddValue("ExceptionType", ExceptionType);
            info.AddValue("ExceptionMessage", ExceptionMessage);
        }
    }
}

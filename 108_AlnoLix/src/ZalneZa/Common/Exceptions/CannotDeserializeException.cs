/*
 * Reports that a serialized exception could not be rebuilt, keeping its type name, assembly and
 * original message as properties. Each constructor passes a format string and its arguments to
 * CommonException under the CannotDeserializeException id. GetObjectData and the protected
 * constructor carry the three properties through serialization under matching keys.
 */
namespace ZalneZa.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class CannotDeserializeException : CommonException
    {  
        public CannotDeserializeException(Type type, String exceptionType, String assembly, String message)
            : base(type, CoreExceptionId.CannotDeserializeException, "Cannot deserialize exception '{0}' from assembly '{1}'.\nException message: {2}", new object[] { exceptionType, assembly, message })
        {
            this.AssemblyName = assembly;
            this.ExceptionType = exceptionType;
            this.ExceptionMessage = message;
        }

        public CannotDeserializeException(Type type, String exceptionType, String message)
            : base(type, CoreExceptionId.CannotDeserializeException, "Cannot deserialize exception '{0}'.\nException message: {1}", new object[] { exceptionType, message })
        {
            // This overload has no assembly, so AssemblyName is set to empty rather than left
            // null. The exception message then also omits the assembly part.
            this.AssemblyName = string.Empty;
            this.ExceptionType = exceptionType;
            this.ExceptionMessage = message;
        }

        public string AssemblyName
        {
            get;
            private set;
        }

        public string ExceptionType
        {
            get;
            private set;
        }

        public string ExceptionMessage
        {
            get;
            private set;
        }

        // Exception classes should provide a constructor protected to allow object instantiation for serialization
        protected CannotDeserializeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These key names must stay identical to those written in GetObjectData, or the values
            // are lost on deserialization.
            this.AssemblyName = info.GetString("AssemblyName");
            this.ExceptionType = info.GetString("ExceptionType");
            this.ExceptionMessage = info.GetString("ExceptionMessage");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first so that the inherited state is stored alongside the
            // three extra values.
            base.GetObjectData(info, context);
            info.AddValue("AssemblyName", this.AssemblyName);
            info.AddValue("ExceptionType", this.ExceptionType);
            info.AddValue("ExceptionMessage", this.ExceptionMessage);
        }
    }
}

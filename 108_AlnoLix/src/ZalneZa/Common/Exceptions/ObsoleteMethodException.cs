/*
 * Signals a call to a method that is no longer supported, logged under the Infrastructure type
 * with the ObsoleteMethod event id and optionally naming the replacement; because the base
 * constructor logs, just creating it records the event.
 */
namespace ZalneZa.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ZalneZa.Common.Services;

    [Serializable]
    public sealed class ObsoleteMethodException : CommonException
    {
        public ObsoleteMethodException(string oldMethod)
            : base(typeof(Infrastructure), (int)CommonEventId.ObsoleteMethod, "Method '{0}' is not supported anymore.", oldMethod)
        {
        }

        public ObsoleteMethodException(string oldMethod, string newMethod)
            : base(typeof(Infrastructure), (int)CommonEventId.ObsoleteMethod, "Method '{0}' is not supported anymore. Call '{1}' method instead.", oldMethod, newMethod)
        {
        }

        private ObsoleteMethodException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace AlnoLix.WindowsSsoProvider
{
    /// <summary>
    /// An error of the Windows provider; its text is the resource string of the message id.
    /// </summary>
    [Serializable()]
    internal class WindowsSsoProviderException : ApplicationException
    {
        internal WindowsSsoProviderException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException)
            : base(resourceManager == null || messageID == null ? string.Empty : resourceManager.GetString(messageID), innerException)
        {
        }

        protected WindowsSsoProviderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

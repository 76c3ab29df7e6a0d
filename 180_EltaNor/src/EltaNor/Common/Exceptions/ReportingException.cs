/*
 * Builds a DWCoreException and, in the same constructor, adds its message to the given root's
 * MessageStack, so merely creating one records the message even if it is never thrown.
 */
using System;
using AlnoLix.Tools;

namespace EltaNor.Common.Exceptions
{
    /// <summary>
    /// Reporting specific exceptions.
    /// </summary>
    public class ReportingException : DWCoreException
    {
        public ReportingException(IObjectModelRoot root, string message)
            : base(message)
        {
            root.MessageStack.Add(message);
        }
        public ReportingException(IObjectModelRoot root, string message, params object[] args)
            : base(message, args)
        {
            // The stack gets the formatted text: message "{0} failed" with arg "Load" stores "Load
            // failed".
            root.MessageStack.Add(String.Format(message, args));
        }
        public ReportingException(IObjectModelRoot root, Exception inner, string message)
            : base(inner, message)
        {
            root.MessageStack.Add(message);
        }
        public ReportingException(IObjectModelRoot root, Exception inner, string message, params object[] args)
            : base(inner, message, args)
        {
            root.MessageStack.Add(String.Format(message, args));
        }
    }
}

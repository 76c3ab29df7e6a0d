/*
 * Exception for the copy-data-to-designer tool that passes an error number and a message to
 * DWCoreException.
 */
using System;
using AlnoLix;

namespace AlnoLix.Tools
{
    /// <summary>Exception for Copy data to designer tool.</summary>
    [Serializable]
    public class DWCoreCopyDataToDesignerException : DWCoreException
    {
        /// <summary>
        /// Public callers give only the message, and the error number is always 2700.
        /// </summary>
        public DWCoreCopyDataToDesignerException(string message)
            : base(2700, message)
        {
        }

        /// <summary>
        /// Lets subclasses supply their own error number.
        /// </summary>
        protected DWCoreCopyDataToDesignerException(int errorNumber, string message)
            : base(errorNumber, message)
        {
        }

        /// <summary>
        /// Like the overload above, but also forwards args to the base.
        /// </summary>
        protected DWCoreCopyDataToDesignerException(int errorNumber, string message, params object[] args)
            : base(errorNumber, message, args)
        {
        }
    }
}

/*
 * Argument-error exceptions. Each constructor gives the DWCoreException base an Errors code, a
 * message and format arguments. The two subclasses set their own code and resource text through
 * the protected constructor.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreArgumentException : DWCoreException
    {
        /// <summary>
        /// Uses the generic argument error code, and any args travel with the caller's message to
        /// the base.
        /// </summary>
        public DWCoreArgumentException(string message, params Object[] args) : base((int)(Errors.ERR_ARGUMENT), message, args) { }
        public DWCoreArgumentException(Exception inner, string message) : base((int)(Errors.ERR_ARGUMENT), inner, message) { }
        /// <summary>
        /// Lets a subclass replace the error code while keeping the argument-exception type, so
        /// handlers that catch DWCoreArgumentException still catch the subclasses.
        /// </summary>
        protected DWCoreArgumentException(int errorNumber, string message, params Object[] args) : base(errorNumber, message, args) { }
    }

    [Serializable]
    public class DWCoreEmptyArgumentException : DWCoreArgumentException
    {
        public DWCoreEmptyArgumentException(string argument) :
            base((int)Errors.ERR_ARGUMENT_EMPTY, Strings_Exceptions.Exp_ArgumentEmpty, argument)
        {
        }
    }

    [Serializable]
    public class DWCoreNotSupportedArgumentException : DWCoreArgumentException
    {
        public DWCoreNotSupportedArgumentException(string argument, object value) :
            base((int)Errors.ERR_ARGUMENT_NOTSUPPORTED, Strings_Exceptions.Exp_ArgumentNotSupported, argument, value)
        {
        }
    }
}

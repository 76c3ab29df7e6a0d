/*
 * Serializable exception deriving from DWCoreException that forwards an error number, message and
 * optional arguments to its base; protected constructors mean only derived classes can create it.
 */
using System;
using AlnoLix.Tools;
namespace AlnoLix.ServerLibrary
{
    [Serializable]
    public class SsoSecurityValidatorException : DWCoreException
    {
        /// <summary>
        /// A message alone gets the fixed error number 1899.
        /// </summary>
        protected SsoSecurityValidatorException(string message) : base(1899, message)
        {
        }
        protected SsoSecurityValidatorException(int errorNumber, string message) : base(errorNumber, message)
        {
        }
        protected SsoSecurityValidatorException(int errorNumber, string message, params object[] args) : base(errorNumber, message, args)
        {
        }
    }
}

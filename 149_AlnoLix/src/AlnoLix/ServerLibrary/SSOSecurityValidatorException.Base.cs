/*
 * Defines the exception for SSO security validation failures on top of DWCoreException, passing
 * its own type to the base. Its constructors are protected, so only this class or derived classes
 * can create instances.
 */
using System;
using System.Security.Permissions;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Represents an SSO security validation failure
    /// </summary>
    [Serializable]
    public class SSOSecurityValidatorException : DWCoreException
    {
        #region EXCEPTION HANDLING HELPER METHODS
        /// <summary>
        /// Without an explicit error number, this constructor uses 1899.
        /// </summary>
        protected SSOSecurityValidatorException(string message) : base(typeof(SSOSecurityValidatorException), 1899, message) { }

        protected SSOSecurityValidatorException(int errorNumber, string message)
            : base(typeof(SSOSecurityValidatorException), errorNumber, message)
        { }
        /// <summary>
        /// Forwards the extra args with the message and error number to the matching base
        /// constructor.
        /// </summary>
        protected SSOSecurityValidatorException(int errorNumber, string message, params object[] args)
            : base(typeof(SSOSecurityValidatorException), errorNumber, message, args)
        { }
        #endregion
    }
}

/*
 * Raises ERR_PASSWORDTOOLARGE with a fixed resource message and no format arguments.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCorePasswordTooLargeException : DWCoreException
    {
        public DWCorePasswordTooLargeException() :
            base((int)(Errors.ERR_PASSWORDTOOLARGE), Strings_Exceptions.Exp_PasswordTooLargeException)
        {
        }
    }
}

/*
 * Raises ERR_MISSING_CONNECTION with a fixed resource message and no format arguments.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreMissingConnectionException : DWCoreException
    {
        public DWCoreMissingConnectionException() :
            base((int)Errors.ERR_MISSING_CONNECTION, Strings_Exceptions.Exp_MissingConnection)
        {
        }
    }
}

/*
 * Raises ERR_READ_ONLY with the fixed read-only-connection resource message and no arguments.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreReadOnlyException : DWCoreException
    {
        public DWCoreReadOnlyException() :
            base((int)Errors.ERR_READ_ONLY, Strings_Exceptions.Exp_ConnectionReadOnly)
        {
        }
    }
}

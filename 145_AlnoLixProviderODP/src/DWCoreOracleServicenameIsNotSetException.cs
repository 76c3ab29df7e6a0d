/*
 * Defines a parameterless exception that passes DWCoreException the fixed code 1754 and the
 * resource message saying no Oracle service name is set.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ProviderODP
{
    [Serializable()]
    public class DWCoreOracleServicenameIsNotSetException : DWCoreException
    {
        public DWCoreOracleServicenameIsNotSetException()
            : base(1754,
                Resource.Strings_Exceptions.Exp_OracleServicenameNotSet)
        {
        }
    }
}

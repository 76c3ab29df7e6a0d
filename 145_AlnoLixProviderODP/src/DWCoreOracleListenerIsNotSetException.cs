/*
 * Defines a parameterless exception that passes DWCoreException the fixed code 1753 and the
 * resource message saying no Oracle listener is set.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ProviderODP
{
    [Serializable()]
    public class DWCoreOracleListenerIsNotSetException : DWCoreException
    {
        public DWCoreOracleListenerIsNotSetException()
            : base(1753,
                Resource.Strings_Exceptions.Exp_OracleListenerNotSet){}
    }
}

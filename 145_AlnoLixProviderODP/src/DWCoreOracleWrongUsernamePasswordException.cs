/*
 * Defines a parameterless exception that passes DWCoreException the fixed code 1751 and the
 * resource message for a wrong Oracle user name or password.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ProviderODP
{
    [Serializable()]
    public class DWCoreOracleWrongUsernamePasswordException : DWCoreException
    {
        public DWCoreOracleWrongUsernamePasswordException()
            : base(1751,
                Resource.Strings_Exceptions.Exp_OracleWrongUsernamePassword)
        {}
    }
}

/*
 * Defines a parameterless exception that passes DWCoreException the fixed code 1750 and the
 * resource message for an Oracle instance that is stopped or paused.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.ProviderODP
{
    [Serializable()]
    public class DWCoreOracleStoppedOrPausedException : DWCoreException
    {
        public DWCoreOracleStoppedOrPausedException()
            : base(1750,
                Resource.Strings_Exceptions.Exp_OracleStoppedOrPaused)
        {
        }
    }
}

/*
 * Defines a parameterless exception that passes DWCoreException the fixed code 1752 and the
 * account-locked message from the exception string resources.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ProviderODP
{
     [Serializable()]
     public class DWCoreOracleAccountIsLockedException : DWCoreException
     {
        public DWCoreOracleAccountIsLockedException() 
            :base(1752,
                Resource.Strings_Exceptions.Exp_OracleAccountLocked) {}
     }
}

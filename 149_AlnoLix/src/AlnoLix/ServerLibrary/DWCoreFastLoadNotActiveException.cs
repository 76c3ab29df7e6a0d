using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Exception if FastLoad is currently not active
    /// </summary>
    [Serializable]
    public class DWCoreFastLoadNotActiveException : DWCoreException
    {
        /// <summary>
        ///  Exception if FastLoad is currently not active
        /// </summary>
        public DWCoreFastLoadNotActiveException()
            : base(typeof(DWCoreFastLoadNotActiveException), Strings_Exceptions.Exp_FastLoadException)
        {
        }

    }//public class DWCoreFastLoadNotActiveException()
}

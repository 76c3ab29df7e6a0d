/*
 * Reports an out-of-date database. Both constructors run their resource text through RTranslate
 * before it reaches the base, and they differ only in which details fill the message.
 */
using System;
using AlnoLix.Resource;
using ZalneZa.Common.Extenders;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreNotSupportedDatabaseVersionException : DWCoreException
    {
        /// <summary>
        /// The five strings become the message's format arguments in exactly this order.
        /// </summary>
        public DWCoreNotSupportedDatabaseVersionException(string server, string database, string serverKind, string dbVersion, string requiredVersion) :
            base((int)(Errors.ERR_OUTOFDATE), Strings_Exceptions.Exp_DBOutOfDate.RTranslate(), server, database, serverKind, dbVersion, requiredVersion)
        { }

        public DWCoreNotSupportedDatabaseVersionException(string dbVersion, string requiredVersion, string requiredInterface)
          : base((int)(Errors.ERR_OUTOFDATE), Strings_Exceptions.Exp_DBOutOfDate_New.RTranslate(), dbVersion, requiredVersion, requiredInterface)
        { }
    }
}

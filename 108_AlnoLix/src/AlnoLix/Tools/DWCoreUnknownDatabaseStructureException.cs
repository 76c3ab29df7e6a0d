/*
 * Raises the generic ERR_GENERIC code, not a dedicated one, with a fixed
 * unknown-database-structure resource message.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCoreUnknownDatabaseStructureException : DWCoreException
    {
        public DWCoreUnknownDatabaseStructureException() :
            base((int)Errors.ERR_GENERIC, Strings_Exceptions.Exp_UnknownDatabaseStructure)
        {
        }
    }
}

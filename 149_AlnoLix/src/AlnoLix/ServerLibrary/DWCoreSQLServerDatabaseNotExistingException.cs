/*
 * Exception with code 1604 and the localized Exp_SQLServerDatabaseNotExisting message; it carries
 * no other data.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    [Serializable()]
    public class DWCoreSQLServerDatabaseNotExistingException : DWCoreException
    {
        public DWCoreSQLServerDatabaseNotExistingException() : base(1604, Strings_Exceptions.Exp_SQLServerDatabaseNotExisting) { }
    }
}

/*
 * Exception with code 1602 and the localized Exp_SQLServerWrongUsernamePassword message; it
 * carries no other data.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    [Serializable()]
    public class DWCoreSQLServerWrongUsernamePasswordException : DWCoreException
    {
        public DWCoreSQLServerWrongUsernamePasswordException() : base(1602, Strings_Exceptions.Exp_SQLServerWrongUsernamePassword) { }
    }
}

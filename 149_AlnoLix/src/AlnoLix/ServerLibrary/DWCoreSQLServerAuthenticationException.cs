/*
 * Exception with code 1603 and the localized Exp_SQLServerAuthentication message; it carries no
 * other data.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    [Serializable()]
    public class DWCoreSQLServerAuthenticationException : DWCoreException
    {
        public DWCoreSQLServerAuthenticationException() : base(1603, Strings_Exceptions.Exp_SQLServerAuthentication) { }
    }
}

/*
 * Exception with code 1601 and the localized Exp_SQLServerStopped message; it carries no other
 * data.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    [Serializable()]
    public class DWCoreSQLServerStoppedException : DWCoreException
    {
        public DWCoreSQLServerStoppedException() : base(1601, Strings_Exceptions.Exp_SQLServerStopped) { }
    }
}

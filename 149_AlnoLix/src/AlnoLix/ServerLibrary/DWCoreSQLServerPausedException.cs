/*
 * Exception with code 1600 and the localized Exp_SQLServerPaused message; it carries no other
 * data.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
    [Serializable()]
    public class DWCoreSQLServerPausedException : DWCoreException
    {
        public DWCoreSQLServerPausedException() : base(1600, Strings_Exceptions.Exp_SQLServerPaused) { }
    }
}

using System;

namespace QuateTo.Controls
{
    /// <summary>
    /// Hands the exceptions nothing catches in the application domain to the crash-dump handlers
    /// of <see cref="CrashDumpInit"/>: the wizard for UI applications, the silent dump for servers.
    /// </summary>
    internal class WinUnhandledException
    {
        public void SetFilterForUI()
        {
            AppDomain.CurrentDomain.UnhandledException += CrashDumpInit.UnhandledExceptionHandlerUI;
        }

        public void SetFilterForServer()
        {
            AppDomain.CurrentDomain.UnhandledException += CrashDumpInit.UnhandledExceptionHandlerServer;
        }
    }
}

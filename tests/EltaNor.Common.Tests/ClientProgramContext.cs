using System;
using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Common.Tests
{
    // The client program's application context, as the desktop client starts it, through which the repository configuration
    // knows its program; the client tests share it. The test runner has no entry assembly, so the version is read from here.
    internal sealed class ClientProgramContext : ZalneZaContext
    {
        public ClientProgramContext(string logFolder)
            : base(Applications.Get(ApplicationRealm.ApplicationStudio, ZalneZa.Common.ApplicationType.Client),
                   new FileLogClient { LogFileFolder = logFolder, Level = ZalneZa.Log.LogLevel.Error })
        {
        }

        protected override string RegistryRootPath
        {
            get { return null; }
        }

        protected override ZalneZa.Common.Application.IApplicationInfo CreateApplicationInfo()
        {
            return new HostInfo();
        }

        private sealed class HostInfo : ZalneZa.Common.Application.ApplicationInfo
        {
            protected override Version GetVersion()
            {
                return typeof(HostInfo).Assembly.GetName().Version;
            }
        }
    }
}

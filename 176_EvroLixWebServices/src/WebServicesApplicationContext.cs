using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace EvroLix.WebServices
{
    /// <summary>
    /// The site's own context ("Application Studio WebServices"): the repository configuration reads it to know the
    /// running program, a server process that reads the machine's registrations; it logs through the repository log.
    /// </summary>
    internal sealed class WebServicesApplicationContext : ZalneZa.Common.Application.ApplicationContext
    {
        public WebServicesApplicationContext()
            : base(Applications.Get(ApplicationRealm.ApplicationStudio, ApplicationType.Service), new AlnoLix.Tools.Log.RepositoryLog(LogMode.Service))
        {
        }

        protected override string RegistryRootPath
        {
            get { return null; }
        }

        // The site runs in the web host's process, which has no managed entry assembly: the version is the site's own.
        protected override ZalneZa.Common.Application.IApplicationInfo CreateApplicationInfo()
        {
            return new SiteInfo();
        }

        private sealed class SiteInfo : ZalneZa.Common.Application.ApplicationInfo
        {
            protected override System.Version GetVersion()
            {
                return typeof(SiteInfo).Assembly.GetName().Version;
            }
        }
    }
}

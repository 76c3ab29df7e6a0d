using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace ZalneZa.ApplicationStudio.AdminTools
{
    /// <summary>
    /// The program's own context ("Application Studio Console Tools"): the repository configuration reads it to know
    /// the running program; it logs through the repository log.
    /// </summary>
    internal sealed class AdminToolsApplicationContext : ZalneZa.Common.Application.ApplicationContext
    {
        public AdminToolsApplicationContext()
            : base(Applications.Get(ApplicationRealm.ApplicationStudio, ApplicationType.Console), new AlnoLix.Tools.Log.RepositoryLog(LogMode.Service))
        {
        }

        protected override string RegistryRootPath
        {
            get { return null; }
        }
    }
}

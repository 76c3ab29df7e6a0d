using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// The snap-in's application context ("Repository Administration", the console that loads it): the repository
	/// configuration reads it to know the running program, the master of the registration service's entries; it logs
	/// through the repository log.
	/// </summary>
	internal sealed class SnapinApplicationContext : ZalneZa.Common.Application.ApplicationContext
	{
		internal SnapinApplicationContext()
			: base(Applications.Get(ApplicationRealm.Repository, ApplicationType.Administration), new AlnoLix.Tools.Log.RepositoryLog(LogMode.Service))
		{
		}

		protected override string RegistryRootPath
		{
			get { return null; }
		}

		// The console is the process's program, not managed code of the suite: the version is the snap-in's own.
		protected override ZalneZa.Common.Application.IApplicationInfo CreateApplicationInfo()
		{
			return new SnapinInfo();
		}

		private sealed class SnapinInfo : ZalneZa.Common.Application.ApplicationInfo
		{
			protected override System.Version GetVersion()
			{
				return typeof(SnapinInfo).Assembly.GetName().Version;
			}
		}
	}
}

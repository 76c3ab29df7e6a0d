using System;
using System.IO;
using EltaNor.Common;
using ZalneZa.Common;
using ZalneZa.Log;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace DatabaseDriversTests
{
	// The client's application context derives from the root as 182's does; the repository
	// configuration knows its program through the ZalneZa context.
	internal sealed class ClientRoot : ObjectModelRoot, IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "eltanor-drivers-" + Guid.NewGuid().ToString("N"));

		public ClientRoot()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
			new ClientProgramContext(folder);
			Initialize(ApplicationType.Desktop, null, null, null);
		}

		public override object GetService(Type serviceType)
		{
			return null;
		}

		public void Dispose()
		{
			ZalneZaContext.Close();
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		private sealed class ClientProgramContext : ZalneZaContext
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
		}

		// The test runner has no entry assembly of its own: the host gives its version.
		private sealed class HostInfo : ZalneZa.Common.Application.ApplicationInfo
		{
			protected override Version GetVersion()
			{
				return typeof(HostInfo).Assembly.GetName().Version;
			}
		}
	}
}

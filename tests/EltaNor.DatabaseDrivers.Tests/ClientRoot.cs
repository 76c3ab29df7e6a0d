using System;
using System.IO;
using EltaNor.Common;
using EltaNor.Common.Tests;
using ZalneZa.Common;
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

	}
}

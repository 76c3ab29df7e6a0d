using System;
using System.Diagnostics;
using System.IO;
using EltaNor.Common;
using EltaNor.Common.Tests;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using Xunit;
using ZalneZa.Common;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace DatabaseObjectModelTests
{
	public class DatabaseFactoryTests : IDisposable
	{
		// The application's context derives from the root as the client's (182) does.
		private sealed class ClientRoot : ObjectModelRoot
		{
			public ClientRoot()
			{
				Initialize(ApplicationType.Desktop, null, null, null);
			}

			public override object GetService(Type serviceType)
			{
				return null;
			}
		}

		private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-dbmodel-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			ZalneZaContext.Close();
			if (Directory.Exists(_folder))
				Directory.Delete(_folder, true);
		}

		[Fact]
		public void DriverThatCannotBeLoadedEndsInTheFactorysError()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
			new ClientProgramContext(_folder);
			ClientRoot root = new ClientRoot();
			StringWriter log = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(log);
			Trace.Listeners.Add(listener);
			try
			{
				using (DatabaseFactory factory = new DatabaseFactory(root, null))
				{
					// The drivers are loaded by name (EltaNor.RelationalDriver, Torvodex.Olap.XmlaDriver); none stands beside the test.
					Assert.Null(factory.CreateRelationalDatabase(ProviderDriver.Oracle, Guid.NewGuid(), "Sales"));
					Assert.Null(factory.CreateOlapDatabase(ProviderType.AS, ProviderDriver.Xmla, Guid.NewGuid(), "Sales", "Adventure Works"));
				}
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}

			Assert.Contains("Driver assembly 'EltaNor.RelationalDriver' could not be found or loaded.", log.ToString());
			Assert.Contains("Driver assembly 'Torvodex.Olap.XmlaDriver' could not be found or loaded.", log.ToString());
		}
	}
}

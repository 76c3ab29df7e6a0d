using System;
using System.IO;
using System.Linq;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using Xunit;

namespace DatabaseDriversTests
{
	// The factory loads its drivers from the folder of the program it runs in: each program that loads drivers through it
	// is built with them beside it.
	[Collection("ClientRoot")]
	public class ProgramFolderTests
	{
		// Runs in a domain whose base is the program's folder, so the client and the factory load from there.
		public sealed class Probe : MarshalByRefObject
		{
			public string Run()
			{
				using (ClientRoot root = new ClientRoot())
				using (DatabaseFactory factory = new DatabaseFactory(root, null))
				{
					IOlapDatabase xmla = factory.CreateOlapDatabase(ProviderType.XmlA, ProviderDriver.Xmla, Guid.NewGuid(), "Sales", "Adventure Works");
					IOlapDatabase mpc = factory.CreateOlapDatabase(ProviderType.PrismaPlatform, ProviderDriver.Native, Guid.NewGuid(), "Plan", "Planning");
					if (xmla == null || mpc == null)
						return "not loaded: " + string.Join(" | ", root.MessageStack.Select(m => m.Text));
					// No Decision server listens on this machine's port 9.
					mpc.ConnectionString = new ConnectionString("datasource=Planning;uname=planner;pw=secret;dbuname=dw;dbpw=dw;view=Budget;dwebserviceurl=http://localhost:9/DWebService.asmx");
					return mpc.Connect() ? "connected" : root.MessageStack.Last().Text;
				}
			}
		}

		[Fact]
		public void EachProgramLoadsTheXmlaAndMpcDriversFromItsOwnFolder()
		{
			string top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			// The probe is loaded from, and runs in, a folder of its own: Mono also looks for assemblies beside it, and the factory's
			// last try is the current folder; the tests' own drivers stand in both.
			string alone = Path.Combine(Path.GetTempPath(), "drivers-probe-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(alone);
			string probeAssembly = Path.Combine(alone, Path.GetFileName(typeof(Probe).Assembly.Location));
			File.Copy(typeof(Probe).Assembly.Location, probeAssembly);
			string current = Environment.CurrentDirectory;
			Environment.CurrentDirectory = alone;
			try
			{
				foreach (string program in new[] { "stubs/Desktop.Host", "036_EvroLixConvertorWizard", "040_ZalneZaApplicationStudioAdminToo", "101_SolviTix", "102_AlnoLix" })
				{
					AppDomain domain = AppDomain.CreateDomain(program, null, new AppDomainSetup { ApplicationBase = Path.Combine(top, program, "bin/Debug") });
					try
					{
						Probe probe = (Probe)domain.CreateInstanceFromAndUnwrap(probeAssembly, typeof(Probe).FullName);
						Assert.StartsWith("Error connecting to datasource. DWebService =  http://localhost:9/DWebService.asmx", probe.Run());
					}
					finally
					{
						AppDomain.Unload(domain);
					}
				}
			}
			finally
			{
				Environment.CurrentDirectory = current;
				Directory.Delete(alone, true);
			}
		}
	}
}

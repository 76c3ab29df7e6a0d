/*
 * Holds a fixed, process-wide catalogue of ApplicationDescriptor entries and looks entries up by
 * id, by name, or by realm and type. The static constructor fills the list once, in a set order,
 * and caches the current Process. After that, the lookups and properties only read the list. Each
 * lookup scans from the start and returns the first match, so list order decides which entry wins
 * when names or realm/type pairs repeat. Most realms add a Manager and a Worker entry that share a
 * name and a string, and their trailing numbers differ by 10.
 */
namespace ZalneZa.Common
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.ServiceProcess;

	/// <summary>
	/// Common ZalneZa application definitions
	/// </summary>
	public class Applications
	{
		#region Static Methods / Data

		/// <summary>
		/// Shared catalogue, filled only by the static constructor. Its insertion order is the
		/// search order for every Get overload and the order in which All yields entries.
		/// </summary>
		static List<ApplicationDescriptor> _applications;
		/// <summary>
		/// Process object captured once during static initialisation, so CurrentProcessName always
		/// refers to the process in which this type was initialised.
		/// </summary>
		static Process _currentProcess;

		/// <summary>
		/// Runs once, before the first use of any static member, so callers see the list only after
		/// it is fully built. Entries use three constructor shapes: a string followed by a trailing
		/// number, a single string, or a list of strings.
		/// </summary>
		static Applications()
		{
			// Holds the monitor of the Type object for the whole build, so any other code that
			// locks typeof(Applications) waits until the list and the cached process are set.
			lock (typeof(Applications))
			{
				//--
				// Initialize application data

				_applications = new List<ApplicationDescriptor>();

				// Configuration / Logging / Auditing / Monitoring / Repository

				_applications.Add(new ApplicationDescriptor(new ObjectId("E61B367B-E9C8-48C7-A716-2475A97EE990"), "Configuration Service", null, ApplicationRealm.Configuration, ApplicationType.Worker, "Configuration", 8100));

				// Manager and Worker entries of one realm share the name and the string.
				// Get("Logging Service") returns this Manager entry (8200) because it is added
				// before the Worker entry (8210).
				_applications.Add(new ApplicationDescriptor(new ObjectId("0106AE7E-FC92-4CAB-8076-2762ED6649AC"), "Logging Service", null, ApplicationRealm.Log, ApplicationType.Manager, "Log", 8200));
				_applications.Add(new ApplicationDescriptor(new ObjectId("175EAC36-F480-4066-809C-EBF326A3F073"), "Logging Service", null, ApplicationRealm.Log, ApplicationType.Worker, "Log", 8210));

				_applications.Add(new ApplicationDescriptor(new ObjectId("E00CB520-7D84-4642-BE8F-2E85F1DEA618"), "Auditing Service", null, ApplicationRealm.Audit, ApplicationType.Manager, "Audit", 8300));
				_applications.Add(new ApplicationDescriptor(new ObjectId("DBB24880-E7A5-4CB8-BA30-65426C9D541F"), "Auditing Service", null, ApplicationRealm.Audit, ApplicationType.Worker, "Audit", 8310));

				_applications.Add(new ApplicationDescriptor(new ObjectId("0D759582-E919-48B9-944F-A194DC4425FC"), "Monitoring Service", null, ApplicationRealm.Monitor, ApplicationType.Manager, "Monitor", 8400));
				_applications.Add(new ApplicationDescriptor(new ObjectId("6F593C77-182D-4832-864A-B50024D08443"), "Monitoring Service", null, ApplicationRealm.Monitor, ApplicationType.Worker, "Monitor", 8410));

				_applications.Add(new ApplicationDescriptor(new ObjectId("ADEF4E22-9717-4BFD-A704-92F3FFACF9D8"), "Repository Administration", "Repository Administration console", ApplicationRealm.Repository, ApplicationType.Administration, "mmc"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("9CBFA53A-3D7E-4AC1-9710-8440B371E389"), "Repository Registration Service", "Repository Registration service", ApplicationRealm.Repository, ApplicationType.Service, "ZalneZa.Repository.RegistrationService"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("64303747-9D86-4759-ACA3-DCC8CD50B0BC"), "Repository Console Tools", "Repository Tools for administration", ApplicationRealm.Repository, ApplicationType.Console, "SolviTix.Repository.AdminTools"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("FA51D486-4562-4D72-811C-20018796A61B"), "Repository API", "Repository API library", ApplicationRealm.Repository, ApplicationType.Library, string.Empty));
				_applications.Add(new ApplicationDescriptor(new ObjectId("02BFB5D6-5A64-4E5E-A526-3275183C4C8D"), "Repository Service", null, ApplicationRealm.Repository, ApplicationType.Manager, "Repository", 8500));
				_applications.Add(new ApplicationDescriptor(new ObjectId("D040CB19-4AD2-4BC1-B304-9FE9C784212A"), "Repository Service", null, ApplicationRealm.Repository, ApplicationType.Worker, "Repository", 8510));

				// Olap

				_applications.Add(new ApplicationDescriptor(new ObjectId("11FBB37B-40E2-4763-BC29-F41B4BE752BD"), "OLAP Server", "Server for multidimensional database", ApplicationRealm.Olap, ApplicationType.Service, new List<string>{ "Torvodex.Alea.Service", "Torvodex.Alea.ComManager", "aleacomm", "aleaservice" }));
				_applications.Add(new ApplicationDescriptor(new ObjectId("4F2D63CC-A8ED-47A3-9480-EC595E34A261"), "OLAP Database Process", "Server process to run single database", ApplicationRealm.Olap, ApplicationType.Service, new List<string>{ "Torvodex.Alea.Server", "Torvodex.Alea.Server64", "aleasrv" }));
				_applications.Add(new ApplicationDescriptor(new ObjectId("DFECBF84-2C71-4F6C-BA6A-B3F930E49D2E"), "OLAP Server Event Agent", "OLAP Server event agent", ApplicationRealm.Olap, ApplicationType.Service, "Torvodex.Alea.EventAgent"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("3DBC35A4-891A-49EE-92F1-D64B3FE98171"), "OLAP Administration", "OLAP Server administration console", ApplicationRealm.Olap, ApplicationType.Administration, "mmc"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("3332C0CE-C7A4-45BC-8B1D-79C5BC24CE6B"), "Olap Service", null, ApplicationRealm.Olap, ApplicationType.Manager, "Olap", 8600));
				_applications.Add(new ApplicationDescriptor(new ObjectId("9A2C1237-D9EB-41E4-A2EA-9DAAF6C43D03"), "Olap Service", null, ApplicationRealm.Olap, ApplicationType.Worker, "Olap", 8610));

				// Application Studio / Office Plus

				_applications.Add(new ApplicationDescriptor(new ObjectId("67430055-9542-4CF3-9452-02DE7D5DF1C4"), "Application Studio", "Application Studio rich client", ApplicationRealm.ApplicationStudio, ApplicationType.Client, "EvroLix.Application"));
				// Shares the name "Application Studio" with the Client entry just above, so a name
				// lookup returns that Client entry. This entry is reached by its id or by
				// Get(ApplicationRealm.ApplicationStudio, ApplicationType.Service).
				_applications.Add(new ApplicationDescriptor(new ObjectId("21809187-D273-47CA-9EC4-AFDE94695CEA"), "Application Studio", "Application Studio WebServices", ApplicationRealm.ApplicationStudio, ApplicationType.Service, new List<string>{ "w3wp", "aspnet_wp", "EvroLix.WebHost" }));
				_applications.Add(new ApplicationDescriptor(new ObjectId("DDA3E8B8-2855-4EDF-8EFC-2A3A2DBD003D"), "Application Studio WebExpert", "Application Studio WebServices configuration tool", ApplicationRealm.ApplicationStudio, ApplicationType.Administration, "EvroLix.WebExpert"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("D0B2DADE-60A4-42F3-9550-84288CC04EAF"), "Application Studio Converter", "Application Studio conversion tool", ApplicationRealm.ApplicationStudio, ApplicationType.Converter, "EvroLix.ConvertorWizard"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("E2BA260B-AD0A-47FE-9A0D-01BA64F38849"), "Application Studio Console Tools", "Application Studio Tools for administration", ApplicationRealm.ApplicationStudio, ApplicationType.Console, "ZalneZa.ApplicationStudio.AdminTools"));
				// Service2 and Console2 are distinct type values, so these two entries do not
				// compete with the realm's Service and Console entries in Get(realm, type).
				_applications.Add(new ApplicationDescriptor(new ObjectId("2151FEAA-D724-4398-A193-3ECCE97C0C7D"), "Application Studio Scheduler", "Application Studio service for scheduling", ApplicationRealm.ApplicationStudio, ApplicationType.Service2, new List<string>{ "SolviTix.Reporting.SchedulerService" }));
				_applications.Add(new ApplicationDescriptor(new ObjectId("B4135CAF-22D7-4424-B9D6-A7BD64E974D6"), "Application Studio Scheduler Executor", "Application Studio executor for scheduling", ApplicationRealm.ApplicationStudio, ApplicationType.Console2, new List<string>{ "SolviTix.Reporting.SchedulerTaskExecutor" }));
				_applications.Add(new ApplicationDescriptor(new ObjectId("6521C4F3-F7AC-482F-8101-4A70A26EEDB4"), "Application Studio Service", null, ApplicationRealm.ApplicationStudio, ApplicationType.Manager, "ApplicationStudio", 8700));
				_applications.Add(new ApplicationDescriptor(new ObjectId("4D2E4C3D-9962-4AB8-9BC3-CE5C0AEA7FA4"), "Application Studio Service", null, ApplicationRealm.ApplicationStudio, ApplicationType.Worker, "ApplicationStudio", 8710));

				_applications.Add(new ApplicationDescriptor(new ObjectId("604FC40E-7644-42CD-864C-D271174F3B95"), "Office Plus", "Office Plus plugin for Microsoft Excel", ApplicationRealm.OfficePlus, ApplicationType.Client, "excel"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("B2435591-D489-47BB-AA94-0C27F9C4B5D8"), "Office Plus Convertor", "Office Plus conversion tool", ApplicationRealm.OfficePlus, ApplicationType.Converter, "Torvodex.Plain.ConvertorWizard"));

				// Designer

				_applications.Add(new ApplicationDescriptor(new ObjectId("618AE90C-1A09-42DD-BB34-255F9CCDE398"), "Designer", "Designer application rich client", ApplicationRealm.Designer, ApplicationType.Client, "Designer"));
				// All five Designer entries have type Client, so Get(ApplicationRealm.Designer,
				// ApplicationType.Client) returns the "Designer" entry added just above and never
				// this one or the three that follow.
				_applications.Add(new ApplicationDescriptor(new ObjectId("AD9D86CE-1CC1-42B2-ADD5-93890ED29E57"), "Designer Distribution Cleaning", "Designer tool for distribution cleaning", ApplicationRealm.Designer, ApplicationType.Client, "Torvodex.Modeller.DistClean"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("C52E89AA-EB39-47B7-BB0D-885F6E20A500"), "Designer Export", "Designer tool for data export", ApplicationRealm.Designer, ApplicationType.Client, "Torvodex.Modeller.UI.DBTransfer.Export"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("A563E8D8-D870-4B64-BB3E-B22231EEAED0"), "Designer Export Configurator", "Designer tool for export configuration", ApplicationRealm.Designer, ApplicationType.Client, "Torvodex.Modeller.UI.DBTransfer.ExportConfig"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("B6DFD9C3-CF2A-46C9-80C0-64A010C9CB86"), "Designer Import", "Designer tool for data import", ApplicationRealm.Designer, ApplicationType.Client, "Torvodex.Modeller.UI.DBTransfer.Import"));

				// Applications

				_applications.Add(new ApplicationDescriptor(new ObjectId("D0EED1E2-431C-46EF-B758-71D3931EAD2D"), "Consolidation", "Consolidation application launcher", ApplicationRealm.Applications, ApplicationType.Client, "QuateTo.VisualFrameworkStarter"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("416A49E5-1DB0-441C-8552-D6A381C8083B"), "Consolidation Project Configuration", "Consolidation tool for configuration and administration", ApplicationRealm.Applications, ApplicationType.Administration, "Torvodex.Applications.Consolidation.ConfigTool"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("4FB606BC-88AE-4E52-A608-F3D68434F752"), "Applications Process Editor", "Editor for Applications processes", ApplicationRealm.Applications, ApplicationType.Client2, "ZalneZa.Applications.BiSharpDiagramEditor"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("33730E9E-806A-4B77-8C9E-16A1AA8E88A7"), "Consolidation Server", "Consolidation application server", ApplicationRealm.Applications, ApplicationType.Service, "Dorveren.Applications.Consolidation.Server"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("74903D86-09AC-4B34-8D6F-490082230094"), "Consolidation Server Manager", "Manager of consolidation servers", ApplicationRealm.Applications, ApplicationType.Service2, "Dorveren.Applications.Consolidation.Service"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("DCD15640-6AC0-4CB5-BA4B-B7E929D205C8"), "Applications Service", null, ApplicationRealm.Applications, ApplicationType.Manager, "Applications", 8800));
				_applications.Add(new ApplicationDescriptor(new ObjectId("C43533AB-CE16-4A26-B955-207BA7DBC031"), "Applications Service", null, ApplicationRealm.Applications, ApplicationType.Worker, "Applications", 8810));

				// Scheduler

				_applications.Add(new ApplicationDescriptor(new ObjectId("9AEAB077-7142-43C4-9BEE-A7B3DE644CBC"), "Scheduler Service", null, ApplicationRealm.Scheduler, ApplicationType.Manager, "Scheduler", 8900));
				_applications.Add(new ApplicationDescriptor(new ObjectId("D455F2B1-8124-4A4A-81D9-68E86031856D"), "Scheduler Service", null, ApplicationRealm.Scheduler, ApplicationType.Worker, "Scheduler", 8910));

				// Administration

				_applications.Add(new ApplicationDescriptor(new ObjectId("1E2767F5-E1C0-4ED5-BB4D-44C74B1CE5FF"), "Administration Service", null, ApplicationRealm.Administration, ApplicationType.Manager, "Administration", 9100));
				_applications.Add(new ApplicationDescriptor(new ObjectId("4481D9BC-515F-4A88-A3F6-217E0408EAC8"), "Administration Service", null, ApplicationRealm.Administration, ApplicationType.Worker, "Administration", 9110));
				_applications.Add(new ApplicationDescriptor(new ObjectId("7AFBBD80-3157-4412-AF82-4A3F38B2C6B9"), "Services Configurator", null, ApplicationRealm.Administration, ApplicationType.Administration, "ZalneZa.Common.ServicesConfigurator"));

				// Dashboards

				_applications.Add(new ApplicationDescriptor(new ObjectId("8C6F502C-53E6-4BAF-9514-3AE1BC5FDA37"), "Dashboards Configuration", "Dashboards configuration tool", ApplicationRealm.WebFramework, ApplicationType.Administration, "ZalneZa.WebFramework.Expert"));
				_applications.Add(new ApplicationDescriptor(new ObjectId("FB374869-EC73-4047-AE47-A9AE889C47B5"), "Dashboards Service", null, ApplicationRealm.WebFramework, ApplicationType.Manager, "WebFramework", 9200));
				_applications.Add(new ApplicationDescriptor(new ObjectId("14CB87E5-F15E-4F2B-A7AF-6E2D04BCD60D"), "Dashboards Service", null, ApplicationRealm.WebFramework, ApplicationType.Worker, "WebFramework", 9210));

				// ----
				// Cache current process

				_currentProcess = Process.GetCurrentProcess();
			}
		}

		#endregion

	#region Static Properties

	/// <summary>
	/// Reads ProcessName from the Process object cached at type initialisation rather than fetching
	/// the current process on each call.
	/// </summary>
	public static string CurrentProcessName
		{
			get { return _currentProcess.ProcessName; }
		}

		/// <summary>
		/// Yields the shared list itself, in insertion order, without building a new collection.
		/// </summary>
		public static IEnumerable<ApplicationDescriptor> All
		{
			get { return _applications; }
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Linear scan that compares ids with ObjectId's == operator. It returns the first match,
		/// or the default of ApplicationDescriptor when no entry has that id.
		/// </summary>
		public static ApplicationDescriptor Get(ObjectId id)
		{
			return _applications.FirstOrDefault(app => app.Id == id);
		}

		/// <summary>
		/// Case-insensitive, culture-aware match on Name via string.Compare with ignoreCase true.
		/// Duplicate names resolve to the earliest entry, and a null name matches nothing because
		/// every entry has a non-null name.
		/// </summary>
		public static ApplicationDescriptor Get(string name)
		{
			return _applications.FirstOrDefault(app => string.Compare(app.Name, name, true) == 0);
		}

		/// <summary>
		/// Filters on both realm and type and returns the first hit in list order. It returns the
		/// default when the pair is absent; for example, (Configuration, Manager) has no entry,
		/// because Configuration only has a Worker.
		/// </summary>
		public static ApplicationDescriptor Get(ApplicationRealm realm, ApplicationType type)
		{
			IEnumerable<ApplicationDescriptor> apps = _applications.Where(app => app.Realm == realm && app.Type == type);
			int size = apps.Count();

			return apps.FirstOrDefault();
		}

		#endregion
	}
}

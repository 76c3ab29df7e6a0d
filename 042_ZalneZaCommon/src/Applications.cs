/*
 * Holds a fixed, in-memory table of application descriptors that the static constructor fills once
 * and that is only read afterwards. Each entry pairs an ObjectId with an ApplicationRealm and an
 * ApplicationType, plus data that depends on which constructor overload built it. The overloaded
 * Get methods search that table by id, by name, by realm, or by realm and type. The same one-time
 * initialisation parses the platform logical id and captures the current Process, and the two
 * read-only properties expose those values. Every member reads fields set in the static
 * constructor, so an exception thrown there makes the type unusable for the rest of the process.
 */
namespace ZalneZa.Common
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Static-only registry: no instance is ever created, and all state lives in the three static
    /// fields below.
    /// </summary>
    public static class Applications
    {
        /// <summary>
        /// Descriptor table kept in insertion order. Lookups that return a single entry take the
        /// first match in this order, so when two entries satisfy the same query, the one added
        /// earlier wins.
        /// </summary>
        private static List<ApplicationDescriptor> _applications;
        /// <summary>
        /// Platform logical id, parsed once during type initialisation and returned unchanged by
        /// PlatformLogicalId.
        /// </summary>
        private static LogicalId _lid;
        /// <summary>
        /// Handle to the running process, captured once; CurrentProcessName reads its name on each
        /// call.
        /// </summary>
        private static Process _currentProcess;

        /// <summary>
        /// The runtime runs this constructor once, before any member is first used, so every reader
        /// sees the complete table. If any ObjectId construction, LogicalId.Parse or
        /// Process.GetCurrentProcess throws here, type initialisation fails. Every later use of
        /// Applications then throws TypeInitializationException instead of retrying.
        /// </summary>
        static Applications()
        {
            // The whole body runs while holding a lock on the Applications type object, so other
            // code locking that same object waits until the table, the logical id and the process
            // handle are all assigned.
            lock (typeof(Applications))
            {
                // Entries are appended in groups by realm, and that order decides which entry the
                // first-match lookups below return.
                _applications = new List<ApplicationDescriptor>();

                // The table uses four constructor shapes. The first is an id with null, realm,
                // type, number and flag. The second is an id with null, realm, type, number and a
                // list of strings. The third is an id with two texts, realm, type and one string.
                // The fourth is an id with two texts, realm, type and a list of strings. The
                // compiler picks the overload from these argument types.
                _applications.Add(new ApplicationDescriptor(new ObjectId("E61B367B-E9C8-48C7-A716-2475A97EE990"), null, ApplicationRealm.Configuration, ApplicationType.Worker, 8100, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("42E49969-7E06-4AD9-8C9E-37D69FEF8DDF"), "Service Expert", null, ApplicationRealm.Configuration, ApplicationType.Administration, "ZalneZa.Service.Configurator"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("E842DD05-2F0E-4261-81C8-A9322E1BEF6A"), "Service Expert Console", null, ApplicationRealm.Configuration, ApplicationType.Console, "ZalneZa.Service.Console"));

                // Most realms get a Manager and a Worker entry built with the numeric overload.
                // Within each such pair, the Worker's number is the Manager's plus ten, for
                // example 8300 and 8310 here.
                _applications.Add(new ApplicationDescriptor(new ObjectId("0106AE7E-FC92-4CAB-8076-2762ED6649AC"), null, ApplicationRealm.Log, ApplicationType.Manager, 8300, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("175EAC36-F480-4066-809C-EBF326A3F073"), null, ApplicationRealm.Log, ApplicationType.Worker, 8310, false));

                _applications.Add(new ApplicationDescriptor(new ObjectId("E00CB520-7D84-4642-BE8F-2E85F1DEA618"), null, ApplicationRealm.Audit, ApplicationType.Manager, 8400, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("DBB24880-E7A5-4CB8-BA30-65426C9D541F"), null, ApplicationRealm.Audit, ApplicationType.Worker, 8410, false));

                _applications.Add(new ApplicationDescriptor(new ObjectId("0D759582-E919-48B9-944F-A194DC4425FC"), null, ApplicationRealm.Monitor, ApplicationType.Manager, 8500, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("6F593C77-182D-4832-864A-B50024D08443"), null, ApplicationRealm.Monitor, ApplicationType.Worker, 8510, false));

                // This entry and the OLAP administration entry pass the same trailing string, and
                // "excel" appears three times in the table. That value alone therefore does not
                // single out a descriptor; the lookups here key on id, name, realm, or realm and
                // type.
                _applications.Add(new ApplicationDescriptor(new ObjectId("ADEF4E22-9717-4BFD-A704-92F3FFACF9D8"), "Repository Administration", "Repository Administration console", ApplicationRealm.Repository, ApplicationType.Administration, "mmc"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("9CBFA53A-3D7E-4AC1-9710-8440B371E389"), "Repository Registration Service", "Repository Registration service", ApplicationRealm.Repository, ApplicationType.Service, "ZalneZa.Repository.RegistrationService"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("CC60DA1B-4A85-452D-B513-403455D94CA2"), "Repository Log Service", "Repository Log service", ApplicationRealm.Repository, ApplicationType.Service2, "AlnoLix.Log.Service"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("64303747-9D86-4759-ACA3-DCC8CD50B0BC"), "Repository Console Tools", "Repository Tools for administration", ApplicationRealm.Repository, ApplicationType.Console, "SolviTix.Repository.AdminTools"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("FA51D486-4562-4D72-811C-20018796A61B"), "Repository API", "Repository API library", ApplicationRealm.Repository, ApplicationType.Library, string.Empty));
                _applications.Add(new ApplicationDescriptor(new ObjectId("02BFB5D6-5A64-4E5E-A526-3275183C4C8D"), null, ApplicationRealm.Repository, ApplicationType.Manager, 8600, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("D040CB19-4AD2-4BC1-B304-9FE9C784212A"), null, ApplicationRealm.Repository, ApplicationType.Worker, 8610, false));

                // The list overload lets one descriptor carry several strings; this one passes
                // four, and the database-process entry below passes three.
                _applications.Add(new ApplicationDescriptor(new ObjectId("11FBB37B-40E2-4763-BC29-F41B4BE752BD"), "OLAP Server", "Server for multidimensional database", ApplicationRealm.Olap, ApplicationType.Service, new List<string>() { "Torvodex.Alea.Service", "Torvodex.Alea.ComManager", "aleacomm", "aleaservice" }));
                _applications.Add(new ApplicationDescriptor(new ObjectId("4F2D63CC-A8ED-47A3-9480-EC595E34A261"), "OLAP Database Process", "Server process to run single database", ApplicationRealm.Olap, ApplicationType.Service2, new List<string>() { "Torvodex.Alea.Server", "Torvodex.Alea.Server64", "aleasrv" }));
                _applications.Add(new ApplicationDescriptor(new ObjectId("DFECBF84-2C71-4F6C-BA6A-B3F930E49D2E"), "OLAP Server Event Agent", "OLAP Server event agent", ApplicationRealm.Olap, ApplicationType.Service3, "Torvodex.Alea.EventAgent"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("3DBC35A4-891A-49EE-92F1-D64B3FE98171"), "OLAP Administration", "OLAP Server administration console", ApplicationRealm.Olap, ApplicationType.Administration, "mmc"));
                // This is the only entry in the table that also sets ServiceName. The object
                // initializer runs after the constructor and before the descriptor is added to the
                // list.
                _applications.Add(new ApplicationDescriptor(new ObjectId("3332C0CE-C7A4-45BC-8B1D-79C5BC24CE6B"), null, ApplicationRealm.Olap, ApplicationType.Manager, 8200, new List<string>() { "Torvodex.Alea.Service" })
                    { ServiceName = "DorverenOLAPServer" });
                _applications.Add(new ApplicationDescriptor(new ObjectId("9A2C1237-D9EB-41E4-A2EA-9DAAF6C43D03"), null, ApplicationRealm.Olap, ApplicationType.Worker, 8210, new List<string>() { "Torvodex.Alea.Server", "Torvodex.Alea.Server64" }));

                // This entry and the next one pass the same first text, "Application Studio". If
                // that text becomes their Name, Get(string) can only ever return this earlier
                // entry.
                _applications.Add(new ApplicationDescriptor(new ObjectId("67430055-9542-4CF3-9452-02DE7D5DF1C4"), "Application Studio", "Application Studio rich client", ApplicationRealm.ApplicationStudio, ApplicationType.Client, "EvroLix.Application"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("21809187-D273-47CA-9EC4-AFDE94695CEA"), "Application Studio", "Application Studio WebServices", ApplicationRealm.ApplicationStudio, ApplicationType.Service, new List<string>() { "w3wp", "aspnet_wp", "EvroLix.WebHost" }));
                _applications.Add(new ApplicationDescriptor(new ObjectId("DDA3E8B8-2855-4EDF-8EFC-2A3A2DBD003D"), "Application Studio WebExpert", "Application Studio WebServices configuration tool", ApplicationRealm.ApplicationStudio, ApplicationType.Administration, "EvroLix.WebExpert"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("D0B2DADE-60A4-42F3-9550-84288CC04EAF"), "Application Studio Converter", "Application Studio conversion tool", ApplicationRealm.ApplicationStudio, ApplicationType.Converter, "EvroLix.ConvertorWizard"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("E2BA260B-AD0A-47FE-9A0D-01BA64F38849"), "Application Studio Console Tools", "Application Studio Tools for administration", ApplicationRealm.ApplicationStudio, ApplicationType.Console, "ZalneZa.ApplicationStudio.AdminTools"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("2151FEAA-D724-4398-A193-3ECCE97C0C7D"), "Application Studio Scheduler", "Application Studio service for scheduling", ApplicationRealm.ApplicationStudio, ApplicationType.Service2, new List<string>() { "SolviTix.Reporting.SchedulerService" }));
                _applications.Add(new ApplicationDescriptor(new ObjectId("B4135CAF-22D7-4424-B9D6-A7BD64E974D6"), "Application Studio Scheduler Executor", "Application Studio executor for scheduling", ApplicationRealm.ApplicationStudio, ApplicationType.Console2, new List<string>() { "SolviTix.Reporting.SchedulerTaskExecutor" }));
                _applications.Add(new ApplicationDescriptor(new ObjectId("6521C4F3-F7AC-482F-8101-4A70A26EEDB4"), null, ApplicationRealm.ApplicationStudio, ApplicationType.Manager, 8700, false));
                // This is the only entry built with the numeric overload whose trailing flag is
                // true; every other one passes false.
                _applications.Add(new ApplicationDescriptor(new ObjectId("4D2E4C3D-9962-4AB8-9BC3-CE5C0AEA7FA4"), null, ApplicationRealm.ApplicationStudio, ApplicationType.Worker, 8710, true));

                _applications.Add(new ApplicationDescriptor(new ObjectId("604FC40E-7644-42CD-864C-D271174F3B95"), "Office Plus", "Office Plus plugin for Microsoft Excel", ApplicationRealm.OfficePlus, ApplicationType.Client, "excel"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("B2435591-D489-47BB-AA94-0C27F9C4B5D8"), "Office Plus Convertor", "Office Plus conversion tool", ApplicationRealm.OfficePlus, ApplicationType.Converter, "Torvodex.Plain.ConvertorWizard"));

                _applications.Add(new ApplicationDescriptor(new ObjectId("618AE90C-1A09-42DD-BB34-255F9CCDE398"), "Designer", "Designer application rich client", ApplicationRealm.Designer, ApplicationType.Client, "Designer"));
                // Numbered types such as Client2 to Client5 keep each realm and type pair distinct
                // within a realm. Checked across the whole table, no realm and type pair repeats,
                // so Get(realm, type) finds at most one entry.
                _applications.Add(new ApplicationDescriptor(new ObjectId("AD9D86CE-1CC1-42B2-ADD5-93890ED29E57"), "Designer Distribution Cleaning", "Designer tool for distribution cleaning", ApplicationRealm.Designer, ApplicationType.Client2, "Torvodex.Modeller.DistClean"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("C52E89AA-EB39-47B7-BB0D-885F6E20A500"), "Designer Export", "Designer tool for data export", ApplicationRealm.Designer, ApplicationType.Client3, "Torvodex.Modeller.UI.DBTransfer.Export"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("A563E8D8-D870-4B64-BB3E-B22231EEAED0"), "Designer Export Configurator", "Designer tool for export configuration", ApplicationRealm.Designer, ApplicationType.Client4, "Torvodex.Modeller.UI.DBTransfer.ExportConfig"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("B6DFD9C3-CF2A-46C9-80C0-64A010C9CB86"), "Designer Import", "Designer tool for data import", ApplicationRealm.Designer, ApplicationType.Client5, "Torvodex.Modeller.UI.DBTransfer.Import"));

                _applications.Add(new ApplicationDescriptor(new ObjectId("D0EED1E2-431C-46EF-B758-71D3931EAD2D"), "Consolidation", "Consolidation application launcher", ApplicationRealm.Applications, ApplicationType.Client, "QuateTo.VisualFrameworkStarter"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("416A49E5-1DB0-441C-8552-D6A381C8083B"), "Consolidation Project Configuration", "Consolidation tool for configuration and administration", ApplicationRealm.Applications, ApplicationType.Administration, "Torvodex.Applications.Consolidation.ConfigTool"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("33730E9E-806A-4B77-8C9E-16A1AA8E88A7"), "Consolidation Server", "Consolidation application server", ApplicationRealm.Applications, ApplicationType.Service, "Dorveren.Applications.Consolidation.Server"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("74903D86-09AC-4B34-8D6F-490082230094"), "Consolidation Server Manager", "Manager of consolidation servers", ApplicationRealm.Applications, ApplicationType.Service2, "Dorveren.Applications.Consolidation.Service"));

                _applications.Add(new ApplicationDescriptor(new ObjectId("4FB606BC-88AE-4E52-A608-F3D68434F752"), "Application Engine Process Editor", "Editor for Application Engine processes", ApplicationRealm.ApplicationEngine, ApplicationType.Client, "ZalneZa.Applications.BiSharpDiagramEditor"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("DCD15640-6AC0-4CB5-BA4B-B7E929D205C8"), null, ApplicationRealm.ApplicationEngine, ApplicationType.Manager, 8800, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("C43533AB-CE16-4A26-B955-207BA7DBC031"), null, ApplicationRealm.ApplicationEngine, ApplicationType.Worker, 8810, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("0DEFB23D-E5ED-4A71-920E-415A071F21CA"), "Application Engine API", "Application Engine API library", ApplicationRealm.ApplicationEngine, ApplicationType.Library, string.Empty));

                _applications.Add(new ApplicationDescriptor(new ObjectId("9AEAB077-7142-43C4-9BEE-A7B3DE644CBC"), null, ApplicationRealm.Scheduler, ApplicationType.Manager, 8900, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("D455F2B1-8124-4A4A-81D9-68E86031856D"), null, ApplicationRealm.Scheduler, ApplicationType.Worker, 8910, false));

                _applications.Add(new ApplicationDescriptor(new ObjectId("1E2767F5-E1C0-4ED5-BB4D-44C74B1CE5FF"), null, ApplicationRealm.Administration, ApplicationType.Manager, 9100, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("4481D9BC-515F-4A88-A3F6-217E0408EAC8"), null, ApplicationRealm.Administration, ApplicationType.Worker, 9110, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("7AFBBD80-3157-4412-AF82-4A3F38B2C6B9"), "Farm Expert", null, ApplicationRealm.Administration, ApplicationType.Administration, "ZalneZa.Administration.Configurator"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("1EDDFFDA-857C-4AB5-AF32-20BE4B1C3BEF"), "Farm Expert Console", null, ApplicationRealm.Administration, ApplicationType.Console, "ZalneZa.Administration.Tools"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("FF871089-B91E-43D8-9CD5-09B60BFBB631"), "Application Composer", null, ApplicationRealm.Administration, ApplicationType.Client, "ZalneZa.Content.Builder"));

                _applications.Add(new ApplicationDescriptor(new ObjectId("8C6F502C-53E6-4BAF-9514-3AE1BC5FDA37"), "Dashboards Configuration", "Dashboard configuration tool", ApplicationRealm.WebFramework, ApplicationType.Administration, "ZalneZa.WebFramework.Expert"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("F6EA206D-CBF5-473B-8050-F21B36248159"), "Dashboards", "Dashboards web application", ApplicationRealm.WebFramework, ApplicationType.Service, new List<string>() { "w3wp", "aspnet_wp" }));
                _applications.Add(new ApplicationDescriptor(new ObjectId("FB374869-EC73-4047-AE47-A9AE889C47B5"), null, ApplicationRealm.WebFramework, ApplicationType.Manager, 9200, new List<string>() { "ZalneZa.WebFramework.Manager" }));
                // Unlike the other Manager and Worker entries, this Worker passes an empty list
                // and the number 80. That number lies below the 8100 to 9410 range used by the
                // other numeric entries.
                _applications.Add(new ApplicationDescriptor(new ObjectId("14CB87E5-F15E-4F2B-A7AF-6E2D04BCD60D"), null, ApplicationRealm.WebFramework, ApplicationType.Worker, 80, new List<string>()));

                _applications.Add(new ApplicationDescriptor(new ObjectId("86F35990-A86D-48B0-97B8-567A591EBBDF"), null, ApplicationRealm.Modeling, ApplicationType.Manager, 9300, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("6AEE9F5F-3ED3-44EF-B4EC-CDCDD4CB11F2"), null, ApplicationRealm.Modeling, ApplicationType.Worker, 9310, false));

                _applications.Add(new ApplicationDescriptor(new ObjectId("4624819A-61D8-48D9-B15D-E3CCD03D4017"), null, ApplicationRealm.DataLink, ApplicationType.Manager, 9400, false));
                _applications.Add(new ApplicationDescriptor(new ObjectId("55E3D261-06B8-4BC0-8282-777C5EC31647"), null, ApplicationRealm.DataLink, ApplicationType.Worker, 9410, false));

                _applications.Add(new ApplicationDescriptor(new ObjectId("A8E2CFE2-D7D6-4528-A198-A55DB57693C8"), "DataLink Excel Addin", "DataLink plugin for Microsoft Excel", ApplicationRealm.DataLink, ApplicationType.Client, "excel"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("04B5F7B5-8907-4479-B77B-2A0EEC25451A"), "DataLink Setup Utility", null, ApplicationRealm.DataLink, ApplicationType.Administration, "excel"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("A22969B8-A7AD-4909-842B-A8E6C211BD05"), "DataLink Management Utility", null, ApplicationRealm.DataLink, ApplicationType.Administration2, "Dorveren.ZALVOTIA.Evolve.Admin"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("D31AC029-8178-49DC-A754-446BC964648D"), "DataLink DataLink SQL Tool", null, ApplicationRealm.DataLink, ApplicationType.Client2, "Dorveren.ZALVOTIA.Evolve.DataLinkSQL"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("2DA927B7-6190-4950-8FF3-1FAAE82CAF55"), "DataLink Log Viewer", null, ApplicationRealm.DataLink, ApplicationType.Administration3, "Dorveren.ZALVOTIA.Evolve.LogViewer"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("7447605F-C115-4EB9-B868-BB8D038F6522"), "DataLink DataLink Studio", null, ApplicationRealm.DataLink, ApplicationType.Client3, "ZalneZa.DataLink.Studio"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("A2FB9994-1DF3-40D2-93FC-415058BEC009"), "DataLink Migration Tool", null, ApplicationRealm.DataLink, ApplicationType.Converter, "Dorveren.ZALVOTIA.Evolve.Migration"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("CB072F2A-704D-47DF-9DAE-24BD28EBA492"), "DataLink Packager", null, ApplicationRealm.DataLink, ApplicationType.Client4, "ZalneZa.DataLink.Packager"));
                _applications.Add(new ApplicationDescriptor(new ObjectId("2CE02224-CF12-4499-A256-B325960DEB68"), "DataLink Plugin Checker", null, ApplicationRealm.DataLink, ApplicationType.Client5, "Dorveren.ZALVOTIA.EvolvePluginChecker"));

                // Parsed once. If Parse throws, _currentProcess is never assigned and type
                // initialisation aborts as described above.
                _lid = LogicalId.Parse("lid://zalnezace");
                // Captured last, under the same lock, so that all three fields are set once the
                // constructor returns.
                _currentProcess = Process.GetCurrentProcess();
            }
        }

        /// <summary>
        /// ProcessName is the executable's name without path or extension, read from the Process
        /// captured during type initialisation.
        /// </summary>
        public static string CurrentProcessName { get { return _currentProcess.ProcessName; } }
        /// <summary>
        /// Returns the same LogicalId instance on every call.
        /// </summary>
        public static LogicalId PlatformLogicalId { get { return _lid; } }

        /// <summary>
        /// Returns the backing list itself, in insertion order, typed as a sequence; no copy is
        /// made.
        /// </summary>
        public static IEnumerable<ApplicationDescriptor> All { get { return _applications; } }

        /// <summary>
        /// Scans linearly in insertion order, comparing each Id with the ObjectId equality
        /// operator, and stops at the first match. Returns null when no descriptor matches.
        /// </summary>
        public static ApplicationDescriptor Get(ObjectId id)
        {
            return _applications.FirstOrDefault(
                delegate(ApplicationDescriptor app)
                {
                    return (app.Id == id);
                });
        }

        /// <summary>
        /// The query is deferred: the filter runs again each time the result is enumerated and
        /// yields matches in insertion order. For example, Get(ApplicationRealm.Log) yields the two
        /// Log entries, the Manager one first and then the Worker. A realm with no entries yields
        /// an empty sequence, never null.
        /// </summary>
        public static IEnumerable<ApplicationDescriptor> Get(ApplicationRealm realm)
        {
            return _applications.Where(
                delegate(ApplicationDescriptor app)
                {
                    return (app.Realm == realm);
                });
        }

        /// <summary>
        /// Matches without regard to case, because ignoreCase is true, and uses the current
        /// culture's comparison rules. Returns the first match in insertion order, so when two
        /// descriptors share a Name, the earlier one wins.
        /// </summary>
        public static ApplicationDescriptor Get(string name)
        {
            return _applications.FirstOrDefault(
                delegate(ApplicationDescriptor app)
                {
                    // string.Compare treats two nulls as equal and sorts null below any string. A
                    // null argument therefore matches the first descriptor whose Name is null, and
                    // a non-null argument never matches a null Name.
                    return (string.Compare(app.Name, name, true) == 0);
                });
        }

        /// <summary>
        /// Filters on both realm and type, copies the matches into a list and returns the first, or
        /// null when none match. For example, Olap with Manager selects the single descriptor that
        /// carries ServiceName, since no realm and type pair occurs twice in the table.
        /// </summary>
        public static ApplicationDescriptor Get(ApplicationRealm realm, ApplicationType type)
        {
            var apps = _applications.Where(app => (app.Realm == realm) && (app.Type == type)).ToList();
            return apps.FirstOrDefault();
        }
    }
}

/*
 * Holds a fixed registry of known product applications and works out which of them the running
 * process belongs to. The static constructor fills one list once, and every lookup reads that
 * list. Get matches by id or by case-insensitive name. Current, CurrentProcessName and
 * CurrentProcessId all go through AssureApplication, which reads the current process under a lock
 * on the list. It asks each entry in list order whether the process is its own and caches the
 * first match, or an Unknown fallback, in static fields. After the first successful detection the
 * cached result is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateTo.Tools
{
  /// <summary>
  /// Information about applications.
  /// </summary>
  public static class ZalneZaApplications
  {
    /// <summary>
    /// Runs before the first use of any static member, so the list exists before any lookup or
    /// detection. The order of the Add calls matters because Get and AssureApplication both take
    /// the first matching entry. An earlier entry therefore wins whenever two entries could match
    /// the same id, name or process.
    /// </summary>
    static ZalneZaApplications()
    {
      lock (typeof(ZalneZaApplications))
      {
        // Each entry takes an id, a display name, a description, a realm, a type and two string
        // lists, and the second list may be null. The first list receives the same kind of value
        // that the Unknown fallback in AssureApplication fills with the upper-cased process name.
        _applications = new List<ZalneZaApplication>();
        // This entry and the OLAP Administration entry have identical first lists but differ in
        // the second, which is null there. Detection takes the first entry that accepts the
        // process, so moving this entry changes which one wins where both accept it.
        _applications.Add(new ZalneZaApplication(new Guid("ADEF4E22-9717-4BFD-A704-92F3FFACF9D8"),
                                                 "Repository Administration",
                                                 "Repository Administration console",
                                                 ZalneZaApplicationRealm.RepositoryManagement,
                                                 ZalneZaApplicationType.Administration,
                                                 new List<string>() { "mmc" },
                                                 new List<string>() { "AlnoLix.Admin.SnapIn" }));
        _applications.Add(new ZalneZaApplication(new Guid("9CBFA53A-3D7E-4AC1-9710-8440B371E389"),
                                                 "Repository Registration Service",
                                                 "Repository Registration service",
                                                 ZalneZaApplicationRealm.RepositoryManagement,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "ZalneZa.Repository.RegistrationService" },
                                                 new List<string>() { "ZalneZa.Repository.RegistrationService" }));
        _applications.Add(new ZalneZaApplication(new Guid("64303747-9D86-4759-ACA3-DCC8CD50B0BC"),
                                                 "Repository Console Tools",
                                                 "Repository Tools for administration",
                                                 ZalneZaApplicationRealm.RepositoryManagement,
                                                 ZalneZaApplicationType.Administration,
                                                 new List<string>() { "SolviTix.Repository.AdminTools" },
                                                 new List<string>() { "SolviTix.Repository.AdminTools" }));
        // The OLAP entries give several values in their first list and pass null for the second
        // list.
        _applications.Add(new ZalneZaApplication(new Guid("11FBB37B-40E2-4763-BC29-F41B4BE752BD"),
                                                 "OLAP Server",
                                                 "Server for multidimensional database",
                                                 ZalneZaApplicationRealm.Olap,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "Torvodex.Alea.Service", "Torvodex.Alea.ComManager", "aleacomm", "aleaservice" },
                                                 null));
        _applications.Add(new ZalneZaApplication(new Guid("4F2D63CC-A8ED-47A3-9480-EC595E34A261"),
                                                 "OLAP Database Process",
                                                 "Server process to run single database",
                                                 ZalneZaApplicationRealm.Olap,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "Torvodex.Alea.Server", "Torvodex.Alea.Server64", "aleasrv" },
                                                 null));
        _applications.Add(new ZalneZaApplication(new Guid("DFECBF84-2C71-4F6C-BA6A-B3F930E49D2E"),
                                                 "OLAP Server Event Agent",
                                                 "OLAP Server event agent",
                                                 ZalneZaApplicationRealm.Olap,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "Torvodex.Alea.EventAgent" },
                                                 null));
        _applications.Add(new ZalneZaApplication(new Guid("3DBC35A4-891A-49EE-92F1-D64B3FE98171"),
                                                 "OLAP Administration",
                                                 "OLAP Server administration console",
                                                 ZalneZaApplicationRealm.Olap,
                                                 ZalneZaApplicationType.Administration,
                                                 new List<string>() { "mmc" },
                                                 null));
        _applications.Add(new ZalneZaApplication(new Guid("67430055-9542-4CF3-9452-02DE7D5DF1C4"),
                                                 "Application Studio",
                                                 "Application Studio rich client",
                                                 ZalneZaApplicationRealm.ApplicationStudio,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "EvroLix.Application" },
                                                 new List<string>() { "EvroLix.ObjectModel" }));
        _applications.Add(new ZalneZaApplication(new Guid("21809187-D273-47CA-9EC4-AFDE94695CEA"),
                                                 "Application Studio WebServices",
                                                 "Application Studio web frontend",
                                                 ZalneZaApplicationRealm.ApplicationStudio,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "w3wp", "aspnet_wp", "EvroLix.WebHost" },
                                                 null));
        _applications.Add(new ZalneZaApplication(new Guid("DDA3E8B8-2855-4EDF-8EFC-2A3A2DBD003D"),
                                                 "Application Studio WebExpert",
                                                 "Application Studio WebServices configuration tool",
                                                 ZalneZaApplicationRealm.ApplicationStudio,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "EvroLix.WebExpert" },
                                                 new List<string>() { "EvroLix.WebExpert" }));
        _applications.Add(new ZalneZaApplication(new Guid("2151FEAA-D724-4398-A193-3ECCE97C0C7D"),
                                                 "Application Studio Scheduler",
                                                 "Application Studio service for scheduling",
                                                 ZalneZaApplicationRealm.ApplicationStudio,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "SolviTix.Reporting.SchedulerService", "SolviTix.Reporting.SchedulerTaskExecutor" },
                                                 new List<string>() { "SolviTix.Reporting.Scheduler", "SolviTix.Reporting.Scheduler" }));
        _applications.Add(new ZalneZaApplication(new Guid("D0B2DADE-60A4-42F3-9550-84288CC04EAF"),
                                                 "Application Studio Converter",
                                                 "Application Studio conversion tool",
                                                 ZalneZaApplicationRealm.ApplicationStudio,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "EvroLix.ConvertorWizard" },
                                                 new List<string>() { "EvroLix.ConvertorWizard" }));
        _applications.Add(new ZalneZaApplication(new Guid("E2BA260B-AD0A-47FE-9A0D-01BA64F38849"),
                                                 "Application Studio Console Tools",
                                                 "Application Studio Tools for administration",
                                                 ZalneZaApplicationRealm.ApplicationStudio,
                                                 ZalneZaApplicationType.Administration,
                                                 new List<string>() { "ZalneZa.ApplicationStudio.AdminTools" },
                                                 null));
        _applications.Add(new ZalneZaApplication(new Guid("604FC40E-7644-42CD-864C-D271174F3B95"),
                                                 "Office Plus",
                                                 "Office Plus plugin for Microsoft Excel",
                                                 ZalneZaApplicationRealm.OfficePlus,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "excel" },
                                                 new List<string>() { "Torvodex.Plain.Application" }));
        _applications.Add(new ZalneZaApplication(new Guid("B2435591-D489-47BB-AA94-0C27F9C4B5D8"),
                                                 "Office Plus Convertor",
                                                 "Office Plus conversion tool",
                                                 ZalneZaApplicationRealm.OfficePlus,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Torvodex.Plain.ConvertorWizard" },
                                                 new List<string>() { "Torvodex.Plain.ConvertorWizard" }));
        _applications.Add(new ZalneZaApplication(new Guid("618AE90C-1A09-42DD-BB34-255F9CCDE398"),
                                                 "Designer",
                                                 "Designer application rich client",
                                                 ZalneZaApplicationRealm.Designer,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Designer" },
                                                 new List<string>() { "Torvodex.Modeller.UI.Designer" }));
        _applications.Add(new ZalneZaApplication(new Guid("AD9D86CE-1CC1-42B2-ADD5-93890ED29E57"),
                                                 "Designer Distribution Cleaning",
                                                 "Designer tool for distribution cleaning",
                                                 ZalneZaApplicationRealm.Designer,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Torvodex.Modeller.DistClean" },
                                                 new List<string>() { "Torvodex.Modeller.DistClean" }));
        _applications.Add(new ZalneZaApplication(new Guid("C52E89AA-EB39-47B7-BB0D-885F6E20A500"),
                                                 "Designer Export",
                                                 "Designer tool for data export",
                                                 ZalneZaApplicationRealm.Designer,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Torvodex.Modeller.UI.DBTransfer.Export" },
                                                 new List<string>() { "Torvodex.Modeller.UI.DBTransfer.Export" }));
        _applications.Add(new ZalneZaApplication(new Guid("A563E8D8-D870-4B64-BB3E-B22231EEAED0"),
                                                 "Designer Export Configurator",
                                                 "Designer tool for export configuration",
                                                 ZalneZaApplicationRealm.Designer,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Torvodex.Modeller.UI.DBTransfer.ExportConfig" },
                                                 new List<string>() { "Torvodex.Modeller.UI.DBTransfer.ExportConfig" }));
        _applications.Add(new ZalneZaApplication(new Guid("B6DFD9C3-CF2A-46C9-80C0-64A010C9CB86"),
                                                 "Designer Import",
                                                 "Designer tool for data import",
                                                 ZalneZaApplicationRealm.Designer,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Torvodex.Modeller.UI.DBTransfer.Import" },
                                                 new List<string>() { "Torvodex.Modeller.UI.DBTransfer.Import" }));
        _applications.Add(new ZalneZaApplication(new Guid("D0EED1E2-431C-46EF-B758-71D3931EAD2D"),
                                                 "Consolidation",
                                                 "Consolidation application launcher",
                                                 ZalneZaApplicationRealm.Consolidation,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "QuateTo.VisualFrameworkStarter" },
                                                 new List<string>() { "QuateTo.VisualFrameworkStarter" }));
        _applications.Add(new ZalneZaApplication(new Guid("416A49E5-1DB0-441C-8552-D6A381C8083B"),
                                                 "Consolidation Project Configuration",
                                                 "Consolidation tool for configuration and administration",
                                                 ZalneZaApplicationRealm.Consolidation,
                                                 ZalneZaApplicationType.Client,
                                                 new List<string>() { "Torvodex.Applications.Consolidation.ConfigTool" },
                                                 new List<string>() { "Torvodex.Applications.Consolidation.ConfigTool" }));
        _applications.Add(new ZalneZaApplication(new Guid("33730E9E-806A-4B77-8C9E-16A1AA8E88A7"),
                                                 "Consolidation Server",
                                                 "Consolidation application server",
                                                 ZalneZaApplicationRealm.Consolidation,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "Dorveren.Applications.Consolidation.Server" },
                                                 new List<string>() { "Dorveren.Applications.Consolidation.Server" }));
        // Last entry in the list. New applications appended after it leave the earlier entries
        // with priority whenever more than one could accept the same process.
        _applications.Add(new ZalneZaApplication(new Guid("74903D86-09AC-4B34-8D6F-490082230094"),
                                                 "Consolidation Server Manager",
                                                 "Manager of consolidation servers",
                                                 ZalneZaApplicationRealm.Consolidation,
                                                 ZalneZaApplicationType.Service,
                                                 new List<string>() { "Dorveren.Applications.Consolidation.Service" },
                                                 new List<string>() { "Dorveren.Applications.Consolidation.Service" }));
      }
    }

    /// <summary>
    /// Retrieves all applications.
    /// </summary>
    public static IEnumerable<ZalneZaApplication> Applications
    {
      // Exposes the same list instance the static constructor built, typed as a sequence, in
      // registration order. The Unknown fallback created by AssureApplication is never added to
      // the list, so it does not appear here.
      get { return _applications; }
    }

    /// <summary>
    /// Returns information about currently running application.
    /// </summary>
    public static ZalneZaApplication Current
    {
      // The first read triggers detection. Once AssureApplication returns, this is either the
      // matched entry or the Unknown fallback, so it is not null.
      get
      {
        AssureApplication();
        return _current;
      }
    }

    /// <summary>
    /// Returns information about processname of currently running application.
    /// </summary>
    public static string CurrentProcessName
    {
      // Upper-cased process name, so a process named Designer yields DESIGNER. It stays null if
      // reading the current process threw before the name was stored.
      get
      {
        AssureApplication();
        return _processName;
      }
    }

    /// <summary>
    /// Returns information about processid of currently running application.
    /// </summary>
    public static int CurrentProcessId
    {
      // Zero until detection has read the process. It stays zero if reading the process threw
      // before the id was stored.
      get
      {
        AssureApplication();
        return _processId;
      }
    }

    /// <summary>
    /// Returns information about application by its id.
    /// </summary>
    /// <param name="id"></param>
    /// <returns>First application found.</returns>
    public static ZalneZaApplication Get(Guid id)
    {
      // Scans the list in registration order. Returns null when no entry has the id, including
      // Guid.Empty, because the fallback that carries Guid.Empty is never in the list.
      return _applications.FirstOrDefault(app => app.Id == id);
    }
    /// <summary>
    /// Compares Name with ignoreCase true, which follows the current culture; for example,
    /// "designer export" finds the Designer Export entry. Returns null when nothing matches, and
    /// also for a null name, because every registered name is non-null and so never compares equal
    /// to null.
    /// </summary>
    public static ZalneZaApplication Get(string name)
    {
      return _applications.FirstOrDefault(app => string.Compare(app.Name, name, true) == 0);
    }

    /// <summary>
    /// Resolves and caches the current application on the first read of any Current property.
    /// Locking the list makes concurrent first reads run detection one at a time. The null check
    /// inside the lock lets later callers return at once with the cached values.
    /// </summary>
    private static void AssureApplication()
    {
      lock (_applications)
      {
        if (_current == null)
        {
          try
          {
            // Process name and id are stored before matching begins, so CurrentProcessName and
            // CurrentProcessId are filled even when no entry matches.
            var process = System.Diagnostics.Process.GetCurrentProcess();
            _processName = process.ProcessName.ToUpper();
            _processId = process.Id;
            // Entries are asked in list order, and the first one whose IsMyProcess returns true is
            // cached. The return leaves the method, releasing the lock, without building the
            // fallback.
            foreach (var application in _applications)
            {
              if (application.IsMyProcess(process))
              {
                _current = application;
                return;
              }
            }
          }
          catch { }
          // Reached when no entry claimed the process or when an exception was swallowed by the
          // empty catch. The fallback has Guid.Empty, name Unknown, realm Unknown and type Client.
          // Its first list holds the upper-cased process name, or null if the name was never read.
          // It is cached like a real match, so detection is not retried.
          _current = new ZalneZaApplication(Guid.Empty, "Unknown", null,
                                            ZalneZaApplicationRealm.Unknown, ZalneZaApplicationType.Client,
                                            new List<string>() { _processName }, null);
        }
      }
    }

    /// <summary>
    /// Filled by the static constructor, and also used as the lock object during detection.
    /// </summary>
    private static List<ZalneZaApplication> _applications;
    /// <summary>
    /// Null until the first detection, and the matched entry or the fallback after that.
    /// </summary>
    private static ZalneZaApplication _current;
    /// <summary>
    /// Written only inside AssureApplication, while the lock is held.
    /// </summary>
    private static string _processName = null;
    /// <summary>
    /// Written only inside AssureApplication, while the lock is held.
    /// </summary>
    private static int _processId = 0;
  }
}

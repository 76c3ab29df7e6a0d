using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace QuateTo.Tools
{
    public enum ZalneZaApplicationType
    {
        Client,
        Service,
        Administration
    }
    public enum ZalneZaApplicationRealm
    {
        Unknown,
        Repository,
        RepositoryManagement,
        Consolidation,
        Olap,
        ApplicationStudio,
        OfficePlus,
        Designer,
        Applications
    }

    /// <summary>
    /// An application of the product family: the processes it runs as and, where several
    /// applications share a host process, the assemblies that tell it apart.
    /// </summary>
    public class ZalneZaApplication
    {
        private readonly List<string> _processNames;
        private readonly List<string> _assemblyNames;

        public ZalneZaApplication(Guid id, string name, string description, ZalneZaApplicationRealm realm,
                                  ZalneZaApplicationType type, List<string> processNames, List<string> assemblyNames)
        {
            Id = id;
            Name = name;
            Description = description;
            Realm = realm;
            Type = type;
            _processNames = processNames ?? new List<string>();
            _assemblyNames = assemblyNames;
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public ZalneZaApplicationRealm Realm { get; private set; }

        public ZalneZaApplicationType Type { get; private set; }

        /// <summary>
        /// True when the process name is one of the application's, and, if it names assemblies, one
        /// of them is loaded in this application domain.
        /// </summary>
        public bool IsMyProcess(Process process)
        {
            bool isMine = _processNames.Any(n => string.Compare(n, process.ProcessName, true) == 0);
            if (isMine && _assemblyNames != null)
            {
                isMine = AppDomain.CurrentDomain.GetAssemblies()
                                  .Any(a => _assemblyNames.Any(n => string.Compare(n, a.GetName().Name, true) == 0));
            }
            return isMine;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum SupportInfoMode
    {
        Repository,
        License,
        DatabaseServers,
        OlapProviders,
        Environment,
        LoadedModules,
        Inherited,
        Custom,
        // The sections the desktop client's about box (160) names.
        ApplicationInfo,
        CurrentAssemblies,
        OtherAssemblies,
        CrashDumpInfo,
        DotNetInfo,
        SystemInfo
    }

    /// <summary>
    /// Declared in rising order of severity, so Information sorts below Warning and Error.
    /// </summary>
    public enum MessageLevel
    {
        Information,
        Warning,
        Error,
        // The level the application studio admin tool (040) also logs as an error.
        Critical
    }
}

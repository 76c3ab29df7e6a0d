using System;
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
        Olap,
        ApplicationStudio,
        OfficePlus,
        Designer,
        Applications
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
        Custom
    }

    /// <summary>
    /// Declared in rising order of severity, so Information sorts below Warning and Error.
    /// </summary>
    public enum MessageLevel
    {
        Information,
        Warning,
        Error
    }
}

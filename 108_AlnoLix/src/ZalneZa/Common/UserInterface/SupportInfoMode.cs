namespace ZalneZa.Common.UserInterface {
    /// <summary>Specifies the source of support info.</summary>
    public enum SupportInfoMode {
        /// <summary>Get support info from repository.</summary>
        Repository,
        /// <summary>Get support info from license.</summary>
        License,
        /// <summary>Get messages about database servers.</summary>
        DatabaseServers,
        /// <summary>Get messages about OLAP providers.</summary>
        OlapProviders,
        /// <summary>Get support info about environment.</summary>
        Environment,
        /// <summary>Get list of loaded modules.</summary>
        LoadedModules,
        /// <summary>Get support info from actual source info which must bu passed by AddParent() function.</summary>
        Inherited,
        /// <summary>Get support info from a custom source in CustomSource property.</summary>
        Custom,
    }
}

namespace ZalneZa.Common
{
    /// <summary>
    /// Application types
    /// </summary>
    public enum ApplicationType
    {
        /// <summary>
        /// Client application
        /// </summary>
        Client,

        /// <summary>
        /// These numbered members have no documented meaning here. The enum is numbered implicitly,
        /// so inserting a member shifts every later value.
        /// </summary>
        Client2,

        Client3,

        Client4,

        Client5,

        /// <summary>
        /// Administration
        /// </summary>
        Administration,

        Administration2,

        Administration3,

        /// <summary>
        /// Console
        /// </summary>
        Console,

        Console2,

        /// <summary>
        /// Converter
        /// </summary>
        Converter,

        /// <summary>
        /// Service
        /// </summary>
        Service,

        Service2,

        Service3,

        /// <summary>
        /// Library
        /// </summary>
        Library,

        /// <summary>
        /// Worker
        /// </summary>
        Worker,

        /// <summary>
        /// Manager
        /// </summary>
        Manager,

        /// <summary>
        /// BI API service
        /// </summary>
        BiApi,

        /// <summary>
        /// Repository service
        /// </summary>
        RepositoryService,

        // Members the engine (056) names.
        Daemon,
        RepositorySSO
    }
}

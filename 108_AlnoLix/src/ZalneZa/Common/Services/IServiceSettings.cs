namespace ZalneZa.Common.Services {
    /// <summary>Settings of service used for running, logging and configuring service</summary>
    public interface IServiceSettings {
        /// <summary>Run mode of the hosting application (console, service or window)./// </summary>
        ApplicationMode RunMode { get; }
        /// <summary>List of log output targets (output debug, service log file, console output).</summary>
        LogMode LogMode { get; }
        /// <summary>Configuration mode based on which the configuration is obtained.</summary>
        ConfigurationMode ConfigMode { get; }
        /// <summary>Id of configuration farm.</summary>
        ObjectId FarmId { get; }
        /// <summary>Service identity mode.</summary>
        IdentityMode IdentityMode { get; }
        /// <summary>Id of service instance.</summary>
        ObjectId InstanceId { get; }
    }
}

namespace ZalneZa.Log {
    /// <summary>Constants defining WCF contract, actions and other names. </summary>
    public static class Constants {
        /// <summary>
        /// Name of the contract through which log filter changes are notified.
        /// </summary>
        public const string LogChangeContract = "LogChange";

        /// <summary>Version of LogChange contract.</summary>
        public const string LogChangeContractVersion = "1.0";

        /// <summary>
        /// Name of the contract that writes log entries.
        /// </summary>
        public const string LogServiceContract = "LogService";

        /// <summary>
        /// Name of the contract for administering filters and entries.
        /// </summary>
        public const string LogAdministrationContract = "LogAdministration";

        /// <summary>
        /// Name of the contract for log configuration.
        /// </summary>
        public const string LogConfigurationContract = "LogConfiguration";
    }
}

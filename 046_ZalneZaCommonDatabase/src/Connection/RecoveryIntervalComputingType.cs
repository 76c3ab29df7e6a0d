namespace ZalneZa.Common.Database.Connection
{
    /// <summary>
    /// Determines how the <see cref="IDatabaseExecutionStrategy"/> will compute the interval between recovery attempts
    /// </summary>
    public enum RecoveryIntervalComputingType
    {
        /// <summary>
        /// Time interval between recovery attempts will be always the same.
        /// </summary>
        Constant,

        /// <summary>
        /// Time interval will increment after each attempt
        /// </summary>
        LinearIncreasing,

        /// <summary>
        /// Time interval will be computed by implementing your custom algorithm by overriding <see cref="IDatabaseExecutionStrategy.GetRecoveryInterval"/> method.
        /// </summary>
        Custom
    }
}

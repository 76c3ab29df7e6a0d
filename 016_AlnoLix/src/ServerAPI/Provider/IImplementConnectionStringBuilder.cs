namespace AlnoLix.ServerAPI.Provider
{
    /// <summary>
    /// Gives the provider-specific connection string builder.
    /// </summary>
    public interface IImplementConnectionStringBuilder
    {
        /// <summary>
        /// The ConnectionStringBuilder will be retrieved using and "empty" connectionstring.
        /// </summary>
        DWCoreConnectionStringBuilderBase GetConnectionStringBuilder();

        /// <summary>
        /// The ConnectionStringBuilder will be retrieved using the connectionstring from the parameter.
        /// </summary>
        DWCoreConnectionStringBuilderBase GetConnectionStringBuilder(string sConnectionString);
    }
}

namespace AlnoLix.ServerAPI.Provider
{
    /// <summary>
    /// Gives the provider-specific editor control for connection strings.
    /// </summary>
    public interface IImplementConnectionStringBuilderUserControl
    {
        /// <summary>
        /// The ConnectionStringUserControl will be retrieved using and "empty" connectionstring.
        /// </summary>
        DWCoreConnectionStringBuilderUserControlBase GetConnectionStringBuilderUserControl();
        
        /// <summary>
        /// The ConnectionStringUserControl will be retrieved using the connectionstring from the parameter.
        /// </summary>
        DWCoreConnectionStringBuilderUserControlBase GetConnectionStringBuilderUserControl(string sConnectionString);
    }
}

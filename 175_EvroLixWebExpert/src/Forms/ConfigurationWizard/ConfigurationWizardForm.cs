#region Using directive.
#endregion

namespace EvroLix.WebExpert.Forms.ConfigurationWizard
{
    #region enum ConfigurationMode

    /// <summary>
    /// Defines possible configuration modes.
    /// </summary>
    public enum ConfigurationMode
    {
        /// <summary>
        /// Values are fixed explicitly, so New is zero, the default for an uninitialised field of
        /// this type.
        /// </summary>
        New = 0,
        Edit = 1
    }
    #endregion

    #region IConfigurationFinished

    /// <summary>
    /// Defines an interface instance by classes that want to know when the configuration has ended.
    /// </summary>
    public interface IConfigurationFinished
    {
        /// <summary>
        /// Method invoked when the configuration has finished.
        /// </summary>
        void configurationFinished();
    }
    #endregion
}

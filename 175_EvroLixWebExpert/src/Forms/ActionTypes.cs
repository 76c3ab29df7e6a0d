namespace EvroLix.WebExpert.Forms
{
    #region ActionTypes

    /// <summary>
    /// The different action types of the wizard.
    /// </summary>
    public enum ActionTypes
    {
        /// <summary>
        /// OneClickConfigurationWizard.
        /// </summary>
        OneClickConfiguration,

        /// <summary>
        /// AnalzyeEnvironmentWizard.
        /// </summary>
        AnalzyeEnvironment
    }
    #endregion
}

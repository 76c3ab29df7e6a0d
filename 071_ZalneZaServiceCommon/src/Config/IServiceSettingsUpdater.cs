namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Settings updater.
    /// </summary>
    public interface IServiceSettingsUpdater
    {
        /// <summary>
        /// Saving settings.
        /// </summary>
        void Save();
    }
}

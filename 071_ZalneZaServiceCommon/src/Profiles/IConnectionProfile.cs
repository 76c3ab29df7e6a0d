namespace ZalneZa.Service.Common.Profiles
{
    /// <summary>
    /// Base interface for connection profiles.
    /// </summary>
    public interface IConnectionProfile
    {
        /// <summary>
        /// Gets name of the profile.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets description of the profile.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets ID of the application related to this profile.
        /// </summary>
        string ApplicationId { get; }
    }
}

namespace ZalneZa.Service.Common.Web.Features
{
    /// <summary>
    /// Describe an attributes of a feature.
    /// </summary>
    public interface IFeature
    {
        /// <summary>
        /// Gets the display name of a feature.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the status of a feature.
        /// </summary>
        FeatureStatus Status { get; }

        /// <summary>
        /// Gets the feature group.
        /// </summary>
        FeatureGroup Group { get; }
    }
}

namespace ZalneZa.Service.Common.Web.Features
{
    /// <summary>
    /// Feature status.
    /// </summary>
    public enum FeatureStatusType
    {
        /// <summary>
        /// The state of feature is unavailable.
        /// </summary>
        Unavailable = 1,

        /// <summary>
        /// The state of feature is available.
        /// </summary>
        Available = 2,

        /// <summary>
        /// The state of feature is error.
        /// </summary>
        Error = 3
    }
}

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Available sections when copying, exporting, importing or transferring objects between repositories.
    /// </summary>
    public enum TransferSection
    {
        /// <summary>
        /// Single sign-on objects.
        /// </summary>
        Sso = 0,

        /// <summary>
        /// Access control objects.
        /// </summary>
        Cos = 1,

        /// <summary>
        /// Applications, process models, analysis services, reports, and other artifacts.
        /// </summary>
        Apm = 2,

        /// <summary>
        /// Application booking store objects.
        /// </summary>
        ApplicationBookingStore = 3,
    }
}

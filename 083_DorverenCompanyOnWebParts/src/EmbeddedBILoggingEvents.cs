namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Enumerating the Logging events for Embedded BI
    /// </summary>
    public enum EmbeddedBILoggingEvents
    {

        /// <summary>
        /// ID for events occurring in the site collection feature receiver
        /// </summary>
        EmbeddedBISiteCollectionFeatureReceiverEventId = 2000,

        /// <summary>
        /// ID for events occurring in the web feature receiver
        /// </summary>
        EmbeddedBIWebFeatureReceiverEventId = 2001,

        /// <summary>
        /// ID for events occurring in the web part settings
        /// </summary>
        EmbeddedBIWebPartSettingsEventId = 2002,
    }
}

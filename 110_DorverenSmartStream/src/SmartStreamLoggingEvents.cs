namespace Dorveren.SmartStream
{
    /// <summary>
    /// Enumeration of Event Ids associated with logging to Operations
    /// </summary>
    public enum SmartStreamLoggingEvents
    {
        /// <summary>
        /// Event id used when logging problems from the site collection feature receiver.
        /// </summary>
        SmartStreamSiteCollectionFeatureReceiverIssue = 0,
        /// <summary>
        /// Event id used when logging problems from this web feature receiver; the logging calls in
        /// it pass 1 directly.
        /// </summary>
        SmartStreamWebFeatureReceiverIssue = 1

    }
}

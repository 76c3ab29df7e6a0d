namespace Dorveren.Companion.WebParts
{
    /// <summary>
    /// The property key string equals its own member name, so the feature receiver that adds it and
    /// the web part that checks it always refer to the same key.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// WebPart logging event id
        /// </summary>
        public static int ClaimsLoggingEventId
        {
            get
            {
                return 1000;
            }
        }

        /// <summary>
        /// Infrastructure Property key for the ClaimsViewer
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_ClaimsViewer_Enabled
        {
            get
            {
                return "Dorveren_Infrastructure_WebPart_ClaimsViewer_Enabled";
            }
        }
    }
}

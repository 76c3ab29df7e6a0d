namespace Dorveren.CompanyOn.WebParts.Classes
{
    /// <summary>
    /// Application Viewer WebPart Constants
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Logging Event ID
        /// </summary>
        public static int ApplicationViewerLoggingEventId => 1021;

        /// <summary>
        /// Resource File Name
        /// </summary>
        public static string ResourceName => "Dorveren.CompanyOn";
    }
}

/*
 * Fixed values shared by the viewer's classes: the event id for its log entries, the resource file
 * name for its localized strings, and the setting names it checks before rendering.
 */
namespace Dorveren.WebParts.InContextURLViewer
{
    /// <summary>
    /// All the application related Common Constants are available here
    /// </summary>
    public static class Constants
    {
        #region Logging Constants

        public static int InContextURLViewerLoggingEventId { get { return 1012; } }

        #endregion

        /// <summary>
        /// The Resource Name value
        /// </summary>
        public static string ResourceName { get { return "Dorveren.InContextURLViewer"; } }

        /// <summary>
        /// This setting and the internet connectivity setting below must both pass
        /// CheckInfrastructureProperty, or the web part shows a disabled message instead of the
        /// viewer.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled { get { return "Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled"; } }

        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled { get { return "Dorveren_Infrastructure_Internet_Connectivity_Enabled"; } }
    }
}

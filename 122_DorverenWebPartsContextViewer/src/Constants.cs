namespace Dorveren.WebParts.ContextViewer
{
    public static class Constants
    {
		/// <summary>
		/// Error or Event Id number for the Logger class
		/// </summary>
		public static int ContextViewerLoggingEventId { get { return 1001; } }

		/// <summary>
		/// Default Resource file name
		/// </summary>
		public static string ResourceName { get { return "Dorveren.ContextViewer"; } }
        /// <summary>
        /// The property name doubles as the infrastructure key string, so the feature receiver and
        /// the web part look up the same setting and must stay in step.
        /// </summary>
        public static string Dorveren_Infrastructure_WebPart_ContextViewer_Enabled { get { return "Dorveren_Infrastructure_WebPart_ContextViewer_Enabled"; } }
    }
}

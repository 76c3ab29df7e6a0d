using System;

namespace Dorveren.WebParts.ContentAssistant.Classes.Core
{
    /// <summary>
    /// Provides logger functionality
    /// </summary>
    public class ContentLogger
    {
        /// <summary>
        /// Indicates that a trace is to be generated for the developer.
        /// </summary>
        /// <param name="logMessage">Trace message to the developer.</param>
        public static void TraceToDeveloper(string logMessage)
        {
            // Traces go to the shared CompanyOn logging area at Medium severity, under the general
            // Content Assistant event id.
            Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(logMessage, ContentConstants.ContentAssistantLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
        }

        /// <summary>
        /// Indicates that a trace is to be generated for the developer for file overwrite purpose.
        /// </summary>
        /// <param name="logMessage">Trace message to the developer.</param>
        public static void TraceToDeveloperAboutFileOverwrite(string logMessage)
        {
            // Same area and severity as TraceToDeveloper, but uses the overwrite event id so these
            // entries can be told apart.
            Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(logMessage, ContentConstants.ContentAssistantFileOverwriteLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
        }

        /// <summary>
        /// Indicates that a trace is to be generated for the developer.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">The additional message.</param>
        public static void TraceToDeveloper(Exception exception, string additionalMessage)
        {
            // The exception overload uses the same event id, severity and area as the plain
            // message trace.
            Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(exception, additionalMessage, ContentConstants.ContentAssistantLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
        }

        /// <summary>
        /// Indicates that a message is to be generated for the system administrator.
        /// </summary>
        /// <param name="message">Message to the system administrator.</param>
        public static void LogToOperations(string message)
        {
            // Plain operations messages are written at Verbose severity, so they may not appear
            // under a stricter event log level.
            Dorveren.CompanyOn.Core.Logger.LogToOperations(message, ContentConstants.ContentAssistantLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Verbose, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
        }

        /// <summary>
        /// Indicates that an error has occurred to be reported to the system administrator and also writes a log message to the developer tracing area.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">The additional message.</param>
        public static void LogToOperations(Exception exception, string additionalMessage)
        {
            // Exceptions sent to operations are raised to Error severity, unlike the Verbose
            // string overload.
            Dorveren.CompanyOn.Core.Logger.LogToOperations(exception, additionalMessage, ContentConstants.ContentAssistantLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
        }
    }
}

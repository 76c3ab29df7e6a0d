using System;
using System.Collections.Generic;
using Microsoft.Practices.SharePoint.Common.Configuration;
using Microsoft.Practices.SharePoint.Common.Logging;
using Microsoft.Practices.SharePoint.Common.ServiceLocation;
using Microsoft.SharePoint.Administration;


namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Static facade over the ILogger that the SharePoint service locator resolves. Every
    /// LogToOperations and TraceToDeveloper overload swallows its own exceptions, so a logging call
    /// never breaks the caller's flow. The diagnostics-area methods are different: they can throw.
    /// </summary>
    public class Logger
    {
        #region LogToOperations
        /// <summary>
        /// Logs the specific message to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="message">The message to be logged.</param>        
        public static void LogToOperations(string message)
        {
            // Declared outside the try so the catch can tell a failed lookup (still null) from a
            // failed write (resolved logger).
            ILogger loggerService = null;
            try
            {
                // Resolving the logger can fail, for example when the locator cannot be built in
                // this context. That failure lands in the catch below with loggerService still
                // null.
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(message);
            }
            catch (Exception ex)
            {
                // Tracing the failure can itself throw. This inner try keeps that second exception
                // from leaving the method.
                try
                {
                    // Null means the logger was never resolved, so the original failure is dropped
                    // with no record anywhere.
                    if (loggerService != null)
                    {
                        // Falls back to the developer trace with the exception raised by the
                        // operations write. The message being logged is not included, only the
                        // failure.
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        /// <summary>
        /// Logs the exception to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        public static void LogToOperations(Exception exception)
        {
            // Kept outside the try so the catch can use the resolved logger if there is one.
            ILogger loggerService = null;
            try
            {
                // If resolution throws here, loggerService stays null and the failure goes
                // unrecorded.
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(exception);
            }
            catch (Exception ex)
            {
                // Guards against the fallback trace throwing as well, so this method never throws.
                try
                {
                    // Only a resolved logger can record the failure. A failed lookup is dropped
                    // without trace.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the exception by all means.
                }
            }
        }
        #endregion

        #region LogToOperations (Severity)
        /// <summary>
        /// Logs the specific message to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="severity">The <see cref="EventSeverity"/> value</param>
        public static void LogToOperations(string message, EventSeverity severity)
        {
            // Same pattern as the other overloads: declared here so the catch can see whether
            // resolution got as far as a logger.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(message, severity);
            }
            catch (Exception ex)
            {
                // The fallback write is wrapped too, so nothing escapes to the caller.
                try
                {
                    // Null here means the locator call failed and there is nowhere to record it.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }
        #endregion

        #region LogToOperations (EventId)
        /// <summary>
        /// Logs the specific message to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        public static void LogToOperations(string message, int eventId)
        {
            // Visible to the catch so a write failure can still be traced through the same logger.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(message, eventId);
            }
            catch (Exception ex)
            {
                // A failing fallback trace is swallowed as well.
                try
                {
                    // Skipped when the logger itself could not be resolved.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        /// <summary>
        /// Logs the exception to operations log using additionalMessage.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">Additional message.</param>
        public static void LogToOperations(Exception exception, string additionalMessage)
        {
            // Declared outside the try for use by the fallback in the catch.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(exception, additionalMessage);
            }
            catch (Exception ex)
            {
                // The second-level failure is swallowed so logging never breaks the caller.
                try
                {
                    // With no resolved logger, the original exception is lost.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        #endregion

        #region LogToOperations (Category)
        /// <summary>
        /// Logs the specific message to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void LogToOperations(string message, string category)
        {
            // Declared outside the try for the catch's fallback trace.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                // The category string is passed through unchanged. Whether an unregistered
                // category is accepted depends on the logger, and any exception it raises is
                // handled below.
                loggerService.LogToOperations(message, category);
            }
            catch (Exception ex)
            {
                // The fallback is guarded so nothing propagates.
                try
                {
                    // Nothing can be recorded if resolution failed.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        #endregion

        #region LogToOperations (Severity, EventId)
        /// <summary>
        /// Logs the specific message to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="EventSeverity"/> value</param>
        public static void LogToOperations(string message, int eventId, EventSeverity severity)
        {
            // Declared outside the try so the catch can reuse the resolved logger.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(message, eventId, severity);
            }
            catch (Exception ex)
            {
                // Any exception from the fallback trace is swallowed.
                try
                {
                    // Null when the locator call failed.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        /// <summary>
        /// Logs the specific message to operations log.
        /// In the case of an error while logging, the error is written to event log. 
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void LogToOperations(string message, int eventId, string category)
        {
            // Kept visible to the catch for the fallback trace.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(message, eventId, category);
            }
            catch (Exception ex)
            {
                // Guards the fallback so this overload never throws.
                try
                {
                    // A failed lookup leaves nothing to write with.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        #endregion

        #region LogToOperations (Severity, EventId, Category)
        /// <summary>
        /// Logs the exception to operations log using additionalMessage and eventId.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">Additional message.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        public static void LogToOperations(Exception exception, string additionalMessage, int eventId)
        {
            // Declared outside the try for the fallback in the catch.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(exception, additionalMessage, eventId);
            }
            catch (Exception ex)
            {
                // Swallows failures of the fallback trace.
                try
                {
                    // Only a resolved logger can record the write failure.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        /// <summary>
        /// Writes the message along with the severity and category name to trace logs.
        /// In the case of an error while logging, the error is written to event log.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="EventSeverity"/> value</param>
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void LogToOperations(string message, int eventId, EventSeverity severity, string category)
        {
            // Declared before the try so the catch can fall back through the same logger.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(message, eventId, severity, category);
            }
            catch (Exception ex)
            {
                // A second failure while tracing is swallowed.
                try
                {
                    // Null means resolution failed and the failure goes unrecorded.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        /// <summary>
        /// Writes the exception along with the severity and category name to trace logs.
        /// In the case of an error while logging, the error is written to event log.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="EventSeverity"/> value</param>
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void LogToOperations(Exception exception, int eventId, EventSeverity severity, string category)
        {
            // Visible to the catch for the fallback trace.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(exception, eventId, severity, category);
            }
            catch (Exception ex)
            {
                // Protects the caller from an exception in the fallback write.
                try
                {
                    // Skipped when the logger was never obtained.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }

        /// <summary>
        /// Logs the exception to operations log using additional message,evenId and severity.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">Additional message.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="EventSeverity"/> value</param>
        /// <param name="category">The category that your exception is being logged under.</param>
        public static void LogToOperations(Exception exception, string additionalMessage, int eventId, EventSeverity severity, string category)
        {
            // Declared outside the try for the fallback in the catch.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.LogToOperations(exception, additionalMessage, eventId, severity, category);
            }
            catch (Exception ex)
            {
                // The fallback trace is guarded so nothing escapes.
                try
                {
                    // No logger means no record of the failure.
                    if (loggerService != null)
                    {
                        loggerService.TraceToDeveloper(ex, "Exception while writing to event log");
                    }
                }
                catch (Exception)
                {
                    // We don't want to throw an exception here because we don't want to break
                    // the flow. We just want to make sure that we can log the message by all means.
                }
            }
        }
        #endregion

        #region TraceToDeveloper
        /// <summary>
        /// Logs the specific message for a developer.
        /// </summary>
        /// <param name="message">The message to be logged.</param>        
        public static void TraceToDeveloper(string message)
        {
            // Developer-trace overloads have no fallback: any failure, including resolving the
            // logger, is swallowed silently.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(message);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the message by all means.
            }
        }

        /// <summary>
        /// Logs the exception for a developer.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        public static void TraceToDeveloper(Exception exception)
        {
            // A failure here is swallowed with no record, since the trace log is itself the
            // target.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(exception);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the exception by all means.
            }
        }

        /// <summary>
        /// Logs the exception for a developer.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">Any additional message associated with the exception.</param>
        public static void TraceToDeveloper(Exception exception, string additionalMessage)
        {
            // Failures are dropped silently, with no fallback.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(exception, additionalMessage);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the exception by all means.
            }
        }
        #endregion

        #region TraceToDeveloper (Severity)
        /// <summary>
        /// Logs the specific message for a developer.
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="severity">A <see cref="TraceSeverity"/> value.</param>
        public static void TraceToDeveloper(string message, TraceSeverity severity)
        {
            // Any exception from lookup or write is swallowed.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(message, severity);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the message by all means.
            }
        }
        #endregion

        #region TraceToDeveloper (EventId)
        /// <summary>
        /// Logs the specific message for a developer.
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        public static void TraceToDeveloper(string message, int eventId)
        {
            // Failures are swallowed; the event id is passed through unchecked.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(message, eventId);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the message by all means.
            }
        }

        /// <summary>
        /// Logs the specific message for a developer.
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void TraceToDeveloper(string message, string category)
        {
            // Failures, including one caused by an unknown category, are swallowed.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(message, category);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the message by all means.
            }
        }

        /// <summary>
        /// Logs the specific message for a developer.
        /// </summary>
        /// <param name="message">The message to be logged.</param>  
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void TraceToDeveloper(string message, int eventId, string category)
        {
            // Any failure here is swallowed silently.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(message, eventId, category);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the message by all means.
            }
        }

        /// <summary>
        /// Logs the exception for a developer.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">Any additional message associated with the exception.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        public static void TraceToDeveloper(Exception exception, string additionalMessage, int eventId)
        {
            // Failures are dropped without record.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(exception, additionalMessage, eventId);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the exception by all means.
            }
        }
        #endregion

        #region TraceToDeveloper (Severity, EventId, Category)

        /// <summary>
        /// Logs the specific message for a developer.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="TraceSeverity"/> value</param>
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void TraceToDeveloper(string message, int eventId, TraceSeverity severity, string category)
        {
            // Any exception from lookup or write is swallowed.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(message, eventId, severity, category);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the message by all means.
            }
        }

        /// <summary>
        /// Logs the exception for a developer.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="TraceSeverity"/> value</param>
        /// <param name="category">Tags a message written to the trace log in the SharePoint Central Administration website with text.</param>
        public static void TraceToDeveloper(Exception exception, int eventId, TraceSeverity severity, string category)
        {
            // Failures are swallowed; nothing reaches the caller.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(exception, eventId, severity, category);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the exception by all means.
            }
        }

        /// <summary>
        /// Logs the exception for a developer.
        /// </summary>
        /// <param name="exception">The exception to be logged.</param>
        /// <param name="additionalMessage">Any additional message associated with the exception.</param>
        /// <param name="eventId">The client-supplied event identifier. All events that should be displayed to the end-user, should have IDs greater than 1000</param>
        /// <param name="severity">The <see cref="TraceSeverity"/> value</param>
        /// <param name="category">The category that your exception is being logged under.</param>
        public static void TraceToDeveloper(Exception exception, string additionalMessage,
            int eventId, TraceSeverity severity, string category)
        {
            // Failures are dropped silently.
            ILogger loggerService = null;
            try
            {
                loggerService = SharePointServiceLocator.GetCurrent().GetInstance<ILogger>();
                loggerService.TraceToDeveloper(exception, additionalMessage, eventId, severity, category);
            }
            catch (Exception ex)
            {
                // We don't want to throw an exception here because we don't want to break
                // the flow. We just want to make sure that we can log the exception by all means.
            }
        }

        #endregion

        /// <summary>
        /// Adds the diagnostic areas with the categories at root level.
        /// </summary>
        /// <param name="diagnosticsAreas">The diagnostics areas along with the categories.</param>
        public static void AddDiagnosticsAreas(DiagnosticsAreaCollection diagnosticsAreas)
        {         
            // This method has no try/catch. Locator, indexer and save exceptions all propagate to
            // the caller, unlike the logging overloads. AddDiagnosticsArea wraps it for that
            // reason.
            IConfigManager configManager = SharePointServiceLocator.GetCurrent().GetInstance<IConfigManager>();
            // Bound to the config manager, so name lookups read the stored configuration and
            // SaveConfiguration writes it back. The argument collection only supplies the wanted
            // areas and categories.
            DiagnosticsAreaCollection collection = new DiagnosticsAreaCollection(configManager);
            // Areas that are null or have an empty name are skipped without a message.
            foreach (DiagnosticsArea diagnosticsAreaData in diagnosticsAreas)
            {
                if (diagnosticsAreaData != null && !string.IsNullOrEmpty(diagnosticsAreaData.Name))
                {
                    TraceToDeveloper("Processing the request to add the diagnostic are - " + diagnosticsAreaData.Name);

                    // The indexer yields null for a name that is not stored. Only then is the
                    // whole incoming area added.
                    DiagnosticsArea diagnosticsArea = collection[diagnosticsAreaData.Name];
                    if (diagnosticsArea == null)
                    {
                        TraceToDeveloper("Diagnostic Area with name - " + diagnosticsAreaData.Name + " - already exists. Skipping the creation of the Diagnostic Area to creation of Categories in the area.");
                        collection.Add(diagnosticsAreaData);
                        TraceToDeveloper("Diagnostic Area with name - " + diagnosticsAreaData.Name + " - was successfully added.");
                        TraceToDeveloper("Saving the Diagnostics changes after adding the Diagnostics Area -" + diagnosticsAreaData.Name +".");
                        // Save the configuration.
                        collection.SaveConfiguration();
                        TraceToDeveloper("Successfully saved the Diagnostics changes after adding the Diagnostics Area -" + diagnosticsAreaData.Name + ".");
                    }

                    // lets grab the diagnostics area again. Just in case if creation failed.
                    diagnosticsArea = collection[diagnosticsAreaData.Name];
                    if (diagnosticsArea == null)
                    {
                        LogToOperations("The Diagnostic Area - " + diagnosticsAreaData.Name + " - was not added. Continuing without it",
                            EventSeverity.Error);
                        // An area that could not be found after the add is skipped; the remaining
                        // areas are still processed.
                        continue;
                    }

                    // Categories come from the caller's area but are added to the stored area.
                    // Existing ones are left untouched, so repeated calls are idempotent for
                    // names.
                    foreach (DiagnosticsCategory diagnosticsCategoryData in diagnosticsAreaData.DiagnosticsCategories)
                    {
                        if (diagnosticsCategoryData != null && !string.IsNullOrEmpty(diagnosticsCategoryData.Name))
                        {
                            TraceToDeveloper("Checking for the existence of diagnostics category - " + diagnosticsCategoryData.Name +
                                            " - in diagnostics area - " + diagnosticsAreaData.Name + " - before adding the category");

                            DiagnosticsCategory diagnosticsCategory = diagnosticsArea.DiagnosticsCategories[diagnosticsCategoryData.Name];
                            if (diagnosticsCategory == null)
                            {
                                TraceToDeveloper("The diagnostics category with name - " + diagnosticsCategoryData.Name + " - does not exist in diagnostics area - " + diagnosticsAreaData.Name + ". Creating the new category");
                                // Categories are only added, never updated. A changed default
                                // severity for an existing name is not applied.
                                diagnosticsArea.DiagnosticsCategories.Add(diagnosticsCategoryData);
                                // Saved after each category, so partial progress survives a later
                                // failure.
                                collection.SaveConfiguration();
                                TraceToDeveloper("Successfully added the diagnostics category with name - " + diagnosticsCategoryData.Name + " - to the diagnostics area - " + diagnosticsAreaData.Name + ".");
                            }
                            else
                            {
                                TraceToDeveloper("Diagnostics category with name - " + diagnosticsCategoryData.Name + " - alreasy exists in diagnostics area - " + diagnosticsAreaData.Name + ". Skipping to the next category.");
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Adds the diagnostics area along with the categories passed as arguments.
        /// </summary>
        /// <param name="diagnosticsAreaName">The diagnostics area name.</param>
        /// <param name="diagnosticsCategories">List of diagnostics category names.</param>
        public static void AddDiagnosticsArea(string diagnosticsAreaName, List<string> diagnosticsCategories,
            EventSeverity defaultEventSeverity = EventSeverity.Error, TraceSeverity defaultTraceSeverity = TraceSeverity.Medium)
        {
            // A null or empty area name is logged as an error and the method returns without
            // touching configuration.
            if (string.IsNullOrEmpty(diagnosticsAreaName))
            {
                // Event id 0 is used for these internal messages.
                LogToOperations("Diagnostic Area name cannot be null for creation of Diagnostic Area. Skipping the creation of Diagnostic Area.", 0,
                    Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                return;
            }

            try
            {
                // Built without a config manager. It only carries the single area into
                // AddDiagnosticsAreas, which reads and saves through its own configured
                // collection.
                DiagnosticsAreaCollection diagnosticsAreaCollection = new DiagnosticsAreaCollection();
                DiagnosticsArea diagnosticsArea = new DiagnosticsArea(diagnosticsAreaName);
                // A null or empty list still registers the area, just with no categories.
                if (diagnosticsCategories != null && diagnosticsCategories.Count > 0)
                {
                    foreach (string diagnosticsCategoryName in diagnosticsCategories)
                    {
                        // Empty names are skipped so they never reach the stored area.
                        if (!string.IsNullOrEmpty(diagnosticsCategoryName))
                        {
                            // Every category gets the same default severities, Error and Medium
                            // unless the caller overrides them.
                            diagnosticsArea.DiagnosticsCategories.Add(new DiagnosticsCategory(diagnosticsCategoryName,
                                defaultEventSeverity, defaultTraceSeverity));
                        }
                    }
                }
                diagnosticsAreaCollection.Add(diagnosticsArea);
                AddDiagnosticsAreas(diagnosticsAreaCollection);
            }
            catch (Exception ex)
            {
                // Catches whatever AddDiagnosticsAreas throws, so this method never propagates
                // failures. The area name is included to identify the attempt.
                Logger.LogToOperations(ex, "Exception while creating the diagnostic area with name - " + diagnosticsAreaName + ".", 0,
                    Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Removes the diagnostic area along with the categories passed as arguments.
        /// </summary>
        /// <param name="diagnosticAreaName">The diagnostics area name.</param>
        /// <param name="diagnosticCategoryNames">List of diagnostics category names.</param>
        public static void RemoveDiagnosticCategoriesFromArea(string diagnosticAreaName, List<string> diagnosticCategoryNames)
        {
            try
            {
                // Inside the try so even the guard's trace cannot escape. An empty list means
                // nothing to remove.
                if (string.IsNullOrEmpty(diagnosticAreaName) || diagnosticCategoryNames == null || diagnosticCategoryNames.Count <= 0)
                {
                    TraceToDeveloper("Diagnostic Area name cannot be null, Diagnostic category names cannot be empty. Skipping the Removal of diagnostic categories.", TraceSeverity.Medium);
                    return;
                }

                IConfigManager configManager = SharePointServiceLocator.GetCurrent().GetInstance<IConfigManager>();
                DiagnosticsAreaCollection collection = new DiagnosticsAreaCollection(configManager);
                DiagnosticsArea diagnosticsArea = collection[diagnosticAreaName];
                // A missing area or one with no categories ends the call early without any change.
                if (diagnosticsArea == null || diagnosticsArea.DiagnosticsCategories == null || diagnosticsArea.DiagnosticsCategories.Count <= 0)
                {
                    TraceToDeveloper("The Diagnostic Area - " + diagnosticAreaName + " - was not available. Skipping the Removal of diagnostic categories", TraceSeverity.Medium);
                    return;
                }

                foreach (string diagnosticCategoryName in diagnosticCategoryNames)
                {
                    // Per-category try: a failure on one name is traced and the loop continues
                    // with the next.
                    try
                    {
                        if (string.IsNullOrEmpty(diagnosticCategoryName))
                        {
                            continue;
                        }

                        TraceToDeveloper("Checking for the existence of diagnostics category - " + diagnosticCategoryName + " - in diagnostics area - " + diagnosticAreaName + " - before removing the category");

                        // The indexer yields null for an unknown name, which is treated as already
                        // removed.
                        DiagnosticsCategory diagnosticsCategory = diagnosticsArea.DiagnosticsCategories[diagnosticCategoryName];
                        if (diagnosticsCategory == null)
                        {
                            TraceToDeveloper("The diagnostics category with name - " + diagnosticCategoryName + " - does not exist in diagnostics area - " + diagnosticAreaName + ". As a result, there is no need to remove it from the diagnostic area.");
                            continue;
                        }

                        TraceToDeveloper("Diagnostics category with name - " + diagnosticCategoryName +
                            " - alreasy exists in diagnostics area - " + diagnosticAreaName + ". Removing the category.");
                        diagnosticsArea.DiagnosticsCategories.Remove(diagnosticsCategory);
                        // Saved after each removal, so earlier removals persist even if a later
                        // one fails.
                        collection.SaveConfiguration();
                        TraceToDeveloper("Diagnostics category with name - " + diagnosticCategoryName +
                            " - in diagnostics area - " + diagnosticAreaName + " - has been removed successfully.");
                    }
                    catch (Exception ex)
                    {
                        TraceToDeveloper("Exception while removing the diagnostic category - " + diagnosticCategoryName +
                            " - from the diagnostic area - " + diagnosticAreaName + ". Exception message is - " + ex.Message + ". Continuing with removal of the next category.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer catch for locator and lookup failures; only the message text is traced,
                // not the stack.
                TraceToDeveloper("Exception while removing the diagnostic category - " + ex.Message);
            }
        }
    }        
}

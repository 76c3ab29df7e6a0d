// Stand-in for the patterns & practices SharePoint Guidance library (Microsoft.Practices.SharePoint.Common,
// namespace Logging): a logger that writes the operations log and the developer trace to LOGS/ULS.log under
// the SharePoint root (here the folder of the running program), and the diagnostics areas and categories
// that the farm configuration keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Practices.SharePoint.Common.Configuration;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;

namespace Microsoft.Practices.SharePoint.Common.Logging
{
    public interface ILogger
    {
        void LogToOperations(string message);
        void LogToOperations(Exception exception);
        void LogToOperations(string message, EventSeverity severity);
        void LogToOperations(string message, int eventId);
        void LogToOperations(string message, string category);
        void LogToOperations(Exception exception, string additionalMessage);
        void LogToOperations(string message, int eventId, EventSeverity severity);
        void LogToOperations(string message, int eventId, string category);
        void LogToOperations(Exception exception, string additionalMessage, int eventId);
        void LogToOperations(string message, int eventId, EventSeverity severity, string category);
        void LogToOperations(Exception exception, int eventId, EventSeverity severity, string category);
        void LogToOperations(Exception exception, string additionalMessage, int eventId, EventSeverity severity, string category);
        void TraceToDeveloper(string message);
        void TraceToDeveloper(Exception exception);
        void TraceToDeveloper(string message, TraceSeverity severity);
        void TraceToDeveloper(string message, int eventId);
        void TraceToDeveloper(string message, string category);
        void TraceToDeveloper(Exception exception, string additionalMessage);
        void TraceToDeveloper(string message, int eventId, string category);
        void TraceToDeveloper(Exception exception, string additionalMessage, int eventId);
        void TraceToDeveloper(string message, int eventId, TraceSeverity severity, string category);
        void TraceToDeveloper(Exception exception, int eventId, TraceSeverity severity, string category);
        void TraceToDeveloper(Exception exception, string additionalMessage, int eventId, TraceSeverity severity, string category);
    }

    public class SharePointLogger : ILogger
    {
        private const string DefaultCategory = "SharePoint Guidance/General";
        private static readonly object fileLock = new object();

        /// <summary>
        /// SharePoint writes its ULS trace to files in the same LOGS folder, each named by server
        /// and time. This stub always appends to one ULS.log file.
        /// </summary>
        private static string LogPath => SPUtility.GetGenericSetupPath(Path.Combine("LOGS", "ULS.log"));

        /// <summary>
        /// Operations entries and developer traces both end up here as one tab-separated line.
        /// SharePoint Guidance's logger sends them to the ULS trace service instead, and sends
        /// operations entries to the Windows event log as well; this stub reaches neither.
        /// </summary>
        private static void Write(string kind, string category, string level, int eventId, string message)
        {
            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), kind,
                                      category ?? DefaultCategory, level, eventId.ToString(CultureInfo.InvariantCulture), message.Replace(Environment.NewLine, " "));
            lock (fileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                File.AppendAllText(LogPath, line + Environment.NewLine);
            }
        }

        private static string Text(Exception exception, string additionalMessage)
        {
            return (additionalMessage == null ? "" : additionalMessage + " ") + exception;
        }

        public void LogToOperations(string message) => LogToOperations(message, 0, EventSeverity.Error, null);
        public void LogToOperations(Exception exception) => LogToOperations(exception, null, 0, EventSeverity.Error, null);
        public void LogToOperations(string message, EventSeverity severity) => LogToOperations(message, 0, severity, null);
        public void LogToOperations(string message, int eventId) => LogToOperations(message, eventId, EventSeverity.Error, null);
        public void LogToOperations(string message, string category) => LogToOperations(message, 0, EventSeverity.Error, category);
        public void LogToOperations(Exception exception, string additionalMessage) => LogToOperations(exception, additionalMessage, 0, EventSeverity.Error, null);
        public void LogToOperations(string message, int eventId, EventSeverity severity) => LogToOperations(message, eventId, severity, null);
        public void LogToOperations(string message, int eventId, string category) => LogToOperations(message, eventId, EventSeverity.Error, category);
        public void LogToOperations(Exception exception, string additionalMessage, int eventId) => LogToOperations(exception, additionalMessage, eventId, EventSeverity.Error, null);
        public void LogToOperations(string message, int eventId, EventSeverity severity, string category) => Write("Event", category, severity.ToString(), eventId, message);
        public void LogToOperations(Exception exception, int eventId, EventSeverity severity, string category) => LogToOperations(exception, null, eventId, severity, category);
        public void LogToOperations(Exception exception, string additionalMessage, int eventId, EventSeverity severity, string category) => Write("Event", category, severity.ToString(), eventId, Text(exception, additionalMessage));

        public void TraceToDeveloper(string message) => TraceToDeveloper(message, 0, TraceSeverity.Medium, null);
        public void TraceToDeveloper(Exception exception) => TraceToDeveloper(exception, null, 0, TraceSeverity.Unexpected, null);
        public void TraceToDeveloper(string message, TraceSeverity severity) => TraceToDeveloper(message, 0, severity, null);
        public void TraceToDeveloper(string message, int eventId) => TraceToDeveloper(message, eventId, TraceSeverity.Medium, null);
        public void TraceToDeveloper(string message, string category) => TraceToDeveloper(message, 0, TraceSeverity.Medium, category);
        public void TraceToDeveloper(Exception exception, string additionalMessage) => TraceToDeveloper(exception, additionalMessage, 0, TraceSeverity.Unexpected, null);
        public void TraceToDeveloper(string message, int eventId, string category) => TraceToDeveloper(message, eventId, TraceSeverity.Medium, category);
        public void TraceToDeveloper(Exception exception, string additionalMessage, int eventId) => TraceToDeveloper(exception, additionalMessage, eventId, TraceSeverity.Unexpected, null);
        public void TraceToDeveloper(string message, int eventId, TraceSeverity severity, string category) => Write("Trace", category, severity.ToString(), eventId, message);
        public void TraceToDeveloper(Exception exception, int eventId, TraceSeverity severity, string category) => TraceToDeveloper(exception, null, eventId, severity, category);
        public void TraceToDeveloper(Exception exception, string additionalMessage, int eventId, TraceSeverity severity, string category) => Write("Trace", category, severity.ToString(), eventId, Text(exception, additionalMessage));
    }

    public class DiagnosticsCategory
    {
        public DiagnosticsCategory(string name, EventSeverity eventSeverity, TraceSeverity traceSeverity)
        {
            Name = name;
            EventSeverity = eventSeverity;
            TraceSeverity = traceSeverity;
        }

        public string Name { get; private set; }
        public EventSeverity EventSeverity { get; set; }
        public TraceSeverity TraceSeverity { get; set; }
    }

    public class DiagnosticsCategoryCollection : IEnumerable<DiagnosticsCategory>
    {
        private readonly List<DiagnosticsCategory> categories = new List<DiagnosticsCategory>();

        public int Count => categories.Count;

        /// <summary>The category of that name, or null.</summary>
        public DiagnosticsCategory this[string name] => categories.FirstOrDefault(c => c.Name == name);

        public void Add(DiagnosticsCategory category)
        {
            categories.Add(category);
        }

        public bool Remove(DiagnosticsCategory category)
        {
            return categories.Remove(category);
        }

        public IEnumerator<DiagnosticsCategory> GetEnumerator() => categories.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DiagnosticsArea
    {
        public DiagnosticsArea(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public DiagnosticsCategoryCollection DiagnosticsCategories { get; } = new DiagnosticsCategoryCollection();
    }

    public class DiagnosticsAreaCollection : IEnumerable<DiagnosticsArea>
    {
        private const string ConfigKey = "DiagnosticsAreas";
        private readonly List<DiagnosticsArea> areas;
        private readonly IConfigManager configManager;

        /// <summary>A collection of its own, not bound to the stored configuration.</summary>
        public DiagnosticsAreaCollection()
        {
            areas = new List<DiagnosticsArea>();
        }

        /// <summary>The areas that the configuration keeps; SaveConfiguration writes them back.</summary>
        public DiagnosticsAreaCollection(IConfigManager configManager)
        {
            this.configManager = configManager;
            areas = configManager.GetFromPropertyBag<List<DiagnosticsArea>>(ConfigKey) ?? new List<DiagnosticsArea>();
        }

        public int Count => areas.Count;

        /// <summary>The area of that name, or null.</summary>
        public DiagnosticsArea this[string name] => areas.FirstOrDefault(a => a.Name == name);

        public void Add(DiagnosticsArea area)
        {
            areas.Add(area);
        }

        public void SaveConfiguration()
        {
            if (configManager == null)
            {
                throw new InvalidOperationException("This collection was not read from a configuration.");
            }
            configManager.SetInPropertyBag(ConfigKey, areas);
        }

        public IEnumerator<DiagnosticsArea> GetEnumerator() => areas.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

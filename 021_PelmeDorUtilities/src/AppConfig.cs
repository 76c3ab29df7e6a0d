/*
 * Rewrites an application's .exe.config file in place for a target database and log folder. It
 * points the "IxvaVia" connection string at the given server and database, moves the log4net file
 * appender and two Enterprise Library trace listeners into logFilePath, then saves. All edits go
 * to one Configuration object opened from the mapped file, so nothing reaches disk unless every
 * step before Save succeeds.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace PelmeDor.Utilities
{
    public class AppConfig
    {
        /// <summary>
        /// Returns false instead of throwing; the failure goes to the event log under the
        /// "WeldaRex" source, so that source must already exist.
        /// </summary>
        public bool Update(string configFile, string dbServer, string dbName, string logFilePath)
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(configFile);
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                // Mapping the given path makes configFile itself the file that is read and later
                // saved.
                map.ExeConfigFilename = configFile;

                config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

                string config_db = string.Empty;
                // db connection changes
                config_db = "Database=" + dbName + ";Server=" + dbServer + ";Integrated Security=True;";

                ConnectionStringsSection connectionStrings =
                   (ConnectionStringsSection)config.GetSection("connectionStrings");

                // Adds the entry when missing and overwrites it when present, so running this
                // twice leaves a single "IxvaVia" entry.
                if (connectionStrings.ConnectionStrings["IxvaVia"] == null)
                {
                    ConnectionStringSettings newsettings = new ConnectionStringSettings("IxvaVia", config_db, "System.Data.SqlClient");
                    connectionStrings.ConnectionStrings.Add(newsettings);
                }
                else
                    connectionStrings.ConnectionStrings["IxvaVia"].ConnectionString = config_db;


                // log4net changes (log file path)

                DefaultSection log4netSettings =
                   (DefaultSection)config.GetSection("log4net");

                string rawXML = log4netSettings.SectionInformation.GetRawXml();
                XmlDocument doc = new XmlDocument();
                // The log4net section is edited as raw XML. A missing section, or a missing
                // appender/file node, raises an exception here or just below, so Update returns
                // false without saving.
                doc.LoadXml(rawXML);

                XmlNode fileNode = doc.SelectSingleNode("log4net/appender/file");
                fileNode.Attributes["value"].Value = Path.Combine(logFilePath, "QuartzServer.log");

                // Writing the edited XML back is what stores the change, since the XmlDocument was
                // built from a separate string.
                log4netSettings.SectionInformation.SetRawXml(doc.OuterXml);


                // logging configuration (log file path)

                LoggingSettings appsetting = (LoggingSettings)config.GetSection("loggingConfiguration");

                // The loggingConfiguration section is optional; without it only the connection
                // string and the log4net path change.
                if (appsetting != null)
                {
                    FlatFileTraceListenerData flatFileTraceListenerData = (FlatFileTraceListenerData)appsetting.TraceListeners.Get("Flat File Trace Listener");
                    flatFileTraceListenerData.FileName = Path.Combine(logFilePath, "QuartzServerTrace.log");

                    RollingFlatFileTraceListenerData rollingFlatFileTraceListenerData = (RollingFlatFileTraceListenerData)appsetting.TraceListeners.Get("Social Log Events");
                    rollingFlatFileTraceListenerData.FileName = Path.Combine(logFilePath, "QuartzServerLog.log");
                }

                // Modified mode writes back only the settings changed above.
                config.Save(ConfigurationSaveMode.Modified);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("WeldaRex", ex.Message + ex.StackTrace);
                return false;
            }
        }
    }
}

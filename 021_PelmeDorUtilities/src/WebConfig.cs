/*
 * Edits the web.config of an IIS site, opened by site name at its root path, and reads a value
 * back from it. UpdateWebConfig sets the "IxvaVia" connection string, renames the trace log files
 * per site and switches the "Trace" source off. It then applies a site-specific change: for
 * "WeldaRexIntService" it picks the REST endpoint's binding from the protocol, and for any other
 * site it swaps the SessionAuthenticationModule type. GetWebConfigValue parses the database or
 * server back out of the "WeldaRex" site's connection string, and errors in either method go to
 * the event log rather than being returned.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Web.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using System.ServiceModel.Configuration;
namespace PelmeDor.Utilities
{
    public class WebConfig
    {
        public void UpdateWebConfig(string logFilePath, string userDataPath, string dbName, string dbServer, string site, string protocol)
        {
            try
            {
                // Opens the configuration at the root virtual path of the IIS site named by site.
                Configuration config = WebConfigurationManager.OpenWebConfiguration("/", site);
                ConnectionStringsSection connectionStrings =
                    (ConnectionStringsSection)config.GetSection("connectionStrings");
                string config_db = string.Empty;
                // db connection changes
                config_db = "Database=" + dbName + ";Server=" + dbServer + ";Integrated Security=True;";

                // Same add-or-overwrite rule as AppConfig: repeated runs leave one "IxvaVia"
                // entry.
                if (connectionStrings.ConnectionStrings["IxvaVia"] == null)
                {
                    ConnectionStringSettings newsettings = new ConnectionStringSettings("IxvaVia", config_db, "System.Data.SqlClient");
                    connectionStrings.ConnectionStrings.Add(newsettings);
                }
                else
                    connectionStrings.ConnectionStrings["IxvaVia"].ConnectionString = config_db;

                // logging configuration (log file path)

                LoggingSettings appsetting = (LoggingSettings)config.GetSection("loggingConfiguration");

                if (appsetting != null)
                {
                    FlatFileTraceListenerData flatFileTraceListenerData = (FlatFileTraceListenerData)appsetting.TraceListeners.Get("Flat File Trace Listener");
                    // File names depend on the site: logFilePath "D:\Logs" gives
                    // D:\Logs\SocialSpaceSvcTrace.log for "WeldaRexIntService" and
                    // D:\Logs\trace.log for any other site.
                    if (site.Equals("WeldaRexIntService"))
                        flatFileTraceListenerData.FileName = Path.Combine(logFilePath, "SocialSpaceSvcTrace.log");
                    else
                        flatFileTraceListenerData.FileName = Path.Combine(logFilePath, "trace.log");

                    RollingFlatFileTraceListenerData rollingFlatFileTraceListenerData = (RollingFlatFileTraceListenerData)appsetting.TraceListeners.Get("Social Log Events");
                    if (site.Equals("WeldaRexIntService"))
                        rollingFlatFileTraceListenerData.FileName = Path.Combine(logFilePath, "SocialSpaceSvcLog.log");
                    else
                        rollingFlatFileTraceListenerData.FileName = Path.Combine(logFilePath, "SocialLog.log");

                    // Only the first source named "Trace" is switched off; other sources keep
                    // their levels.
                    foreach (TraceSourceData source in appsetting.TraceSources)
                    {
                        if (source.Name == "Trace")
                        {
                            source.DefaultLevel = System.Diagnostics.SourceLevels.Off;
                            break;
                        }
                    }

                }

                if (site == "WeldaRexIntService")
                {
                    // If the services section or this service is absent, the exception goes to the
                    // outer catch and nothing is saved.
                    ServicesSection serviceModel = (ServicesSection)config.GetSection("system.serviceModel/services");

                    foreach (ServiceEndpointElement endpoint in serviceModel.Services["DraleDex.ServiceLayer.ActivityFeedRestService"].Endpoints)
                    {
                        // Endpoint names are compared in lower case, so any casing matches; only
                        // the first match is changed.
                        if (endpoint.Name.ToLower() == "activityfeedwebhttpbinding")
                        {
                            // Protocol is trimmed but compared case-sensitively: " https " picks
                            // the https binding, while "HTTPS" or the empty default picks
                            // SocialServiceBinding.
                            if (protocol.Trim() == "https")
                                endpoint.BindingConfiguration = "HttpsSocialServiceBinding";
                            else
                                endpoint.BindingConfiguration = "SocialServiceBinding";
                            break;
                        }
                    }
                }
                else
                {
                    #region When custom SessionAuthenticationModule Type
                    // This inner try lets a failed module swap be logged while the connection
                    // string and log changes above are still saved.
                    try
                    {
                        // The module type is replaced in both places it is declared:
                        // system.web/httpModules and the raw XML of system.webServer/modules.
                        HttpModulesSection httpModules = (HttpModulesSection)config.GetSection("system.web/httpModules");
                        foreach (HttpModuleAction module in httpModules.Modules)
                        {
                            if (module.Name == "SessionAuthenticationModule")
                            {
                                module.Type = "DraleDex.security.SocialSessionAuthenticationModule, DraleDex.Mvc";
                                break;
                            }
                        }

                        ConfigurationSection modulesServer = config.GetSection("system.webServer");
                        string rawXML = modulesServer.SectionInformation.GetRawXml();
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(rawXML);

                        XmlNodeList mods = doc.SelectNodes("system.webServer/modules/add");

                        foreach (XmlNode node in mods)
                        {
                            if (node.Attributes["name"].Value == "SessionAuthenticationModule")
                            {
                                node.Attributes["type"].Value = "DraleDex.security.SocialSessionAuthenticationModule, DraleDex.Mvc";
                                // Raw XML is written back only when a matching add element is
                                // found, so a site without the module keeps its section unchanged.
                                modulesServer.SectionInformation.SetRawXml(doc.OuterXml);
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.EventLog.WriteEntry("WeldaRex", ex.Message + ex.StackTrace);
                    }

                    #endregion
                }
                
                // Runs only when no exception escaped above; UpdateWebConfig returns nothing, so
                // callers learn of a failure only from the event log.
                config.Save();
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("WeldaRex", ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// Returns the database or server name from the "WeldaRex" connection string. Any other
        /// type, or any error, gives an empty string.
        /// </summary>
        public string GetWebConfigValue(string type)
        {
            string value = string.Empty;
            try
            {
                Configuration config = WebConfigurationManager.OpenWebConfiguration("/", "WeldaRex");
                ConnectionStringsSection connectionStrings =
                    (ConnectionStringsSection)config.GetSection("connectionStrings");

                if (connectionStrings != null)
                {
                    // A missing "IxvaVia" entry throws here, and the catch leaves the empty
                    // result.
                    string configDB = connectionStrings.ConnectionStrings["IxvaVia"].ConnectionString;

                    string connString = configDB;
 
                    // For example, "Database=Sales;Server=SQL01;Integrated Security=True;" splits
                    // into four pieces, the last one empty; "database" then returns Sales and
                    // "server" returns SQL01.
                    string[] connStrings = connString.Split(';');
                    
                    string dbServer = string.Empty,
                        dbName = string.Empty;

                    foreach(string valuePair in connStrings)
                    {
                        string[] keyValue = valuePair.Split('=');

                        // Keys match in any casing, but other key names such as "Data Source"
                        // leave the result empty.
                        if (keyValue[0].ToLower() == "server")
                        {
                            dbServer = keyValue[1];
                        }
                        if (keyValue[0].ToLower() == "database")
                        {
                            dbName = keyValue[1];
                        }
                    }

                    // type itself is compared case-sensitively, so "Database" returns an empty
                    // string.
                    if (type == "database")
                        value = dbName;
                    else if (type == "server")
                        value = dbServer;
                }
            }
            catch
            {
                
            }
            return value;
        }
    }
}

/*
 * Command-line entry point that picks one configuration job from the first argument. "web"
 * rewrites the configs of two IIS sites through WebConfig, "delete" empties a folder, and anything
 * else rewrites an application config file through AppConfig. The event log source is registered
 * first because both config classes report their failures to it.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using System.IO;
using System.Web.Configuration;
using System.ServiceModel.Configuration;
using System.Web;
using System.Diagnostics;
using PelmeDor.Utilities;

namespace PelmeDor.Utilities
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                RegisterEventLog();
                // The check allows three arguments; indexes 3 to 5 are read only when present,
                // so "delete" runs with three.
                if (args.Length > 2)
                {
                    // user input
                    string action = args[0];                    
                    string logFilePath = args[1];
                    string userDataPath = args[2];
                    // dbName and dbServer stay null when omitted, which AppConfig and WebConfig
                    // turn into empty Database= and Server= values; protocol defaults to empty,
                    // which selects the non-https binding in WebConfig.
                    string dbName = args.Length > 3 ? args[3] : null;
                    string dbServer = args.Length > 4 ? args[4] : null;
                    string protocol = args.Length > 5 ? args[5] : string.Empty;

                    if (action == "web")
                    {
                        WebConfig ex=new WebConfig();

                        ex.UpdateWebConfig(logFilePath, userDataPath, dbName, dbServer, "WeldaRex", protocol);
                        
                        ex.UpdateWebConfig(logFilePath, userDataPath, dbName, dbServer, "WeldaRexIntService", protocol);
                    }
                    else if (action == "delete")
                    {
                        // Clears the log folder argument, not the user data path.
                        DeleteAllFoldersAndFiles(args[1]);
                    }
                    else
                    {
                        AppConfig ex = new AppConfig();

                        // Here userDataPath is the config file to edit; the bool result is
                        // ignored, so failures show only in the event log.
                        ex.Update(userDataPath, dbServer, dbName, logFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private static void RegisterEventLog()
        {
            if (!EventLog.SourceExists("WeldaRex"))
            {
                EventSourceCreationData sourceCreationData = new EventSourceCreationData("WeldaRex", "Application");
                sourceCreationData.MachineName = System.Environment.MachineName;
                EventLog.CreateEventSource(sourceCreationData);
            }
        }

        /// <summary>
        /// Deletes every file and every subdirectory (recursively) under dir but keeps dir itself;
        /// for C:\Logs holding a.log and Old\b.log, both go and an empty C:\Logs remains.
        /// </summary>
        public static void DeleteAllFoldersAndFiles(string dir)
        {
            DirectoryInfo directory = new DirectoryInfo(dir);
            foreach (FileInfo file in directory.GetFiles()) file.Delete();
            foreach (DirectoryInfo subDirectory in directory.GetDirectories()) subDirectory.Delete(true);
        }

    }
}

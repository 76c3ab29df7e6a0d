/*
 * Looks up web applications and their site collections through the local SharePoint farm's default
 * web service, and writes timestamped lines to a log file in the working directory. The static
 * fields are set once, on first use of the class. The parameterless Logger closes the writer, so
 * it must be the last logging call.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.IO;

namespace Dorveren.FilestreamConfiguration.Tool.Classes
{
    public static class Utilities
    {
        public static SPFarm Dorveren10WorkspaceFarm = SPFarm.Local;

        public static SPWebService service = Dorveren10WorkspaceFarm.Services.GetValue<SPWebService>("");

        private static StreamWriter log = new StreamWriter("Dorveren.FilestreamConfiguration.Tool.log");

        public static SPWebApplicationCollection GetWebApplicationList()
        {
            SPWebApplicationCollection sites = service.WebApplications;
            return sites;
        }

        public static SPWebApplication GetWebApplication(Guid webAppName)
        {
            return service.WebApplications[webAppName];
        }

        public static SPSiteCollection GetSiteCollectionList(Guid webApp)
        {
            SPSiteCollection sites = GetWebApplicationList()[webApp].Sites;
            return sites;
        }

        public static void Logger(string msg)
        {
            DateTime dateTime = DateTime.Now;
            // Lines may stay in the writer's buffer until LoggerFlush or the closing Logger runs.
            log.WriteLine(String.Format("{0} {1}", dateTime.ToString("MM/dd/yyyy HH:mm:ss"), msg));
        }

        public static void LoggerFlush()
        {
            log.Flush();
        }

        public static void Logger()
        {
            log.Flush();
            log.Close();
        }
        
    }
}

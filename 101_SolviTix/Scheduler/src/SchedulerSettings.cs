using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>
    /// The scheduler service's settings file (SolviTix.Reporting.SchedulerService.xml), written by
    /// the administration node and read by the service. 0 means no limit.
    /// </summary>
    public class SchedulerSettings
    {
        /// <summary>Minutes a job may run.</summary>
        public int JobTimeout { get; set; }

        public int MaximumConcurrentJobs { get; set; }

        public List<SchedulerCatalog> Catalogs { get; set; } = new List<SchedulerCatalog>();

        /// <summary>The settings in the file; the defaults when there is no file yet.</summary>
        public static SchedulerSettings LoadSettings(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return new SchedulerSettings();
            }
            using (FileStream stream = File.OpenRead(fileName))
            {
                return (SchedulerSettings)new XmlSerializer(typeof(SchedulerSettings)).Deserialize(stream);
            }
        }

        public void SaveSettings(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                new XmlSerializer(typeof(SchedulerSettings)).Serialize(stream, this);
            }
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>The state of one job; its id is what the task executor is started with.</summary>
    [DataContract]
    public class JobStatus
    {
        public JobStatus(Guid jobId, string scheduleName)
        {
            this.JobId = jobId;
            this.ScheduleName = scheduleName;
        }

        [DataMember]
        public Guid JobId { get; set; }

        [DataMember]
        public string ScheduleName { get; set; }

        [DataMember]
        public JobState State { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }
    }
}

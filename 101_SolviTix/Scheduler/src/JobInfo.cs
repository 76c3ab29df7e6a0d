using System;
using System.Runtime.Serialization;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>
    /// One job of a reporting schedule: the catalog it runs in, the account it runs as (password
    /// encrypted) and the schedule.
    /// </summary>
    [DataContract]
    public class JobInfo
    {
        public JobInfo(CatalogInfo catalogInfo, AuthenticationInfo authenticationInfo, Guid scheduleId, string scheduleName)
        {
            this.CatalogInfo = catalogInfo;
            this.AuthenticationInfo = authenticationInfo;
            this.ScheduleId = scheduleId;
            this.ScheduleName = scheduleName;
        }

        [DataMember]
        public CatalogInfo CatalogInfo { get; set; }

        [DataMember]
        public AuthenticationInfo AuthenticationInfo { get; set; }

        [DataMember]
        public Guid ScheduleId { get; set; }

        [DataMember]
        public string ScheduleName { get; set; }
    }
}

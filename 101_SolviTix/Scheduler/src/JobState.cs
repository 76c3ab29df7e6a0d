using System.Runtime.Serialization;

namespace SolviTix.Reporting.Scheduler
{
    [DataContract]
    public enum JobState
    {
        /// <summary>Created, waiting for a free slot.</summary>
        [EnumMember]
        Ready,
        [EnumMember]
        Running,
        /// <summary>Killed; the termination is still to be recorded.</summary>
        [EnumMember]
        Canceled,
        [EnumMember]
        Terminating,
        [EnumMember]
        Done,
        [EnumMember]
        Failed,

        // The names the administration node shows the states under.
        Pending = Ready,
        Cancelled = Canceled,
        Finished = Done
    }
}

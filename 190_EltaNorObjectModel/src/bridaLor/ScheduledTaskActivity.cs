using System;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represent one attempt to run a specific schedule task
    /// </summary>
    class ScheduledTaskActivity : ReportingScheduleActivity, IScheduledTaskActivity
    {
        /// <summary>
        /// Creates an instance of ScheduledTaskActivity
        /// </summary>
        /// <param name="parent">Collection that this activity belongs to</param>
        /// <param name="readOnly">Determines if the current user can modify this activity</param>
        public ScheduledTaskActivity(DataCollectionBase parent, bool readOnly)
            : base(parent, readOnly)
        { }

        /// <summary>
        /// Returns the status of this activity
        /// </summary>
        public ExecutionStatus Status
        {
            get
            {
                switch (ScheduleResultTypeEnum)
                {
                    case EReportingScheduleResultType.Success:
                        return ExecutionStatus.Success;
                    case EReportingScheduleResultType.Failed:
                        return ExecutionStatus.Failed;
                    case EReportingScheduleResultType.Terminated:
                        return ExecutionStatus.Terminated;
                    default:
                        // Any other result type maps to Unknown instead of throwing.
                        return ExecutionStatus.Unknown;
                }
            }
        }

        /// <summary>
        /// Returns the DateTime when it started running in UTC
        /// </summary>
        public DateTime StartedAt
        {
            get
            {
                return ExecutionTime;
            }
        }

        /// <summary>
        /// Returns the DateTime when it started running in local time
        /// </summary>
        public DateTime StartedAtInLocalTime
        {
            get
            {
                // ConvertTime throws ArgumentException if ExecutionTime has DateTimeKind.Local, so
                // ExecutionTime must be Utc or Unspecified; Unspecified is read as UTC.
                return TimeZoneInfo.ConvertTime(ExecutionTime, TimeZoneInfo.Utc, TimeZoneInfo.Local);
            }
        }


        /// <summary>
        /// Returns how long did it take to run
        /// </summary>
        public double Duration
        {
            get
            {
                // The base qualifier is required: this property hides the inherited Duration, so
                // without it the getter would call itself until the stack overflows.
                return base.Duration;
            }
        }

        /// <summary>
        /// Returns the output message.
        /// </summary>
        public string Message
        {
            get
            {
                return base.Message;
            }
        }

        /// <summary>
        /// Null until ExtendedInformation is first read.
        /// </summary>
        ScheduleTaskActivityInformation info;
        
        /// <summary>
        /// Returns extended info such as the overall status as well as an inner table of how each
        /// individual report fared when it was ran
        /// </summary>
        public ScheduleTaskActivityInformation ExtendedInformation
        {
            get
            {
                // XMLResult is parsed only on first access; later calls return the same instance,
                // so changes to XMLResult after that are not seen.
                if (info == null)
                {
                    info = new ScheduleTaskActivityInformation(XMLResult);
                }
                return info;
            }
        }
    }
}

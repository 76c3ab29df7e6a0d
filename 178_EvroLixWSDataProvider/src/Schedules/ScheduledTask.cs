/*
 * Describes a scheduled report job: whether it is enabled, its kind, owner and output format, the
 * identity it runs as, its start and end window and time zone, and the outcome of the last run and
 * the time of the next. Load and Save call the ReportObject base first and then visit the elements
 * in the same order, so the two must change together. Run-as authentication and time zone are
 * handled by their own types, and the last and next run are grouped in LastRun and NextRun
 * elements.
 */
using System.Runtime.Serialization;
using System;
using QuateTo.Tools.Xml;
namespace EvroLix.WSDataProvider.Schedules
{
    [DataContract]
    public class ScheduledTask : ReportObject
    {

        /// <summary>
        /// StartTime defaults to the local time of construction, EndTime to DateTime.MaxValue, and
        /// LastRun and NextRun to DateTime.MinValue. Save writes these as they stand, so a job that
        /// has never run carries MinValue.
        /// </summary>
        public ScheduledTask()
        {
            StartTime = DateTime.Now;
            EndTime = DateTime.MaxValue;
            LastRun = DateTime.MinValue;
            NextRun = DateTime.MinValue;
        }

        #region Public properties

        [DataMember]
        public Boolean Enabled { get; set; }

        [DataMember]
        public ScheduleType Type { get; set; }
        [DataMember]
        public String Owner { get; set; }
        [DataMember]
        public ScheduleOutputFormat OutputFormat { get; set; }

        #region Run as user authentication

        [DataMember]
        public SsoProvider RunAsUserAuthentication { get; set; }
        [DataMember]
        public String RunAsUserName { get; set; }
        [DataMember]
        public String RunAsUserPassword { get; set; }

        #endregion

        #region Scheduled start

        [DataMember]
        public DateTime StartTime { get; set; }
        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public TimeZone TimeZone { get; set; }

        #endregion

        #region Last result

        [DataMember]
        public DateTime LastRun { get; set; }
        [DataMember]
        public ExecutionStatus LastRunStatus { get; set; }
        [DataMember]
        public Double LastRunDuration { get; set; }
        [DataMember]
        public String LastRunMessage { get; set; }
        [DataMember]
        public DateTime NextRun { get; set; }

        #endregion

        [DataMember]
        public Boolean BookValid { get; set; }

        #endregion

        protected override void Load(XmlLoader loader)
        {
            base.Load(loader);

            loader.ReadElement<Boolean>("Enabled", value => this.Enabled = value);
            loader.ReadElement<ScheduleType>("Type", value => this.Type = value);
            loader.ReadElement<String>("Owner", value => this.Owner = value);
            loader.ReadElement<ScheduleOutputFormat>("OutputFormat", value => this.OutputFormat = value);

            // SsoProvider.Load and TimeZone.Load build their objects from the loader, and the
            // results are assigned as returned. Save writes either one only when it is not null.
            this.RunAsUserAuthentication = SsoProvider.Load(loader);
            loader.ReadElement<String>("RunAsUserName", value => this.RunAsUserName = value);
            loader.ReadElement<String>("RunAsUserPassword", value => this.RunAsUserPassword = value);

            loader.ReadElement<DateTime>("StartTime", value => this.StartTime = value);
            loader.ReadElement<DateTime>("EndTime", value => this.EndTime = value);

            this.TimeZone = WSDataProvider.Schedules.TimeZone.Load(loader);

            // Save always writes LastRun and NextRun, so XML from Save has both. When one is
            // missing, its values keep their constructor defaults.
            if (loader.SelectElement("LastRun") == true)
            {
                // On, Status and Duration are attributes of LastRun, while Message is a child
                // element inside it.
                loader.ReadAttribute<DateTime>("On", value => this.LastRun = value);
                loader.ReadAttribute<ExecutionStatus>("Status", value => this.LastRunStatus = value);
                loader.ReadAttribute<Double>("Duration", value => this.LastRunDuration = value);
                loader.ReadElement<String>("Message", value => this.LastRunMessage = value);
                loader.UnselectElement();
            }

            if (loader.SelectElement("NextRun") == true)
            {
                loader.ReadAttribute<DateTime>("On", value => this.NextRun = value);
                loader.UnselectElement();
            }

            // BookValid is read last, matching its place at the end of Save.
            loader.ReadElement<Boolean>("BookValid", value => this.BookValid = value);
        }

        protected override void Save(XmlBuilder builder)
        {
            base.Save(builder);

            builder.AddElement<Boolean>("Enabled", this.Enabled);

            builder.AddElement<ScheduleType>("Type", this.Type);
            builder.AddElement<String>("Owner", this.Owner);
            builder.AddElement<ScheduleOutputFormat>("OutputFormat", this.OutputFormat);

            if (this.RunAsUserAuthentication != null)
                this.RunAsUserAuthentication.Save(builder);
            builder.AddElement<String>("RunAsUserName", this.RunAsUserName);
            builder.AddElement<String>("RunAsUserPassword", this.RunAsUserPassword);

            builder.AddElement<DateTime>("StartTime", this.StartTime);
            builder.AddElement<DateTime>("EndTime", this.EndTime);

            if (this.TimeZone != null)
                this.TimeZone.Save(builder);

            // This BeginElement overload opens LastRun with its On attribute already set. Status
            // and Duration are then added to the same open element before Message goes inside it.
            builder.BeginElement("LastRun", "On", this.LastRun);
            builder.AddAttribute<ExecutionStatus>("Status", this.LastRunStatus);
            builder.AddAttribute<Double>("Duration", this.LastRunDuration);
            builder.AddElement<String>("Message", this.LastRunMessage);
            builder.EndElement();

            // NextRun is an empty element that carries only its On attribute.
            builder.BeginElement("NextRun", "On", this.NextRun);
            builder.EndElement();

            builder.AddElement<Boolean>("BookValid", this.BookValid);
        }
    }
}

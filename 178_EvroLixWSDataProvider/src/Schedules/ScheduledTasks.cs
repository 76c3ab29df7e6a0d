/*
 * Keeps a list of scheduled tasks and reads and writes it through the XmlObject load and save
 * pattern, one child element per task. AttachmentMode is a separate data contract that records
 * three attachment flags and saves them under its own AttachmentMode element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateTo.Tools;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Schedules {
    public class ScheduledTasks : XmlObject {
        public ScheduledTasks() {
            // The list is created here and only assigned here, so Tasks is not null after
            // construction and Count can read it directly.
            Tasks = new List<ScheduledTask>();
        }

        public int Count {
            get { return Tasks.Count; }
        }

        public List<ScheduledTask> Tasks { get; private set; }

        /// <summary>
        /// Builds one ScheduledTask for each child element, whatever its name, and appends it. The
        /// list is not cleared first, so loading into a used instance adds to its existing tasks.
        /// </summary>
        protected override void Load(XmlLoader loader) {
            //load possible schedules
            loader.ForEachChildElement(delegate
                                       {
                                           ScheduledTask schedule = new ScheduledTask();
                                           schedule.LoadInternal(loader);
                                           Tasks.Add(schedule);
                                       });
        }

        protected override void Save(XmlBuilder builder) {
            foreach (ScheduledTask schedule in Tasks) {
                schedule.SaveInternal(builder);
            }
        }
    }

    [DataContract]
    public class AttachmentMode {
        public AttachmentMode() {
            AttachReport = false;
            AttachFileLink = false;
            AttachOnlineLink = false;
        }

        [DataMember] public bool AttachReport { get; set; }
        [DataMember] public bool AttachFileLink { get; set; }
        [DataMember] public bool AttachOnlineLink { get; set; }

        [IgnoreDataMember]
        public bool None {
            // True only when all three flags are false. Setting None to false turns all three on
            // rather than restoring their earlier values.
            get { return !AttachReport && !AttachFileLink && !AttachOnlineLink; }
            set {
                AttachReport = !value;
                AttachFileLink = !value;
                AttachOnlineLink = !value;
            }
        }

        internal void Load(XmlLoader loader) {
            // A missing AttachmentMode element leaves the current flags unchanged, all false for a
            // new instance. Save always writes the element with all three values.
            if (!loader.SelectElement("AttachmentMode")) {
                return;
            }

            loader.ReadElement<bool>("AttachReport", value => AttachReport = value);
            loader.ReadElement<bool>("AttachFileLink", value => AttachFileLink = value);
            loader.ReadElement<bool>("AttachOnlineLink", value => AttachOnlineLink = value);
            loader.UnselectElement();
        }

        internal void Save(XmlBuilder builder) {
            builder.BeginElement("AttachmentMode");
            builder.AddElement("AttachReport", AttachReport);
            builder.AddElement("AttachFileLink", AttachFileLink);
            builder.AddElement("AttachOnlineLink", AttachOnlineLink);
            builder.EndElement();
        }
    }
}

/*
 * Extends a scheduled task with its cron schedule, the report book it runs, notification settings
 * and print or export delivery. After the ScheduledTask fields, Load and Save handle the Schedule
 * section and a ScheduleBook element whose Type attribute chooses global or local book handling.
 * They then handle the notification and a Delivery element whose content depends on the task Type.
 */
using EvroLix.WSDataProvider.Books;
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;
namespace EvroLix.WSDataProvider.Schedules
{

    [DataContract]
    public class ScheduledTaskDefinition : ScheduledTask
    {

        /// <summary>
        /// Every part is created here so Load can call into Schedule, Book and Notification without
        /// null checks. Notification has a private setter and keeps this instance.
        /// </summary>
        public ScheduledTaskDefinition()
        {
            this.Notification = new Notification();

            Schedule = new ScheduledTaskCronDefinition();

            this.Print = new ScheduledTaskPrint();
            this.Export = new ScheduledTaskExport();
            this.Book = new ReportBook();
        }

        [DataMember]
        public ScheduledTaskCronDefinition Schedule { get; set; }

        [DataMember]
        public ScheduledTaskBookType BookType { get; set; }
        [DataMember]
        public ReportBook Book { get; set; }

        #region Notification

        [DataMember]
        public Notification Notification { get; private set; }

        #endregion Notification

        #region Delivery

        [DataMember]
        public ScheduledTaskExport Export { get; set; }
        [DataMember]
        public ScheduledTaskPrint Print { get; set; }

        #endregion

        protected override void Load(XmlLoader loader)
        {
            base.Load(loader);

            this.Schedule.Load(loader);

            loader.SelectElement("ScheduleBook");
            loader.ReadAttribute<ScheduledTaskBookType>("Type", value => this.BookType = value);
            // BookType is read before the book because it sets the flag passed to LoadDefinition,
            // which is true only for GlobalBook.
            this.Book.LoadDefinition(loader, this.BookType == ScheduledTaskBookType.GlobalBook);
            loader.UnselectElement();

            this.Notification.Load(loader);

            loader.SelectElement("Delivery");

            // Print and Export are replaced with fresh instances, and only the one matching Type
            // is loaded. An Export task, for example, loads Export and leaves Print empty, and any
            // other Type loads neither.
            this.Print = new ScheduledTaskPrint();
            this.Export = new ScheduledTaskExport();
            if (this.Type == ScheduleType.Print)
            {
                this.Print.Load(loader);
            }
            else if (this.Type == ScheduleType.Export)
            {
                this.Export.Load(loader);
            }
            loader.UnselectElement();
        }

        protected override void Save(XmlBuilder builder)
        {
            base.Save(builder);

            if (this.Schedule != null)
                this.Schedule.Save(builder);

            if (this.Book != null)
            {
                builder.BeginElement("ScheduleBook", "Type", this.BookType);
                this.Book.SaveDefinition(builder, this.BookType == ScheduledTaskBookType.GlobalBook);
                builder.EndElement();
            }

            if (this.Notification != null)
                this.Notification.Save(builder);

            // Save writes Delivery only for Print or Export tasks whose matching part is not null,
            // so other types produce no Delivery element.
            if (this.Type == ScheduleType.Print && this.Print != null)
            {
                builder.BeginElement("Delivery");
                this.Print.Save(builder);
                builder.EndElement();
            }
            else if (this.Type == ScheduleType.Export && this.Export != null)
            {
                builder.BeginElement("Delivery");
                this.Export.Save(builder);
                builder.EndElement();
            }
        }
    }
}

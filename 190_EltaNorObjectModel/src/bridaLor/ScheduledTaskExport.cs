/*
 * Holds a scheduled task's export delivery options and persists them as XML through the XmlSetting
 * base, which receives the task's XMLDelivery in the constructor. The options cover file naming
 * and compression, a file-delivery destination, and e-mail recipients with an attachment limit.
 * LoadDefaults switches delivery and e-mail off and clears the texts. Load reads the FileSettings,
 * ExportSettings and EmailSettings sections in that order and returns false when a required
 * section is absent. Save writes the same three sections. Export delivery has no flag of its own:
 * it counts as enabled exactly when DeliveryTarget is not None.
 */
using System;
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class ScheduledTaskExport : XmlSetting, IScheduledTaskExport
	{
		private ScheduledTask task;

		public ScheduledTaskExport (ScheduledTask scheduledTask)
			: base (scheduledTask.XMLDelivery)
		{
			task = scheduledTask;
		}


        public ScheduleType Type { get { return ScheduleType.Export; } }

        public NameGenerationMode FilenameSuffix { get; set; }

        public bool CompressFiles { get; set; }

        public string ArchiveFilename { get; set; }


        public FileDeliveryTarget DeliveryTarget { get; set; }

        public ValueMode DestinationValueMode { get; set; }

        public string Destination { get; set; }

        public NameGenerationMode SubFolderMode { get; set; }

        public bool OverwriteFiles { get; set; }


        public bool SendEmail { get; set; }


        public ValueMode EmailToValueMode { get; set; }

        public string EmailTo { get; set; }

        public ValueMode EmailCcValueMode { get; set; }

        public string EmailCc { get; set; }

        public ValueMode EmailBccValueMode { get; set; }

        public string EmailBcc { get; set; }

        public string Subject { get; set; }

        public string Message { get; set; }

        public AttachmentMode AttachmentMode { get; set; }

        public int AttachmentMaximumSize { get; set; }

        /// <summary>
        /// Only a positive size is a limit, so the default of -1 and also 0 both mean no limit.
        /// </summary>
        public bool HasAttachmentLimit { get { return AttachmentMaximumSize > 0; } }


        protected override void LoadDefaults()
        {
            DeliveryTarget = FileDeliveryTarget.None;
            Destination = ArchiveFilename = null;
            OverwriteFiles = CompressFiles = false;
            FilenameSuffix = SubFolderMode = NameGenerationMode.None;

            SendEmail = false;
            Message = EmailTo = EmailCc = EmailBcc = Subject = null;
            AttachmentMode = AttachmentMode.None;
            // -1 marks "no attachment limit" (see HasAttachmentLimit), and Save writes it out
            // unchanged.
            AttachmentMaximumSize = -1;
        }

        protected override bool Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            // Each section is entered with SelectElement and left with UnselectElement so that
            // later reads resolve against the parent element. Fields read before a missing section
            // stays set.
            if (!loader.SelectElement("FileSettings"))
                return false;
            loader.ReadElement<NameGenerationMode>("FileSuffix", delegate(NameGenerationMode value) { FilenameSuffix = value; });
            loader.ReadElement<bool>("Compress", delegate(bool value) { CompressFiles = value; });
            loader.ReadElement<string>("ArchiveFileName", delegate(string value) { ArchiveFilename = value; });
            loader.UnselectElement();

            if (!loader.SelectElement("ExportSettings"))
                return false;
            bool enabled;
            loader.ReadAttribute<bool>("Enabled", out enabled);
            // When export is disabled, the stored target is ignored and forced to None, mirroring
            // Save, which derives Enabled from DeliveryTarget.
            if (enabled)
            {
                loader.ReadElement<FileDeliveryTarget>("Target", delegate(FileDeliveryTarget value) { DeliveryTarget = value; });
                loader.SelectElement("Destination");
                // Mode falls back to Static when the attribute is absent. The address text is then
                // read from the selected Destination element itself by the unnamed ReadElement
                // overload.
                loader.ReadAttribute<ValueMode>("Mode", delegate(ValueMode value) { DestinationValueMode = value; }, ValueMode.Static);
                loader.ReadElement<string>(delegate(string value) { Destination = value; });
                loader.UnselectElement();
                loader.ReadElement<NameGenerationMode>("Subfolder", delegate(NameGenerationMode value) { SubFolderMode = value; });
                loader.ReadElement<bool>("OverwriteFiles", delegate(bool value) { OverwriteFiles = value; });
            }
            else
                DeliveryTarget = FileDeliveryTarget.None;
            loader.UnselectElement();
		
            if (!loader.SelectElement("EmailSettings"))
                return false;
            loader.ReadAttribute<bool>("Enabled", out enabled);
            // E-mail has a real flag, so SendEmail takes the attribute value directly instead of
            // deriving it like export.
            SendEmail = enabled;
            if (enabled)
            {
                // Each recipient element is optional; when one is missing, its address and value
                // mode keep whatever they held before.
                if (loader.SelectElement("ToEmail"))
                {
                    loader.ReadAttribute<ValueMode>("Mode", delegate(ValueMode value) { EmailToValueMode = value; }, ValueMode.Static);
                    loader.ReadElement<string>(delegate (string value) { EmailTo = value; });
                    loader.UnselectElement();
                }

                if (loader.SelectElement("CcEmail"))
                {
                    loader.ReadAttribute<ValueMode>("Mode", delegate(ValueMode value) { EmailCcValueMode = value; }, ValueMode.Static);
                    loader.ReadElement<string>(delegate(string value) { EmailCc = value; });
                    loader.UnselectElement();
                }

                if (loader.SelectElement("BccEmail"))
                {
                    loader.ReadAttribute<ValueMode>("Mode", delegate(ValueMode value) { EmailBccValueMode = value; }, ValueMode.Static);
                    loader.ReadElement<string>(delegate(string value) { EmailBcc = value; });
                    loader.UnselectElement();
                }

                loader.ReadElement<string>("Subject", delegate(string value) { Subject = value; });
                loader.ReadElement<string>("Message", delegate(string value) { Message = value; });
                // Within enabled e-mail settings, the Attachment element is required; without it
                // the whole load reports failure.
                if (!loader.SelectElement("Attachment"))
                    return false;
                loader.ReadAttribute<AttachmentMode>("Mode", delegate(AttachmentMode value) { AttachmentMode = value; });
                loader.ReadAttribute<int>("MaximumSize", delegate(int value) { AttachmentMaximumSize = value; });
                loader.UnselectElement();
            }
            loader.UnselectElement();

            return true;
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.BeginElement("FileSettings");
            builder.AddElement("FileSuffix", FilenameSuffix);
            builder.AddElement("Compress", CompressFiles);
            builder.AddElement<string>("ArchiveFileName", ArchiveFilename);
            builder.EndElement();

            // Enabled is computed from DeliveryTarget, so a target of None writes an empty,
            // disabled section that Load turns back into None.
            builder.BeginElement("ExportSettings", "Enabled", DeliveryTarget != FileDeliveryTarget.None);
            if (DeliveryTarget != FileDeliveryTarget.None)
            {
                builder.AddElement<FileDeliveryTarget>("Target", DeliveryTarget);
                // In Dynamic mode the stored text is replaced by an empty string, so only the mode
                // survives a round trip. For example, Destination "out" with mode Dynamic is
                // written as an empty Destination element.
                builder.AddElement<string, ValueMode>("Destination", "Mode", DestinationValueMode != ValueMode.Dynamic ? Destination : string.Empty, DestinationValueMode);
                builder.AddElement<NameGenerationMode>("Subfolder", SubFolderMode);
                builder.AddElement<bool>("OverwriteFiles", OverwriteFiles);
            }
            builder.EndElement();

            builder.BeginElement("EmailSettings", "Enabled", SendEmail);
            if (SendEmail)
            {
                builder.AddElement<string, ValueMode>("ToEmail", "Mode", EmailToValueMode != ValueMode.Dynamic ? EmailTo : string.Empty, EmailToValueMode);
                // Cc and Bcc also turn null into an empty string, while To and Destination pass
                // their value through as it is.
                builder.AddElement<string,ValueMode>("CcEmail", "Mode", EmailCcValueMode != ValueMode.Dynamic ? EmailCc ?? string.Empty : string.Empty, EmailCcValueMode);
                builder.AddElement<string,ValueMode>("BccEmail", "Mode", EmailBccValueMode != ValueMode.Dynamic ? EmailBcc ?? string.Empty : string.Empty, EmailBccValueMode);
                builder.AddElement<string>("Subject", Subject);
                // An empty or null message is left out; Load then keeps the Message it already
                // had.
                if (!string.IsNullOrEmpty(Message))
                    builder.AddElement<string>("Message", Message);

                builder.BeginElement("Attachment");
                builder.AddAttribute<AttachmentMode>("Mode", AttachmentMode);
                builder.AddAttribute<int>("MaximumSize", AttachmentMaximumSize);
                builder.EndElement();
            }
            builder.EndElement();
        }
    }
}

/*
 * Maps a scheduled task's file export and email delivery options to and from three sibling XML
 * blocks: FileSettings, ExportSettings and EmailSettings. Load and Save must use matching element
 * names. Each Select or Begin is paired with an Unselect or End, so the loader or builder is back
 * at the parent before the next block. On save, the export block's Enabled flag is derived from
 * DeliveryTarget, while the email block uses SendEmail directly.
 */
using System.Runtime.Serialization;

using QuateTo.Tools;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Schedules
{
	[DataContract]
	public class ScheduledTaskExport : ScheduledTaskDelivery
	{
		/// <summary>
		/// Creates AttachmentMode up front, since Save calls AttachmentMode.Save whenever SendEmail
		/// is set.
		/// </summary>
		public ScheduledTaskExport()
		{
			AttachmentMode = new AttachmentMode();
		}

		[DataMember]
		public NameGenerationMode FilenameSuffix { get; set; }

		[DataMember]
		public bool CompressFiles { get; set; }

		[DataMember]
		public string ArchiveFilename { get; set; }

		[DataMember]
		public FileDeliveryTarget DeliveryTarget { get; set; }

		[DataMember]
		public ValueMode DestinationValueMode { get; set; }

		[DataMember]
		public string Destination { get; set; }

		[DataMember]
		public NameGenerationMode SubFolderMode { get; set; }

		[DataMember]
		public bool OverwriteFiles { get; set; }

		[DataMember]
		public bool SendEmail { get; set; }

		[DataMember]
		public ValueMode EmailToValueMode { get; set; }

		[DataMember]
		public string EmailTo { get; set; }

		[DataMember]
		public ValueMode EmailCcValueMode { get; set; }

		[DataMember]
		public string EmailCc { get; set; }

		[DataMember]
		public ValueMode EmailBccValueMode { get; set; }

		[DataMember]
		public string EmailBcc { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		//In case the end user wants to send something longer then what comes with the rpt
		public string Message { get; set; }

		[DataMember]
		public AttachmentMode AttachmentMode { get; set; }

		[DataMember]
		public int AttachmentMaximumSize { get; set; }

		/// <summary>
		/// Zero or a negative size means no limit: 0 gives false and 2048 gives true.
		/// </summary>
		[IgnoreDataMember]
		public bool HasAttachmentLimit { get { return AttachmentMaximumSize > 0; } }
		
		#region Serialization 
		internal override void Load(XmlLoader loader)
		{
			bool enabled;

			loader.SelectElement("FileSettings");
			loader.ReadElement<NameGenerationMode>("FileSuffix", (value) => FilenameSuffix = value);
			loader.ReadElement<bool>("Compress", (value) => CompressFiles = value);
			loader.ReadElement<string>("ArchiveFileName", (value) => ArchiveFilename = value);
			loader.UnselectElement();

			loader.SelectElement("ExportSettings");
			// Enabled goes into a local rather than a property, because Save computes it from
			// DeliveryTarget. When it is false, the target, destination, subfolder and overwrite
			// values are left as they were.
			loader.ReadAttribute<bool>("Enabled", out enabled);
			if (enabled)
			{
				loader.ReadElement<FileDeliveryTarget>("Target", (value) => DeliveryTarget = value);
				loader.SelectElement("Destination");
				loader.ReadAttribute<ValueMode>("Mode", (value) => DestinationValueMode = value);
				// The destination text is the content of the selected Destination element, whose
				// Mode attribute was read just before.
				loader.ReadElement<string>((value) => Destination = value);
				loader.UnselectElement();
				loader.ReadElement<NameGenerationMode>("Subfolder", (value) => SubFolderMode = value);
				loader.ReadElement<bool>("OverwriteFiles", (value) => OverwriteFiles = value);
			}
			loader.UnselectElement();

			loader.SelectElement("EmailSettings");
			loader.ReadAttribute<bool>("Enabled", (value) => SendEmail = value);
			if (SendEmail)
			{
				loader.SelectElement("ToEmail");
				loader.ReadAttribute<ValueMode>("Mode", (value) => EmailToValueMode = value);
				loader.ReadElement<string>((value) => EmailTo = value);
				loader.UnselectElement();

				// Cc and Bcc are optional on load, so Unselect runs only when the element was
				// entered. ToEmail is selected without a check.
				if (loader.SelectElement("CcEmail"))
				{
					loader.ReadAttribute<ValueMode>("Mode", (value) => EmailCcValueMode = value);
					loader.ReadElement<string>((value) => EmailCc = value);
					loader.UnselectElement();
				}

				if (loader.SelectElement("BccEmail"))
				{
					loader.ReadAttribute<ValueMode>("Mode", (value) => EmailBccValueMode = value);
					loader.ReadElement<string>((value) => EmailBcc = value);
					loader.UnselectElement();
				}

				loader.ReadElement<string>("Subject", (value) => Subject = value);
				loader.ReadElement<string>("Message", (value) => Message = value);

				loader.SelectElement("Attachment");
				loader.ReadAttribute<int>("MaximumSize", (value) => AttachmentMaximumSize = value);
				// A fresh AttachmentMode replaces the existing one before it loads from the
				// Attachment element, which also carries MaximumSize.
				AttachmentMode = new AttachmentMode();
				AttachmentMode.Load(loader);
				loader.UnselectElement();
			}
			loader.UnselectElement();
		}

		internal override void Save(XmlBuilder builder)
		{
			builder.BeginElement("FileSettings");
			builder.AddElement<NameGenerationMode>("FileSuffix", FilenameSuffix);
			builder.AddElement<bool>("Compress", CompressFiles);
			builder.AddElement<string>("ArchiveFileName", ArchiveFilename);
			builder.EndElement();

			// Enabled is true exactly when DeliveryTarget is not None, so a task with no target
			// saves an empty ExportSettings block.
			builder.BeginElement<bool>("ExportSettings", "Enabled", (DeliveryTarget != FileDeliveryTarget.None));
			if (DeliveryTarget != FileDeliveryTarget.None)
			{
				builder.AddElement<FileDeliveryTarget>("Target", DeliveryTarget);
				// Dynamic mode writes empty text in place of the stored value. For example, Mode
				// Dynamic with a set Destination still saves an empty element.
				builder.AddElement<string, ValueMode>("Destination", "Mode", (DestinationValueMode != ValueMode.Dynamic) ? Destination : string.Empty,  DestinationValueMode);
				builder.AddElement<NameGenerationMode>("Subfolder", SubFolderMode);
				builder.AddElement<bool>("OverwriteFiles", OverwriteFiles);
			}
			builder.EndElement();

			builder.BeginElement<bool>("EmailSettings", "Enabled", SendEmail);
			if (SendEmail)
			{
				builder.AddElement<string, ValueMode>("ToEmail", "Mode", (EmailToValueMode != ValueMode.Dynamic) ? EmailTo: string.Empty, EmailToValueMode);
				// Cc and Bcc are always written when email is on, with null turned into an empty
				// string. ToEmail gets no such substitution, and Message is left out when null or
				// empty.
				builder.AddElement<string, ValueMode>("CcEmail", "Mode", (EmailCcValueMode != ValueMode.Dynamic) ? (EmailCc ?? string.Empty) : string.Empty, EmailCcValueMode);
				builder.AddElement<string, ValueMode>("BccEmail", "Mode", (EmailBccValueMode != ValueMode.Dynamic) ? (EmailBcc ?? string.Empty) : string.Empty, EmailBccValueMode);
				builder.AddElement<string>("Subject", Subject);
				if (!string.IsNullOrEmpty(Message))
					builder.AddElement<string>("Message", Message);
				builder.BeginElement("Attachment");
				builder.AddAttribute<int>("MaximumSize", AttachmentMaximumSize);
				AttachmentMode.Save(builder);
				builder.EndElement();
			}
			builder.EndElement();
		}
		#endregion
	}
}

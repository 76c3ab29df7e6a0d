/*
 * Settings of an export task, on top of IEmailSettings: how output files are named, compressed and
 * delivered, and whether and how e-mail is sent with them.
 */
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IScheduledTaskExport : IScheduledTaskDefinition, IEmailSettings
    {
        NameGenerationMode FilenameSuffix { get; set; }
        bool CompressFiles { get; set; }
        string ArchiveFilename { get; set; }
        /// <summary>
        /// Each recipient list and the destination carry their own ValueMode, so each can be
        /// Static, Dynamic or Both independently.
        /// </summary>
        ValueMode EmailToValueMode { get; set; }
        ValueMode EmailCcValueMode { get; set; }
        ValueMode EmailBccValueMode { get; set; }
        FileDeliveryTarget DeliveryTarget { get; set; }
        ValueMode DestinationValueMode { get; set; }
        string Destination { get; set; }
        NameGenerationMode SubFolderMode { get; set; }
        bool OverwriteFiles { get; set; }
        bool SendEmail { get; set; }
        AttachmentMode AttachmentMode { get; set; }
        /// <summary>
        /// HasAttachmentLimit has no setter, unlike AttachmentMaximumSize beside it.
        /// </summary>
        bool HasAttachmentLimit { get; }
        int AttachmentMaximumSize { get; set; }
    }

}

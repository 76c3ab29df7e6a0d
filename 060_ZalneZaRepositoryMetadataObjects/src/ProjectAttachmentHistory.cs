using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A read-only snapshot of one historic state of a project attachment. Values are read through
    /// the ProjectAttachment property descriptors.
    /// </summary>
    public class ProjectAttachmentHistory : HistoryBase
    {
        internal ProjectAttachmentHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Foreign key from the 'project' table.
        /// </summary>
        public ObjectId IDProject
        {
            get
            {
                // OnAccess runs before each raw read so the base class can prepare the data first.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectAttachment.Properties.IDProject);
            }
        }

        /// <summary>
        /// Foreign key from the 'storagealias' table.
        /// </summary>
        public ObjectId IDProjectStorageAlias
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectAttachment.Properties.IDProjectStorageAlias);
            }
        }

        /// <summary>
        /// Name of the imported file.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectAttachment.Properties.Name);
            }
        }

        /// <summary>
        /// Full path or url pointing to the file.
        /// </summary>
        public string Address
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectAttachment.Properties.Address);
            }
        }

        /// <summary>
        /// Cross Reference Key to another database (used during migration process).
        /// </summary>
        public string Reference
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectAttachment.Properties.Reference);
            }
        }

        /// <summary>
        /// Extra data required by the engine and not normally visualized.
        /// </summary>
        public string ExtraData
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectAttachment.Properties.ExtraData);
            }
        }

    }
}

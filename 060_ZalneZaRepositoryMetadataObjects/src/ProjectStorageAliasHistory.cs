/*
 * Exposes read-only values from one ProjectStorageAlias history record, looking up each property
 * in RawData by its ProjectStorageAlias descriptor property. Every getter calls OnAccess first and
 * only then reads through the typed GetValue, so whatever OnAccess prepares is in place before
 * RawData is touched. Nothing here writes back; the record is only read.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectStorageAliasHistory : HistoryBase
    {
        internal ProjectStorageAliasHistory(DataObjectBase parent)
            : base(parent)
        {
        }


        public ZalneZa.Common.ObjectId IDProject
        {
            get
            {
                // Must run before RawData is read; every getter in this type keeps the same order.
                OnAccess();
                // GetValue is given the descriptor property itself, not its ordinal, unlike the
                // bulk rows, which index Data directly.
                return RawData.GetValue<ZalneZa.Common.ObjectId>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDProject);
            }
        }


        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Name);
            }
        }


        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Description);
            }
        }


        public ZalneZa.Common.ObjectId IDStorageType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDStorageType);
            }
        }


        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IDProjectContent);
            }
        }


        /// <summary>
        /// Returned as the raw int stored in the record, not as the ProjectContentState enum that
        /// the bulk rows expose; callers cast it themselves if they need the enum.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.ProjectContentState);
            }
        }


        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.IsProjectContentProtected);
            }
        }


        public string Definition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(Common.Metadata.ObjectDescriptors.ProjectStorageAlias.Properties.Definition);
            }
        }
    }
}

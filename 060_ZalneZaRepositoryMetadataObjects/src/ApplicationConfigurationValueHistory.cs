/*
 * Exposes read-only snapshot values of an ApplicationConfigurationValue, built on HistoryBase
 * around a parent object. Each getter first calls OnAccess and then reads RawData through the
 * ApplicationConfigurationValue descriptor's properties. There are no setters. ProjectContentState
 * comes back as the stored int rather than the enum, and IDProjectContent keeps the descriptor's
 * name where the live object uses ProjectContentID.
 */
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using PostSharp.Patterns.Contracts;

// This class has been generated automatically. Don't modify it. Derive from it, if you do want to custom it.
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationConfigurationValueHistory : HistoryBase
    {
        /// <summary>
        /// Only the parent is passed on; HistoryBase owns the link to it.
        /// </summary>
        internal ApplicationConfigurationValueHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>
        /// OnAccess runs before RawData is read, and every getter here follows that same order.
        /// </summary>
        public ObjectId IDProject { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProject); } }

        public string Name { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ApplicationConfigurationValue.Properties.Name); } }

        public string Description { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ApplicationConfigurationValue.Properties.Description); } }

        public string Value { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ApplicationConfigurationValue.Properties.Value); } }

        public ObjectId IDProjectContent { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProjectContent); } }

        /// <summary>
        /// Returns the stored int unchanged; callers convert it to ProjectContentState themselves
        /// if they need the enum.
        /// </summary>
        public int ProjectContentState { get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.ApplicationConfigurationValue.Properties.ProjectContentState); } }

        public bool IsProjectContentProtected { get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.ApplicationConfigurationValue.Properties.IsProjectContentProtected); } }
    }
}

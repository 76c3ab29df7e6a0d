/*
 * Collects bulk rows for user settings and holds the row type behind them. AddData builds a row
 * that shares the collection's ParentIndex and ParentGetter, appends it, and returns it to be
 * filled. Each row stores its values in eight slots, placed by the ordinal indexes of the
 * ApplicationBookingStoreUserSetting descriptor. Id slots go through DataConversion.ToObjectId on
 * read. The content state slot is kept as an int and the protection flag as a bool, and both get
 * defaults so they can be read before anyone sets them.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using PostSharp.Patterns.Contracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Bulk version of variables <see cref="ApplicationBookingStoreUserSetting"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationBookingStoreUserSettingBulk : BulkCollection
    {
        internal ApplicationBookingStoreUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// The row is in the collection before the caller sets any property. Later assignments
		/// change that same appended instance.
		/// </summary>
		public ApplicationBookingStoreUserSettingBulkData AddData()
		{
            ApplicationBookingStoreUserSettingBulkData data = new ApplicationBookingStoreUserSettingBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
    }

    /// <summary>
    /// Bulk version of variables <see cref="ApplicationBookingStoreUserSetting"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationBookingStoreUserSettingBulkData : BulkDataBase
    {
        /// <summary>
        /// Eight slots back this row; its seven properties use descriptor ordinals to find their
        /// slots.
        /// </summary>
        internal ApplicationBookingStoreUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(8, parentIndex, parentGetter)
		{
		}

        public ObjectId IDProjectOrModel
        {
            // Keeps the descriptor's IDProjectOrModel name and slot. The permission row uses the
            // same slot but exposes it under another name.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        public ObjectId SettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDSetting.OrdinalIndex] = value; }
        }

        public string Value
        {
            // A plain cast, so an unset slot comes back as null and a non-string value throws.
            get { return (string)Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.Value.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // The slot is unboxed as int and then cast to the enum. The setter therefore stores
            // the enum converted to int.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            // Unboxes to bool directly. This only succeeds because InitializeDefaultValues writes
            // false into slot 7 for rows that never set the flag.
            get { return (bool)Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ApplicationBookingStoreUserSetting; } }

        /// <summary>
        /// Fixed slots 6 and 7 get 0 and false. Those are the values the state and protection
        /// getters unbox when the caller has left them unset.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            this.Data[6] = 0;
            this.Data[7] = false;
        }

        /// <summary>
        /// User settings carry no child rows, so dataList is left unchanged.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}

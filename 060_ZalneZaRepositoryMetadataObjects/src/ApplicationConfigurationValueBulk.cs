/*
 * Builds configuration-value rows for bulk insertion into a collection tied to one parent. AddData
 * creates a row carrying the collection's ParentIndex and ParentGetter, appends it, and hands it
 * back to be filled. Each row is an eight-slot array. Its properties place values at the ordinal
 * indexes of the ApplicationConfigurationValue descriptor, with no validation. Default values go
 * into fixed slots when a row is initialised, so the unboxing getters have something to read.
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
    /// Bulk version of variables <see cref="ApplicationConfigurationValue"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationConfigurationValueBulk : BulkCollection
    {
        internal ApplicationConfigurationValueBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

		/// <summary>
		/// Every row added here shares the collection's parent information. Rows are appended
		/// before they are returned, so they are filled in place.
		/// </summary>
		public ApplicationConfigurationValueBulkData AddData()
		{
            ApplicationConfigurationValueBulkData data = new ApplicationConfigurationValueBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
    }

    /// <summary>
    /// Bulk version of variables <see cref="ApplicationConfigurationValue"/> class.
    /// </summary>
    /// <seealso cref="BulkCollection"/>/>
    public sealed class ApplicationConfigurationValueBulkData : BulkDataBase
    {
        /// <summary>
        /// Eight slots, one per descriptor property, matching the InitialCapacity of 8 that
        /// ApplicationConfigurationValue reports.
        /// </summary>
        internal ApplicationConfigurationValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(8, parentIndex, parentGetter)
		{
		}

        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProject.OrdinalIndex]); }
            // Unlike ApplicationConfigurationValue.IDProject, this setter stores the id without
            // validation or a parent-change notification.
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProject.OrdinalIndex] = value; }
        }

        public string Name
        {
            // A plain string cast of the slot. The empty-string default set in
            // InitializeDefaultValues is what an unset name returns, if slot 2 is the Name
            // ordinal.
            get { return (string)Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.Name.OrdinalIndex] = value; }
        }

        public string Description
        {
            get { return (string)Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.Description.OrdinalIndex] = value; }
        }

        public string Value
        {
            get { return (string)Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.Value.OrdinalIndex] = value; }
        }

        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        public ProjectContentState ProjectContentState
        {
            // Unboxes the stored int before casting to the enum, so the slot must never hold the
            // enum value itself; the setter converts to int.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            // A direct bool unboxing that depends on slot 7 holding false until the caller sets
            // it.
            get { return (bool)Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ApplicationConfigurationValue.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ApplicationConfigurationValue; } }

        /// <summary>
        /// Writes fixed slots: 2 gets an empty string, 6 gets 0 and 7 gets false. These are the
        /// same values ApplicationConfigurationValue.InitializeDefaultValues writes through
        /// descriptor indexes.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            this.Data[2] = string.Empty;
            this.Data[6] = 0;
            this.Data[7] = false;
        }

        /// <summary>
        /// Configuration values have no children, so no child data is added.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}

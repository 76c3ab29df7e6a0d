using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a bulk preparation collection that can be used to insert multiple instances of related <see cref="ReportingUserPermission">ReportingUserPermission</see> 
    /// objects.
    /// </summary>
    public sealed class ReportingUserPermissionBulk : BulkCollection
    {
        /// <summary>
        /// parentIndex is the data slot that receives the parent id, and parentGetter supplies that
        /// id when the bulk is prepared.
        /// </summary>
        internal ReportingUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter) { }

        /// <summary>
        /// Adds a new data item for bulk initialization.
        /// </summary>
        /// <returns>Returns an instance of <see cref="ReportingUserPermissionBulkData">ReportingUserPermissionBulkData</see> that contains properties for setting up the newly created 
        /// data member, plus access to its related child collections.</returns>
        public ReportingUserPermissionBulkData AddData()
        {
            // Each data item receives the collection's own parent index and getter, so all items
            // link to the same parent.
            var bulk = new ReportingUserPermissionBulkData(ParentIndex, ParentGetter);
            Append(bulk);
            return bulk;
        }
    }

    /// <summary>
    /// This class serves to bulk creation of <see cref="ReportingUserPermission">ReportingUserPermission</see> objects.
    /// </summary>
    public sealed class ReportingUserPermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// The item holds 4 data slots. Properties address them through descriptor ordinals, so
        /// this count must cover the highest ordinal used.
        /// </summary>
        internal ReportingUserPermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) 
            : base(4, parentIndex, parentGetter) { }

        /// <summary>
        /// Gives or sets the ID of the permission object of the reportingUserPermission object.
        /// </summary>
        public ObjectId PermissionID
        {
            // An unset slot goes through DataConversion.ToObjectId. What it returns for a missing
            // value depends on that conversion.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserPermission.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the authorization object of the reportingUserPermission object.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the reporting object of the reportingUserPermission object.
        /// </summary>
        public ObjectId ReportingID
        {
            // ReportingID is stored in the IDProjectOrModel column. The property name does not
            // match the descriptor name.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ReportingUserPermission.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ReportingUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }




        /// <summary>
        /// Gets the descriptor associated with the type of related objects.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ReportingUserPermission; }
        }

        /// <summary>
        /// No defaults are set, so every slot stays unset until the caller assigns it.
        /// </summary>
        protected override void InitializeDefaultValues()
        { }

        /// <summary>
        /// This type has no child bulks, so there is nothing to add to the execution list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        { }
    }
}

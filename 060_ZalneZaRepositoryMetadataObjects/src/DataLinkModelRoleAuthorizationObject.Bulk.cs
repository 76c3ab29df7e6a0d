/*
 * Builds batches of new DataLinkModelRoleAuthorizationObject rows, each linking a role id to an
 * authorization object id, for a bulk save. The collection's AddData creates a package with the
 * collection's parent index and getter, appends it and returns it for the caller to fill. Packages
 * hold their values in the base Data slots by descriptor ordinal. They have no child collections,
 * so preparing them adds nothing beyond their own row.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Used to prepare a data object collection for associating with their parent dependency object.
    /// </summary>
	public sealed class DataLinkModelRoleAuthorizationObjectBulk : BulkCollection
	{
        #region Construction

        internal DataLinkModelRoleAuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Adds a new data package and returns it for property initialization.
        /// </summary>
        /// <returns></returns>
        public DataLinkModelRoleAuthorizationObjectBulkData AddData()
        {
            // Appended before it is returned, so later property sets on the returned package
            // change the entry already queued.
            var data = new DataLinkModelRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);
            Append(data);

            return data;
        }

        #endregion
    }

    /// <summary>
    /// Represents a data package for a business object DataLinkModelRoleAuthorizationObject.
    /// </summary>
    public sealed class DataLinkModelRoleAuthorizationObjectBulkData : BulkDataBase
    {
        #region Construction/Initialization

        /// <summary>
        /// Forwards the parent link to BulkDataBase with the fixed value 3.
        /// </summary>
        internal DataLinkModelRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

        #endregion
        #region Properties

        public ObjectId DataLinkModelRoleID
        { 
            // Ids are converted through DataConversion.ToObjectId on read and stored as given on
            // write.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDRole.OrdinalIndex] = value; }
        }

        public ObjectId AuthorizationObjectID
        { 
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        #endregion

        #region Base class overrides

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.DataLinkModelRoleAuthorizationObject; }
        }

        /// <summary>
        /// Left empty: neither id slot gets a default value, so the caller is expected to set both.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// Empty because this object type has no child bulk collections to add to the list.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }

        #endregion
    }
}

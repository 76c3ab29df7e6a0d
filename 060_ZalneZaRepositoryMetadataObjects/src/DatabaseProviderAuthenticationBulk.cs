/*
 * Provides a collection of provider-authentication link records, together with the record type,
 * and each record holds two ObjectId references. AddData creates a record bound to the
 * collection's own parent index and parent getter, appends it and returns it to be filled. The
 * record sets no defaults and has no children.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class DatabaseProviderAuthenticationBulk : BulkCollection
    {
	    internal DatabaseProviderAuthenticationBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

	    /// <summary>
	    /// The returned record is already appended, so the caller fills it in afterwards and does
	    /// not add it separately.
	    /// </summary>
	    public DatabaseProviderAuthenticationBulkData AddData()
        {
            var newDataRecord = new DatabaseProviderAuthenticationBulkData(ParentIndex, ParentGetter);
            Append(newDataRecord);
            return newDataRecord;
        }
    }

    public sealed class DatabaseProviderAuthenticationBulkData : BulkDataBase
    {
	    /// <summary>
	    /// Passes 3 to BulkDataBase along with the parent index and getter; the record exposes two
	    /// properties.
	    /// </summary>
	    internal DatabaseProviderAuthenticationBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter)
        {
        }

        public ObjectId DatabaseProviderID
        {
            // The getter converts the raw slot through DataConversion.ToObjectId; nothing is
            // defaulted, so a record never assigned here yields whatever that conversion makes of
            // the slot's initial content.
            get { return DataConversion.ToObjectId(Data[DatabaseProviderAuthentication.ObjectType.Properties.IDDatabaseProvider.OrdinalIndex]); }
            set { Data[DatabaseProviderAuthentication.ObjectType.Properties.IDDatabaseProvider.OrdinalIndex] = value; }
        }
        
        public ObjectId DatabaseAuthenticationTypeID
        {
            get { return DataConversion.ToObjectId(Data[DatabaseProviderAuthentication.ObjectType.Properties.IDDatabaseAuthenticationType.OrdinalIndex]); }
            set { Data[DatabaseProviderAuthentication.ObjectType.Properties.IDDatabaseAuthenticationType.OrdinalIndex] = value; }
        }
        #region BulkDataBase implementation

        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProviderAuthentication; }
        }


        #endregion

        #region ObjectDataBase implementation

        /// <summary>
        /// Left empty because neither ObjectId slot is given a default value.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
        #endregion

    }
}

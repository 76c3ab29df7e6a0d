/*
 * Holds a collection of database provider records, each with a name, a description and capability
 * flags. Each record also has two child collections, for authentication links and data type links,
 * which are created lazily. AddData binds each new record to the collection's parent index and
 * getter and appends it. PrepareChildData forwards dataList to whichever child collections exist,
 * authentication first and then data types. The children get parent index 1 and a getter that
 * reads the provider record's Id each time it is called.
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
    /// <summary>
    /// Database provider definition which includes datatype and authentication restriction
    /// </summary>
    public sealed class DatabaseProviderBulk : BulkCollection
    {
	    internal DatabaseProviderBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

	    /// <summary>
	    /// The record is appended before it is returned, so it is already part of the collection
	    /// even if the caller never sets its fields.
	    /// </summary>
	    public DatabaseProviderBulkData AddData()
        {
            var newDataRecord = new DatabaseProviderBulkData(ParentIndex, ParentGetter);
            Append(newDataRecord);
            return newDataRecord;
        }
    }

    /// <summary>
    /// Database provider definition which includes datatype and authentication restriction
    /// </summary>
    public sealed class DatabaseProviderBulkData : BulkDataBase
    {
        /// <summary>
        /// Both child collections stay null until their property is first read, and a null
        /// collection means PrepareChildData has no child rows to forward.
        /// </summary>
        private DatabaseProviderAuthenticationBulk _bulkDatabaseProviderAuthentication;
        private DatabaseProviderDataTypeBulk _bulkDatabaseProviderDataType;
        internal DatabaseProviderBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter)
        {
        }

        public string Name
        {
            get { return (string) Data[DatabaseProvider.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        
        public string Description
        {
            get { return (string) Data[DatabaseProvider.ObjectType.Properties.Description.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Like the other flags, this getter needs a bool in its slot; InitializeDefaultValues
        /// seeds slots 3 to 7 with false, and unboxing a null slot throws.
        /// </summary>
        public bool UseODBO
        {
            get { return (bool) Data[DatabaseProvider.ObjectType.Properties.UseODBO.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.UseODBO.OrdinalIndex] = value; }
        }
        
        public bool NTAuthPossible
        {
            get { return (bool) Data[DatabaseProvider.ObjectType.Properties.NTAuthPossible.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.NTAuthPossible.OrdinalIndex] = value; }
        }
        
        public bool IsRDBMS
        {
            get { return (bool) Data[DatabaseProvider.ObjectType.Properties.IsRDBMS.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.IsRDBMS.OrdinalIndex] = value; }
        }
        
        public bool IsOLAP
        {
            get { return (bool) Data[DatabaseProvider.ObjectType.Properties.IsOLAP.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.IsOLAP.OrdinalIndex] = value; }
        }
        
        public bool IsSAP
        {
            get { return (bool) Data[DatabaseProvider.ObjectType.Properties.IsSAP.OrdinalIndex]; }
            set { Data[DatabaseProvider.ObjectType.Properties.IsSAP.OrdinalIndex] = value; }
        }
        #region BulkDataBase implementation

        internal override ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProvider; }
        }


        #endregion

        #region ObjectDataBase implementation

        protected override void InitializeDefaultValues()
        {
            // Written by literal index rather than through descriptor ordinals, so reordering the
            // DatabaseProvider properties means editing these lines too; slots 0 and 2 are left
            // unset.
            Data[1] = string.Empty;
            Data[3] = false;
            Data[4] = false;
            Data[5] = false;
            Data[6] = false;
            Data[7] = false;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Skipping a collection that was never created avoids allocating an empty one that
            // would add nothing to dataList.
            if (_bulkDatabaseProviderAuthentication != null)
            {
                _bulkDatabaseProviderAuthentication.PrepareBulkExecution(dataList);
            }

            if (_bulkDatabaseProviderDataType != null)
            {
                _bulkDatabaseProviderDataType.PrepareBulkExecution(dataList);
            }
        }
        #endregion
        public DatabaseProviderAuthenticationBulk DatabaseProviderAuthenticationBulk
        {
            // The lambda captures this record, so Id is read when the child collection calls the
            // getter, not when the collection is built. A provider whose Id changes later still
            // passes its current value to its children.
            get { return _bulkDatabaseProviderAuthentication ?? (_bulkDatabaseProviderAuthentication = new DatabaseProviderAuthenticationBulk(1, () => Id)); }
        }

        public DatabaseProviderDataTypeBulk DatabaseProviderDataTypeBulk
        {
            get { return _bulkDatabaseProviderDataType ?? (_bulkDatabaseProviderDataType = new DatabaseProviderDataTypeBulk(1, () => Id)); }
        }

    }
}

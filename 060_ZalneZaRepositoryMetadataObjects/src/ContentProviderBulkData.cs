using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class used in bulk execution to store ContentProvider properties.
    ///</summary>
    public sealed class ContentProviderBulkData : BulkDataBase {
        /// <summary>
        /// Initializes a new object of the <see cref="ContentProviderBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">The <see cref="ParentIndex"/>.</param>
        /// <param name="parentGetter">The <see cref="ParentGetter"/>.</param>
        internal ContentProviderBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(2, parentIndex, parentGetter) {
            // constructor
        }

        
        /// <summary>
        /// Gets or sets the value of the IDProvider property.
        /// </summary>
        /// <value>A <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId IDProvider {
            // This is a direct cast with no default, unlike the DataConversion reads in other bulk
            // data classes.
            get { return (ObjectId)Data[ContentProvider.ObjectType.Properties.IDProvider.OrdinalIndex]; }
            set { Data[ContentProvider.ObjectType.Properties.IDProvider.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the type of object.
        /// </summary>
        /// <value>Type of the object.</value>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ContentProvider; } }
        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues() {
        }
        /// <summary>
        /// Prepares the child data.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
        }
    }
}

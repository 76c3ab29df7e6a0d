using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class used in bulk execution to store AuthorizationSettingValue properties.
    ///</summary>
    public sealed class AuthorizationSettingValueBulkData : BulkDataBase {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationSettingValueBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">The <see cref="ParentIndex"/>.</param>
        /// <param name="parentGetter">The <see cref="ParentGetter"/>.</param>
        internal AuthorizationSettingValueBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter) {
            // constructor
        }

        
        /// <summary>
        /// Gets or sets the value of the Setting's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId SettingID {
            // Neither ID has a default; DataConversion handles the conversion when they are read.
            get { return DataConversion.ToObjectId(Data[AuthorizationSettingValue.ObjectType.Properties.IDSetting.OrdinalIndex]); }
            set { Data[AuthorizationSettingValue.ObjectType.Properties.IDSetting.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the AuthorizationObject's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId AuthorizationObjectID {
            get { return DataConversion.ToObjectId(Data[AuthorizationSettingValue.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[AuthorizationSettingValue.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Value property.
        /// </summary>
        /// <value>A <see cref="string" /> that contains the value of this property.</value>
        public string Value {
            // Value has no default, so it may read as null until set.
            get { return (string)Data[AuthorizationSettingValue.ObjectType.Properties.Value.OrdinalIndex]; }
            set { Data[AuthorizationSettingValue.ObjectType.Properties.Value.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the type of object.
        /// </summary>
        /// <value>Type of the object.</value>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AuthorizationSettingValue; } }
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

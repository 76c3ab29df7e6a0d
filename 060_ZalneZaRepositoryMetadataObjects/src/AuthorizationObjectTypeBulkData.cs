using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Succinct class used in bulk execution to store AuthorizationObjectType properties.
    ///</summary>
    public sealed class AuthorizationObjectTypeBulkData : BulkDataBase {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationObjectTypeBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">The <see cref="ParentIndex"/>.</param>
        /// <param name="parentGetter">The <see cref="ParentGetter"/>.</param>
        internal AuthorizationObjectTypeBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter) {
            // constructor
        }

        
        /// <summary>
        /// Gets or sets the value of the Name property.
        /// </summary>
        /// <value>A <see cref="string" /> that contains the value of this property.</value>
        public string Name {
            // Name defaults to an empty string; Description has no default and may read as null.
            get { return (string)Data[AuthorizationObjectType.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[AuthorizationObjectType.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Description property.
        /// </summary>
        /// <value>A <see cref="string" /> that contains the value of this property.</value>
        public string Description {
            get { return (string)Data[AuthorizationObjectType.ObjectType.Properties.Description.OrdinalIndex]; }
            set { Data[AuthorizationObjectType.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Enum property.
        /// </summary>
        /// <value>A <see cref="int" /> that contains the value of this property.</value>
        public int Enum {
            // Enum and Type are unboxed as int, so the slot must hold a boxed int; both are seeded
            // with 0 for that reason.
            get { return (int)Data[AuthorizationObjectType.ObjectType.Properties.Enum.OrdinalIndex]; }
            set { Data[AuthorizationObjectType.ObjectType.Properties.Enum.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the SsoType's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId SsoType {
            // Unlike the other ID properties this casts directly instead of using DataConversion,
            // and no default is set, so reading it before assignment relies on what the slot
            // already holds.
            get { return (ObjectId)Data[AuthorizationObjectType.ObjectType.Properties.SsoType.OrdinalIndex]; }
            set { Data[AuthorizationObjectType.ObjectType.Properties.SsoType.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Type property.
        /// </summary>
        /// <value>A <see cref="int" /> that contains the value of this property.</value>
        public int Type {
            get { return (int)Data[AuthorizationObjectType.ObjectType.Properties.Type.OrdinalIndex]; }
            set { Data[AuthorizationObjectType.ObjectType.Properties.Type.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the type of object.
        /// </summary>
        /// <value>Type of the object.</value>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AuthorizationObjectType; } }
        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues() {
            // Properties with default value.
            Data[AuthorizationObjectType.ObjectType.Properties.Name.OrdinalIndex] = string.Empty;
            // 0 is written as an int literal so the later (int) unboxing cast succeeds.
            Data[AuthorizationObjectType.ObjectType.Properties.Enum.OrdinalIndex] = 0;
            Data[AuthorizationObjectType.ObjectType.Properties.Type.OrdinalIndex] = 0;
        }
        /// <summary>
        /// Prepares the child data.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
        }
    }
}

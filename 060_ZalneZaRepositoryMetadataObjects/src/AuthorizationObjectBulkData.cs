using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects {
    
    /// <summary>
    /// Succinct class used in bulk execution to store AuthorizationObject properties.
    ///</summary>
    public sealed class AuthorizationObjectBulkData : BulkDataBase {
        /// <summary>
        /// Initializes a new object of the <see cref="AuthorizationObjectBulkData"/> class.
        /// </summary>
        /// <param name="parentIndex">The <see cref="ParentIndex"/>.</param>
        /// <param name="parentGetter">The <see cref="ParentGetter"/>.</param>
        internal AuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter) {
            // constructor
        }

        
        /// <summary>
        /// Gets or sets the value of the AuthorizationObjectType's ID property.
        /// </summary>
        /// <value>An <see cref="ObjectId" /> that contains the value of this property.</value>
        public ObjectId AuthorizationObjectTypeID {
            // ObjectId slots are read through DataConversion rather than a direct cast, so the
            // stored value need not already be an ObjectId; the setter stores the ObjectId as
            // given.
            get { return DataConversion.ToObjectId(Data[AuthorizationObject.ObjectType.Properties.IDAuthorizationObjectType.OrdinalIndex]); }
            set { Data[AuthorizationObject.ObjectType.Properties.IDAuthorizationObjectType.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Name property.
        /// </summary>
        /// <value>A <see cref="string" /> that contains the value of this property.</value>
        public string Name {
            // A plain cast: Name is seeded with an empty string by InitializeDefaultValues, so it
            // reads as empty rather than null until assigned.
            get { return (string)Data[AuthorizationObject.ObjectType.Properties.Name.OrdinalIndex]; }
            set { Data[AuthorizationObject.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Description property.
        /// </summary>
        /// <value>A <see cref="string" /> that contains the value of this property.</value>
        public string Description {
            // Description gets no default, so this returns whatever the base class leaves in the
            // slot, possibly null, until it is set.
            get { return (string)Data[AuthorizationObject.ObjectType.Properties.Description.OrdinalIndex]; }
            set { Data[AuthorizationObject.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Identity property.
        /// </summary>
        /// <value>A <see cref="string" /> that contains the value of this property.</value>
        public string Identity {
            get { return (string)Data[AuthorizationObject.ObjectType.Properties.Identity.OrdinalIndex]; }
            set { Data[AuthorizationObject.ObjectType.Properties.Identity.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Active property.
        /// </summary>
        /// <value>A <see cref="bool" /> that contains the value of this property.</value>
        public bool Active {
            // The unboxing cast needs a boxed bool in the slot; InitializeDefaultValues puts false
            // there so a fresh object can be read without setting it first.
            get { return (bool)Data[AuthorizationObject.ObjectType.Properties.Active.OrdinalIndex]; }
            set { Data[AuthorizationObject.ObjectType.Properties.Active.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets or sets the value of the AddedByLogon property.
        /// </summary>
        /// <value>A <see cref="bool" /> that contains the value of this property.</value>
        public bool AddedByLogon {
            get { return (bool)Data[AuthorizationObject.ObjectType.Properties.AddedByLogon.OrdinalIndex]; }
            set { Data[AuthorizationObject.ObjectType.Properties.AddedByLogon.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Gets the type of object.
        /// </summary>
        /// <value>Type of the object.</value>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AuthorizationObject; } }
        
        /// <summary>
        /// Initializes the default values.
        /// </summary>
        protected override void InitializeDefaultValues() {
            // Properties with default value.
            Data[AuthorizationObject.ObjectType.Properties.Name.OrdinalIndex] = string.Empty;
            // Identity starts empty, matching Name, so both string columns read as empty rather
            // than null unless assigned.
            Data[AuthorizationObject.ObjectType.Properties.Identity.OrdinalIndex] = string.Empty;
            // Both flags start false; without these defaults the bool getters would need a value
            // to be set before any read.
            Data[AuthorizationObject.ObjectType.Properties.Active.OrdinalIndex] = false;
            Data[AuthorizationObject.ObjectType.Properties.AddedByLogon.OrdinalIndex] = false;
        }
        
        /// <summary>
        /// Prepares the child data.
        /// </summary>
        /// <param name="dataList">The data list.</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
        }
    }
}

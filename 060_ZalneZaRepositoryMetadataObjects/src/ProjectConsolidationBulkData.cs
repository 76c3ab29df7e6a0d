using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A item of <see cref="ProjectConsolidationBulk"/> used to store a Project in its bulk representation.
	/// It is used for bulk creation of new Project instances.
    /// In this representation bulk data items are serialized to the repository as an array of bulk data blocks.
	/// </summary>
	public sealed class ProjectConsolidationBulkData : BulkDataBase
	{
        #region --- Constructors ---
        /// <summary>
        /// Reserves 8 value slots, one per ordinal index of the ProjectConsolidation properties.
        /// </summary>
        internal ProjectConsolidationBulkData (int parentIndex, Func<ObjectId> parentGetter)
            : base (8, parentIndex, parentGetter)
        {
        }
        #endregion --- Constructors ---
        
        
        #region --- Public API ---
        #region --- Attribute accessors ---
        
        /// <summary>
        /// Foreign key from the consolidated project. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId IDProject
        {
            // A direct cast rather than DataConversion, so reading it before it is set yields
            // null, not a converted value.
            get { return (ObjectId) Data[ObjectDescriptors.ProjectConsolidation.Properties.IDProject.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.IDProject.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Description of the consolidated project. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public string Name
        {
            get { return (string) Data[ObjectDescriptors.ProjectConsolidation.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Description of the consolidated project. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>Default value:</b> <see cref="string.Empty"/>.
        /// </para>
        /// </remarks>
        public string Description
        {
            get { return (string) Data[ObjectDescriptors.ProjectConsolidation.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Foreign key from the shared string containing the name of the project. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId ProjectNameSharedStringID
        {
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectConsolidation.Properties.IDProjectNameSharedString.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.IDProjectNameSharedString.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Foreign key from the xml content. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId XMLObjectDefinitionID
        {
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectConsolidation.Properties.IDXMLObjectDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.IDXMLObjectDefinition.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Foreign key from the application store structure. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId IDApplicationBookingStore
        {
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectConsolidation.Properties.IDApplicationBookingStore.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.IDApplicationBookingStore.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// XML resource. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </para>
        /// <para>
        /// <b>Storage type:</b> Text (Length: unlimited).<br/>
        /// <b>Trimmed value:</b> No.<br/>
        /// <b>UTF8 Support:</b> Yes.
        /// </para>
        /// </remarks>
        public string XML
        {
            get { return (string) Data[ObjectDescriptors.ProjectConsolidation.Properties.XML.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectConsolidation.Properties.XML.OrdinalIndex] = value; }
        }
        #endregion --- Attribute accessors ---
        #endregion --- Public API ---
        
        #region --- Internal implementation ---
        /// <inheritdoc cref="BulkDataBase.ObjectType"/>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectConsolidation; }
        }
        

        /// <inheritdoc cref="BulkDataBase.InitializeDefaultValues"/>
        protected override void InitializeDefaultValues()
        {
        // Slot 2 holds Description, the only documented default for this type. The index follows
        // the descriptor ordinal.
        Data[2] = string.Empty;

        }
        

        /// <inheritdoc cref="BulkDataBase.PrepareChildData"/>
        protected override void PrepareChildData (List<TypedObjectData> dataList)
        {
        }
        
        #endregion --- Internal implementation ---
	}
}

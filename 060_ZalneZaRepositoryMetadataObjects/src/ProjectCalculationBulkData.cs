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
	/// A item of <see cref="ProjectCalculationBulk"/> used to store a Project in its bulk representation.
	/// It is used for bulk creation of new Project instances.
    /// In this representation bulk data items are serialized to the repository as an array of bulk data blocks.
	/// </summary>
	public sealed class ProjectCalculationBulkData : BulkDataBase
	{
        #region --- Constructors ---
        /// <summary>
        /// Reserves 12 value slots, one per ordinal index of the ProjectCalculation properties.
        /// </summary>
        internal ProjectCalculationBulkData (int parentIndex, Func<ObjectId> parentGetter)
            : base (12, parentIndex, parentGetter)
        {
        }
        #endregion --- Constructors ---
        
        
        #region --- Public API ---
        #region --- Attribute accessors ---
        
        /// <summary>
        /// Shared string. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId IDProjectAlias
        {
            // Read through DataConversion, unlike the direct casts used for the other types, so a
            // slot that was never set can be handled by the conversion.
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectCalculation.Properties.IDProjectAlias.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.IDProjectAlias.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Project name.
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
            get { return (string) Data[ObjectDescriptors.ProjectCalculation.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Should be saved when project is the versioning mode. 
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
        /// <b>Default value:</b> <see cref="string.Empty"/>.
        /// </para>
        /// </remarks>
        public string Description
        {
            get { return (string) Data[ObjectDescriptors.ProjectCalculation.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Project referenced XML definitions configuration. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId XMLDefinitionID
        {
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectCalculation.Properties.IDXMLDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.IDXMLDefinition.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Project Owner. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public string OwnerID
        {
            get { return (string) Data[ObjectDescriptors.ProjectCalculation.Properties.OwnerID.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.OwnerID.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Foreign key for the 'new' created project. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId ProjectID
        {
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectCalculation.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.IDProject.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Old project name. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public string OldName
        {
            get { return (string) Data[ObjectDescriptors.ProjectCalculation.Properties.OldName.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.OldName.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// Foreign key from the new project content. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectCalculation.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// State of the content. 
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public ProjectContentState ProjectContentState
        {
            // The enum is stored as its int value. Reading an unset slot fails with a cast
            // exception unless the default has set it.
            get { return (ProjectContentState) (int) Data[ObjectDescriptors.ProjectCalculation.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.ProjectContentState.OrdinalIndex] = (int) value; }
        }
        
        /// <summary>
        /// Indicates whether source project is primary protected. 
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
        /// <b>Default value:</b> false.
        /// </para>
        /// </remarks>
        public bool IsProjectContentProtected
        {
            // A direct unboxing cast, so this relies on the default below having filled the slot.
            get { return (bool) Data[ObjectDescriptors.ProjectCalculation.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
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
            get { return (string) Data[ObjectDescriptors.ProjectCalculation.Properties.XML.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectCalculation.Properties.XML.OrdinalIndex] = value; }
        }
        #endregion --- Attribute accessors ---
        #endregion --- Public API ---
        
        #region --- Internal implementation ---
        /// <inheritdoc cref="BulkDataBase.ObjectType"/>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectCalculation; }
        }
        

        /// <inheritdoc cref="BulkDataBase.InitializeDefaultValues"/>
        protected override void InitializeDefaultValues()
        {
        // Default slots are fixed by ordinal: 2 is Description, 9 is ProjectContentState and 10 is
        // IsProjectContentProtected, matching the documented defaults. If the descriptor ordinals
        // change, these indexes must change with them.
        Data[2] = string.Empty;
// Stored as an int, matching how the ProjectContentState setter writes the slot.
Data[9] = 0;
Data[10] = false;

        }
        

        /// <inheritdoc cref="BulkDataBase.PrepareChildData"/>
        protected override void PrepareChildData (List<TypedObjectData> dataList)
        {
        }
        
        #endregion --- Internal implementation ---
	}
}

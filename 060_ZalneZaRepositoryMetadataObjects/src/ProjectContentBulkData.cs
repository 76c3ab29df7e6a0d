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
	/// A item of <see cref="ProjectContentBulk"/> used to store a ProjectContent in its bulk representation.
	/// It is used for bulk creation of new ProjectContent instances.
    /// In this representation bulk data items are serialized to the repository as an array of bulk data blocks.
	/// </summary>
	public sealed class ProjectContentBulkData : BulkDataBase
	{
        /// <summary>
        /// The child bulks are created lazily on first access, so data items that never use them
        /// carry no child data.
        /// </summary>
        private ProjectContentTaskBulk _bulkProjectContentTask;
        private ProjectContentUpdateBulk _bulkProjectContentUpdate;

        #region --- Constructors ---
        /// <summary>
        /// Reserves 11 value slots, one per ordinal index of the ProjectContent properties.
        /// </summary>
        internal ProjectContentBulkData (int parentIndex, Func<ObjectId> parentGetter)
            : base (11, parentIndex, parentGetter)
        {
        }
        #endregion --- Constructors ---
        
        
        #region --- Public API ---
        #region --- Attribute accessors ---
        
        /// <summary>
        /// Foreign key from the project. 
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
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectContent.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectContent.Properties.IDProject.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.Name" copy="true"/>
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
        public string Name
        {
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.Name.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.Caption" copy="true"/>
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>Default value:</b> <see cref="string.Empty"/>.
        /// </para>
        /// </remarks>
        public string Caption
        {
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.Caption.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.Caption.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.Description" copy="true"/>
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public string Description
        {
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.Description.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.ContentVersion" copy="true"/>
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public string ContentVersion
        {
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.ContentVersion.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.ContentVersion.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.Type" copy="true"/>
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public int Type
        {
            // A direct unboxing cast on the slot, which the default sets to 0.
            get { return (int) Data[ObjectDescriptors.ProjectContent.Properties.Type.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.Type.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.Signature" copy="true"/>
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
        public string Signature
        {
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.Signature.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.Signature.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.XMLDefinitionID" copy="true"/>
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
            get { return DataConversion.ToObjectId (Data[ObjectDescriptors.ProjectContent.Properties.IDXMLDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectContent.Properties.IDXMLDefinition.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.LogicalIdentifer" copy="true"/>
        /// </summary>
        /// <remarks>
        /// A <c>null</c> return value indicates that the property has not been initialized.
        /// When setting the value a <see cref="Bulk.BulkPropertyValueNullException" /> is thrown if the property
        /// does not accept a <c>null</c> value and
        /// <see cref="Bulk.BulkPropertyValueOutsideRangeException" />, or when the value to set exceeds the
        /// property's maximum bounds.
        /// </remarks>
        public string LogicalIdentifer
        {
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.LogicalIdentifer.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.LogicalIdentifer.OrdinalIndex] = value; }
        }
        
        /// <summary>
        /// <see cref="ZalneZa.Repository.Metadata.Objects.ProjectContent.XML" copy="true"/>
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
            get { return (string) Data[ObjectDescriptors.ProjectContent.Properties.XML.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectContent.Properties.XML.OrdinalIndex] = value; }
        }
        #endregion --- Attribute accessors ---
        #endregion --- Public API ---
        
        #region --- Internal implementation ---
        /// <inheritdoc cref="BulkDataBase.ObjectType"/>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectContent; }
        }
        

        /// <inheritdoc cref="BulkDataBase.InitializeDefaultValues"/>
        protected override void InitializeDefaultValues()
        {
        // Slots 2, 3 and 5 are Name, Caption and Signature, which default to empty strings, and
        // slot 6 is Type, which defaults to 0. These follow the descriptor ordinals.
        Data[2] = string.Empty;
Data[3] = string.Empty;
Data[5] = string.Empty;
Data[6] = 0;

        }
        

        /// <inheritdoc cref="BulkDataBase.PrepareChildData"/>
        protected override void PrepareChildData (List<TypedObjectData> dataList)
        {
            // Only the child bulks that were actually accessed add their rows to the list. Tasks
            // are prepared before updates, which fixes their order in the list.
            if (_bulkProjectContentTask != null) _bulkProjectContentTask.PrepareBulkExecution (dataList);
			if (_bulkProjectContentUpdate != null) _bulkProjectContentUpdate.PrepareBulkExecution (dataList);
        }
        
        
        #region --- Child bulk collection accessors ---
        /// <summary>
        /// Gets the child bulk collection for the referencing collection.
        /// </summary>
        /// <returns>The referencing bulk collection instance.</returns>
        public ProjectContentTaskBulk ProjectContentTaskBulk
        {
            // Children use parent index 1 and read this item's Id lazily, so they bind to the id
            // the content has when the bulk executes.
            get { return _bulkProjectContentTask ?? (_bulkProjectContentTask = new ProjectContentTaskBulk (1, () => Id)); }
        }
		
		/// <summary>
        /// Gets the child bulk collection for the referenced collection.
        /// </summary>
        /// <returns>The referenced bulk collection instance.</returns>
        public ProjectContentUpdateBulk ProjectContentUpdateBulk
        {
            get { return _bulkProjectContentUpdate ?? (_bulkProjectContentUpdate = new ProjectContentUpdateBulk (1, () => Id)); }
        }
		#endregion --- Child bulk collection accessors ---
        #endregion --- Internal implementation ---
	}
}

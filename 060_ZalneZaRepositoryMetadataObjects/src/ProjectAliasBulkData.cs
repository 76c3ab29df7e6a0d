/*
 * Holds one row of ProjectAlias values for a bulk operation and, unlike the flat rows, can own
 * three child bulk collections. Scalar properties map to Data slots through
 * ObjectDescriptors.ProjectAlias ordinals. The child accessors create their collections lazily and
 * bind them to this row's Id through a getter. PrepareChildData forwards the caller's dataList to
 * each child collection that exists.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class ProjectAliasBulkData : BulkDataBase
	{
		/// <summary>
		/// These stay null until their accessor is first read. PrepareChildData treats null as a
		/// child with nothing to prepare.
		/// </summary>
		private ProjectCubeAttributeBulk _bulkProjectCubeAttribute;
		private ProjectDimensionAttributeBulk _bulkProjectDimensionAttribute;
		private ProjectCalculationBulk _bulkProjectCalculation;
		internal ProjectAliasBulkData(int parentIndex, Func<Common.ObjectId> parentGetter) : base(10, parentIndex, parentGetter) { }
		public Common.ObjectId IDProjectDataSource
		{
		  get { return Data[ObjectDescriptors.ProjectAlias.Properties.IDProjectDataSource.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.IDProjectDataSource.OrdinalIndex] = value; }
		}
		public string Name
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAlias.Properties.Name.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.Name.OrdinalIndex] = value; }
		}
		public string Description
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAlias.Properties.Description.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.Description.OrdinalIndex] = value; }
		}
		public string DatabaseName
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAlias.Properties.DatabaseName.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.DatabaseName.OrdinalIndex] = value; }
		}
		public Common.ObjectId ProjectID
		{
		  get { return Data[ObjectDescriptors.ProjectAlias.Properties.IDProject.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.IDProject.OrdinalIndex] = value; }
		}
		public string OldName
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAlias.Properties.OldName.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.OldName.OrdinalIndex] = value; }
		}
		public Common.ObjectId ProjectContentID
		{
		  get { return Data[ObjectDescriptors.ProjectAlias.Properties.IDProjectContent.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.IDProjectContent.OrdinalIndex] = value; }
		}
		/// <summary>
		/// The setter stores an int, and the getter unboxes it straight to the enum.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
		  get { return (ProjectContentState)Data[ObjectDescriptors.ProjectAlias.Properties.ProjectContentState.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}
		public bool IsProjectContentProtected
		{
		  get { return (bool)Data[ObjectDescriptors.ProjectAlias.Properties.IsProjectContentProtected.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAlias.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		#region Overrides
		
		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ProjectAlias; } }
		
		/// <summary>
		/// Seeds slots 2, 8 and 9 by raw index with an empty string, 0 and false. These writes are
		/// tied to the descriptor's current ordinal layout, not to property names.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		  Data[2] = string.Empty;
		  Data[8] = 0;
		  Data[9] = false;
		}
		
		/// <summary>
		/// Calls PrepareBulkExecution on the child bulks in a fixed order: cube attributes, then
		/// dimension attributes, then calculations. Any child whose accessor was never read is
		/// skipped, so unrequested children cause no allocation or work.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			if (_bulkProjectCubeAttribute != null)			
				_bulkProjectCubeAttribute.PrepareBulkExecution(dataList);			

			if (_bulkProjectDimensionAttribute != null)			
				_bulkProjectDimensionAttribute.PrepareBulkExecution(dataList);			

			if (_bulkProjectCalculation != null)			
				_bulkProjectCalculation.PrepareBulkExecution(dataList);			

		}
		#endregion

		#region Child Accessors
		
		/// <summary>
		/// Each accessor uses ?? to create its collection on first read, passing a literal parent
		/// index and the lambda () =&gt; Id. The lambda captures this row, so Id is read when the
		/// child invokes it rather than when the collection is built, and the child sees a later
		/// change to Id.
		/// </summary>
		public ProjectCubeAttributeBulk ProjectCubeAttributeBulk { get { return _bulkProjectCubeAttribute ?? (_bulkProjectCubeAttribute = new ProjectCubeAttributeBulk(8, ()=> Id)); } }
		public ProjectDimensionAttributeBulk ProjectDimensionAttributeBulk { get { return _bulkProjectDimensionAttribute ?? (_bulkProjectDimensionAttribute = new ProjectDimensionAttributeBulk(13, ()=> Id)); } }
		public ProjectCalculationBulk ProjectCalculationBulk { get { return _bulkProjectCalculation ?? (_bulkProjectCalculation = new ProjectCalculationBulk(1, ()=> Id)); } }
		
		#endregion

	}

}

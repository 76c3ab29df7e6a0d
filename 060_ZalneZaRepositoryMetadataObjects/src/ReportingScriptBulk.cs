/*
 * Holds reporting script rows in bulk form. ReportingScriptBulk.AddData creates a row bound to the
 * collection's ParentIndex and ParentGetter, appends it and returns it for the caller to fill.
 * ReportingScriptBulkData maps each property onto a base Data slot by ReportingScript descriptor
 * ordinal, reports that descriptor through ObjectType and owns no child collections.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class ReportingScriptBulk : Bulk.BulkCollection
	{
		internal ReportingScriptBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}

		public ReportingScriptBulkData AddData()
		{
			var data = new ReportingScriptBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}

	}

	public sealed class ReportingScriptBulkData : Bulk.BulkDataBase
	{
		/// <summary>
		/// 10 is passed to the base as the slot count; the highest hard-coded default slot is 8, so
		/// the count must stay above it as well as above every property ordinal.
		/// </summary>
		internal ReportingScriptBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(10, parentIndex, parentGetter)
		{
		}

		public ObjectId IDReporting
		{
			get { return DataConversion.ToObjectId(Data[ReportingScript.ObjectType.Properties.IDReporting.OrdinalIndex]); }
			set { Data[ReportingScript.ObjectType.Properties.IDReporting.OrdinalIndex] = value; }
		}

		public string Name
		{
			get { return (string)Data[ReportingScript.ObjectType.Properties.Name.OrdinalIndex]; }
			set { Data[ReportingScript.ObjectType.Properties.Name.OrdinalIndex] = value; }
		}

		public string Description
		{
			get { return (string)Data[ReportingScript.ObjectType.Properties.Description.OrdinalIndex]; }
			set { Data[ReportingScript.ObjectType.Properties.Description.OrdinalIndex] = value; }
		}

		public ObjectId ReportingScriptLanguageID
		{
			get { return DataConversion.ToObjectId(Data[ReportingScript.ObjectType.Properties.IDReportingScriptLanguage.OrdinalIndex]); }
			set { Data[ReportingScript.ObjectType.Properties.IDReportingScriptLanguage.OrdinalIndex] = value; }
		}

		public ObjectId ReportingScriptEventID
		{
			get { return DataConversion.ToObjectId(Data[ReportingScript.ObjectType.Properties.IDReportingScriptEvent.OrdinalIndex]); }
			set { Data[ReportingScript.ObjectType.Properties.IDReportingScriptEvent.OrdinalIndex] = value; }
		}

		public ObjectId ProjectContentID
		{
			get { return DataConversion.ToObjectId(Data[ReportingScript.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
			set { Data[ReportingScript.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
		}

		public ProjectContentState ProjectContentState
		{
			// The setter stores a boxed int and the getter unboxes it as int before the enum cast,
			// so the slot must never hold another numeric type.
			get { return (ProjectContentState)(int)Data[ReportingScript.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
			set { Data[ReportingScript.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}

		public bool IsProjectContentProtected
		{
			get { return (bool)Data[ReportingScript.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
			set { Data[ReportingScript.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		public string Script
		{
			// String getters cast without unboxing, so a null slot just reads as null; only slot 2
			// gets an empty-string default.
			get { return (string)Data[ReportingScript.ObjectType.Properties.Script.OrdinalIndex]; }
			set { Data[ReportingScript.ObjectType.Properties.Script.OrdinalIndex] = value; }
		}

		internal override ObjectDescriptor ObjectType
		{
			get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingScript; }
		}

		protected override void InitializeDefaultValues()
		{
			// The empty string makes that slot read as an empty string instead of null on a new
			// row. The 0 and false keep the int and bool unboxing getters from throwing before
			// their first assignment; a literal of another type, such as 0L, would fail the unbox.
			Data[2] = string.Empty;
			Data[7] = 0;
			Data[8] = false;
		}

		/// <summary>
		/// Script rows own no child collections, so nothing is added to the shared list.
		/// </summary>
		protected override void PrepareChildData(System.Collections.Generic.List<TypedObjectData> dataList)
		{
		}
	}
}

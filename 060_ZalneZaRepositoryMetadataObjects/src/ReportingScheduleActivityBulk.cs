/*
 * Holds a reporting schedule's activity rows in bulk form. ReportingScheduleActivityBulk.AddData
 * creates each row with the collection's ParentIndex and ParentGetter, appends it and returns it
 * for the caller to fill. Each ReportingScheduleActivityBulkData keeps its values in base Data
 * slots addressed by ReportingScheduleActivity descriptor ordinals, and has no child rows of its
 * own.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class ReportingScheduleActivityBulk : Bulk.BulkCollection
	{
		internal ReportingScheduleActivityBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}

		public ReportingScheduleActivityBulkData AddData()
		{
			var data = new ReportingScheduleActivityBulkData(ParentIndex, ParentGetter);
			// The row is a class instance, so properties the caller sets after Append change the
			// same object the collection holds.
			Append(data);
			return data;
		}

	}

	public sealed class ReportingScheduleActivityBulkData : Bulk.BulkDataBase
	{
		/// <summary>
		/// 8 is passed to the base as the slot count; it must stay above every property ordinal and
		/// above the hard-coded default slots 2 and 3.
		/// </summary>
		internal ReportingScheduleActivityBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
		{
		}

		public ObjectId IDReportingSchedule
		{
			get { return DataConversion.ToObjectId(Data[ReportingScheduleActivity.ObjectType.Properties.IDReportingSchedule.OrdinalIndex]); }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.IDReportingSchedule.OrdinalIndex] = value; }
		}

		public DateTime ExecutionTime
		{
			// Unboxes directly, so the slot must hold a DateTime; a null slot would throw on read,
			// which is why InitializeDefaultValues fills a value.
			get { return (DateTime)Data[ReportingScheduleActivity.ObjectType.Properties.ExecutionTime.OrdinalIndex]; }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.ExecutionTime.OrdinalIndex] = value; }
		}

		public double Duration
		{
			get { return (double)Data[ReportingScheduleActivity.ObjectType.Properties.Duration.OrdinalIndex]; }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.Duration.OrdinalIndex] = value; }
		}

		public ObjectId ScheduleResultTypeID
		{
			get { return DataConversion.ToObjectId(Data[ReportingScheduleActivity.ObjectType.Properties.IDScheduleResultType.OrdinalIndex]); }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.IDScheduleResultType.OrdinalIndex] = value; }
		}

		public string Message
		{
			get { return (string)Data[ReportingScheduleActivity.ObjectType.Properties.Message.OrdinalIndex]; }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.Message.OrdinalIndex] = value; }
		}

		public ObjectId XMLResultDefinitionID
		{
			get { return DataConversion.ToObjectId(Data[ReportingScheduleActivity.ObjectType.Properties.IDXMLResultDefinition.OrdinalIndex]); }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.IDXMLResultDefinition.OrdinalIndex] = value; }
		}

		public string XMLResult
		{
			get { return (string)Data[ReportingScheduleActivity.ObjectType.Properties.XMLResult.OrdinalIndex]; }
			set { Data[ReportingScheduleActivity.ObjectType.Properties.XMLResult.OrdinalIndex] = value; }
		}

		internal override ObjectDescriptor ObjectType
		{
			get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingScheduleActivity; }
		}

		protected override void InitializeDefaultValues()
		{
			// The literal types must match the unboxing getters exactly: 0.0 stays a boxed double,
			// whereas 0 would be a boxed int and unboxing it as double throws
			// InvalidCastException. DateTime.Now gives the local time at the moment the defaults
			// are applied.
			Data[2] = DateTime.Now;
			Data[3] = 0.0;
		}

		/// <summary>
		/// Empty because activity rows own no child collection, so nothing is added to the shared
		/// list.
		/// </summary>
		protected override void PrepareChildData(System.Collections.Generic.List<TypedObjectData> dataList)
		{
		}

	}
}

/*
 * Holds reporting schedule rows in bulk form, each with its own activity rows.
 * ReportingScheduleBulk.AddData creates a row bound to the collection's ParentIndex and
 * ParentGetter, appends it and returns it for filling. ReportingScheduleBulkData stores its values
 * in base Data slots addressed by ReportingSchedule descriptor ordinals. Its activity collection
 * is built only on first access, with a parent getter that reads this row's Id when called.
 * PrepareChildData then forwards the shared data list to that collection's PrepareBulkExecution,
 * so only schedules whose activity collection was touched pass child rows on.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class ReportingScheduleBulk : Bulk.BulkCollection
	{
		internal ReportingScheduleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}

		public ReportingScheduleBulkData AddData()
		{
			var data = new ReportingScheduleBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
	}

	public sealed class ReportingScheduleBulkData : Bulk.BulkDataBase
	{
		/// <summary>
		/// Null until ReportingScheduleActivityBulk is first read; PrepareChildData treats null as
		/// having no activity rows to forward.
		/// </summary>
		private ReportingScheduleActivityBulk _bulkReportingScheduleActivity;

		/// <summary>
		/// 25 is passed to the base as the slot count; it must stay above every descriptor ordinal
		/// used below and above the hard-coded default slots, the highest of which is 22.
		/// </summary>
		internal ReportingScheduleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(25, parentIndex, parentGetter)
		{
		}

		public ObjectId IDReporting
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDReporting.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDReporting.OrdinalIndex] = value; }
		}

		public ObjectId AuthorizationObjectID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}

		public ObjectId ProjectNameSharedStringID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDProjectNameSharedString.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDProjectNameSharedString.OrdinalIndex] = value; }
		}

		public string Description
		{
			get { return (string)Data[ReportingSchedule.ObjectType.Properties.Description.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.Description.OrdinalIndex] = value; }
		}

		public bool IsEnabled
		{
			// Unboxes to bool, so a fresh row needs a bool default in this slot before the first
			// read.
			get { return (bool)Data[ReportingSchedule.ObjectType.Properties.IsEnabled.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.IsEnabled.OrdinalIndex] = value; }
		}

		public int LoggingLevel
		{
			// The unbox is to int exactly; a boxed long or short in the slot throws
			// InvalidCastException even for a small value such as 3.
			get { return (int)Data[ReportingSchedule.ObjectType.Properties.LoggingLevel.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.LoggingLevel.OrdinalIndex] = value; }
		}

		public ObjectId ScheduleDeliveryTypeID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDScheduleDeliveryType.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDScheduleDeliveryType.OrdinalIndex] = value; }
		}

		public ObjectId ScheduleFormatTypeID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDScheduleFormatType.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDScheduleFormatType.OrdinalIndex] = value; }
		}

		public ObjectId IDReportingBook
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDReportingBook.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDReportingBook.OrdinalIndex] = value; }
		}

		public ObjectId RunAsSSOType
		{
			// Unlike the other identifier properties, this one is cast directly instead of going
			// through DataConversion.ToObjectId, so the slot must already hold an ObjectId; no
			// conversion happens on read.
			get { return (ObjectId)Data[ReportingSchedule.ObjectType.Properties.RunAsSSOType.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.RunAsSSOType.OrdinalIndex] = value; }
		}

		public string RunAsUserName
		{
			get { return (string)Data[ReportingSchedule.ObjectType.Properties.RunAsUserName.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.RunAsUserName.OrdinalIndex] = value; }
		}

		public string RunAsUserPassword
		{
			get { return (string)Data[ReportingSchedule.ObjectType.Properties.RunAsUserPassword.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.RunAsUserPassword.OrdinalIndex] = value; }
		}

		public string Schedule
		{
			get { return (string)Data[ReportingSchedule.ObjectType.Properties.Schedule.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.Schedule.OrdinalIndex] = value; }
		}

		public DateTime? StartTime
		{
			// Casting object to DateTime? gives null for a null slot and unboxes a stored
			// DateTime, so this slot needs no default.
			get { return (DateTime?)Data[ReportingSchedule.ObjectType.Properties.StartTime.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.StartTime.OrdinalIndex] = value; }
		}

		public DateTime? EndTime
		{
			get { return (DateTime?)Data[ReportingSchedule.ObjectType.Properties.EndTime.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.EndTime.OrdinalIndex] = value; }
		}

		public ObjectId XMLDeliveryDefinitionID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDXMLDeliveryDefinition.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDXMLDeliveryDefinition.OrdinalIndex] = value; }
		}

		public ObjectId XMLNotificationDefinitionID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDXMLNotificationDefinition.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDXMLNotificationDefinition.OrdinalIndex] = value; }
		}

		public int? TimeZone
		{
			// As with StartTime, a null slot reads as null; a stored number of another type, such
			// as a boxed long, still fails the unbox.
			get { return (int?)Data[ReportingSchedule.ObjectType.Properties.TimeZone.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.TimeZone.OrdinalIndex] = value; }
		}

		public ObjectId ProjectDescSharedStringID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDProjectDescSharedString.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDProjectDescSharedString.OrdinalIndex] = value; }
		}

		public ObjectId ProjectContentID
		{
			get { return DataConversion.ToObjectId(Data[ReportingSchedule.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
			set { Data[ReportingSchedule.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
		}

		public ProjectContentState ProjectContentState
		{
			// The setter stores the enum as a boxed int, so a member with value 2 is stored as 2;
			// the getter unboxes that int and casts it back, and the default 0 reads as the enum's
			// zero value.
			get { return (ProjectContentState)(int)Data[ReportingSchedule.ObjectType.Properties.ProjectContentState.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
		}

		public bool IsProjectContentProtected
		{
			get { return (bool)Data[ReportingSchedule.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
		}

		public string XMLDelivery
		{
			get { return (string)Data[ReportingSchedule.ObjectType.Properties.XMLDelivery.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.XMLDelivery.OrdinalIndex] = value; }
		}

		public string XMLNotification
		{
			get { return (string)Data[ReportingSchedule.ObjectType.Properties.XMLNotification.OrdinalIndex]; }
			set { Data[ReportingSchedule.ObjectType.Properties.XMLNotification.OrdinalIndex] = value; }
		}

		internal override ObjectDescriptor ObjectType
		{
			get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule; }
		}

		protected override void InitializeDefaultValues()
		{
			// Each literal must have the exact type its getter unboxes: false for the bool
			// properties, int 0 for LoggingLevel and ProjectContentState. The indices are
			// hard-coded and must track the descriptor ordinals if those change.
			Data[5] = false;
			Data[6] = 0;
			Data[21] = 0;
			Data[22] = false;
		}

		protected override void PrepareChildData(System.Collections.Generic.List<TypedObjectData> dataList)
		{
			// Nothing creates the activity collection here, so a schedule whose collection was
			// never read adds no child work to the list.
			if (_bulkReportingScheduleActivity != null)
				_bulkReportingScheduleActivity.PrepareBulkExecution(dataList);
		}

		public ReportingScheduleActivityBulk ReportingScheduleActivityBulk
		{
			// Parent index 1 and the lambda reach every activity row through AddData. The lambda
			// captures this row and reads Id each time it runs, so children get the schedule's Id
			// as it is when the getter is called, not as it was at creation.
			get { return _bulkReportingScheduleActivity ?? (_bulkReportingScheduleActivity = new ReportingScheduleActivityBulk(1, () => { return Id; })); }
		}

	}
}

/*
 * Provides a read-only snapshot of a dashboard as recorded in its history, plus the collection
 * type that creates such entries. DashboardHistories asks the repository factory for each entry,
 * bound to the collection's parent. Every property reads its raw data through the Dashboard
 * descriptor's properties, so history entries share the dashboard's property layout. Entries have
 * getters only and cannot be changed.
 */
using System;

using ZalneZa.Repository.Common.Metadata;

using ZalneZa.Repository.Common;

using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardHistories : HistoryCollectionBase<DashboardHistory>
	{
		/// <summary>
		/// Each entry is created by the repository factory for the same parent object the
		/// collection belongs to.
		/// </summary>
		protected override DashboardHistory CreateHistory()
		{
			return this.Repository.Factory.CreateDashboardHistory(Repository, Parent);
		}
	}

	public class DashboardHistory : HistoryBase
	{
		internal DashboardHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#region Properties

		public ObjectId IDDashboardParentFolder
		{
			get
			{
				// Every getter calls OnAccess before reading RawData; new properties should keep
				// that order.
				OnAccess();
				// References such as the parent folder come back as raw ids and are not resolved
				// to objects.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.Dashboard.Properties.IDDashboardParentFolder);
			}
		}

		public String Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.Dashboard.Properties.Name);
			}
		}

		public ObjectId IDNameProjectSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.Dashboard.Properties.IDNameProjectSharedString);
			}
		}

		public ObjectId IDDescProjectSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.Dashboard.Properties.IDDescProjectSharedString);
			}
		}

		/// <summary>
		/// Stored as a Double, so it can hold fractional values between integer orders.
		/// </summary>
		public Double ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Double>(ObjectDescriptors.Dashboard.Properties.ChildOrder);
			}
		}

		public String Creator
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.Dashboard.Properties.Creator);
			}
		}

		public DateTime CreationTime
		{
			get
			{
				OnAccess();
				return RawData.GetValue<DateTime>(ObjectDescriptors.Dashboard.Properties.CreationTime);
			}
		}

		
		public DateTime LastModifiedTime
		{
			get
			{
				OnAccess();
				return RawData.GetValue<DateTime>(ObjectDescriptors.Dashboard.Properties.LastModifiedTime);
			}
		}

		public String LastModifier
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.Dashboard.Properties.LastModifier);
			}
		}

		public Boolean NetworkAutoDetection
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.Dashboard.Properties.NetworkAutoDetection);
			}
		}

		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.Dashboard.Properties.IDProjectContent);
			}
		}

		public Int32 ProjectContentState
		{
			get
			{
				OnAccess();
				// Returned as the raw Int32 with no enum conversion.
				return RawData.GetValue<Int32>(ObjectDescriptors.Dashboard.Properties.ProjectContentState);
			}
		}

		public Boolean IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.Dashboard.Properties.IsProjectContentProtected);
			}
		}

		#endregion

	}
}

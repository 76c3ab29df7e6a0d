/*
 * Provides a read-only snapshot of a dashboard layout as recorded in its history, plus the
 * collection type that creates such entries. DashboardLayoutHistories obtains each entry from the
 * repository factory, bound to the collection's parent. Each getter calls OnAccess and then reads
 * RawData through the DashboardLayout descriptor's properties, so an entry mirrors the live
 * layout's fields. Unlike DashboardLayout, it has no setters and resolves no references.
 */
using System;

using ZalneZa.Repository.Common.Metadata;

using ZalneZa.Repository.Common;

using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardLayoutHistories : HistoryCollectionBase<DashboardLayoutHistory>
	{
		/// <summary>
		/// Entries are created by the factory for the parent object this history collection belongs
		/// to.
		/// </summary>
		protected override DashboardLayoutHistory CreateHistory()
		{
			return this.Repository.Factory.CreateDashboardLayoutHistory(Repository, Parent);
		}
	}

	public class DashboardLayoutHistory : HistoryBase
	{
		internal DashboardLayoutHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#region Properties

		public ObjectId IDDashboard
		{
			get
			{
				// OnAccess runs before every RawData read; keep that order in any getter added
				// here.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardLayout.Properties.IDDashboard);
			}
		}

		public String Type
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.DashboardLayout.Properties.Type);
			}
		}

		public Int32 Width
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(ObjectDescriptors.DashboardLayout.Properties.Width);
			}
		}

		public Int32 Height
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(ObjectDescriptors.DashboardLayout.Properties.Height);
			}
		}

		public Boolean ShowHeaders
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardLayout.Properties.ShowHeaders);
			}
		}

		public Boolean ShowBorders
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardLayout.Properties.ShowBorders);
			}
		}

		public Int32 WidgetSpacing
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(ObjectDescriptors.DashboardLayout.Properties.WidgetSpacing);
			}
		}

		/// <summary>
		/// Only the raw ids are exposed; callers must resolve the theme, XML definition and project
		/// content themselves.
		/// </summary>
		public ObjectId IDDashboardTheme
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardLayout.Properties.IDDashboardTheme);
			}
		}

		public ObjectId IDXMLThemeDefinition
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardLayout.Properties.IDXMLThemeDefinition);
			}
		}

		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardLayout.Properties.IDProjectContent);
			}
		}

		public Int32 ProjectContentState
		{
			get
			{
				OnAccess();
				// The raw Int32 is returned, whereas DashboardLayout casts the same value to
				// ProjectContentState.
				return RawData.GetValue<Int32>(ObjectDescriptors.DashboardLayout.Properties.ProjectContentState);
			}
		}

		public Boolean IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardLayout.Properties.IsProjectContentProtected);
			}
		}

		public Boolean ShowTitle
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DashboardLayout.Properties.ShowTitle);
			}
		}

		public System.Nullable<Int32> MaximumWidth
		{
			get
			{
				OnAccess();
				// Nullable sizes keep null distinct from zero, as in the live layout.
				return RawData.GetValue<System.Nullable<Int32>>(ObjectDescriptors.DashboardLayout.Properties.MaximumWidth);
			}
		}

		public System.Nullable<Int32> MaximumHeight
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Nullable<Int32>>(ObjectDescriptors.DashboardLayout.Properties.MaximumHeight);
			}
		}

		public System.Nullable<Int32> PercentageWidth
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Nullable<Int32>>(ObjectDescriptors.DashboardLayout.Properties.PercentageWidth);
			}
		}

		public System.Nullable<Int32> PercentageHeight
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Nullable<Int32>>(ObjectDescriptors.DashboardLayout.Properties.PercentageHeight);
			}
		}

		public String XMLTheme
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.DashboardLayout.Properties.XMLTheme);
			}
		}


		#endregion

	}
}

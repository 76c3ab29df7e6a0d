/*
 * A read-only view of one history entry of a DashboardWidgetLayout. Each property calls OnAccess
 * and then reads RawData with the matching descriptor from
 * ObjectDescriptors.DashboardWidgetLayout.Properties, so an entry exposes the same fields as the
 * live object. Unlike the live object, it keeps the layout, widget, content and collapse-direction
 * references as raw ObjectId values, not resolved objects or enums. ProjectContentState is
 * returned as a plain int.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;

	using ZalneZa.Common;
	using ZalneZa.Common.Utils;
	using ZalneZa.Common.Security;
	using ZalneZa.Common.Validation;

	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Exceptions;

	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.View;

	
	[ObjectRawData, ObjectRawDataInterceptor]
	public class DashboardWidgetLayoutHistory : HistoryBase
	{
		#region Constructor(s)
		/// <summary>
		/// Entries are created by DashboardWidgetLayoutHistories.CreateHistory through the
		/// repository factory, which passes the owning object as parent.
		/// </summary>
		internal DashboardWidgetLayoutHistory(DataObjectBase parent)
			: base(parent)
		{
		}
		#endregion

		#region Public properties
				
		public ObjectId IDDashboardLayout
		{
			// Every getter calls OnAccess before reading RawData, and new properties should keep
			// that order.
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetLayout.Properties.IDDashboardLayout); }
		}
				
		public ObjectId IDDashboardWidget
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetLayout.Properties.IDDashboardWidget); }
		}
				
		public int Left
		{
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetLayout.Properties.Left); }
		}
				
		public int Top
		{
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetLayout.Properties.Top); }
		}
				
		public int Width
		{
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetLayout.Properties.Width); }
		}
				
		public int Height
		{
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetLayout.Properties.Height); }
		}
				
		public bool FillHorizontally
		{
			get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetLayout.Properties.FillHorizontally); }
		}
				
		public bool FillVertically
		{
			get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetLayout.Properties.FillVertically); }
		}
				
		public ObjectId IDProjectContent
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetLayout.Properties.IDProjectContent); }
		}
				
		public int ProjectContentState
		{ 
			// This is the raw int. Cast it to ProjectContentState to compare it with the live
			// object's property.
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DashboardWidgetLayout.Properties.ProjectContentState); }
		}
				
		public bool IsProjectContentProtected
		{
			get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.DashboardWidgetLayout.Properties.IsProjectContentProtected); }
		}
				
		public int? Margins
		{
			get { OnAccess(); return RawData.GetValue<int?>(ObjectDescriptors.DashboardWidgetLayout.Properties.Margins); }
		}
				
		public ObjectId IDDashboardCollapseDirection
		{
			// This is the raw id. The live object turns it into EDashboardCollapsingDirectionType
			// with ExtenderEDashboardCollapsingDirectionType.Convert after a null check.
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardWidgetLayout.Properties.IDDashboardCollapseDirection); }
		}
				
		public bool? Collapsed
		{
			get { OnAccess(); return RawData.GetValue<bool?>(ObjectDescriptors.DashboardWidgetLayout.Properties.Collapsed); }
		}
				
		public bool? ShowTitle
		{
			get { OnAccess(); return RawData.GetValue<bool?>(ObjectDescriptors.DashboardWidgetLayout.Properties.ShowTitle); }
		}
				
		public String Properties
		{
			get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.DashboardWidgetLayout.Properties.Properties); }
		}
		#endregion
	}
}

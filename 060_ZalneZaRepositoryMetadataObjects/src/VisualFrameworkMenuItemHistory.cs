/*
 * Gives read-only access to one recorded state of a menu item. Each getter calls OnAccess first
 * and then reads one value from RawData, keyed by the matching property descriptor of the
 * VisualFrameworkMenuItem object type. The parent data object goes to HistoryBase in the
 * constructor, and no code here writes to RawData. Every value shown therefore comes from whatever
 * the base class has stored for this history entry.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.ComponentModel;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.Serialization;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Exceptions;


#pragma warning disable 1591
#pragma warning disable 62008 // Interface property set on field

	/// <summary>
	/// Adds no fields of its own; the RawData store and the OnAccess hook both come from
	/// HistoryBase.
	/// </summary>
	public class VisualFrameworkMenuItemHistory : HistoryBase
	{
		/// <summary>
		/// Only code in this assembly can create entries, and the parent is passed straight to
		/// HistoryBase without any check.
		/// </summary>
		internal VisualFrameworkMenuItemHistory(DataObjectBase parent) : base(parent)
		{
		}
		/// <summary>
		/// Every getter below uses the same two steps, OnAccess and then the RawData read, so any
		/// work OnAccess does is finished before a value is read.
		/// </summary>
		public ZalneZa.Common.ObjectId IDVisualFrameworkMenu
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDVisualFrameworkMenu);
			}
		}
		public ZalneZa.Common.ObjectId IDParentMenuItem
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDParentMenuItem);
			}
		}
		/// <summary>
		/// Read as Double? rather than Double, so the type lets a missing order come back as null
		/// instead of a number.
		/// </summary>
		public Double? ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Double?>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.ChildOrder);
			}
		}
		/// <summary>
		/// Unlike ChildOrder, this is read as a non-nullable Boolean, so the getter cannot report a
		/// missing flag as null.
		/// </summary>
		public System.Boolean IsSeparator
		{
			get
			{
				OnAccess();
				return RawData.GetValue<System.Boolean>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.IsSeparator);
			}
		}
		public ZalneZa.Common.ObjectId IDSharedMediaIcon
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDSharedMediaIcon);
			}
		}
		public ZalneZa.Common.ObjectId IDProjectSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDProjectSharedString);
			}
		}
		public ZalneZa.Common.ObjectId IDProjectSharedStringShortCut
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.IDProjectSharedStringShortCut);
			}
		}
		public Int32 Identifier
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.Identifier);
			}
		}
		public String Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkMenuItem.Properties.Description);
			}
		}
	}
#pragma warning restore 0108
#pragma warning restore 62008
#pragma warning restore 1591
}

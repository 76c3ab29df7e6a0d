#region Using directives

using System;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a history version of the VisualFrameworkTreeNode data object.
	/// </summary>
	[CLSCompliant(false)]
	public class VisualFrameworkTreeNodeHistory : HistoryBase
	{
		#region Constructors and Initializers

		/// <summary>
		/// This constructor is used to initialize a new instance of the <see cref="VisualFrameworkTreeNodeHistory" /> class.
		/// </summary>
		/// <param name="parent"></param>
		internal VisualFrameworkTreeNodeHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		/// <summary>
		/// Gets the IDVisualFramework property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDVisualFramework value as ObjectId.</value>
		public global::ZalneZa.Common.ObjectId IDVisualFramework
		{
			// Each getter calls OnAccess before reading RawData, so the history version gets the
			// chance to load or check its data before any value is returned.
			get
			{
				OnAccess();
				// The value is read by the VisualFrameworkTreeNode descriptor's property key, so a
				// history version shares the property layout of the live node.
				return RawData.GetValue<global::ZalneZa.Common.ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDVisualFramework);
			}
		}
		/// <summary>
		/// Gets the ChildOrder property as Double for this data object. 
		/// </summary>
		/// <value>The ChildOrder value as Double.</value>
		public Double? ChildOrder
		{
			// ChildOrder is nullable here, so a history version can hold no ordering value, and
			// callers must handle null instead of assuming zero.
			get
			{
				OnAccess();
				return RawData.GetValue<Double?>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.ChildOrder);
			}
		}
		/// <summary>
		/// Gets the IDParentTreeNode property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDParentTreeNode value as ObjectId.</value>
		public global::ZalneZa.Common.ObjectId IDParentTreeNode
		{
			// IDParentTreeNode is read as stored, and nothing here tells a top-level node apart
			// from a child; it only mirrors the recorded value.
			get
			{
				OnAccess();
				return RawData.GetValue<global::ZalneZa.Common.ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDParentTreeNode);
			}
		}
		/// <summary>
		/// Gets the IDSharedMediaIconExpanded property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDSharedMediaIconExpanded value as ObjectId.</value>
		public global::ZalneZa.Common.ObjectId IDSharedMediaIconExpanded
		{
			get
			{
				OnAccess();
				return RawData.GetValue<global::ZalneZa.Common.ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDSharedMediaIconExpanded);
			}
		}
		/// <summary>
		/// Gets the IDSharedMediaIconCollapsed property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDSharedMediaIconCollapsed value as ObjectId.</value>
		public global::ZalneZa.Common.ObjectId IDSharedMediaIconCollapsed
		{
			get
			{
				OnAccess();
				return RawData.GetValue<global::ZalneZa.Common.ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDSharedMediaIconCollapsed);
			}
		}
		/// <summary>
		/// Gets the IDProjectSharedString property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDProjectSharedString value as ObjectId.</value>
		public global::ZalneZa.Common.ObjectId IDProjectSharedString
		{
			// Like the other getters, this returns the stored id and does not resolve it to an
			// object.
			get
			{
				OnAccess();
				return RawData.GetValue<global::ZalneZa.Common.ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDProjectSharedString);
			}
		}
		/// <summary>
		/// Gets the IDVisualFrameworkMenu property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDVisualFrameworkMenu value as ObjectId.</value>
		public global::ZalneZa.Common.ObjectId IDVisualFrameworkMenu
		{
			get
			{
				OnAccess();
				return RawData.GetValue<global::ZalneZa.Common.ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.IDVisualFrameworkMenu);
			}
		}
		/// <summary>
		/// Gets the Identifier property as Int32 for this data object. 
		/// </summary>
		/// <value>The Identifier value as Int32.</value>
		public Int32 Identifier
		{
			// Identifier is a non-nullable Int32, unlike ChildOrder, so it is read without any
			// null handling.
			get
			{
				OnAccess();
				return RawData.GetValue<Int32>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.Identifier);
			}
		}
		/// <summary>
		/// Gets the Query property as String for this data object. 
		/// </summary>
		/// <value>The Query value as String.</value>
		public String Query
		{
			// Query is returned as the stored string, and no parsing or validation happens on
			// read.
			get
			{
				OnAccess();
				return RawData.GetValue<String>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkTreeNode.Properties.Query);
			}
		}
	}
}

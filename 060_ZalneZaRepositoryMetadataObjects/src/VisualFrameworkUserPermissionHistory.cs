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
	/// Represents a history version of the VisualFrameworkUserPermission data object.
	/// </summary>
	[CLSCompliant(false)]
	public class VisualFrameworkUserPermissionHistory : HistoryBase
	{
		#region Constructors and Initializers

		/// <summary>
		/// This constructor is used to initialize a new instance of the <see cref="VisualFrameworkUserPermissionHistory" /> class.
		/// </summary>
		/// <param name="parent"></param>
		internal VisualFrameworkUserPermissionHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion

		/// <summary>
		/// Gets the IDPermission property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDPermission value as ObjectId.</value>
		public ObjectId IDPermission
		{
			get
			{
				// OnAccess runs before each read, so the history's stored data is available when
				// the value is read.
				OnAccess();
				// The key comes from the live VisualFrameworkUserPermission descriptor, so the
				// history shares its property layout.
				return RawData.GetValue<ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDPermission);
			}
		}
		/// <summary>
		/// Gets the IDAuthorizationObject property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDAuthorizationObject value as ObjectId.</value>
		public ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDAuthorizationObject);
			}
		}
		/// <summary>
		/// Gets the IDProjectOrModel property as ObjectId for this data object. 
		/// </summary>
		/// <value>The IDProjectOrModel value as ObjectId.</value>
		public ObjectId IDProjectOrModel
		{
			get
			{
				// This is the stored parent id of the version and is not resolved to a visual
				// framework.
				OnAccess();
				return RawData.GetValue<ObjectId>(global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDProjectOrModel);
			}
		}
	}
}

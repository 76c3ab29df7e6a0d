using System.Linq.Expressions;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata.Selection;

using File=System.IO.File;
using Path=System.IO.Path;

namespace ZalneZa.Repository.Metadata.Objects{
	#region ModelingModelRegisterredRolePermissionHistory class

	/// <summary>
	/// There are no comments for ModelingModelRegisterredRolePermissionHistory in schema.
	/// Only properties that register changes will be accesible.
	/// </summary>
	public class ModelingModelRegisterredRolePermissionHistory : HistoryBase {


		/// <summary>
		/// Internal, so entries are made only by the repository factory and always for a given
		/// parent object.
		/// </summary>
		internal ModelingModelRegisterredRolePermissionHistory(DataObjectBase parent):base(parent)
		{
			
		}	
		#region IDRolePerm

		/// <summary>
		/// There are no comments for IDRolePerm in the schema.
		/// </summary>
        public ObjectId IDRolePerm 
		{ 
			get 
			{
				// OnAccess is run before the raw value is read, so the entry's data can be
				// prepared first.
				OnAccess();
				// Reads the role permission id as recorded in this history entry, which may differ
				// from the live object's value.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRegisterredRolePermission.Properties.IDRolePerm);
			}
		}

		#endregion
		#region IDRegisterredApplication

		/// <summary>
		/// There are no comments for IDRegisterredApplication in the schema.
		/// </summary>
        public ObjectId IDRegisterredApplication 
		{ 
			get 
			{
				OnAccess();
				// Reads the registered application id as recorded in this history entry, not the
				// current one.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRegisterredRolePermission.Properties.IDRegisterredApplication);
			}
		}

		#endregion
	}
	#endregion
}

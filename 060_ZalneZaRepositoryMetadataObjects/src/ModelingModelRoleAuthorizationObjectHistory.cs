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
	#region ModelingModelRoleAuthorizationObjectHistory class

	/// <summary>
	/// There are no comments for ModelingModelRoleAuthorizationObjectHistory in schema.
	/// Only properties that register changes will be accesible.
	/// </summary>
	public class ModelingModelRoleAuthorizationObjectHistory : HistoryBase {


		/// <summary>
		/// Internal, so entries are made only by the repository factory and always for a given
		/// parent object.
		/// </summary>
		internal ModelingModelRoleAuthorizationObjectHistory(DataObjectBase parent):base(parent)
		{
			
		}	
		#region IDRole

		/// <summary>
		/// There are no comments for IDRole in the schema.
		/// </summary>
        public ObjectId IDRole 
		{ 
			get 
			{
				// OnAccess is run before the raw value is read, so the entry's data can be
				// prepared first.
				OnAccess();
				// Reads the role id as recorded in this history entry, which may differ from the
				// live object's value.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRoleAuthorizationObject.Properties.IDRole);
			}
		}

		#endregion
		#region IDAuthorizationObject

		/// <summary>
		/// There are no comments for IDAuthorizationObject in the schema.
		/// </summary>
        public ObjectId IDAuthorizationObject 
		{ 
			get 
			{
				OnAccess();
				// Reads the authorization object id as recorded in this history entry, not the
				// current one.
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRoleAuthorizationObject.Properties.IDAuthorizationObject);
			}
		}

		#endregion
	}
	#endregion
}

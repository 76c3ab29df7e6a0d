using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Administration
{
	/// <summary>
	/// User or group authorization object.
	/// </summary>
	public sealed class UserOrGroupAuthorizationObject
	{
		private RepositoryAdministration _administration;
		private AuthorizationObjectInfo _info;


		/// <summary>
		/// Used internally when an object loaded from the repository must be able to delete its
		/// associated objects.
		/// </summary>
		internal UserOrGroupAuthorizationObject(RepositoryAdministration administration, AuthorizationObjectInfo info)
		{
			_administration = administration;
			_info = info;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="UserOrGroupAuthorizationObject" /> class.
		/// </summary>
		public UserOrGroupAuthorizationObject(ObjectId id, ObjectId ssoTypeId, string name, string identifier, string description, bool isUser)
		{
			_info = new AuthorizationObjectInfo
			        {
				        ObjectId = id,
				        SsoTypeId = ssoTypeId,
				        Name = name,
				        Identifier = identifier,
				        Description = description,
				        IsUser = isUser
			        };
		}


		/// <summary>
		/// Gets the ID of the authorization object.
		/// </summary>
		public ObjectId ObjectId
		{
			get { return _info.ObjectId; }
		}


		/// <summary>
		/// Gets the ID of the SSO type of the authorization object.
		/// </summary>
		public ObjectId SsoTypeId
		{
			get { return _info.SsoTypeId; }
		}


		/// <summary>
		/// Gets the name of the SSO type of the authorization object.
		/// </summary>
		public string SsoTypeName
		{
			// Never set by this constructor, so it is only filled when the info comes from the
			// repository.
			get { return _info.SsoTypeName; }
		}


		/// <summary>
		/// Gets a value indicating whether the authorization object is a user.
		/// </summary>
		public bool IsUser
		{
			get { return _info.IsUser; }
		}


		/// <summary>
		/// Gets the identifier of the authorization object in the SSO provider.
		/// </summary>
		public string Identifier
		{
			get { return _info.Identifier; }
		}


		/// <summary>
		/// Gets the name of the authorization object.
		/// </summary>
		public string Name
		{
			get { return _info.Name; }
		}


		/// <summary>
		/// Gets the description of the authorization object.
		/// </summary>
		public string Description
		{
			get { return _info.Description; }
		}


		/// <summary>
		/// Gets a value indicating whether the user was registered in the repository via one of import user procedures.
		/// </summary>
		public bool DirectRegistration
		{
			// Never set by the public constructor, so such objects report false.
			get { return _info.DirectRegistration; }
		}


		/// <summary>
		/// Deletes specified objects which are associated with given authorization object.
		/// </summary>
		public void Delete(UserOrGroupSpecificObjects objectsToDelete)
		{
            // Every notification returned by the delete is raised as a repository change so
            // listeners can update.
            var notifications = _administration.Data.DeleteUserOrGroupAuthorizationObject(_info, (ZalneZa.Repository.Contracts.DataContracts.UserSpecificObjects)objectsToDelete);
            foreach (var notification in notifications)
            {
                _administration.Repository.OnRepositoryObjectChanged(notification, false);
            }
        }
	}
}

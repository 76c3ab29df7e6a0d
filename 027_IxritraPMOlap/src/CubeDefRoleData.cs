namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Role Info
	/// </summary>
	public class CubeDefRoleData
	{
        /// <summary>
        /// Holds the name of the role
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Holds the description of the role
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Holds the list of users under this role
        /// </summary>
        private CubeDefList<CubeDefRoleUserData> _users = new CubeDefList<CubeDefRoleUserData>();

        /// <summary>
        /// Holds the role permission
        /// </summary>
        private CubeDefRolePermissionData _permissions;

        /// <summary>
        /// Holds the name of the role
        /// </summary>
        public string Name
		{
			// Role entry. Users starts as an empty list, but Permissions starts null. Code that
			// reads Permissions must null-check it.
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

        /// <summary>
        /// Holds the description of the role
        /// </summary>
        public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

        /// <summary>
        /// Holds the list of users under this role
        /// </summary>
        public CubeDefList<CubeDefRoleUserData> Users
		{
			get
			{
				// Users can be looked up by name through CubeDefList, matched case-insensitively
				// on each user's Name.
				return _users;
			}
			set
			{
				_users = value;
			}
		}

        /// <summary>
        /// Gets or Sets the Role Permissions
        /// </summary>
        public CubeDefRolePermissionData Permissions
		{
			get
			{
				return _permissions;
			}
			set
			{
				_permissions = value;
			}
		}
	}
}

using System;

namespace AlnoLix.Controls
{

	/// <summary>
	/// Type of permission-management interface.
	/// </summary>
	[Flags()]
	public enum PermissionManagementType
	{
		/// <summary>
		/// Sso users and groups are managed
		/// </summary>
		SSO_Object = 0x0001,

		/// <summary>
		/// Sso Roles are managed
		/// </summary>
		SSO_Group = 0x0002,

		/// <summary>
		/// User and groups roles are managed
		/// </summary>
		SSO_Role = 0x0004,

		/// <summary>
		/// Project user are managed
		/// </summary>
		Project_Object = 0x0008,

		/// <summary>
		/// Project roles are managed
		/// </summary>
		Project_Role = 0x0010,

		/// <summary>
		/// Project permissions are managed
		/// </summary>
		Project_Permission = 0x0020,
	}
}

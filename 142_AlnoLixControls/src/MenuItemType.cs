namespace AlnoLix.Controls
{
	using System;

	/// <summary>
    /// Contains the context menu item types available. 
    /// These can be orred.
	/// </summary>
	[Flags()]
	public enum MenuItemType
	{
		/// <summary>
		/// Represents a Properties Menu Item
		/// </summary>
		Properties = 0x1,

		/// <summary>
		/// Represents a Assign SSO Object Permissions Menu Item
		/// </summary>
		PermissionOverview = 0x2,

		/// <summary>
		/// Represents a Remove Menu Item
		/// </summary>
		Delete = 0x4,

		/// <summary>
		/// Represents a Assign Decision User Item
		/// </summary>
		AssignDWGroup = 0x8,

		/// <summary>
		/// Represents a Assign SSO Role Item
		/// </summary>
		AssignSSORole = 0x10,

		/// <summary>
		/// Represents a Assign SSO Group Item
		/// </summary>
		AssignUserGroup = 0x20,


		/// <summary>
		/// Represents a Assign SSO Role Item
		/// </summary>
		AssignProjectRole = 0x40,

		/// <summary>
		///  Represents a Assign Project Permission Item
		/// </summary>
		AssignProjectPermission = 0x80,

		/// <summary>
		///  Represents a Refresh Menu Item
		/// </summary>
		Refresh = 0x100,

		/// <summary>
		///  Represents a Refresh Help Item
		/// </summary>
		Help = 0x400,

		/// <summary>
		///  Represents a Assign Permission Condition Item
		/// </summary>
		PermissionConstraint = 0x800,
		AssignGroup = 0x1000,
		AssignObject = 0x2000,
		AssignPerm = 0x4000,
		AssignRole = 0x8000,
		Constraint = 0x10000,
	}
}

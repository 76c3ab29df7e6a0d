using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Describes object permissions used with the IMTReport interface.
	/// </summary>
	[FlagsAttribute]
	public enum ObjectPermissionAccess
	{
		/// <summary>
		/// Indicates that the object has read permissions.
		/// </summary>
		Read = 0,

		/// <summary>
		/// Indicates that the object has modify permissions.
		/// </summary>
		Modify = 1,

		/// <summary>
		/// Indicates that the object has delete permissions.
		/// </summary>
		Delete = 2,

		/// <summary>
		/// Indicates that the object has administer permissions.
		/// </summary>
		Administer = 4,

		/// <summary>
		/// Indicates that the object has read, modify, delete, and administer
		/// permissions.
		/// </summary>
		AllAccess = 7
	}
}

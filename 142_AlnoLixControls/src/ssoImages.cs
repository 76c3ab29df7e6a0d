namespace AlnoLix.Controls
{
#if REPEATED_SSOIMAGEKIND // the built SsoImageKind stands in SsoImageManager.cs
	/// <summary>
	/// Definition of available images on the AuthenticationTreeview
	/// </summary>
	public enum SsoImageKind
	{
		/// <summary>
		/// First image kind is Security provider
		/// </summary>
		Provider = 0,

		/// <summary>
		/// Second image kind is Security Group
		/// </summary>
		Group = 1,

		/// <summary>
		/// Third image kind is Security user
		/// </summary>
		User = 2
	}
#endif	  

	/// <summary>
	/// Definition of available images on the AuthenticationTreeview
	/// </summary>
	public enum SsoImages
	{
		/// <summary>
		/// First image is independent of the image kinds a folder
		/// </summary>
		Folder = 0,

		/// <summary>
		/// Second image is role image starts at position 1
		/// </summary>
		Role = 1,

		/// <summary>
		/// Third image is permission image starts at position ((int)SsoImages.Role) + 1
		/// </summary>
		Permission = 2,

		/// <summary>
		/// Forth image is conditional permission image starts at position ((int)SsoImages.Role) + 
		/// ((int)SsoImages.Permission) + 1
		/// </summary>
		ConditionalPermission = 3,

		/// <summary>
		/// Basic Image of providers
		/// </summary>
		BasicProvider = 4,

		/// <summary>
		/// Basic Image of groups
		/// </summary>
		BasicGroup = 5,

		/// <summary>
		/// Basic Image of users
		/// </summary>
		BasicUser = 6,
		ApplicationAssignedImageIndex = 7,
		ApplicationNotAssignedImageIndex = 8,

	}
}

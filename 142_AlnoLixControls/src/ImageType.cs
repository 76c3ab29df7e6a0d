namespace AlnoLix.Controls
{
	using AlnoLix.Resource;

	/// <summary>
	/// The pictures of the permission context menu: indexes into ImageManager.Singleton.ImageList, the
	/// list the menu's tree hands to the menu.
	/// </summary>
	public enum ImageType
	{
		Properties = Images.Properties,
		PermissionOverview = Images.PermissionListing,
		Delete = Images.Delete,
		AssignGroup = Images.Group,
		AssignObject = Images.ObjectAdd,
		AssignPermission = Images.Key,
		AssignRole = Images.Role,
		Constraint = Images.KeyConstraint,
		Refresh = Images.Refresh,
		Help = Images.Help
	}
}

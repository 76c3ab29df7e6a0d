namespace FendeZo
{
	/// <summary>
	/// The COM dispatch ids of the members of Permission and Project, numbered as on the other
	/// objects of the tree (base members 5000x, own properties 1x0, methods 501xx).
	/// </summary>
	internal static class MemberDispatch
	{
		internal enum Base
		{
			ID = 50000,
			Parent = 50001,
			History = 50002,
			Properties = 50003,
		}

		internal enum Permission
		{
			Name = 100,
			Description = 110,
			Type = 130,
			XMLDefinition = 140,
			IDXMLDefinition = 150,
			TypeEnum = 160,
			NameByCulture = 50100,
			DescriptionByCulture = 50101,
		}

		internal enum Project
		{
			Description = 100,
			UpgradeVersion = 110,
			Name = 120,
			Aleas = 108500,
			ProjectRoles = 108600,
			GetInheritedPermission = 50100,
			GetEffectivePermissions = 50101,
			GetEffectiveRoles = 50104,
		}
	}

	/// <summary>
	/// The COM dispatch ids of the AleaRole members, numbered as on ProjectRole.
	/// </summary>
	internal enum AleaRolePropertyDispId
	{
		ID = 50000,
		Parent = 50001,
		History = 50002,
		Alea = 110,
		Name = 120,
		Description = 130,
		ChildOrder = 140,
		AleaRolePermissions = 108700,
		AleaRoleAuthorizationObjectsObjects = 105400,
	}
}

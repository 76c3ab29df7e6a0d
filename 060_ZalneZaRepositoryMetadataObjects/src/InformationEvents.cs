namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The event ids under which the object model's timed operations are logged (Profiler.Profile);
	/// 4003 is the model usage audit's.
	/// </summary>
	internal enum InformationEvents
	{
		GetUserGroupPermissions = 4000,
		GetEffectiveAleaRoles = 4001,
		GetEffectiveModelingModelRoles = 4002,
		GetEffectiveDataLinkModelRoles = 4004
	}
}

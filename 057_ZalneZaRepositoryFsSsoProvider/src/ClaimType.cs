namespace ZalneZa.Repository.FsSsoProvider
{
	/// <summary>
	/// Defines logical names for the claim types.
	/// </summary>
	internal enum ClaimType
	{
		/// <summary>
		/// Environment of the user.
		/// </summary>
		Environment,
		/// <summary>
		/// Tenant of the user.
		/// </summary>
		Tenant,
		/// <summary>
		/// Customer of the user.
		/// </summary>
		Customer,
		/// <summary>
		/// <para>Accounting entity of the user.</para>
		/// <para>In old Baan environments, the accounting entity is the company.</para>
		/// </summary>
		AccountingEntity,
		/// <summary>
		/// Security roles the user belongs to.
		/// </summary>
		SecurityRole,
		/// <summary>
		/// Identity of the user.
		/// </summary>
		Identity,
		/// <summary>
		/// Common name of the user.
		/// </summary>
		CommonName
	}
}

namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the Mode Settings of the ManageDatabaseAliasesControl.
	/// </summary>
	public enum ManageDatabaseAliasesMode
	{
        /// <summary>
		///Administration Mode.
		/// </summary>
		Administration = 0,

		/// <summary>
		///User Mode.
		/// </summary>
		User,

		/// <summary>
		///LogonFailure Mode.
		/// </summary>
		LogonFailure,

		/// <summary>
		///LogonProperties Mode.
		/// </summary>
		LogonProperties,
		// The names the client forms (186) use.
		Connections_SetUp = User,
		Connections_Login = LogonProperties,
		Connections_Login_Error = LogonFailure,
	}
}

namespace EltaNor.ApplicationStudio
{
	/// <summary>
	/// SSO types that might be supported by an Onvision Server instance.
	/// </summary>
	public enum SSOType
	{
		/// <summary>
		/// Indicates a Onvision Server SSO connector.
		/// </summary>
		DecisionWare = 1,

		/// <summary>
		/// Indicates a Windows Domain SSO connector.
		/// </summary>
		Windows = 2,

		/// <summary>
		/// Indicates an LDAP SSO connector.
		/// </summary>
		LDAP = 3,

		/// <summary>
		/// Indicates an OAFramework SSO connector.
		/// </summary>
		OAFramework = 4,

		/// <summary>
		/// Indicates a BPA SSO connector.
		/// </summary>
		BPA = 5,

		/// <summary>
		/// Indicates an Dorveren SSO connector.
		/// </summary>
		Dorveren = 6
	}
}

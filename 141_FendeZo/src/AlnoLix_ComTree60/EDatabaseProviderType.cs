using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60
{
	/// <summary>
	/// The repository database types a COM client can name when it connects by connection string
	/// (in the namespace the login control imports the COM tree under).
	/// </summary>
	[ComVisible(true)]
	public enum EDatabaseProviderType
	{
		SqlServer2000,
		Oracle9i,
		MsSql = SqlServer2000,
		Oracle = Oracle9i,
	}
}

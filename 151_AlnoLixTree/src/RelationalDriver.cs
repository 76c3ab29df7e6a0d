using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different ways available to connect to the database.
	/// </summary>	
	public enum RelationalDriver
	{
		/// <summary>
		/// No identification attributes; ODBC is zero and the default, so keep this member order.
		/// </summary>
		ODBC,
		OLEDB,
		ADONET,
		Custom,
	}
}

/*
 * Holds setting keys and database type names as string constants; the private constructor keeps
 * this sealed class from being instantiated, so members are reached only through the type name.
 */
namespace AlnoLix.Setting
{
	#region DWCoreConstant Class
	public sealed class DWCoreConstant 
	{
		public const string Group = "DWServer";
		public const string Culture = "Culture";
		public const string TCPPort = "TCP Port";
		public const string DBCount = "Database Count";
		public const string DBType = "DatabaseType";
		public const string DBConnect = "DatabaseConnect";

		public const string SQLServer = "SQL Server";
		public const string Oracle8i = "Oracle8i";
		public const string Oracle9i = "Oracle9i";
		public const string DBCompare = "Database Compare";

		private DWCoreConstant() 
		{
		}
	}
	#endregion
}

/*
 * Holds the settings for one PostgreSQL login role: a name fixed at construction, an optional
 * password, and a creation mode.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.PostgreSql
{
	public class PostgreSqlLoginRoleDefinition
	{
		public PostgreSqlLoginRoleDefinition(string roleName)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("roleName", roleName, null);

			RoleName = roleName;
			// Default mode until a caller assigns another.
			CreationMode = DatabaseCreationMode.CreateNew;
		}

		public string RoleName { get; private set; }
		public string Password { get; set; }
		public DatabaseCreationMode CreationMode { get; set; }
	}
}

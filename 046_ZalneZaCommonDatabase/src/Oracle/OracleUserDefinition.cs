/*
 * Describes an Oracle user, defaulting to creating a new user with its own tablespace and default
 * permissions.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Oracle
{
    public class OracleUserDefinition
    {
        public OracleUserDefinition(string userName, string tablespace = null)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("userName", userName);

            UserName = userName;
            // An omitted, empty or whitespace tablespace falls back to the user name, so new
            // OracleUserDefinition("APP") gets tablespace "APP". Password stays null until it is
            // set.
            Tablespace = string.IsNullOrWhiteSpace(tablespace) ? userName : tablespace;
            CreationMode = DatabaseCreationMode.CreateNew;
            SetDefaultPermissions = true;
            CreateTablespace = true;
        }

        public string UserName { get; private set; }

        public string Tablespace { get; private set; }

        public string Password { get; set; }

        public DatabaseCreationMode CreationMode { get; set; }

        public bool SetDefaultPermissions { get; set; }

        public bool CreateTablespace { get; set; }
    }
}

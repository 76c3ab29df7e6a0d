/*
 * Describes an Oracle user to create: its name, tablespace, tablespace sizes, password and the
 * privileges to grant. The constructor sets defaults that callers may change afterwards. The
 * tablespace falls back to the user name, the sizes start at 2000 and 50, and the permission list
 * starts with every constant from CommonOraclePermissions.
 */
using System.Collections.Generic;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database
{
    public class OracleUserDefinition
    {
        public OracleUserDefinition(string userName, string tableSpace = null)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("userName", userName);

            UserName = userName;
            // A null, empty or whitespace tablespace falls back to the user name; for example, new
            // OracleUserDefinition("APP") gets the tablespace "APP".
            TableSpace = string.IsNullOrWhiteSpace(tableSpace) ? userName : tableSpace;

            MaxTablespaceSize = 2000;
            InitialTablespaceSize = 50;

            Permissions = new List<string>
                {
                    CommonOraclePermissions.Connect,
                    CommonOraclePermissions.CreateSession,
                    CommonOraclePermissions.CreateProcedure,
                    CommonOraclePermissions.CreateTrigger,
                    CommonOraclePermissions.CreateType,
                    CommonOraclePermissions.CreateTable,
                    CommonOraclePermissions.CreateSequence,
                    CommonOraclePermissions.CreateView,
                    CommonOraclePermissions.AlterSession,
                    CommonOraclePermissions.CreateSynonym,
                    CommonOraclePermissions.CreateDatabaseLink,
                    CommonOraclePermissions.CreateMaterializedView,
                    CommonOraclePermissions.ForceTransaction
                };
        }

        public string UserName { get; private set; }
        public string TableSpace { get; private set; }

        public int MaxTablespaceSize { get; set; }
        public int InitialTablespaceSize { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// The setter is private, but the list itself can be changed, so callers adjust the grants
        /// by adding entries to it or removing them.
        /// </summary>
        public List<string> Permissions { get; private set; }
    }
}

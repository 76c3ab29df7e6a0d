using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.SqlServer
{
    /// <summary>
    /// Holds definition of SQLServer login
    /// </summary>
    public class SqlServerLoginDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerLoginDefinition" /> class.
        /// </summary>
        /// <param name="loginName">Login name</param>
        /// <param name="password">Password of the login</param>
        public SqlServerLoginDefinition(string loginName, string password)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace(nameof(loginName), loginName);

            LoginName = loginName;
            Password = password;
            // Logins default to Create, which replaces an existing login, unlike database
            // definitions, which default to CreateNew.
            CreationMode = DatabaseCreationMode.Create;
        }

        /// <summary>
        /// Login name
        /// </summary>
        public string LoginName
        {
            get;
            private set;
        }

        /// <summary>
        /// Password of the login
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Login creation type
        /// </summary>
        public DatabaseCreationMode CreationMode
        {
            get;
            set;
        }
    }
}

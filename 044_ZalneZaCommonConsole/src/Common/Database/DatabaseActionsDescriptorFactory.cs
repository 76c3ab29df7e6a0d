/*
 * Builds a database actions descriptor from command-line arguments for the SqlServer, PostgreSql
 * and Oracle methods it overrides from DbProviderTask. Each of those creates the descriptor
 * through an abstract factory method and loads schema and system credentials. It then casts the
 * connection string to that provider's builder, copies host, port and provider-specific settings,
 * runs a virtual hook for subclass additions, and only then stores the result in Descriptor. The
 * argument ids it reads are virtual properties, so a subclass can take any setting from a
 * different argument. Descriptor stays null until one provider method has run.
 */
using System;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common.Database
{
    public abstract class DatabaseActionsDescriptorFactory<T> : DbProviderTask where T : DatabaseActionsDescriptor
    {
        private readonly IArgumentProvider _arguments;
        /// <summary>
        /// Assigned only as the last step of a provider method, after the subclass hook, so
        /// Descriptor never shows a partly filled object.
        /// </summary>
        private T _descriptor;

        protected DatabaseActionsDescriptorFactory(IArgumentProvider jobArguments)
            : base(jobArguments)
        {
            ArgumentValidator.IsNotNull("jobArguments", jobArguments);

            _arguments = jobArguments;
        }

        /// <summary>
        /// Provider selection comes from providerTypeProvider, while every setting is still read
        /// from jobArguments.
        /// </summary>
        protected DatabaseActionsDescriptorFactory(IArgumentProvider jobArguments, IDbProviderProvider providerTypeProvider)
            : base(providerTypeProvider)
        {
            ArgumentValidator.IsNotNull("jobArguments", jobArguments);

            _arguments = jobArguments;
        }

        protected IArgumentProvider Arguments
        {
            get
            {
                return _arguments;
            }
        }

        public T Descriptor
        {
            get
            {
                return _descriptor;
            }
        }

        /// <summary>
        /// Each id below is virtual; overriding one redirects that setting, for example reading the
        /// server from a differently named argument.
        /// </summary>
        protected virtual ArgId Server
        {
            get
            {
                return DbServerArg.ID;
            }
        }

        protected virtual ArgId ServerPort
        {
            get
            {
                return DbServerPortArg.ID;
            }
        }

        protected virtual ArgId ClusterSupport
        {
            get
            {
                return DbClusterSupportArg.ID;
            }
        }

        [Obsolete("Use ClusterSupport")]
        protected virtual ArgId ApplicationIntent
        {
            get
            {
                return ApplicationIntentArg.ID;
            }
        }

        [Obsolete("Use ClusterSupport")]
        protected virtual ArgId MultiSubnetFailover
        {
            get
            {
                return MultiSubnetFailoverArg.ID;
            }
        }

        protected virtual ArgId PostgresSslMode
        {
            get
            {
                return PostgresSslModeArg.ID;
            }
        }

        protected virtual ArgId OracleTns
        {
            get
            {
                return OracleTnsArg.ID;
            }
        }

        protected virtual ArgId OracleSid
        {
            get
            {
                return OracleSidArg.ID;
            }
        }

        protected virtual ArgId DatabaseName
        {
            get
            {
                return DbDatabaseNameArg.ID;
            }
        }

        protected virtual ArgId Collation
        {
            get
            {
                return DbCollationArg.ID;
            }
        }

        protected virtual ArgId SchemaUserSecurity
        {
            get
            {
                return DbSchemaUserSecurityArg.ID;
            }
        }

        protected virtual ArgId SchemaUserName
        {
            get
            {
                return DbSchemaUserNameArg.ID;
            }
        }

        protected virtual ArgId SchemaUserPassword
        {
            get
            {
                return DbSchemaUserPasswordArg.ID;
            }
        }

        protected virtual ArgId SystemUserSecurity
        {
            get
            {
                return DbSystemUserSecurityArg.ID;
            }
        }

        protected virtual ArgId SystemUserName
        {
            get
            {
                return DbSystemUserNameArg.ID;
            }
        }

        protected virtual ArgId SystemUserPassword
        {
            get
            {
                return DbSystemUserPasswordArg.ID;
            }
        }

        #region SqlServer
        protected sealed override void SqlServer()
        {
            var descriptor = CreateSqlServerDescriptor();
            LoadAuthentication(descriptor);

            // The cast requires CreateSqlServerDescriptor to return a descriptor with a SQL Server
            // builder; any other builder throws InvalidCastException.
            var stringBuilder = (ISqlConnectionStringBuilder)descriptor.ConnectionString;
            SetHost(stringBuilder);
            SetPort(stringBuilder);
            SetClusterSupport(stringBuilder);

            // The hook runs after the standard settings, so an override can read or overwrite
            // host, port and cluster support.
            SqlServer(descriptor);

            _descriptor = descriptor;
        }

        protected virtual void SqlServer(T descriptor)
        {
        }

        protected abstract T CreateSqlServerDescriptor();
        #endregion

        #region PostgreSQL
        protected sealed override void PostgreSql()
        {
            var descriptor = CreatePostgreSqlDescriptor();
            LoadAuthentication(descriptor);

            var stringBuilder = (IPostgreConnectionStringBuilder)descriptor.ConnectionString;
            SetHost(stringBuilder);
            SetPort(stringBuilder);
            SetPostgresSsl(stringBuilder);

            PostgreSql(descriptor);

            _descriptor = descriptor;
        }

        protected virtual void PostgreSql(T descriptor)
        {
        }

        protected abstract T CreatePostgreSqlDescriptor();
        #endregion

        #region Oracle
        protected sealed override void Oracle()
        {
            var descriptor = CreateOracleDescriptor();
            LoadAuthentication(descriptor);

            var stringBuilder = (IOracleConnectionStringBuilder)descriptor.ConnectionString;
            // SetTns assigns Host even when tns is absent, as null, which SetHost then overwrites.
            // When tns is present, its value is the whole data source and server, port and sid are
            // ignored. Otherwise the advanced description is enabled and filled from them.
            if (SetTns(stringBuilder) == false)
            {
                stringBuilder.DataSource.UseAdvancedDescription = true;
                SetHost(stringBuilder);
                SetPort(stringBuilder);
                SetSid(stringBuilder);
            }

            Oracle(descriptor);

            _descriptor = descriptor;
        }

        private bool SetTns(IOracleConnectionStringBuilder stringBuilder)
        {
            return SetString(OracleTns, value => stringBuilder.DataSource.Host = value);
        }

        private void SetSid(IOracleConnectionStringBuilder stringBuilder)
        {
            SetString(OracleSid, value => stringBuilder.DataSource.AdvancedDescription.Sid = value);
        }

        protected virtual void Oracle(T descriptor)
        {
        }

        protected abstract T CreateOracleDescriptor();
        #endregion

        /// <summary>
        /// The schema user comes from the schema-specific ids first and falls back to the general
        /// integrated-security, user and password arguments. The system user has no fallback. When
        /// nothing matches, the property is left unassigned.
        /// </summary>
        private void LoadAuthentication(T descriptor)
        {
            DatabaseAuthentication authentication;

            if (TryCreateAuthentication(SchemaUserSecurity, SchemaUserName, SchemaUserPassword, out authentication))
            {
                descriptor.SchemaUser = authentication;
            }
            else if (TryCreateAuthentication(IntegratedSecurityArg.ID, DbUserArg.ID, DbPasswordArg.ID, out authentication))
            {
                descriptor.SchemaUser = authentication;
            }

            if (TryCreateAuthentication(SystemUserSecurity, SystemUserName, SystemUserPassword, out authentication))
            {
                descriptor.SystemUser = authentication;
            }
        }

        private bool TryCreateAuthentication(ArgId securityArgId, ArgId usernameArgId, ArgId passwordArgId, out DatabaseAuthentication authentication)
        {
            authentication = null;

            // Windows authentication applies when the security argument is present and either is a
            // DbUserSecurityArgument whose first item is Sspi or an IntegratedSecurityArg that is
            // true. A present security argument selecting anything else falls through to the
            // user-name check.
            if (_arguments.IsPresent(securityArgId) &&
                (_arguments.GetArgument(securityArgId) is DbUserSecurityArgument && ((DbUserSecurityArgument)_arguments.GetArgument(securityArgId)).FirstItem == DbSecurity.Sspi || _arguments.GetArgument(securityArgId) is IntegratedSecurityArg && _arguments.GetArgument<IntegratedSecurityArg>().IsTrue))
            {
                authentication = new WindowsAuthentication();
            }
            else if (_arguments.IsPresent(usernameArgId))
            {
                var username = _arguments.GetValue(usernameArgId);
                // A missing password argument yields an empty password, so user "app" alone gives
                // BasicAuthentication("app", "").
                var password = string.Empty;

                if (_arguments.IsPresent(passwordArgId))
                {
                    // The cast requires the id to map to a PasswordArgument. Password can be
                    // overridden, as OracleTablespacePasswordArg does to return an escaped value.
                    var passwordArg = (PasswordArgument)_arguments.GetArgument(passwordArgId);
                    password = passwordArg.Password;
                }

                authentication = new BasicAuthentication(username, password);
            }

            return authentication != null;
        }

        private void SetHost(IConnectionStringBuilder stringBuilder)
        {
            SetString(Server, value => stringBuilder.DataSource.Host = value);
        }

        private void SetPort(IConnectionStringBuilder stringBuilder)
        {
            SetInt(ServerPort, value => stringBuilder.DataSource.Port = value);
        }

        private void SetClusterSupport(ISqlConnectionStringBuilder stringBuilder)
        {
            SetBool(ClusterSupport, value => stringBuilder.IsClusterEnabled = value);
        }

        private void SetPostgresSsl(IPostgreConnectionStringBuilder stringBuilder)
        {
            // Only the first selected PostgreSqlSslMode is used, converted to the builder's mode
            // type through Convert.
            SetEnumItem<PostgreSqlSslMode>(PostgresSslMode, value => stringBuilder.SslMode = value.Convert());
        }

        /// <summary>
        /// Calls the setter whether or not the argument is present, passing defaultValue (null
        /// unless given) when it is absent. The return value reports presence, which Oracle uses to
        /// choose between tns and the advanced description.
        /// </summary>
        protected bool SetString(ArgId id, Action<string> setter, string defaultValue = null)
        {
            var value = defaultValue;
            var isPresent = _arguments.IsPresent(id);

            if (isPresent)
            {
                var arg = _arguments.GetArgument(id);

                value = arg.Value;
            }

            setter(value);

            return isPresent;
        }

        /// <summary>
        /// Unlike SetString, this and the enum and int helpers call the setter only when the
        /// argument is present, leaving the builder's value untouched otherwise. Each cast throws
        /// if the id maps to another argument type.
        /// </summary>
        protected bool SetBool(ArgId id, Action<bool> setter)
        {
            var isPresent = _arguments.IsPresent(id);

            if (isPresent)
            {
                var arg = (BooleanArgument)_arguments.GetArgument(id);

                setter(arg.IsTrue);
            }

            return isPresent;
        }

        protected bool SetEnumItem<TEnum>(ArgId id, Action<TEnum> setter) where TEnum : struct
        {
            // TEnum is checked through EnumExtender before any argument is read.
            EnumExtender.EnsureEnumType<TEnum>(true);

            var isPresent = _arguments.IsPresent(id);

            if (isPresent)
            {
                var arg = (EnumArgument<TEnum>)_arguments.GetArgument(id);

                setter(arg.FirstItem);
            }

            return isPresent;
        }

        protected bool SetInt(ArgId id, Action<int> setter)
        {
            var isPresent = _arguments.IsPresent(id);

            if (isPresent)
            {
                var arg = (IntegerArgument)_arguments.GetArgument(id);

                // ValueInt is passed as it is; no range check on the port happens here.
                setter(arg.ValueInt);
            }

            return isPresent;
        }
    }
}

/*
 * Turns the parsed command-line arguments into a provider-specific connection string. Create reads
 * the DbProviderArg and runs an InstanceBuilder service, which picks MsSqlBuilder or OracleBuilder
 * depending on the provider. Each builder fills the shared _sb field lazily on the first read of
 * ConnectionString or ConnectionStringNoPassword, and later reads reuse it. Server, port, catalog,
 * credentials and the optional enlist, persist-security-info and timeout settings are all read
 * from the same argument provider.
 */
using ZalneZa.Common.Configuration;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Database;
using SolviTix.Repository.AdminTools.Arguments.Database;

namespace SolviTix.Repository.AdminTools.Common
{
    /// <summary>
    /// The constructor is private, so only the nested builders can derive from this class, and
    /// callers must obtain instances through Create.
    /// </summary>
    internal abstract class ConnectionStringBuilder : ArgumentProvider
    {
        /// <summary>
        /// Null until the first Build call; after that it holds the populated provider builder that
        /// both string properties read.
        /// </summary>
        private IConnectionStringBuilder _sb;


        public abstract ProviderType DbType { get; }


        private ConnectionStringBuilder( IArgumentProvider arguments )
            : base( arguments )
        {
        }

        protected abstract void Build();


        #region Public

        /// <summary>
        /// The argument's RunService dispatches to InstanceBuilder's RunMicrosoft or RunOracle and
        /// returns the Result that method sets.
        /// </summary>
        public static ConnectionStringBuilder Create( IArgumentProvider arguments )
        {
            var dbProvider = arguments.GetArgument<DbProviderArg>();
            return dbProvider.RunService( new InstanceBuilder( arguments ) );
        }

        /// <summary>
        /// Build runs first so that _sb exists. Because Build returns early once _sb is set,
        /// arguments are read only on the first access.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                Build();

                return _sb.GetFull();
            }
        }

        public string ConnectionStringNoPassword
        {
            get
            {
                Build();

                return _sb.GetWithoutPassword();
            }
        }
        
        #endregion


        #region Private

        #region MsSqlBuilder

        private class MsSqlBuilder : ConnectionStringBuilder
        {
            public MsSqlBuilder( IArgumentProvider arguments )
                : base( arguments )
            {
            }

            public override ProviderType DbType
            {
                get { return ProviderType.Microsoft; }
            }


            /// <summary>
            /// Arguments are read once. The early return keeps the cached builder, so argument
            /// values are never reapplied.
            /// </summary>
            protected override void Build()
            {
                if ( _sb != null )
                {
                    return;
                }

                _sb = CommonDatabase.GetConnectionStringBuilder( null, ProviderType.Microsoft );

                var msSqlBuilder = (ISqlConnectionStringBuilder) _sb;

                var dataSource = GetValue( DbServerArg.ID );

                // SQL Server separates host and port with a comma: server "db01" and port "1433"
                // give "db01,1433".
                if ( IsPresent( DbServerPortArg.ID ) )
                {
                    dataSource = string.Format( "{0},{1}" ,
                                                dataSource ,
                                                GetValue( DbServerPortArg.ID ) );
                }

                _sb.DataSource = dataSource;

                if ( IsPresent( DbInitCatalogArg.ID ) )
                {
                    msSqlBuilder.InitialCatalog = GetValue( DbInitCatalogArg.ID );
                }

                // IntegratedSecurity is set only when the argument is present and true. It is
                // never explicitly set to false here.
                if ( IsPresent( IntegratedSecurityArg.ID ) )
                {
                    var arg = GetArgument<IntegratedSecurityArg>();
                    if ( arg.IsTrue )
                    {
                        msSqlBuilder.IntegratedSecurity = arg.IsTrue;
                    }
                }

                // Without integrated security, the user id and password come from the arguments
                // instead.
                if ( !msSqlBuilder.IntegratedSecurity )
                {
                    _sb.UserId = GetValue( DbUserArg.ID );
                    _sb.Password = GetArgument<DbPasswordArg>().Password;
                }

                if ( IsPresent( EnlistArg.ID ) )
                {
                    _sb.Enlist = GetArgument<EnlistArg>().IsTrue;
                }

                if ( IsPresent( PersistSecInfoArg.ID ) )
                {
                    _sb.PersistSecurityInfo = GetArgument<PersistSecInfoArg>().IsTrue;
                }
                
                if ( IsPresent( ConnectTimeoutArg.ID ) )
                {
                    // -1 is the fallback passed to GetValue for the timeout value.
                    _sb.ConnectTimeout = GetValue( ConnectTimeoutArg.ID , -1 );
                }
            }
        }

        #endregion


        #region OracleBuilder

        private class OracleBuilder : ConnectionStringBuilder
        {
            public OracleBuilder( IArgumentProvider arguments )
                : base( arguments )
            {
            }

            public override ProviderType DbType
            {
                get { return ProviderType.Oracle; }
            }


            protected override void Build()
            {
                if ( _sb != null )
                {
                    return;
                }

                _sb = CommonDatabase.GetConnectionStringBuilder( null, ProviderType.Oracle );

                var oraSqlBuilder = (IOracleConnectionStringBuilder) _sb;

                // A TNS argument takes precedence. Otherwise the data source is built from host,
                // optional port and SID.
                if ( IsPresent( TnsArg.ID ) )
                {
                    _sb.DataSource = GetValue( TnsArg.ID );
                }
                else
                {
                    var host = GetValue( DbServerArg.ID );
                    var sid = GetValue( SidArg.ID );
                    var port = string.Empty;
                    if ( IsPresent( DbServerPortArg.ID ) )
                    {
                        port = string.Format( ":{0}" , GetValue( DbServerPortArg.ID ) );
                    }

                    // Host "orahost", port "1521" and SID "ORCL" give "orahost:1521/ORCL". Without
                    // a port the result is "orahost/ORCL".
                    _sb.DataSource = string.Format( "{0}{1}/{2}" , host , port , sid );
                }

                // Oracle has no integrated-security branch, so the user id and password are always
                // taken from the arguments.
                _sb.UserId = GetValue( DbUserArg.ID );
                _sb.Password = GetArgument<DbPasswordArg>().Password;

                // SYSDBA is requested only when the argument is present and also true.
                if ( IsPresent( AsSysDbaArg.ID ) && GetArgument<AsSysDbaArg>().IsTrue )
                {
                    oraSqlBuilder.DbaPrivilege = OracleDbaPrivilege.SysDba;
                }

                if ( IsPresent( EnlistArg.ID ) )
                {
                    _sb.Enlist = GetArgument<EnlistArg>().IsTrue;
                }

                if ( IsPresent( PersistSecInfoArg.ID ) )
                {
                    _sb.PersistSecurityInfo = GetArgument<PersistSecInfoArg>().IsTrue;
                }
                
                if ( IsPresent( ConnectTimeoutArg.ID ) )
                {
                    _sb.ConnectTimeout = GetValue( ConnectTimeoutArg.ID , -1 );
                }
            }
        }

        #endregion


        #region InstanceBuilder

        /// <summary>
        /// Provider service used by Create. It keeps the argument provider so that whichever
        /// builder is chosen is constructed with it.
        /// </summary>
        private class InstanceBuilder : ProviderArgService<ConnectionStringBuilder>
        {
            private readonly IArgumentProvider _arguments;


            public InstanceBuilder( IArgumentProvider arguments )
            {
                _arguments = arguments;
            }


            /// <summary>
            /// The builder is only constructed here. Its connection string is assembled later, on
            /// the first property read.
            /// </summary>
            public override void RunMicrosoft()
            {
                Result = new MsSqlBuilder( _arguments );
            }

            public override void RunOracle()
            {
                Result = new OracleBuilder( _arguments );
            }
        }

        #endregion

        #endregion
    }
}

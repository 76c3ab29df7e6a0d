using System;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common.Database
{
    /// <summary>
    /// Builds the connection string of the job's database arguments (provider, server, port, initial catalog,
    /// user and password); fixtures change the built connection, e.g. to sign in as the tablespace user.
    /// </summary>
    public class ConnectionStringBuilder
    {
        private readonly IArgumentProvider _arguments;

        public ConnectionStringBuilder(IArgumentProvider arguments)
        {
            ArgumentValidator.IsNotNull("arguments", arguments);
            _arguments = arguments;
        }

        /// <summary>
        /// Changes a built connection string.
        /// </summary>
        public interface IFixture
        {
            void Apply(IArgumentProvider arguments, IConnectionStringBuilder builder);
        }

        public static class KnownFixtures
        {
            /// <summary>
            /// Signs in as the tablespace user (Oracle) instead of the database user.
            /// </summary>
            public static readonly IFixture TablespaceUser = new TablespaceUserFixture();
        }

        public IConnectionStringBuilder GetBuilder(params IFixture[] fixtures)
        {
            var provider = _arguments.GetArgument<DbProviderArg>().FirstItem;
            var builder = ConnectionStrings.GetConnectionStringBuilder(provider, DataSourceType.Ado);

            string catalog = _arguments.GetValue(DbInitCatalogArg.ID, null);
            bool integrated = _arguments.IsPresent(IntegratedSecurityArg.ID) && _arguments.GetArgument<IntegratedSecurityArg>().IsTrue;

            switch (provider)
            {
                case ProviderType.SqlServer:
                    var sql = (ISqlConnectionStringBuilder)builder;
                    SetServer(builder);
                    if (catalog != null) sql.InitialCatalog = catalog;
                    sql.IntegratedSecurity = integrated;
                    if (_arguments.IsPresent(PersistSecurityInfoArg.ID)) sql.PersistSecurityInfo = _arguments.GetArgument<PersistSecurityInfoArg>().IsTrue;
                    break;
                case ProviderType.Oracle:
                    var ora = (IOracleConnectionStringBuilder)builder;
                    if (_arguments.IsPresent(OracleTnsArg.ID))
                    {
                        ora.DataSource.Host = _arguments.GetValue(OracleTnsArg.ID);
                    }
                    else
                    {
                        ora.DataSource.UseAdvancedDescription = true;
                        SetServer(builder);
                        ora.DataSource.AdvancedDescription.Sid = _arguments.GetValue(OracleSidArg.ID, null);
                    }
                    if (_arguments.IsPresent(AsSysDbaArg.ID) && _arguments.GetArgument<AsSysDbaArg>().IsTrue) ora.DbaPrivilege = ZalneZa.Common.Database.Oracle.OracleDbaPrivilege.SysDba;
                    if (_arguments.IsPresent(PersistSecurityInfoArg.ID)) ora.PersistSecurityInfo = _arguments.GetArgument<PersistSecurityInfoArg>().IsTrue;
                    break;
                case ProviderType.PostgreSql:
                    var pg = (IPostgreConnectionStringBuilder)builder;
                    SetServer(builder);
                    if (catalog != null) pg.Database = catalog;
                    pg.IntegratedSecurity = integrated;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("provider", provider, null);
            }

            // The user name and password are used only when integrated security is off.
            if (!integrated)
            {
                builder.UserId = _arguments.GetValue(DbUserArg.ID, null);
                builder.Password = _arguments.IsPresent(DbPasswordArg.ID) ? _arguments.GetArgument<DbPasswordArg>().Password : null;
            }
            if (_arguments.IsPresent(ConnectTimeoutArg.ID))
            {
                builder.ConnectTimeout = _arguments.GetArgument<ConnectTimeoutArg>().ValueInt;
            }

            foreach (var fixture in fixtures)
            {
                fixture.Apply(_arguments, builder);
            }
            return builder;
        }

        private void SetServer(IConnectionStringBuilder builder)
        {
            builder.DataSource.Host = _arguments.GetValue(DbServerArg.ID, null);
            if (_arguments.IsPresent(DbServerPortArg.ID))
            {
                builder.DataSource.Port = _arguments.GetArgument<DbServerPortArg>().ValueInt;
            }
        }

        private sealed class TablespaceUserFixture : IFixture
        {
            public void Apply(IArgumentProvider arguments, IConnectionStringBuilder builder)
            {
                builder.UserId = arguments.GetValue(TablespaceUserArg.ID);
                builder.Password = arguments.GetArgument<TablespacePasswordArg>().Password;
            }
        }
    }
}

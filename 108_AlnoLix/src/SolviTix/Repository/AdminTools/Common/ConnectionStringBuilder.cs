/*
 * Turns parsed database arguments into a connection string for SQL Server or Oracle. Create hands
 * the provider argument an InstanceBuilder, which yields an MSBuilder or an OracleBuilder over the
 * same argument provider. The base constructor is private, so these nested types are the only
 * possible subclasses. Each subclass fills a provider-specific IConnectionStringBuilder in Build,
 * once per instance. Both connection-string properties call Build before formatting, so every read
 * reflects the arguments as first seen.
 */
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Common
{
    /// <summary>
    /// This class holds argument values processed into a dw connection string
    /// </summary>
    internal abstract class ConnectionStringBuilder : ArgumentProvider
    {
        /// <summary>
        /// SQL Server variant. It reports SqlServer2000 as its type whatever server it addresses.
        /// </summary>
        private class MSBuilder : ConnectionStringBuilder
        {
            public MSBuilder(IArgumentProvider arguments) : base(arguments) {}

            public override DatabaseProviderType DBType
            {
                get { return DatabaseProviderType.SqlServer2000; }
            }

            protected override void Build()
            {
                // sb is assigned only inside this guard, so repeated property reads reuse the
                // first build and never pick up later argument changes.
                if (sb == null)
                {
                    sb = SqlServerLoader.GetConnectionStringBuilder(null);

                    string server = GetValue(DBServerArg.ID);
                    if (IsPresent(DBServerPortArg.ID))
                    {
                        // SQL Server takes the port after a comma in the data source. For example,
                        // server sql1 with port 1433 becomes sql1,1433.
                        server = string.Format("{0},{1}", server, GetValue(DBServerPortArg.ID));
                    }
                    sb.DataSource = server;

                    if (IsPresent(DBInitCatalogArg.ID))
                    {
                        sb.InitialCatalog = GetValue(DBInitCatalogArg.ID);
                    }

                    // success records that integrated security was switched on. If that argument
                    // is absent or false, the user id and password from DBUserArg and
                    // DBPasswordArg are set instead.
                    bool success = false;
                    if (IsPresent(IntegratedSecurityArg.ID))
                    {
                        IntegratedSecurityArg arg = this.GetArgument<IntegratedSecurityArg>();
                        if (arg.IsTrue)
                        {
                            success = true;
                            sb.IntegratedSecurity = arg.TrueFalse;
                        }
                    }
                    if (!success)
                    {
                        sb.UserId = GetValue(DBUserArg.ID);
                        sb.Password = this.GetArgument<DBPasswordArg>().Password;
                    }

                    // Enlist, PersistSecurityInfo and ConnectTimeout are set only when their
                    // arguments are present; otherwise the builder keeps its own values.
                    if (IsPresent(EnlistArg.ID))
                    {
                        sb.Enlist = this.GetArgument<EnlistArg>().IsTrue;
                    }

                    if (IsPresent(PersistSecInfoArg.ID))
                    {
                        sb.PersistSecurityInfo = this.GetArgument<PersistSecInfoArg>().IsTrue;
                    }

                    if (IsPresent(ConnectTimeoutArg.ID))
                    {
                        sb.ConnectTimeout = GetValue(ConnectTimeoutArg.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Oracle variant, reporting Oracle9i as its database type.
        /// </summary>
        private class OracleBuilder : ConnectionStringBuilder
        {
            public OracleBuilder(IArgumentProvider arguments) : base(arguments) {}

            public override DatabaseProviderType DBType
            {
                get { return DatabaseProviderType.Oracle9i; }
            }
            
            protected override void Build()
            {
                if (sb == null)
                {
                    sb = OracleLoader.GetConnectionStringBuilder(null);

                    // A TNS argument, when present, becomes the data source as given, and the
                    // server, port and SID arguments are not read.
                    if (IsPresent(TNSArg.ID))
                    {                        
                        sb.DataSource = GetValue(TNSArg.ID);
                    }
                    else
                    {
                        // Attempt at creating service-name from server.port/sid
                        // data-source="myServer.port:1530/mySID"
                        // [host]:[port]/[sid] --> host is added by the .Net oracle connection provider
                        string server = GetValue(DBServerArg.ID);
                        string sid = GetValue(SIDArg.ID);
                        string port = string.Empty;
                        if (IsPresent(DBServerPortArg.ID))
                        {
                            port = string.Format(":{0}", GetValue(DBServerPortArg.ID));
                        }
                        // Builds host[:port]/sid. For example, server db1, port 1521 and SID ORCL
                        // give db1:1521/ORCL, and without a port the result is db1/ORCL.
                        sb.DataSource = string.Format("{0}{1}/{2}", server, port, sid);
                    }
                    
                    // Unlike the SQL Server variant, Oracle always takes an explicit user id and
                    // password; there is no integrated-security branch.
                    sb.UserId = GetValue(DBUserArg.ID);
                    sb.Password = this.GetArgument<DBPasswordArg>().Password;

                    // SYSDBA privilege is requested only when the argument is both present and
                    // true.
                    if (IsPresent(AsSysDbaArg.ID) && this.GetArgument<AsSysDbaArg>().IsTrue)
                    {
                        sb.DbaPrivilege = OracleDBAPrivileg.SYSDBA;
                    }

                    if (IsPresent(EnlistArg.ID))
                    {
                        sb.Enlist = this.GetArgument<EnlistArg>().IsTrue;
                    }

                    if (IsPresent(PersistSecInfoArg.ID))
                    {
                        sb.PersistSecurityInfo = this.GetArgument<PersistSecInfoArg>().IsTrue;
                    }

                    if (IsPresent(ConnectTimeoutArg.ID))
                    {
                        sb.ConnectTimeout = GetValue(ConnectTimeoutArg.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatch target used by Create: RunMicrosoft and RunOracle each set Result to the
        /// matching builder over the captured argument provider.
        /// </summary>
        private class InstanceBuilder : ProviderArgService<ConnectionStringBuilder>
        {
            private readonly IArgumentProvider arguments;

            public InstanceBuilder(IArgumentProvider arguments)
            {
                this.arguments = arguments;
            }
            
            public override void RunMicrosoft()
            {
                Result = new MSBuilder(arguments);
            }

            public override void RunOracle()
            {
                Result = new OracleBuilder(arguments);
            }
        }

        /// <summary>
        /// Provider-specific builder, null until the first Build call creates and fills it.
        /// </summary>
        private IConnectionStringBuilder sb;
        
        public abstract DatabaseProviderType DBType { get; }
        protected abstract void Build();

        /// <summary>
        /// Private, so only the nested builders can derive, and outside code obtains an instance
        /// only through Create.
        /// </summary>
        private ConnectionStringBuilder(IArgumentProvider arguments) : base(arguments) {}

        public static ConnectionStringBuilder Create(IArgumentProvider arguments)
        {
            ProviderArg arg = arguments.GetArgument<ProviderArg>();
            // RunService receives the InstanceBuilder, and its return value is the builder handed
            // back to the caller.
            return arg.RunService(new InstanceBuilder(arguments));
        }

        public string ConnectionString
        {
            get
            {
                Build();
                // The flag passed to ToString is the only difference from
                // ConnectionStringNoPassword. RegistrationWorker stores this form in
                // registrations.
                return sb.ToString(true);
            }
        }

        public string ConnectionStringNoPassword
        {
            get
            {
                Build();
                return sb.ToString(false);
            }
        }
    }
}

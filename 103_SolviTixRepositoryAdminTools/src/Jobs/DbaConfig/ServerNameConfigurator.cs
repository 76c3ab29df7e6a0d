/*
 * Rewrites the server name stored inside a repository data source's XML, using a configurator
 * chosen by the data source's provider id. Create matches DatabaseProviderID against a fixed table
 * of ids and instantiates the paired nested class by reflection. An unmatched id is logged and
 * falls back to a base configurator. Configure then deserializes the XML into that configurator's
 * properties object, sets the new server name, lets the subclass adjust further, and serializes
 * the result back. Because the constructor is private, only the nested classes can derive from
 * this class.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Log;
using AlnoLix.Tree;
using Job = ZalneZa.Common.Console.ConsoleTools.Job;
using ProjectDataSource = ZalneZa.Repository.Metadata.Objects.ProjectDataSource;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using SolviTix.Repository.AdminTools.Arguments.BIS;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    internal abstract class ServerNameConfigurator
    {
        private static readonly ILogger Logger = ZalneZa.Common.Console.Log.Logger.GetLogger(typeof(ServerNameConfigurator));

        private readonly Job _job;
        private readonly ProjectDataSource _dataSource;

        /// <summary>
        /// Stores the job and data source shared by every subclass; subclasses read them through
        /// the Job and DataSource properties.
        /// </summary>
        private ServerNameConfigurator(Job job, ProjectDataSource dataSource)
        {
            _job = job;
            _dataSource = dataSource;
        }

        protected Job Job
        {
            get { return _job; }
        }

        protected ProjectDataSource DataSource
        {
            get { return _dataSource; }
        }

        /// <summary>
        /// Pairs a provider id with the configurator type to instantiate when a data source carries
        /// that id.
        /// </summary>
        private class NameTypePair
        {
            public NameTypePair(string id, Type type)
            {
                Id = new ObjectId(id);
                Type = type;
            }

            public ObjectId Id { get; private set; }
            public Type Type { get; private set; }
        }

        private static readonly NameTypePair Alea = new NameTypePair("00397fc2-0d7b-429b-b3e7-27d4182a8699", typeof(AleaConfigurator));
        private static readonly NameTypePair MPC = new NameTypePair("c87b7b46-9d59-4d99-ac4a-803eb28c57c1", typeof(MPCConfigurator));
        private static readonly NameTypePair AnalysisServices = new NameTypePair("49424f6f-367e-4d30-bd00-220d0fc9ed46", typeof(AnalysisServicesConfigurator));
        private static readonly NameTypePair TM1 = new NameTypePair("1b0da7a7-ea1c-44de-a252-692116f88de1", typeof(TM1Configurator));
        private static readonly NameTypePair ZalneZaS = new NameTypePair("69b28fb4-5895-42df-a0ce-3647ea8fc6c7", typeof(ZalneZaSConfigurator));
        /// <summary>
        /// Create scans this array in order and stops at the first id match, so a duplicate id
        /// would resolve to the earlier entry.
        /// </summary>
        private static readonly NameTypePair[] SupportedProviders = new[] { Alea, MPC, AnalysisServices, TM1, ZalneZaS };

        public static ServerNameConfigurator Create(Job job, ProjectDataSource dataSource)
        {
            ServerNameConfigurator result = null;

            foreach(var nameType in SupportedProviders)
            {
                if (dataSource.DatabaseProviderID == nameType.Id)
                {
                    // Activator passes job and dataSource to the two-parameter constructor that
                    // each nested type declares. The cast holds because every listed type derives
                    // from this class.
                    result = (ServerNameConfigurator) Activator.CreateInstance(nameType.Type, job, dataSource);
                    break;
                }
            }

            // An unknown provider is logged but not fatal: the caller still gets an
            // EmptyConfigurator, whose Configure only sets the base ServerName property.
            if (result == null)
                Logger.Error("'{0}' is not of supported providers", dataSource.DatabaseProviderID);

            return result ?? new EmptyConfigurator(job, dataSource);
        }

        /// <summary>
        /// If Deserialize reports failure, the method returns silently and DataSource.XML is left
        /// untouched. ServerName is assigned before ConfigureSpecific so a subclass can read or
        /// overwrite it. XML is written last, so an exception from ConfigureSpecific leaves the
        /// stored XML unchanged.
        /// </summary>
        public void Configure(string newServerName)
        {
            var properties = Properties;
            if (properties.Deserialize(DataSource.XML))
            {
                properties.ServerName = newServerName;
                ConfigureSpecific(newServerName);
                DataSource.XML = properties.Serialize();
            }
        }

        protected virtual void ConfigureSpecific(string newServerName) { }
        /// <summary>
        /// Each subclass returns the same instance on every read. This matters because Configure
        /// deserializes into it, and the subclass then edits that same object before serialization.
        /// </summary>
        protected abstract ProjectDataSourceDriverSpecificPropertiesBase Properties { get; }

        private class AleaConfigurator : ServerNameConfigurator
        {
            private readonly ProjectDataSourceDriverAleaSpecificProperties _properties;

            public AleaConfigurator(Job job, ProjectDataSource dataSource)
                : base(job, dataSource)
            {
                _properties = new ProjectDataSourceDriverAleaSpecificProperties();
            }

            protected override ProjectDataSourceDriverSpecificPropertiesBase Properties
            {
                get { return _properties; }
            }

            /// <summary>
            /// Requires at least one alias and rewrites only the first. The text before the first
            /// slash is replaced by the new server name, keeping the slash and the rest. For
            /// example, 'oldhost/Sales' with 'newhost' becomes 'newhost/Sales'; a name without a
            /// slash is left as is.
            /// </summary>
            protected override void ConfigureSpecific(string newServerName)
            {
                if (DataSource.ProjectAliass.Count > 0)
                {
                    var alias = DataSource.ProjectAliass[0];
                    var databaseName = alias.DatabaseName;

                    var indexOfSlash = databaseName.IndexOf("/");

                    if (indexOfSlash > -1)
                    {
                        databaseName = string.Format("{0}{1}", newServerName, databaseName.Substring(indexOfSlash));
                        Logger.Debug("Database name will be set to '{0}'", databaseName);
                        alias.DatabaseName = databaseName;
                    }
                }
                else
                {
                    // Throwing here aborts Configure before serialization, so the data source XML
                    // keeps its previous value.
                    throw new Exception("ProjectAliass collection is empty. Cannot change datasource.");
                }

                // On every Alea reconfiguration the fingerprint is replaced with a fixed string
                // literal, whatever it held before.
                _properties.CertificateFingerprint = "#CONTENT_SETUP_FINGERPRINT";
            }
        }

        private class MPCConfigurator : ServerNameConfigurator
        {
            private readonly ProjectDataSourceDriverMPCSpecificProperties _properties;

            public MPCConfigurator(Job job, ProjectDataSource dataSource)
                : base(job, dataSource)
            {
                _properties = new ProjectDataSourceDriverMPCSpecificProperties();
            }

            protected override ProjectDataSourceDriverSpecificPropertiesBase Properties
            {
                get { return _properties; }
            }
        }

        private class AnalysisServicesConfigurator : ServerNameConfigurator
        {
            private readonly ProjectDataSourceDriverASSpecificProperties _properties;

            public AnalysisServicesConfigurator(Job job, ProjectDataSource dataSource)
                : base(job, dataSource)
            {
                _properties = new ProjectDataSourceDriverASSpecificProperties();
            }

            protected override ProjectDataSourceDriverSpecificPropertiesBase Properties
            {
                get { return _properties; }
            }
        }

        private class TM1Configurator : ServerNameConfigurator
        {
            private readonly ProjectDataSourceDriverTM1SpecificProperties _properties;

            public TM1Configurator(Job job, ProjectDataSource dataSource)
                : base(job, dataSource)
            {
                _properties = new ProjectDataSourceDriverTM1SpecificProperties();
            }

            protected override ProjectDataSourceDriverSpecificPropertiesBase Properties
            {
                get { return _properties; }
            }
        }

        private class ZalneZaSConfigurator : ServerNameConfigurator
        {
            private readonly ProjectDataSourceDriverBISSpecificProperties _properties;

            public ZalneZaSConfigurator(Job job, ProjectDataSource dataSource)
                : base(job, dataSource)
            {
                _properties = new ProjectDataSourceDriverBISSpecificProperties();
            }

            protected override ProjectDataSourceDriverSpecificPropertiesBase Properties
            {
                get { return _properties; }
            }

            /// <summary>
            /// Overwrites the ServerName just set by Configure with the DBA server argument's
            /// value, so for this provider newServerName itself is not what gets stored. The port,
            /// LDAP and CAS settings are each copied only when their argument comes back non-null;
            /// otherwise the deserialized value stays.
            /// </summary>
            protected override void ConfigureSpecific(string newServerName)
            {
                _properties.ServerName = _job.GetArgument(DBAServerArg.ID).Value;

                IntegerArgument portArg = Job.GetArgument<BisPortArg>();
                if (portArg != null) _properties.Port = portArg.ValueInt;

                Argument ldapArg;
                ldapArg = Job.GetArgument(BisLdapServerArg.ID);
                if (ldapArg != null) _properties.LDAPServerName = ldapArg.Value;

                portArg = Job.GetArgument<BisLdapPortArg>();
                if (portArg != null) _properties.LDAPServerPort = portArg.ValueInt;

                ldapArg = Job.GetArgument(BisCasServerArg.ID);
                if (ldapArg != null) _properties.CASServerName = ldapArg.Value;

                portArg = Job.GetArgument<BisCasPortArg>();
                if (portArg != null) _properties.CASServerPort = portArg.ValueInt;
            }
        }

        /// <summary>
        /// Fallback for unmatched providers: it uses the base properties type and has no
        /// provider-specific step.
        /// </summary>
        private class EmptyConfigurator : ServerNameConfigurator
        {
            private readonly ProjectDataSourceDriverSpecificPropertiesBase _properties;

            public EmptyConfigurator(Job job, ProjectDataSource dataSource)
                : base(job, dataSource)
            {
                _properties = new ProjectDataSourceDriverSpecificPropertiesBase();
            }

            protected override ProjectDataSourceDriverSpecificPropertiesBase Properties
            {
                get { return _properties; }
            }
        }
    }
}

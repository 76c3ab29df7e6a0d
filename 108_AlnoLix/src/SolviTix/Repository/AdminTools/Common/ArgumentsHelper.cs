/*
 * Builds the lists of mandatory and optional argument IDs for database connection, catalog and
 * repository access, depending on which arguments are already present. Each list starts with the
 * IDs the caller supplies. When a provider argument is present, a ProviderArgService is run
 * through that argument's RunService, and the list the service stores in Result is appended.
 * Catalog services derive from the connection services and extend their lists through the
 * EditMicrosoftArgs and EditOracleArgs hooks. Without a provider, the mandatory lists ask only for
 * the provider itself, and the optional lists add nothing.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;

namespace SolviTix.Repository.AdminTools.Common
{
    /// <summary>
    /// Every presence check and argument lookup goes through the provider passed in, so it must not
    /// be null before any method is called.
    /// </summary>
    internal class ArgumentsHelper
    {
        #region Fields

        private readonly IArgumentProvider arguments;

        #endregion
        #region Constructor

        internal ArgumentsHelper(IArgumentProvider arguments)
        {
            this.arguments = arguments;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// If the RunMicrosoft branch runs with extras {X} and no integrated security, the result
        /// is X, then the provider, server, user and password IDs.
        /// </summary>
        public IEnumerable<ArgId> DBConnectionMandatoryArgs(IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = RunMandatoryService(new DBConnectionMandatoryArgsService(arguments), additionalArgs);
            return _result;
        }

        public IEnumerable<ArgId> DBConnectionOptionalArgs(IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = RunOptionalService(new DBConnectionOptionalArgsService(), additionalArgs);
            return _result;
        }

        /// <summary>
        /// Gives the same list as the connection variant, plus DBInitCatalogArg in the Microsoft
        /// branch or TablespaceArg in the Oracle branch, appended after the connection IDs.
        /// </summary>
        public IEnumerable<ArgId> DBCatalogMandatoryArgs(IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = RunMandatoryService(new DBCatalogMandatoryArgsService(arguments), additionalArgs);
            return _result;
        }

        public IEnumerable<ArgId> DBCatalogOptionalArgs(IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = RunOptionalService(new DBCatalogOptionalArgsService(), additionalArgs);
            return _result;
        }

        /// <summary>
        /// User and password are always mandatory. If a repository name is present it stands in for
        /// the catalog connection arguments; otherwise the whole catalog mandatory list is
        /// appended.
        /// </summary>
        public IEnumerable<ArgId> RepositoryMandatoryArgs(IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = new List<ArgId> { RepositoryUserArg.ID, RepositoryPasswordArg.ID };
            if (additionalArgs != null)
            {
                _result.AddRange(additionalArgs);
            }
            if (arguments.IsPresent(RepositoryNameArg.ID))
            {
                _result.Add(RepositoryNameArg.ID);
            }
            else
            {
                // Called without the extras, which were already added above, so they are not added
                // twice.
                _result.AddRange(RunMandatoryService(new DBCatalogMandatoryArgsService(arguments)));
            }
            return _result;
        }

        public IEnumerable<ArgId> RepositoryOptionalArgs(IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = new List<ArgId>();
            if (additionalArgs != null)
            {
                _result.AddRange(additionalArgs);
            }
            // Catalog optional arguments are added only when no repository name is given, matching
            // the branch in RepositoryMandatoryArgs.
            if (!arguments.IsPresent(RepositoryNameArg.ID))
            {
                _result.AddRange(RunOptionalService(new DBCatalogOptionalArgsService()));
            }
            return _result;
        }

        #endregion
        #region Private methods

        /// <summary>
        /// When no provider is given, only the provider ID is listed as mandatory, because the
        /// provider-specific IDs can't be chosen until the provider is known.
        /// </summary>
        private IEnumerable<ArgId> RunMandatoryService(ProviderArgService<List<ArgId>> service, IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = new List<ArgId>();
            if (additionalArgs != null)
            {
                _result.AddRange(additionalArgs);
            }
            if (arguments.IsPresent(ProviderArg.ID))
            {
                _result.AddRange(arguments.GetArgument<ProviderArg>().RunService(service));
            }
            else
            {
                _result.Add(ProviderArg.ID);
            }
            return _result;
        }

        /// <summary>
        /// Unlike the mandatory variant, a missing provider adds nothing beyond the extras.
        /// </summary>
        private IEnumerable<ArgId> RunOptionalService(ProviderArgService<List<ArgId>> service, IEnumerable<ArgId> additionalArgs = null)
        {
            var _result = new List<ArgId>();
            if (additionalArgs != null)
            {
                _result.AddRange(additionalArgs);
            }
            if (arguments.IsPresent(ProviderArg.ID))
            {
                _result.AddRange(arguments.GetArgument<ProviderArg>().RunService(service));
            }
            return _result;
        }

        #endregion

        #region Nested types

        private class DBConnectionMandatoryArgsService : ProviderArgService<List<ArgId>>
        {
            #region Fields

            private readonly IArgumentProvider arguments;

            #endregion
            #region Constructor

            public DBConnectionMandatoryArgsService(IArgumentProvider arguments)
            {
                this.arguments = arguments;
            }

            #endregion

            /// <summary>
            /// Sealed, so subclasses can change the list only through the Edit hooks, which run
            /// after the base IDs are in place.
            /// </summary>
            public sealed override void RunMicrosoft()
            {
                var _args = new List<ArgId> { ProviderArg.ID, DBServerArg.ID };
                // _authRepository refers to the same list object as _args, so IDs added through it
                // end up in Result.
                var _authRepository = _args;
                // Integrated security takes the place of the user and password pair as the
                // required credentials.
                if (arguments.IsPresent(IntegratedSecurityArg.ID))
                {
                    _authRepository.Add(IntegratedSecurityArg.ID);
                }
                else
                {
                    _authRepository.AddRange(new[] { DBUserArg.ID, DBPasswordArg.ID });
                }
                EditMicrosoftArgs(_args);

                Result = _args;
            }

            public sealed override void RunOracle()
            {
                var _args = new List<ArgId> { ProviderArg.ID, DBUserArg.ID, DBPasswordArg.ID };
                // A TNS name takes the place of the server and SID pair for locating the Oracle
                // database.
                if (arguments.IsPresent(TNSArg.ID))
                {
                    _args.Add(TNSArg.ID);
                }
                else
                {
                    _args.AddRange(new[] { DBServerArg.ID, SIDArg.ID });
                }
                EditOracleArgs(_args);

                Result = _args;
            }


            protected virtual void EditMicrosoftArgs(List<ArgId> args) { }

            protected virtual void EditOracleArgs(List<ArgId> args) { }
        }

        private class DBConnectionOptionalArgsService : ProviderArgService<List<ArgId>>
        {
            public sealed override void RunMicrosoft()
            {
                // The first four IDs are shared by both providers; only this Microsoft list offers
                // IntegratedSecurityArg, while the Oracle list offers AsSysDbaArg instead.
                var _args = new List<ArgId> { DBServerPortArg.ID, EnlistArg.ID, PersistSecInfoArg.ID, ConnectTimeoutArg.ID, IntegratedSecurityArg.ID };
                EditMicrosoftArgs(_args);

                Result = _args;
            }

            public sealed override void RunOracle()
            {
                var _args = new List<ArgId> { DBServerPortArg.ID, EnlistArg.ID, PersistSecInfoArg.ID, ConnectTimeoutArg.ID, AsSysDbaArg.ID };
                EditOracleArgs(_args);

                Result = _args;
            }


            protected virtual void EditMicrosoftArgs(List<ArgId> args) { }

            protected virtual void EditOracleArgs(List<ArgId> args) { }
        }

        private class DBCatalogMandatoryArgsService : DBConnectionMandatoryArgsService
        {
            internal DBCatalogMandatoryArgsService(IArgumentProvider arguments) : base(arguments) { }


            /// <summary>
            /// The base hook runs first and the catalog ID is appended afterwards, so it ends up
            /// last in the list.
            /// </summary>
            protected override void EditMicrosoftArgs(List<ArgId> args)
            {
                base.EditMicrosoftArgs(args);
                args.Add(DBInitCatalogArg.ID);
            }

            protected override void EditOracleArgs(List<ArgId> args)
            {
                base.EditOracleArgs(args);
                args.Add(TablespaceArg.ID);
            }
        }

        /// <summary>
        /// Its empty overrides leave the lists unchanged, so the catalog optional arguments are the
        /// same as the connection ones.
        /// </summary>
        private class DBCatalogOptionalArgsService : DBConnectionOptionalArgsService
        {
            protected override void EditMicrosoftArgs(List<ArgId> args) { }

            protected override void EditOracleArgs(List<ArgId> args) { }
        }

        #endregion
    }
}

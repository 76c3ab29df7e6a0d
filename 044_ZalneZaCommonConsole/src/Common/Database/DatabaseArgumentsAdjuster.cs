/*
 * Builds the set of required and optional arguments for a database job, then prunes it to suit the
 * provider named in the job arguments. DoFillArguments first registers every argument that any
 * supported provider might need. DoAdjustArguments then runs a nested task with one override per
 * provider; each removes the arguments its provider does not use and stores the matching callback
 * method. OnAfterAdjust invokes that stored callback, so it acts only after adjustment has run for
 * SQL Server, Oracle or PostgreSQL, and a missing provider raises an exception instead.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database;

namespace ZalneZa.Common.Console.Common.Database
{
    /// <summary>
    /// Mutates the incoming get/set of mandatory and optional argument to take into account the
    /// incoming database related arguments
    /// </summary>
    public sealed class DatabaseArgumentsAdjuster : ArgumentAdjuster
    {
        #region Parameter Definitions

        /// <summary>
        /// Never null after construction, because the constructor substitutes a no-op
        /// implementation. The provider branches can therefore bind to its methods without
        /// checking.
        /// </summary>
        private readonly IDbProviderCallback _callback;
        /// <summary>
        /// Stays null until a provider branch of ArgumentAdjusterTask assigns it. While it is null,
        /// OnAfterAdjust does nothing.
        /// </summary>
        private Action<IArgumentLister, IArgumentCollection, IArgumentCollection> _onAfterAdjust;

        #endregion

        #region Private Variables

        /// <summary>
        /// Optional arguments that only the SQL Server branch keeps; the Oracle and PostgreSQL
        /// branches remove them.
        /// </summary>
        private static readonly ArgId[] SqlServerOptional = new[] {
            DbClusterSupportArg.ID,
            DbCollationArg.ID
        };

        /// <summary>
        /// Start out mandatory for every provider. The SQL Server and PostgreSQL branches remove
        /// both, and the Oracle branch removes one or the other depending on whether a TNS argument
        /// was given.
        /// </summary>
        private static readonly ArgId[] OracleMandatory = new[] {
            OracleTnsArg.ID,
            OracleSidArg.ID
        };

        /// <summary>
        /// Optional argument that only the PostgreSQL branch keeps.
        /// </summary>
        private static readonly ArgId[] PostgresOptional = new[] {
            PostgresSslModeArg.ID
        };

        #endregion

        #region Constructors

        public DatabaseArgumentsAdjuster(IArgumentProvider jobArguments)
            : this(jobArguments, null, null)
        { }

        public DatabaseArgumentsAdjuster(IArgumentProvider jobArguments, IDbProviderCallback callback = null)
            : this(jobArguments, null, callback)
        { }

        public DatabaseArgumentsAdjuster(IArgumentProvider jobArguments, IEnumerable<ArgumentFixture> fixtures = null)
            : this(jobArguments, fixtures, null)
        { }

        /// <summary>
        /// The other constructors pass their arguments on to this one with nulls for what they
        /// omit.
        /// </summary>
        public DatabaseArgumentsAdjuster(IArgumentProvider jobArguments, IEnumerable<ArgumentFixture> fixtures = null, IDbProviderCallback callback = null)
            : base (jobArguments, fixtures)
        {
            _callback = callback ?? new EmptyProviderTypeCallback();
        }

        #endregion

        #region Class Implementation

        /// <summary>
        /// Is null when no provider argument is present; otherwise it returns the first item of
        /// that argument.
        /// </summary>
        public ProviderType? Provider
        {
            get
            {
                ProviderType? provider = null;
                if (JobArguments.IsPresent(DbProviderArg.ID))
                    provider = JobArguments.GetArgument<DbProviderArg>().FirstItem;
                return provider;
            }
        }

        /// <summary>
        /// Fill the mandatory and optional arguments 
        /// </summary>
        /// <param name="mandatoryArgs"></param>
        /// <param name="optionalArgs"></param>
        protected override void DoFillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            mandatoryArgs.Add(DbProviderArg.ID);
            mandatoryArgs.Add(DbServerArg.ID);

            // All three credential arguments start as mandatory, and each provider branch later
            // decides whether integrated security or user and password remain.
            mandatoryArgs.Add(IntegratedSecurityArg.ID);
            mandatoryArgs.Add(DbUserArg.ID);
            mandatoryArgs.Add(DbPasswordArg.ID);

            mandatoryArgs.AddRange(OracleMandatory);

            optionalArgs.Add(DbServerPortArg.ID);
            optionalArgs.AddRange(SqlServerOptional);
            optionalArgs.AddRange(PostgresOptional);
        }

        /// <summary>
        /// Adjust the mandatory and optional arguments depending on the incoming database options
        /// </summary>
        /// <param name="argumentRegistry"></param>
        /// <param name="mandatoryArgs"></param>
        /// <param name="optionalArgs"></param>
        protected override void DoAdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            // A new task is built on every call, holding these two collections so that its
            // provider override can edit them in place.
            new ArgumentAdjusterTask(this, mandatoryArgs, optionalArgs).Execute();
        }

        protected override void OnAfterAdjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            // Runs the callback method chosen by the last provider branch, if one was chosen.
            if (_onAfterAdjust != null) _onAfterAdjust(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Default callback whose methods do nothing, used when the constructor receives no
        /// callback.
        /// </summary>
        sealed class EmptyProviderTypeCallback : IDbProviderCallback
        {
            #region IDbProviderCallback Members

            public void OnSqlServer(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
            }

            public void OnOracle(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
            }

            public void OnPostgreSql(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
            }

            #endregion
        }

        /// <summary>
        /// Holds the two collections being adjusted and writes the chosen callback back into the
        /// parent's _onAfterAdjust.
        /// </summary>
        sealed class ArgumentAdjusterTask : DbProviderTask
        {
            #region Parameter Definitions

            readonly DatabaseArgumentsAdjuster _parent;
            readonly IArgumentCollection _mandatoryArgs;
            readonly IArgumentCollection _optionalArgs;

            #endregion

            #region Constructors

            internal ArgumentAdjusterTask(DatabaseArgumentsAdjuster parent, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
                : base (parent.JobArguments)
            {
                _parent = parent;
                _mandatoryArgs = mandatoryArgs;
                _optionalArgs = optionalArgs;
            }

            #endregion

            #region DbProviderTask Members

            protected override void SqlServer()
            {
                // Example: with integrated security present and true, user and password are
                // dropped and integrated security stays mandatory. Without it, integrated security
                // moves from mandatory to optional, so it may still be given while user and
                // password remain required.
                if (_parent.JobArguments.IsPresent(IntegratedSecurityArg.ID) && 
                    _parent.JobArguments.GetArgument<IntegratedSecurityArg>().IsTrue)
                {
                    _mandatoryArgs.Remove(DbUserArg.ID);
                    _mandatoryArgs.Remove(DbPasswordArg.ID);
                }
                else
                {
                    _mandatoryArgs.Remove(IntegratedSecurityArg.ID);
                    _optionalArgs.Add(IntegratedSecurityArg.ID);
                }

                _mandatoryArgs.RemoveRange(OracleMandatory);

                _optionalArgs.RemoveRange(PostgresOptional);

                // Binds a method group rather than invoking it; the call happens later, in
                // OnAfterAdjust.
                _parent._onAfterAdjust = _parent._callback.OnSqlServer;
            }

            protected override void Oracle()
            {
                // Example: if a TNS argument is given, server and SID are no longer required.
                // Otherwise TNS is dropped and server and SID stay mandatory.
                if (_parent.JobArguments.IsPresent(OracleTnsArg.ID))
                {
                    _mandatoryArgs.Remove(DbServerArg.ID);
                    _mandatoryArgs.Remove(OracleSidArg.ID);
                }
                else
                {
                    _mandatoryArgs.Remove(OracleTnsArg.ID);
                }

                // Oracle drops integrated security without adding it to the optional set, so user
                // and password always remain mandatory here.
                _mandatoryArgs.Remove(IntegratedSecurityArg.ID);

                _optionalArgs.RemoveRange(SqlServerOptional);
                _optionalArgs.RemoveRange(PostgresOptional);

                _parent._onAfterAdjust = _parent._callback.OnOracle;
            }

            protected override void PostgreSql()
            {
                // Same credential rule as the SQL Server branch.
                if (_parent.JobArguments.IsPresent(IntegratedSecurityArg.ID) &&
                    _parent.JobArguments.GetArgument<IntegratedSecurityArg>().IsTrue)
                {
                    _mandatoryArgs.Remove(DbUserArg.ID);
                    _mandatoryArgs.Remove(DbPasswordArg.ID);
                }
                else
                {
                    _mandatoryArgs.Remove(IntegratedSecurityArg.ID);
                    _optionalArgs.Add(IntegratedSecurityArg.ID);
                }

                _mandatoryArgs.RemoveRange(OracleMandatory);
                _optionalArgs.RemoveRange(SqlServerOptional);

                _parent._onAfterAdjust = _parent._callback.OnPostgreSql;
            }

            protected override void NoProvider()
            {
                // Throws before any callback is assigned, so _onAfterAdjust keeps its previous
                // value.
                throw new CommonConsoleException(GetType(), "Database provider not specified");
            }

            #endregion
        }

        #endregion
    }
}

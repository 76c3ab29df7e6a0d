/*
 * Runs one command-line job through a fixed sequence. Execute points the argument accessors at the
 * registry and the command line, lets the subclass Configure, snapshots the mandatory and optional
 * id lists, and validates them into a private JobArguments store that then becomes the current
 * provider. Leftover unknown arguments are either collected as prefixed dynamic arguments or
 * logged, undeclared ones are warned about, and DoExecute runs only if every mandatory argument
 * resolved. The provider interface members all delegate to whichever provider is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.CommandLine.Logging;
using ZalneZa.Common.CommandLine.Registry;
using ZalneZa.Common.Collections;
using ZalneZa.Common.ConsoleTools.Arguments;
using ZalneZa.Common.ConsoleTools.Help;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.ConsoleTools
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class Job : IRegistryValue, IArgumentProvider, IArgumentLister, IHelpProvider
    {
        /// <summary>
        /// GetCurrentMethod here runs in Job's static initializer, so every subclass logs through
        /// the one logger created for Job.
        /// </summary>
        private static readonly ILogger _logger = ZalneZa.Common.CommandLine.Logging.Logger.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        private static readonly string[] EmptyStringList = new string[0];
		public static readonly ArgId[] EmptyArgList = new ArgId[0];
		
        private readonly JobArguments _jobArguments;
        private IArgumentProvider _registryArguments;
        private IArgumentProvider _logArguments;

        /// <summary>
        /// Target of every IArgumentProvider and IArgumentLister member. It stays null until
        /// Execute or WriteHelp assigns it, so calling those members earlier throws
        /// NullReferenceException.
        /// </summary>
        private IArgumentProvider _currentArguments;
        private JobId _id;
        private JobResult _result;

        protected Job()
        {
            // The store keeps a back reference to the job so that its lookups can check the job's
            // declared id lists.
            _jobArguments = new JobArguments( this );
            // Result stays UnknownResult until DoExecute sets it or Execute records a
            // FailureResult.
            _result = new UnknownResult();
        }

        public JobId Id
        {
            // Resolved lazily by reflection from the subclass's public "ID" field and then cached.
            // A subclass without that field makes the first access throw NotImplementedException.
            get { return _id ?? ( _id = JobId.FromJob( GetType() ) ); }
        }

        IRegistryKey IRegistryValue.Id
        {
            get { return Id; }
        }

        protected virtual IEnumerable<ArgId> OptionalArgs
        {
            get { return EmptyArgList; }
        }

        protected abstract IEnumerable<ArgId> MandatoryArgs { get; }

        protected virtual IEnumerable<string> AlternateNames
        {
            get { return EmptyStringList; }
        }

        protected virtual string DynamicArgumentPrefix
        {
            get { return null; }
        }

        /// <summary>
        /// Assigned during Execute. Keys are raw argument names with DynamicArgumentPrefix removed,
        /// and the dictionary is empty when the job declares no prefix.
        /// </summary>
        protected ReadonlyDictionary<string, RawArgument> DynamicArguments { get; private set; }

        internal IArgumentLister LogArguments
        {
            get { return _logArguments; }
        }

        public IArgumentLister RegistryArguments
        {
            get { return _registryArguments; }
        }

        public virtual string HelpDescription
        {
            get { return string.Empty; }
        }

        public virtual GroupId Group
        {
            get { return KnownGroups.General; }
        }

        public JobResult Result
        {
            get { return _result; }
            protected set { _result = value; }
        }

        protected ILogger Logger
        {
            get { return _logger; }
        }

        private string DebuggerDisplay
        {
            get { return string.Format("{0}: ID:{1}", GetType().Name, Id.AsString); }
        }

        #region Execution

        internal void Execute(CommandLineHelper arguments)
        {
            _logger.Info( "Job: {0} ({1})", Id.AsString.ToUpper(), Assembly.GetExecutingAssembly().GetName().Version);

            // Set argument providers
            _registryArguments = new ArgumentProvider( arguments.ArgRegistry );
            _logArguments = new ArgumentProvider( arguments.LogRegistry );
            // Until the switch below, the accessors read straight from the command-line helper, so
            // Configure sees unvalidated values. SetArgValidator also needs RegistryArguments,
            // which is why the providers are set before Configure.
            _currentArguments = arguments;

            // give the job a chance to configure its arguments' registry
            Configure();

            // resolve mandatory and optional args
            _logger.Debug( "Validating arguments:" );
            // Runs after Configure. The lists are read once and cached as arrays, and validation,
            // the extra-argument check and JobArguments lookups all use these snapshots.
            ResolveJobArguments();

            // switch and use job dedicated argument provider
            _currentArguments = _jobArguments;
            // Only mandatory-argument problems make validation fail. The dynamic and extra
            // argument steps below only log and never change the outcome.
            bool validationFlag = ValidateArguments();
            ProcessDynamicArgs( arguments.UnknownArguments.Values );
            ProcessExtraArguments( arguments );
            _logger.Debug( "Validating arguments: {0}", validationFlag ? "PASSED" : "FAILED" );

            // execute job
            if ( validationFlag )
            {
                _logger.Debug( "Executing job {0}...", Id.AsString.ToUpper() );
                // An exception from DoExecute becomes a FailureResult instead of propagating. The
                // earlier steps run outside this try.
                try
                {
                    DoExecute();
                }
                catch ( Exception e )
                {
                    Result = new FailureResult( e );
                }
                _logger.Debug( "Executing job {0}... finished", Id.AsString.ToUpper() );
            }
            else
            {
                Result = new FailureResult( "There were problems validating arguments." );
            }
        }

        protected abstract void DoExecute();

        protected virtual void Configure()
        {
        }

        /// <summary>
        /// Compares case-insensitively against AlternateNames only; the Id is not checked, and the
        /// default empty list matches nothing.
        /// </summary>
        public bool IsNameMatch( string name )
        {
            return AlternateNames.Any( n => 0 == string.Compare( n, name, true ) );
        }

        private void ResolveJobArguments()
        {
            IEnumerable<ArgId> args = MandatoryArgs;
            _mandatoryArgs = args != null ? args.ToArray() : EmptyArgList;

            args = OptionalArgs;
            _optionalArgs = args != null ? args.ToArray() : EmptyArgList;
        }

        private bool ValidateArguments()
        {
            StringBuilder sb = new StringBuilder();
            // Clearing first makes a repeated Execute start from an empty store.
            _jobArguments.Clear();
            bool retVal = true;
            // The non-short-circuit &= still processes and logs optional arguments after a
            // mandatory failure. Running mandatory first means an id in both lists is stored on
            // that pass and reported on the optional pass.
            retVal &= ValidateArguments( _mandatoryArgs, true, sb );
            retVal &= ValidateArguments( _optionalArgs, false, sb );

            if ( sb.Length > 0 )
            {
                _logger.Warn( sb.ToString() );
            }
            return retVal;
        }

        /// <summary>
        /// Copies each registered argument that has a raw command-line value into the job store.
        /// Example: mandatory [a, a] with a supplied stores a once and reports it as listed twice.
        /// A registered mandatory id without a raw value is reset and fails, and an unregistered
        /// mandatory id fails. Absent or unregistered optional ids are skipped silently.
        /// </summary>
        private bool ValidateArguments( IEnumerable<ArgId> args, bool isMandatory, StringBuilder sb )
        {
            bool retVal = true;
            foreach ( ArgId id in args )
            {
                Argument arg;
                if ( RegistryArguments.TryGetArgument( id, out arg ) )
                {
                    if ( arg.RawArg != null )
                    {
                        if ( _jobArguments.Add( arg ) )
                        {
                            _logger.Debug( "\t  {0}='{1}'", arg.Id.AsString, arg.Value );
                        }
                        else
                        {
                            if ( isMandatory )
                            {
                                sb.AppendFormat( "\ti {0}: listed twice in mandatory list{1}", id.AsString, Environment.NewLine );
                            }
                            else
                            {
                                sb.AppendFormat( "\ti {0}: in both mandatory and optional list{1}", id.AsString, Environment.NewLine );
                            }
                        }
                    }
                    else if ( isMandatory )
                    {
                        arg.Reset();
                        retVal = false;
                        sb.AppendFormat( "\t! {0}: missing{1}", id.AsString, Environment.NewLine );
                    }
                }
                else if ( isMandatory )
                {
                    retVal = false;
                    sb.AppendFormat( "\t! {0}: unsupported/unregistered{1}", id.AsString, Environment.NewLine );
                }
            }
            return retVal;
        }

        /// <summary>
        /// Handles the arguments the parser did not recognize. With prefix "def-", the long-name
        /// argument "def-x" is stored under key "x". Short names and names lacking the prefix are
        /// logged as unknown. Two arguments yielding the same key make Dictionary.Add throw
        /// ArgumentException. Without a prefix, every argument is logged as unknown.
        /// </summary>
        private void ProcessDynamicArgs(IEnumerable<RawArgument> rawArgs)
        {
            if ( DynamicArgumentPrefix != null )
            {
                Dictionary<string, RawArgument> map = new Dictionary<string, RawArgument>();
                foreach ( var arg in rawArgs )
                {
                    string name;
                    if ( TryParseDynamicArgumentName( arg, out name ) )
                    {
                        map.Add( name, arg );
                        _logger.Debug( "\t  {0}: dynamic (prefix:'{1}')", arg.Name, DynamicArgumentPrefix );
                    }
                    else
                    {
                        _logger.Error( "\t? {0}: unknown", arg.Name );
                    }
                }
                DynamicArguments = new ReadonlyDictionary<string, RawArgument>( map );
            }
            else
            {
                foreach ( var arg in rawArgs )
                {
                    _logger.Error( "\t? {0}: unknown", arg.ToLongNameString() );    
                }
                DynamicArguments = ReadonlyDictionary<string, RawArgument>.Empty;
            }
        }

        private bool TryParseDynamicArgumentName(RawArgument rawArg, out string name)
        {
            name = null;
            if ( rawArg.IsLongName && rawArg.Name.StartsWith( DynamicArgumentPrefix ) )
            {
                name = rawArg.Name.Substring( DynamicArgumentPrefix.Length );
            }
            // A name equal to the prefix leaves an empty remainder, which counts as not dynamic.
            return !string.IsNullOrEmpty( name );
        }

        /// <summary>
        /// Warns, without failing the job, about command-line arguments whose id is none of these:
        /// a declared mandatory or optional id, JobArg.ID, or a log argument id.
        /// </summary>
        private void ProcessExtraArguments( IEnumerable<Argument> cmdlineArguments )
        {
            StringBuilder sb = new StringBuilder();
            // Concat materializes the ids into a list, so the LogArguments query is not re-run for
            // each command-line argument checked below.
            var allowedUniverse = Concat( new IEnumerable<ArgId>[] { _mandatoryArgs, _optionalArgs, new[] { JobArg.ID }, LogArguments.Select( arg => arg.Id ) } );
            var extraArgs = cmdlineArguments.Where( arg => !allowedUniverse.Any( id => arg.Id.Equals( id ) ) );
            foreach ( var arg in extraArgs )
            {
                sb.AppendFormat( "\t+ {0}: extra{1}", arg.Id.AsString, Environment.NewLine );
            }

            if ( sb.Length > 0 )
            {
                // Trims the newline appended after the last entry.
                _logger.Warn( sb.ToString( 0, sb.Length - Environment.NewLine.Length ) );
            }
        }

        #endregion

        #region IArgumentProvider, IArgumentLister

        /// <summary>
        /// During Configure these accessors see the command-line helper. After validation they see
        /// only the arguments stored in the job store.
        /// </summary>
        public Argument GetArgument(ArgId id)
        {
            Argument arg = _currentArguments.GetArgument( id );
            return arg;
        }

        public T GetArgument<T>() where T : Argument
        {
            Argument arg = _currentArguments.GetArgument<T>();
            // The as cast yields null when the argument found is not a T.
            return arg as T;
        }

        public string GetValue(ArgId id)
        {
            string value = _currentArguments.GetValue( id );
            return value;
        }

        public string GetValue(ArgId id, string defaultValue)
        {
            string value = _currentArguments.GetValue( id, defaultValue );
            return value;
        }

        public T GetValue<T>(ArgId id, T defaultValue)
        {
            T value = _currentArguments.GetValue<T>( id, defaultValue );
            return value;
        }

        public bool IsPresent(ArgId id)
        {
            bool status = _currentArguments.IsPresent( id );
            return status;
        }

        public bool TryGetArgument<T>(out T arg) where T : Argument
        {
            bool status = _currentArguments.TryGetArgument( out arg );
            return status;
        }

        public bool TryGetArgument(ArgId id, out Argument argument)
        {
            bool status = _currentArguments.TryGetArgument( id, out argument );
            return status;
        }

        public IEnumerator<Argument> GetEnumerator()
        {
            return _currentArguments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

#region IHelpProvider members
        /// <summary>
        /// Points the providers at the help context's arguments, so help can be written without
        /// calling Execute. Writes the mandatory arguments, then the WriteMandatoryArgsHelp hook,
        /// then the optional arguments, looking each one up through the registry. MandatoryArgs and
        /// OptionalArgs are re-read here rather than taken from the cached arrays.
        /// </summary>
        public virtual void WriteHelp( HelpContext ctx )
        {
            _currentArguments = ctx.JobArguments;
            _registryArguments = ctx.RegistryArguments;

            using ( ctx.Text.AppendPara( "Help on {0} job", Id.AsString ) )
            {
                ctx.Text.AppendLine( "Alternate names: {0}", AlternateNames.ToCommaSeparatedList() );
                ctx.Text.AppendLine( "Description: {0}", HelpDescription );
                if ( MandatoryArgs.Any() )
                {
                    using ( ctx.Text.AppendPara( "Mandatory arguments:" ) )
                    {
                        foreach ( ArgId id in MandatoryArgs )
                        {
                            Argument arg;
                            RegistryArguments.TryGetArgument( id, out arg );
                            arg.WriteHelp( ctx );
                        }
                    }
                }
                WriteMandatoryArgsHelp( ctx );
                if ( OptionalArgs.Any() )
                {
                    using ( ctx.Text.AppendPara( "Optional arguments:" ) )
                    {
                        foreach ( ArgId id in OptionalArgs )
                        {
                            Argument arg;
                            RegistryArguments.TryGetArgument( id, out arg );
                            arg.WriteHelp( ctx );
                        }
                    }
                }
            }
        }
#endregion

        /// <summary>
        /// Looks the argument up through RegistryArguments, so it works only once that provider is
        /// set, as it is during Configure.
        /// </summary>
        protected void SetArgValidator( ArgId id, Argument.ValueValidatorPredicate validator )
        {
            Argument arg;
            RegistryArguments.TryGetArgument( id, out arg );
            arg.Validator = validator;
        }

        /// <summary>
        /// Holds the arguments that passed validation, keyed by id. Add refuses an id already
        /// stored and returns false, which ValidateArguments reports as a duplicate.
        /// </summary>
        private class JobArguments : ArgumentProvider
        {
            private readonly Job _job;

            private readonly Dictionary<ArgId, Argument> _arguments;

            internal JobArguments( Job job)
            {
                _job = job;
                _arguments = new Dictionary<ArgId, Argument>();
            }

            internal bool Add(Argument argument)
            {
                bool result = false;
                if ( !_arguments.ContainsKey( argument.Id ) )
                {
                    _arguments.Add( argument.Id, argument );
                    result = true;
                }
                return result;
            }

            internal void Clear()
            {
                _arguments.Clear();
            }

            public override bool TryGetArgument(ArgId id, out Argument argument)
            {
                // Asking for an id outside the declared lists only logs an error, and the lookup
                // still runs. Before ResolveJobArguments the arrays are null, so no check is made.
                if ( _job._mandatoryArgs != null && ! _job._mandatoryArgs.Contains( id ) && ! _job._optionalArgs.Contains( id ) )
                {
                    string msg = string.Format( "Argument '{0}' is not valid for current job ({1})", id.AsString, _job.Id.AsString );
                    _logger.Error( msg );
                }
                _arguments.TryGetValue( id, out argument );
                // False when the id was never stored, for example an optional argument that was
                // not given.
                return argument != null;
            }

            public override IEnumerator<Argument> GetEnumerator()
            {
                return _arguments.Values.GetEnumerator();
            }
        }

        #region Helpers

        private static IEnumerable<ArgId> Concat( IEnumerable<IEnumerable<ArgId>> enumerables )
        {
            return enumerables.SelectMany( enu => enu ).ToList();
        }

        /// <summary>
        /// Snapshots taken by ResolveJobArguments; both are null before Execute.
        /// </summary>
        private ArgId[] _mandatoryArgs;

        private ArgId[] _optionalArgs;

        #endregion

        /// <summary>
        /// Hook that WriteHelp calls between the mandatory and optional sections; it does nothing
        /// by default.
        /// </summary>
        protected virtual void WriteMandatoryArgsHelp( HelpContext ctx )
        {
        }
    }
}

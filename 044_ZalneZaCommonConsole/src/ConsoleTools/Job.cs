using ZalneZa.Common.Console.ConsoleTools.Arguments;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Console.Registry;
using ZalneZa.Common.Validation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace ZalneZa.Common.Console.ConsoleTools
{
	/// <summary> Base class for command line tool job implementations. </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class Job : IRegistryValue, IArgumentProvider
	{
		private static readonly ZalneZa.Common.Console.Log.ILogger Log = ZalneZa.Common.Console.Log.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private static readonly string[] EmptyStringList = new string[0];
		private readonly JobArguments _jobArguments;

		private IArgumentProvider _registryArguments;
		private IArgumentProvider _logArguments;
		private IArgumentProvider _currentArguments;

		private JobId _id;
		private JobResult _result;

		private IArgumentCollection _mandatoryArgs;
		private IArgumentCollection _optionalArgs;
		private ZalneZa.Common.Collections.ReadonlyDictionary<string, RawArgument> _dynamicArguments;
		private string _defaultAltName;

		private JobExecutor _executor;

		/// <summary> Constructor </summary>
		protected Job()
		{
			_jobArguments = new JobArguments(this);
			_result = new UnknownResult();
		}

		#region " ABSTRACT MEMBERS "

		/// <summary> Actual place where job logic is executed. </summary>
		protected abstract void DoExecute();

		#endregion " ABSTRACT MEMBERS "

		#region " MEMBERS "

		/// <summary> Job unique identifier. </summary>
		public JobId Id
		{
			[DebuggerStepThrough]
			get { return _id = (_id ?? JobId.FromJob(GetType())); }
		}

		ZalneZa.Common.Console.Registry.IRegistryKey IRegistryValue.Id
		{
			get { return Id; }
		}

		/// <summary> Mandatory arguments. </summary>
		protected virtual IEnumerable<ArgId> MandatoryArgs
		{
			get { return Job.EmptyArgList; }
		}

		/// <summary> Optional arguments. </summary>
		protected virtual IEnumerable<ArgId> OptionalArgs
		{
			get { return Job.EmptyArgList; }
		}

		/// <summary> Job alias identifiers. Default is empty enumeration. </summary>
		protected virtual IEnumerable<string> AlternateNames
		{
			get { return Job.EmptyStringList; }
		}

		/// <summary> Default alternate name based on <see cref="Id"/> </summary>
		private string DefaultAlternateName
		{
			get { return _defaultAltName = (_defaultAltName ?? Job.CreateAlternateName(Id.AsString)); }
		}

		/// <summary> Prefix for dynamic arguments. Default is <c>null</c> (dynamic arguments are not supported). </summary>
		protected virtual string DynamicArgumentPrefix
		{
			get { return null; }
		}

		/// <summary> Passed dynamic arguments. </summary>
		protected ZalneZa.Common.Collections.ReadonlyDictionary<string, RawArgument> DynamicArguments
		{
			get { return _dynamicArguments; }
		}

		/// <summary> Logging arguments. </summary>
		protected IArgumentProvider LogArguments
		{
			get { return _logArguments; }
		}

		/// <summary> Registered arguments. Not valid by-default (returns <c>null</c>) but could be reset through <see cref="Execute(CommandLineHelper)"/> call. </summary>
		public IArgumentProvider RegistryArguments
		{
			get { return _registryArguments; }
		}

		/// <summary> Job description used while building help. </summary>
		public virtual string HelpDescription
		{
			get { return string.Empty; }
		}

		/// <summary> Job belongs to this group. </summary>
		public virtual GroupId Group
		{
			get { return KnownGroups.General; }
		}

		/// <summary> Job execution result. Default value is <see cref="UnknownResult"/>. </summary>
		public JobResult Result
		{
			get { return _result; }

			protected set { _result = value; }
		}

		/// <summary> Logger </summary>
		protected ILogger Logger
		{
			get { return Log; }
		}

		internal JobExecutor Executor
		{
			get { return _executor; }

			set { _executor = value; }
		}

		#endregion " MEMBERS "

		#region " PRIVATE PROPERTIES "

		/// <summary> Debugger display </summary>
		private string DebuggerDisplay
		{
			get { return string.Format("ID = {0}", Id.AsString); }
		}

		#endregion " PRIVATE PROPERTIES "

		#region " PUBLIC METHODS "

		/// <summary> Executes job. </summary>
		/// <param name="arguments">Arguments for job.</param>
		internal void Execute(CommandLineHelper arguments)
		{
			ArgumentValidator.IsNotNull("arguments", arguments);

			// LOG

			Log.Info("Job: {0} ({1}) (Started {2})", Id.AsString.ToUpper(), Assembly.GetExecutingAssembly().GetName().Version, DateTime.Now.ToString("HH:mm:ss,fff"));

			// 1. ARGUMENTS

			_registryArguments = new ArgumentProvider(arguments.ArgRegistry);
			_logArguments = new ArgumentProvider(arguments.LogRegistry);
			_currentArguments = arguments;

			Configure();

			bool argsPassed;

			try
			{
				Log.Debug("Validating arguments:");

				// Until this point _currentArguments is the raw command line, so Configure and
				// FillArguments see every passed argument.
				FillJobArguments();

				// AdjustArguments may call IsPresent or GetArgument; at this stage those calls
				// read the raw command line.
				AdjustArgumentsInternal(arguments.ArgRegistry);

				// From here on, argument lookups made by the job go through the filtered job
				// arguments, not the full command line.
				_currentArguments = _jobArguments;

				argsPassed = ValidateArguments();

				ProcessDynamicArgs(arguments.UnknownArguments);

				ProcessExtraArguments(arguments);

				Log.Debug("Validating arguments: {0}", (argsPassed ? "PASSED" : "FAILED"));
			}
			catch (Exception ex)
			{
				// Any exception thrown while validating counts as failed validation, so DoExecute
				// never runs.
				Result = new FailureResult(ex, "Failed to validate job arguments");
				argsPassed = false;
			}

			// 2. EXECUTE

			if (!argsPassed)
			{
				// Check if derived job class has already reported an result (the initial one is unknown)
				if (Result == null || Result is UnknownResult)
					Result = new FailureResult("There were problems validating arguments");
				return;
			}

			Log.Debug("Executing job {0}...", Id.AsString.ToUpper());

			try
			{
				DoExecute();
			}
			catch (Exception ex)
			{
				// Exceptions from DoExecute are not rethrown; they only become the job's Result.
				Result = new FailureResult(ex);
			}

			Log.Debug("Executing job {0}... finished", Id.AsString.ToUpper());
		}

		/// <summary> Called before arguments are validated to perform any job specific configuration. </summary>
		protected virtual void Configure() { }

		/// <summary> Check whether provided name matches to either <see cref="DefaultAlternateName"/> or to any item from <see cref="AlternateNames" />. </summary>
		/// <param name="name">Name to verify.</param>
		public bool IsNameMatch(string name)
		{
			return string.Equals(DefaultAlternateName, name, StringComparison.InvariantCultureIgnoreCase)
					|| AlternateNames.Any(n => string.Equals(n, name, StringComparison.InvariantCultureIgnoreCase));
		}

		#endregion " PUBLIC METHODS "

		#region " PRIVATE METHODS "

		private void FillJobArguments()
		{
			_mandatoryArgs = new ArgumentCollection();
			_optionalArgs = new ArgumentCollection();

			FillArguments(_mandatoryArgs, _optionalArgs);

			_mandatoryArgs.AddRange(MandatoryArgs);
			_optionalArgs.AddRange(OptionalArgs);

			SetArgumentProvider(_optionalArgs);
		}

		/// <summary> Implementers of this method should fill arguments collections as needed. </summary>
		/// <param name="mandatoryArgs">List of mandatory arguments.</param>
		/// <param name="optionalArgs">List of optional arguments</param>
		protected virtual void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
		}

		private void AdjustArgumentsInternal(IArgumentLister argumentRegistry)
		{
			// Adjustments run on copies, and the job's collections are swapped for them only after
			// AdjustArguments returns.
			ArgumentCollection args1 = new ArgumentCollection(_mandatoryArgs);
			ArgumentCollection args2 = new ArgumentCollection(_optionalArgs);

			AdjustArguments(argumentRegistry, args1, args2);

			// Arguments added or moved during adjustment are bound to the current provider here,
			// before validation reads them.
			SetArgumentProvider(args1);
			SetArgumentProvider(args2);

			_mandatoryArgs = args1;
			_optionalArgs = args2;
		}

		/// <summary> Implementers of this method could add/remove / modify arguments as needed. </summary>
		/// <param name="argumentRegistry">Argument registry instance.</param>
		/// <param name="mandatoryArgs">List of mandatory arguments.</param>
		/// <param name="optionalArgs">List of optional arguments</param>
		protected virtual void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
		}

		private void SetArgumentProvider(IEnumerable<ArgId> arguments)
		{
			Argument arg;

			foreach (ArgId id in arguments)
			{
				// Only arguments known to the registry are bound; unknown ids are skipped here and
				// reported later by validation.
				if (_registryArguments.TryGetArgument(id, out arg))
				{
					arg.Arguments = _currentArguments;
				}
			}
		}

		private bool ValidateArguments()
		{
			List<string> errors = new List<string>();
			// Clearing first lets Execute run more than once without carrying over arguments from
			// an earlier run.
			this._jobArguments.Clear();
			bool result = true;

			// Mandatory arguments are validated first, so an id listed in both lists is kept as
			// mandatory and the optional copy is reported.
			result &= ValidateArguments(_mandatoryArgs, true, errors);
			// Both checks run on purpose, without short-circuiting, so every error is collected
			// and logged in one pass.
			result &= ValidateArguments(_optionalArgs, false, errors);

			foreach (string msg in errors)
			{
				Log.Error(msg);
			}

			return result;
		}

		private bool ValidateArguments(IEnumerable<ArgId> args, bool isMandatory, List<string> errors)
		{
			bool result = true;

			foreach (ArgId id in args)
			{
				Argument arg;

				if (RegistryArguments.TryGetArgument(id, out arg))
				{
					if (arg.RawArg != null)
					{
						// Add returns false when the id is already present, which is how
						// duplicates are detected.
						if (_jobArguments.Add(arg))
						{
							Log.Debug("\t  {0}='{1}'", arg.Id.AsString, arg.Value);
						}
						else if (isMandatory)
						{
							errors.Add(string.Format("\ti {0}: listed twice in mandatory list", id.AsString));
						}
						else
						{
							errors.Add(string.Format("\ti {0}: in both mandatory and optional list", id.AsString));
						}
					}
					else if (isMandatory)
					{
                        // Reset clears state, so a missing mandatory argument never keeps a value
                        // from an earlier run.
                        arg.Reset();
						result = false;
						errors.Add(string.Format("\t! {0}: missing", id.AsString));
					}
                    else
                    {
                        // A missing optional argument falls back to its default, and it is not
                        // added to the job arguments.
                        arg.UseDefaultValue();
                    }
				}
				else if (isMandatory)
				{
					result = false;
					errors.Add(string.Format("\t! {0}: unsupported/unregistered", id.AsString));
				}
			}

			return result;
		}

		private void ProcessDynamicArgs(IEnumerable<RawArgument> rawArgs)
		{
			Dictionary<string, RawArgument> result;

			if (DynamicArgumentPrefix != null)
			{
				result = new Dictionary<string, RawArgument>();
				string name;

				foreach (RawArgument arg in rawArgs)
				{
					if (TryParseDynamicArgumentName(arg, out name))
					{
						// Dictionary.Add throws if two raw arguments give the same name after the
						// prefix is removed; the catch in Execute turns that into a failed
						// validation.
						result.Add(name, arg);
						Log.Debug("\t  {0}: dynamic (prefix:'{1}')", arg.Name, DynamicArgumentPrefix);
					}
					else
					{
						Log.Error("\t? {0}: unknown", arg.Name);
					}
				}

				_dynamicArguments = new ZalneZa.Common.Collections.ReadonlyDictionary<string, RawArgument>(result);
			}
			else
			{
				foreach (RawArgument arg in rawArgs)
				{
					Log.Error("\t? {0}: unknown", arg.ToLongNameString());
				}

				_dynamicArguments = ZalneZa.Common.Collections.ReadonlyDictionary<string, RawArgument>.Empty;
			}
		}

		private bool TryParseDynamicArgumentName(RawArgument rawArg, out string name)
		{
			name = null;

			// Only long-name arguments can be dynamic. Example: with prefix "p-", "--p-x" yields
			// the name "x".
			if (rawArg.IsLongName && rawArg.Name.StartsWith(DynamicArgumentPrefix))
			{
				name = rawArg.Name.Substring(DynamicArgumentPrefix.Length);
			}

			// A name that equals the prefix alone leaves an empty name, and it is logged as
			// unknown.
			return !string.IsNullOrEmpty(name);
		}

		private void ProcessExtraArguments(IEnumerable<Argument> cmdlineArguments)
		{
			// The allowed set is materialised once, so the Any check below does not rebuild the
			// concatenation for each argument.
			IEnumerable<ArgId> allowedUniverse = Concat(_mandatoryArgs, _optionalArgs, new ArgId[] { ZalneZa.Common.Console.ConsoleTools.Arguments.JobArg.ID }, this.LogArguments.Select(arg => arg.Id));

			IEnumerable<Argument> extraArguments = from arg in cmdlineArguments
													where !allowedUniverse.Any(id => arg.Id.Equals(id))
													select arg;

			foreach (Argument arg in extraArguments)
			{
				Log.Warn("\t+ {0}: extra (value:'{1}')", arg.Id.AsString, arg.Value);
			}
		}

		/// <inheritdoc/>
		public Argument GetArgument(ArgId id)
		{
			Argument result = _currentArguments.GetArgument(id);
			return result;
		}

		/// <inheritdoc/>
		public T GetArgument<T>()
			where T : Argument
		{
			Argument result = _currentArguments.GetArgument<T>();
			return result as T;
		}

		/// <inheritdoc/>
		public string GetValue(ArgId id)
		{
			string result = _currentArguments.GetValue(id);
			return result;
		}

		/// <inheritdoc/>
		public string GetValue(ArgId id, string defaultValue)
		{
			string result = _currentArguments.GetValue(id, defaultValue);
			return result;
		}

		/// <inheritdoc/>
		public T GetValue<T>(ArgId id, T defaultValue)
		{
			T result = _currentArguments.GetValue<T>(id, defaultValue);
			return result;
		}

		/// <inheritdoc/>
		public bool IsPresent(ArgId id)
		{
			bool result = _currentArguments.IsPresent(id);
			return result;
		}

		/// <inheritdoc/>
		public bool TryGetArgument<T>(out T arg)
			where T: Argument
		{
			bool result = _currentArguments.TryGetArgument<T>(out arg);
			return result;
		}

		/// <inheritdoc/>
		public bool TryGetArgument(ArgId id, out Argument argument)
		{
			bool result = _currentArguments.TryGetArgument(id, out argument);
			return result;
		}

		/// <inheritdoc/>
		public IEnumerator<Argument> GetEnumerator()
		{
			return _currentArguments.GetEnumerator();
		}

		/// <inheritdoc/>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <inheritdoc cref="IRegistryValue.BuildHelp(IArgumentProvider)" />
		public IJobDocument BuildHelp(IArgumentProvider argumentRegistry)
		{
			// Building help rebinds the argument sources to the registry, which replaces any state
			// left by an earlier Execute.
			_registryArguments = argumentRegistry;
			_currentArguments = _registryArguments;

			Configure();

			ZalneZa.Common.Console.Help.Impl.JobDocument jobdoc = new ZalneZa.Common.Console.Help.Impl.JobDocument(Id, Group, HelpDescription);

			FillJobArguments();

			Argument arg;
			IArgumentDocument argDoc;

			// Mandatory

			foreach (ArgId id in _mandatoryArgs)
			{
				RegistryArguments.TryGetArgument(id, out arg);

				// This assumes every listed id is registered; for an unregistered id arg is null
				// and this line throws.
				argDoc = arg.BuildHelp();

				argDoc.IsMandatory = true;

				jobdoc.Arguments.Add(argDoc);
			}

			// Optional

			foreach (ArgId id in _optionalArgs)
			{
				RegistryArguments.TryGetArgument(id, out arg);

				argDoc = arg.BuildHelp();

				argDoc.IsMandatory = false;

				jobdoc.Arguments.Add(argDoc);
			}

			DoBuildHelp(jobdoc);

			return jobdoc;
		}

		/// <summary> Allows to add additional information to job doucmentation. </summary>
		/// <param name="jobdoc">Job documentation object.</param>
		protected virtual void DoBuildHelp(IJobDocument jobdoc)
		{
		}

		/// <summary> Sets new argument validator for argument identified by it's ID </summary>
		/// <param name="id">Argument ID.</param>
		/// <param name="validator">new validator value that would be set on the single argument.</param>
		protected void SetArgValidator(ArgId id, Argument.ValueValidatorPredicate validator)
		{
			Argument arg;
			RegistryArguments.TryGetArgument(id, out arg);
			// The id must be registered: when TryGetArgument fails, arg is null.
			arg.Validator = validator;
		}

		#endregion " PRIVATE METHODS "

		#region " STATIC "

		private static IEnumerable<ArgId> Concat(params IEnumerable<ArgId>[] enumerables)
		{
			return enumerables.SelectMany(enu => enu).ToList();
		}

		/// <summary>
		/// Turns a dashed id into a camel-style name. Example: "--list-jobs" becomes "ListJobs".
		/// Leading dashes are skipped, and each run of inner dashes upper-cases the next character.
		/// </summary>
		internal static string CreateAlternateName(string name)
		{
			// The extra slot leaves room for the terminator; the result is built only from the
			// first cIdx characters.
			char[] chars = new char[name.Length + 1];
			int cIdx = 0;

			// skip leading dashes
			int iIdx = 0;

			while (name[iIdx] == '-') iIdx++;

			chars[cIdx] = char.ToUpper(name[iIdx]);

			cIdx++;
			iIdx++;

			bool dash;

			for (; iIdx < name.Length; iIdx++)
			{
				dash = false;

				while (iIdx < name.Length && name[iIdx] == '-')
				{
					iIdx++;
					dash = true;
				}

				if (iIdx < name.Length)
				{
					if (dash)
					{
						chars[cIdx++] = char.ToUpper(name[iIdx]);
					}
					else
					{
						chars[cIdx++] = name[iIdx];
					}
				}
			}

			chars[cIdx] = '\0';

			string result = new string(chars, 0, cIdx);

			return result;
		}

		/// <summary> Empty list of <see cref="ArgId">ArgIds</see> </summary>
		public static readonly ArgId[] EmptyArgList = new ArgId[0];

		/// <summary> Implements job arguments. Allows to 'pull' arguments only specified as mandatory or optional. </summary>
		private class JobArguments : ZalneZa.Common.Console.ConsoleTools.ArgumentProvider
		{
			private readonly Job _job;
			private readonly Dictionary<ArgId, Argument> _arguments;

			internal JobArguments(Job job)
			{
				_job = job;
				_arguments = new Dictionary<ArgId, Argument>();
			}

			internal bool Add(Argument argument)
			{
				bool added = false;

				if (!_arguments.ContainsKey(argument.Id))
				{
					_arguments.Add(argument.Id, argument);
					added = true;
				}

				return added;
			}

			internal void Clear()
			{
				_arguments.Clear();
			}

			/// <inheritdoc/>
			public override bool TryGetArgument(ArgId id, out Argument argument)
			{
				// Asking for an argument outside the job's lists is logged but still answered;
				// this check is skipped until FillJobArguments has run.
				if ((_job._mandatoryArgs != null) && !_job._mandatoryArgs.Contains(id) && !_job._optionalArgs.Contains(id))
				{
					string msg = string.Format("Argument '{0}' is not valid for current job ({1})", id.AsString, _job.Id.AsString);
					Log.Error(msg);
				}

				_arguments.TryGetValue(id, out argument);

				return argument != null;
			}

			/// <inheritdoc/>
			public override bool IsPresent(ArgId id)
			{
				// Cannot use TryGetArgument as we also do logging in that method.
				Argument arg;
				_arguments.TryGetValue(id, out arg);
				return arg != null;
			}

			/// <inheritdoc/>
			public override IEnumerator<Argument> GetEnumerator()
			{
				return _arguments.Values.GetEnumerator();
			}
		}

		#endregion " STATIC "
	}
}

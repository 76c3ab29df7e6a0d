/*
 * Base class for command-line jobs. A caller sets RawArgs and calls Execute, which starts logging
 * and checks each mandatory and optional argument id against the argument registry and the raw
 * arguments. It then warns about registered arguments that were given but that the job does not
 * accept, and runs the subclass's ExecuteImpl only when validation passed. Arguments that pass are
 * stored in a per-run dictionary, and the IArgumentProvider methods read only from it, so they
 * return values only after Execute has validated them. Result holds a failure for bad arguments or
 * a thrown exception; otherwise it holds whatever ExecuteImpl set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools.Jobs
{
    /// <summary>
    /// Base class of the command-line jobs: the parser hands it the raw arguments, and Execute checks
    /// the mandatory and optional ones against the argument registry before ExecuteImpl runs.
    /// </summary>
    public abstract class Job : IRegistryValue, IArgumentProvider, IHelpProvider
    {
        /// <summary>
        /// Shared empty default for the argument lists; subclasses override the properties to name
        /// their own arguments.
        /// </summary>
        public static readonly ArgId[] EmptyArgList = new ArgId[0];
        private static readonly string[] EmptyStringList = new string[0];

        /// <summary>
        /// Validated arguments of the current run, keyed by id; cleared at the start of every
        /// Execute.
        /// </summary>
        private readonly Dictionary<ArgId, Argument> _arguments = new Dictionary<ArgId, Argument>();
        private JobResult _result;

        public abstract JobId Id { get; }

        IRegistryKey IRegistryValue.Id
        {
            get { return Id; }
        }

        protected virtual IEnumerable<ArgId> MandatoryArgs
        {
            get { return EmptyArgList; }
        }

        protected virtual IEnumerable<ArgId> OptionalArgs
        {
            get { return EmptyArgList; }
        }

        /// <summary>
        /// Extra names that IsNameMatch compares without regard to case; with the empty default, a
        /// job matches no name through that method.
        /// </summary>
        protected virtual IEnumerable<string> AlternateNames
        {
            get { return EmptyStringList; }
        }

        public virtual string HelpDescription
        {
            get { return string.Empty; }
        }

        public virtual GroupId Group
        {
            get { return GroupId.Empty; }
        }

        /// <summary>
        /// The command-line arguments the parser recognised.
        /// </summary>
        public RawArguments RawArgs { get; internal set; }

        public JobResult Result
        {
            get { return _result; }
            protected set { _result = value; }
        }

        protected abstract void ExecuteImpl();

        /// <summary>
        /// Only alternate names are checked here, not Id.
        /// </summary>
        public bool IsNameMatch(string name)
        {
            return AlternateNames.Any(n => string.Compare(n, name, true) == 0);
        }

        /// <summary>
        /// Arguments that no registered argument matches are reported as unknown.
        /// </summary>
        internal void ProcessDynamicArgs(IEnumerable<RawArgument> rawArgs)
        {
            foreach (RawArgument arg in rawArgs)
            {
                Logger.Error("\t? {0}: unknown", arg.ToLongNameString());
            }
        }

        public void Execute()
        {
            // A job executed without parsed arguments runs with an empty set, so every mandatory
            // argument is then reported as missing.
            RawArguments rawArgs = RawArgs ?? RawArguments.Empty;
            // Logging is set up from the same arguments first, so the validation messages below
            // already follow the logging arguments.
            Logger.Initialize(rawArgs);

            Logger.Debug("Validating arguments:");
            _arguments.Clear();
            // Combined with &= rather than &&, so optional arguments are still validated and
            // logged after a mandatory one has failed.
            bool valid = ValidateArguments(MandatoryArgs ?? EmptyArgList, true, rawArgs);
            valid &= ValidateArguments(OptionalArgs ?? EmptyArgList, false, rawArgs);

            // The job argument and the logging arguments are always allowed. The chain is turned
            // into a list so that Contains below does not rerun the Concat chain for every
            // registered argument.
            IEnumerable<ArgId> allowed = (MandatoryArgs ?? EmptyArgList).Concat(OptionalArgs ?? EmptyArgList)
                                         .Concat(new[] { JobArg.ID }).Concat(ArgRegistry.Instance.LoggingArgIds).ToList();
            // Only registered arguments are checked, so unregistered raw arguments are not
            // reported here; an extra argument only warns and never fails validation.
            foreach (ArgId id in ArgRegistry.Instance.Select(arg => arg.Id).Where(id => rawArgs[id] != null && !allowed.Contains(id)))
            {
                Logger.Warn("\t+ {0}: extra", id.AsString);
            }
            Logger.Debug("Validating arguments: {0}", valid ? "PASSED" : "FAILED");

            if (!valid)
            {
                // ExecuteImpl is skipped entirely, so it never runs with an incomplete argument
                // set.
                Result = new FailureResult("There were problems validating arguments.");
                return;
            }

            try
            {
                // Any exception becomes a failure result instead of reaching the caller of
                // Execute.
                ExecuteImpl();
            }
            catch (Exception ex)
            {
                Result = new FailureResult(ex);
            }
        }

        /// <summary>
        /// Returns false if a mandatory id is unregistered or missing, or if any value that was
        /// given fails its argument's check; unregistered optional ids are skipped without a
        /// message.
        /// </summary>
        private bool ValidateArguments(IEnumerable<ArgId> ids, bool isMandatory, RawArguments rawArgs)
        {
            bool valid = true;
            foreach (ArgId id in ids)
            {
                Argument arg;
                if (!ArgRegistry.Instance.TryGet(id, out arg))
                {
                    if (isMandatory)
                    {
                        valid = false;
                        Logger.Error("\t! {0}: unsupported/unregistered", id.AsString);
                    }
                    continue;
                }

                RawArgument rawArg = rawArgs[id];
                if (rawArg == null)
                {
                    // The registry holds one instance per argument type, shared by all jobs, so it
                    // is reset here and no value from an earlier run stays on it.
                    arg.Reset();
                    if (isMandatory)
                    {
                        valid = false;
                        Logger.Error("\t! {0}: missing", id.AsString);
                    }
                    continue;
                }

                // Binds the shared registry instance to this job and raw value before
                // ValidateValue checks it.
                arg.RawArg = rawArg;
                arg.Job = this;
                if (!arg.ValidateValue(rawArg))
                {
                    valid = false;
                    Logger.Error("\t! {0}: invalid value '{1}'", id.AsString, rawArg.Value);
                }
                else if (_arguments.ContainsKey(id))
                {
                    // Reached when an id appears in both lists or twice in one list; the first
                    // entry is kept and only a warning is logged.
                    Logger.Warn("\ti {0}: listed twice", id.AsString);
                }
                else
                {
                    _arguments.Add(id, arg);
                    Logger.Debug("\t  {0}='{1}'", id.AsString, arg.Value);
                }
            }
            return valid;
        }

        #region IArgumentProvider

        public bool IsPresent(ArgId id)
        {
            return _arguments.ContainsKey(id);
        }

        public string GetValue(ArgId id)
        {
            return GetValue(id, string.Empty);
        }

        public string GetValue(ArgId id, string defaultValue)
        {
            Argument arg = GetArgument(id);
            return arg != null ? arg.Value : defaultValue;
        }

        /// <summary>
        /// Example: for T = int, if the argument's typed value is not already an int, the text "42"
        /// is converted with the invariant culture to 42; an absent or empty value returns
        /// defaultValue. A failed conversion throws, and when that happens inside ExecuteImpl,
        /// Execute turns it into a failure result.
        /// </summary>
        public T GetValue<T>(ArgId id, T defaultValue)
        {
            Argument arg = GetArgument(id);
            if (arg == null || string.IsNullOrEmpty(arg.Value))
            {
                return defaultValue;
            }
            object value = arg.GetValue();
            return value is T ? (T)value : (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(arg.Value);
        }

        public Argument GetArgument(ArgId id)
        {
            Argument arg;
            _arguments.TryGetValue(id, out arg);
            return arg;
        }

        public bool TryGetArgument<T>(out T arg) where T : Argument
        {
            arg = GetArgument<T>();
            return arg != null;
        }

        /// <summary>
        /// Returns the first validated argument of type T in dictionary order, or null when there
        /// is none.
        /// </summary>
        public T GetArgument<T>() where T : Argument
        {
            return _arguments.Values.OfType<T>().FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Argument help comes from the registry; ids that are not registered are left out without
        /// a message.
        /// </summary>
        public virtual void WriteHelp(HelpBuilder hb)
        {
            using (hb.AppendPara("Help on {0} job", Id.AsString))
            {
                hb.AppendLine("Alternate names: {0}", HelpBuilder.GetStringList(AlternateNames, false));
                hb.AppendLine("Description: {0}", HelpDescription);
                WriteArgumentsHelp(hb, "Mandatory arguments:", MandatoryArgs ?? EmptyArgList);
                WriteArgumentsHelp(hb, "Optional arguments:", OptionalArgs ?? EmptyArgList);
            }
        }

        private static void WriteArgumentsHelp(HelpBuilder hb, string title, IEnumerable<ArgId> ids)
        {
            // An empty list writes no heading at all.
            if (!ids.Any())
            {
                return;
            }
            using (hb.AppendPara(title))
            {
                foreach (ArgId id in ids)
                {
                    Argument arg;
                    if (ArgRegistry.Instance.TryGet(id, out arg))
                    {
                        arg.WriteHelp(hb);
                    }
                }
            }
        }
    }
}

/*
 * Holds one lazily created registry of Argument objects keyed by ArgId, filled on construction by
 * the base Initialize from the executing assembly. OnAdding vetoes any argument whose names clash
 * with one already registered, OnInitialized reports the outcome at debug level, and LoggingArgs
 * exposes the registered arguments that implement ILogArgument.
 */
namespace QuateTo.Tools.CliTools.Registry
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using QuateTo.Tools.CliTools.Arguments;
    using QuateTo.Tools.CliTools.Arguments.Logging;
    using QuateTo.Tools.CliTools.Common;

    using Logging;

    internal class ArgRegistry : Registry<ArgId, Argument>
    {
        ArgRegistry()
        {
            _initialized = Initialize(Assembly.GetExecutingAssembly());
        }

        public static ArgRegistry Instance
        {
            get { return _instance ?? (_instance = new ArgRegistry()); }
        }

        internal override bool Initialized
        {
            get { return _initialized; }
        }
        
        public IEnumerable<ILogArgument> LoggingArgs
        {
            get { return this.OfType<ILogArgument>(); }
        }
        
        public IEnumerable<ArgId> LoggingArgIds
        {
            get { return LoggingArgs.Select(arg => arg.Id); }
        }

        /// <summary>
        /// Compares the new argument against every registered one and stops at the first name
        /// conflict, logging both ids and returning false, which the message reports as the
        /// argument not being registered; with an empty registry the loop never runs and the
        /// argument passes.
        /// </summary>
        protected override bool OnAdding(Argument value)
        {
            var result = true;
            var newArg = value;

            foreach (var arg in this)
            {
                if (!arg.IsNameConflict(newArg))
                {
                    continue;
                }

                result = false;
                Logger.Error("Argument name conflict. {0} vs {1}.\n\tCheck LongNames and ShortNames.\n\t{1} will not be registered.\n\tContact arguments implementor.",
                             arg.Id.AsString, newArg.Id.AsString);

                break;
            }

            return result;
        }

        protected override void OnAdded(Argument value)
        {
            var id = ArgId.FromArgument(value.GetType());
        }

        protected override void OnInitialized(bool succeeeded)
        {
            Logger.Debug("ArgRegistry: {0}, arguments: {1}", succeeeded ? "OK" : "FAILED", Count);
        }

        readonly bool _initialized;
        static ArgRegistry _instance;
    }
}

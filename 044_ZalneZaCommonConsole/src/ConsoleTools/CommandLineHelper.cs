using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Console.Arguments.Internal;
using ZalneZa.Common.Console.Log.Arguments;

namespace ZalneZa.Common.Console.ConsoleTools
{
    /// <summary>
    /// The program's arguments: registers every argument type of the tool's assembly and of this library,
    /// parses the command line against them and gives access to the ones given.
    /// </summary>
    internal class CommandLineHelper : ArgumentProvider
    {
        private readonly ArgRegistryLister _argRegistry;
        private readonly ArgRegistryLister _logRegistry;
        private readonly ReadonlyDictionary<ArgId, Argument> _arguments;
        private readonly IEnumerable<RawArgument> _unknownArguments;

        internal CommandLineHelper(string[] args, Assembly jobsAndArguments)
        {
            ArgRegistry registry = new ArgRegistry(jobsAndArguments);
            _argRegistry = new ArgRegistryLister(registry);
            _logRegistry = new ArgRegistryLister(registry, arg => arg is ILogArgument);

            ArgumentParser parser = new ArgumentParser(registry);
            _arguments = parser.Parse(args);
            _unknownArguments = parser.UnknownArguments.Values.ToArray();
        }

        /// <summary> Every registered argument. </summary>
        internal IArgumentLister ArgRegistry
        {
            get { return _argRegistry; }
        }

        /// <summary> Registered arguments that configure logging. </summary>
        internal IArgumentLister LogRegistry
        {
            get { return _logRegistry; }
        }

        /// <summary> Command-line arguments that match no registered argument. </summary>
        internal IEnumerable<RawArgument> UnknownArguments
        {
            get { return _unknownArguments; }
        }

        /// <inheritdoc/>
        public override bool TryGetArgument(ArgId id, out Argument argument)
        {
            return _arguments.TryGetValue(id, out argument);
        }

        /// <inheritdoc/>
        public override IEnumerator<Argument> GetEnumerator()
        {
            return _arguments.Values.GetEnumerator();
        }
    }
}

/*
 * Collects command-line arguments that match an entry in ArgRegistry and keeps each one reachable
 * both by its raw name and by the id of the registered argument it matched. Add fills the two
 * dictionaries together, Remove and Clear empty them together, and the indexer and Distinct go
 * from id to name to argument.
 */
using System.Collections.Generic;
using System.Linq;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools
{
    public class RawArguments : IEnumerable<RawArgument>
    {
        /// <summary>
        /// Shared instance whose Add refuses every argument, so it stays empty.
        /// </summary>
        public static readonly RawArguments Empty = new EmptyRawArguments();

        private readonly Dictionary<string, RawArgument> _rawArgs;
        /// <summary>
        /// Maps each registry id to the raw name it was stored under; kept in step with _rawArgs,
        /// so each id and each name appears at most once.
        /// </summary>
        private readonly Dictionary<ArgId, string> _rawArgsId;

        internal RawArguments()
        {
            _rawArgs = new Dictionary<string, RawArgument>();
            _rawArgsId = new Dictionary<ArgId, string>();
        }

        public int Count
        {
            get { return _rawArgs.Count; }
        }

        /// <summary>
        /// Gives null when no argument with that id was added.
        /// </summary>
        public RawArgument this[ArgId id]
        {
            get
            {
                string key;
                RawArgument arg = null;

                if (_rawArgsId.TryGetValue(id, out key))
                    _rawArgs.TryGetValue(key, out arg);

                return arg;
            }
        }

        /// <summary>
        /// Returns false only when no registered argument matches; a repeated name or id still
        /// returns true, but the first one is kept and an error is logged.
        /// </summary>
        internal virtual bool Add(RawArgument rawArg)
        {
            var argument = ArgRegistry.Instance.FirstOrDefault(a => a.IsMatch(rawArg));
            if (argument == null)
                return false;

            if (!_rawArgs.ContainsKey(rawArg.Name) && !_rawArgsId.ContainsKey(argument.Id))
            {
                _rawArgs.Add(rawArg.Name, rawArg);
                _rawArgsId.Add(argument.Id, rawArg.Name);
            }
            else
            {
                Logger.Error("\t% {0}: multiple occurence (using first one)", rawArg.ToLongNameString());
            }

            return true;
        }

        internal void Remove(IEnumerable<RawArgument> args)
        {
            // Copies args first, so a sequence read from this same collection can be passed in
            // while entries are removed from it.
            foreach (var rawArg in args.ToArray())
            {
                if (!_rawArgs.ContainsKey(rawArg.Name))
                    continue;

                // The id is found again through the registry, because it is the key of the second
                // dictionary.
                var argument = ArgRegistry.Instance.FirstOrDefault(a => a.IsMatch(rawArg));

                _rawArgsId.Remove(argument.Id);
                _rawArgs.Remove(rawArg.Name);
            }
        }

        internal void Clear()
        {
            _rawArgs.Clear();
            _rawArgsId.Clear();
        }

        /// <summary>
        /// Yields the added arguments whose id is not in args; with ids A and B added and args
        /// holding A, only B's argument comes back.
        /// </summary>
        public IEnumerable<RawArgument> Distinct(IEnumerable<ArgId> args)
        {
            foreach (var pair in _rawArgsId)
                if (!args.Contains(pair.Key))
                    yield return _rawArgs[pair.Value];
        }

        #region IEnumerable<RawArgument> Members

        public IEnumerator<RawArgument> GetEnumerator()
        {
            return _rawArgs.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Nested type: EmptyRawArguments

        private class EmptyRawArguments : RawArguments
        {
            internal override bool Add(RawArgument rawArg)
            {
                return false;
            }
        }

        #endregion
    }
}

/*
 * Holds an ordered list of argument fixtures that can be extended, trimmed and enumerated in
 * insertion order. Instances are created only within the assembly, optionally seeded from a
 * sequence. Add, AddRange, Remove and RemoveRange reject a null argument, but the entries inside a
 * sequence are not checked. Duplicates are kept, so one fixture can run more than once.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ZalneZa.Common.Validation;

// ReSharper disable CheckNamespace

namespace ZalneZa.Common.Console.Common
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class ArgumentFixtures : IEnumerable<ArgumentFixture>
    {
        private readonly List<ArgumentFixture> _fixtures;

        internal ArgumentFixtures()
            : this(null)
        {
        }

        internal ArgumentFixtures(IEnumerable<ArgumentFixture> fixtures)
        {
            _fixtures = new List<ArgumentFixture>();

            if (fixtures != null)
            {
                // A null seed leaves the list empty instead of failing, and null entries in the
                // seed are copied as they are.
                _fixtures.AddRange(fixtures);
            }
        }

        public int Count
        {
            get
            {
                return _fixtures.Count;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return string.Format("Count = {0}", _fixtures.Count);
            }
        }

        public void Add(ArgumentFixture fixture)
        {
            ArgumentValidator.IsNotNull("fixture", fixture);

            _fixtures.Add(fixture);
        }

        public void AddRange(IEnumerable<ArgumentFixture> fixtures)
        {
            ArgumentValidator.IsNotNull("fixtures", fixtures);

            foreach (var fixture in fixtures)
            {
                // Entries are added one by one without a null check, unlike Add.
                _fixtures.Add(fixture);
            }
        }

        public void Remove(ArgumentFixture fixture)
        {
            ArgumentValidator.IsNotNull("fixture", fixture);

            // List.Remove drops only the first equal entry and does nothing when the fixture is
            // absent, so a fixture added twice needs two removals.
            _fixtures.Remove(fixture);
        }

        public void RemoveRange(IEnumerable<ArgumentFixture> fixtures)
        {
            ArgumentValidator.IsNotNull("fixtures", fixtures);

            foreach (var fixture in fixtures)
            {
                _fixtures.Remove(fixture);
            }
        }

        /// <summary>
        /// Returns the live list's enumerator, so adding or removing fixtures during a foreach
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerator<ArgumentFixture> GetEnumerator()
        {
            return _fixtures.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

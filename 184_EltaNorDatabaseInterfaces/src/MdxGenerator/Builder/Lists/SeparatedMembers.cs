/*
 * Wraps an IMembers list so that every member it yields is followed by the same separator member,
 * including the last one. Both enumerators use this interleaving, and GenerateMDX writes the
 * result comma-separated through the helper.
 */
using System.Collections;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists
{
    internal class SeparatedMembers : IMembers
    {
        /// <summary>
        /// Yielded once per item, so it appears as many times as there are items.
        /// </summary>
        private readonly IMember _separator;
        private readonly IMembers _items;

        public SeparatedMembers(IMembers items, IMember separator)
        {
            _items = items;
            _separator = separator;
        }

        public void GenerateMDX(MdxCommand command)
        {
            SeparatedListResultHelper.GenerateSeparatedList(command, GetVolatileMemberEnumerator());
        }

        public IEnumerator<IMember> GetEnumerator()
        {
            IEnumerator<IMember> itemEnumerator = _items.GetEnumerator();
            return Enumearte(itemEnumerator);
        }

        public IEnumerator<IMember> GetVolatileMemberEnumerator()
        {
            IEnumerator<IMember> itemEnumerator = _items.GetVolatileMemberEnumerator();
            return Enumearte(itemEnumerator);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Example: items A and B with separator S yield A, S, B, S, and GenerateMDX renders this
        /// as "A,S,B,S" using each member's own text. An empty list yields nothing.
        /// </summary>
        private IEnumerator<IMember> Enumearte(IEnumerator<IMember> itemEnumerator)
        {
            while (itemEnumerator.MoveNext())
            {
                yield return itemEnumerator.Current;
                yield return _separator;
            }
        }
    }
}

/*
 * Joins several IMembers lists into one flat sequence of members, ordered first by the order the
 * lists were added and then by each list's own order. GetEnumerator walks every member, while
 * GenerateMDX writes only the members from each list's volatile enumerator, separated by commas.
 */
using System.Collections;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists
{
    internal class MembersBundle : IMembersBundle
    {
        private IList<IMembers> _membersBundle = new List<IMembers>(1);

        public void GenerateMDX(MdxCommand command)
        {
           // A bundle with no lists, or whose lists yield no volatile members, writes nothing.
           SeparatedListResultHelper.GenerateSeparatedList(command, GetVolatileMemberEnumerator());
        }

        public IEnumerator<IMember> GetEnumerator()
        {
            foreach (IMembers items in _membersBundle)
            {
                // Iteration is deferred: if a list is added while a returned enumerator is still
                // in use, the underlying List enumerator throws on its next step.
                IEnumerator<IMember> itemEnumerator = items.GetEnumerator();
                while (itemEnumerator.MoveNext())
                {
                    yield return itemEnumerator.Current;

                }
            }
        }

        public IEnumerator<IMember> GetVolatileMemberEnumerator()
        {
            foreach (IMembers items in _membersBundle)
            {
                IEnumerator<IMember> itemEnumerator = items.GetVolatileMemberEnumerator();
                while (itemEnumerator.MoveNext())
                {
                    yield return itemEnumerator.Current;
                }
            }
        }

        public void Add(IMembers members)
        {
            _membersBundle.Add(members);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerator<IMember> Enumearte(IEnumerator<IMember> itemEnumerator)
        {
            while (itemEnumerator.MoveNext())
            {
                yield return itemEnumerator.Current;
            }
        }
    }
}

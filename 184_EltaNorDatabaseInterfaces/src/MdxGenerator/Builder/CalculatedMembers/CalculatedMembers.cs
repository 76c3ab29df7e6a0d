/*
 * Collects calculated members in insertion order, writes them as one comma-separated list, and
 * finds a single member by the text its Member renders.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.CalculatedMembers
{
    internal class CalculatedMembers
    {
        private IList<ICalculatedMember> _calculatedMembers = new List<ICalculatedMember>();

        public void GenerateMDX(MdxCommand command)
        {
            // With no members nothing is written, not even the leading space, so the enclosing
            // WITH clause gets no list.
            if (_calculatedMembers.Count == 0)
            {
                return;
            }
            command.Append(" ");
            SeparatedListResultHelper.GenerateSeparatedList(command, _calculatedMembers.GetEnumerator());
        }

        public void Add(ICalculatedMember member)
        {
            _calculatedMembers.Add(member);
        }

        public ICalculatedMember GetCalculatedMember(string memberName)
        {
            foreach (ICalculatedMember calculatedMember in _calculatedMembers)
            {
                // Exact, case-sensitive string match. If there are duplicates the earliest added
                // wins, and a null return means no match.
                if (calculatedMember.Member.GetAsString() == memberName)
                {
                    return calculatedMember;
                }
            }
            return null;
        }
    }
}

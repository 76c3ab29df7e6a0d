/*
 * Renders the MDX WITH clause from the calculated members added to it, and lets callers look up
 * one member by its rendered text.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.CalculatedMembers;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder
{
    internal class With : IWith
    {
        private CalculatedMembers.CalculatedMembers _calculateMembers;

        public With()
        {
            _calculateMembers = new CalculatedMembers.CalculatedMembers();
        }

        public void GenerateMDX(MdxCommand command)
        {
            // The output is "WITH", then the member list led by a space, then a trailing space.
            // With no members it is still "WITH " (the keyword followed by one space).
            command.Append("WITH");
            _calculateMembers.GenerateMDX(command);
            command.Append(" ");
        }

        public void AddCalculatedMember(ICalculatedMember calculatedMember)
        {
            _calculateMembers.Add(calculatedMember);
        }

        public ICalculatedMember GetCalculatedMember(string memberName)
        {
            return _calculateMembers.GetCalculatedMember(memberName);
        }
    }
}

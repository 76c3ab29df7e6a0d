/*
 * Decorates a member to stand for the member just before it on the same level. MDX Rank counts
 * from 1 and Item counts from 0, so subtracting 2 steps back one place: a member ranked 5 yields
 * Item(3), which is the fourth member.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Mpc
{
    internal class MpcMemberDecoratorPrev : MemberDecorator
    {
        public override IMemberDecorator Clone()
        {
            return new MpcMemberDecoratorPrev();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            command.Append(string.Format("{0}.Level.Members.Item(Rank({0},{0}.Level.Members)-2)", _member.GetAsString()));
        }

        public override string GetAsString()
        {
            return string.Format("{0}.Level.Members.Item(Rank({0},{0}.Level.Members)-2)", _member.GetAsString());
        }
    }
}

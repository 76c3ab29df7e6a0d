/*
 * Decorates a member to stand for all of its descendants below its own level, writing
 * Descendants(m, m.Level, After) with the member text substituted twice.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    internal class MemberDecoratorAllDescendants : MemberDecorator
    {
        public override IMemberDecorator Clone()
        {
            // The class has no state of its own, so the clone is just a new instance.
            return new MemberDecoratorAllDescendants();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            command.Append(string.Format("Descendants({0}, {0}.Level, After)", _member.GetAsString()));
        }

        public override string GetAsString()
        {
            return string.Format("Descendants({0}, {0}.Level, After)", _member.GetAsString());
        }
    }
}

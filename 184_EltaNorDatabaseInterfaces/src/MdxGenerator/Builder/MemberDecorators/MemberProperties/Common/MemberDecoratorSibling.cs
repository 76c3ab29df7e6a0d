/*
 * Decorator that appends .Lead(n) with a fixed offset, so in MDX it names the member n positions
 * away on the same level. Clone keeps the offset but drops the member.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    using System;

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class MemberDecoratorSibling : MemberDecorator
    {

        private readonly int _index;

        internal MemberDecoratorSibling(int index)
        {
            _index = index;
        }

        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorSibling(_index);
        }

        public override void GenerateMDX(MdxCommand command)
        {
            _member.GenerateMDX(command);
            // Example: an offset of -1 on a member rendering as [A].[B] gives [A].[B].Lead(-1).
            command.Append(String.Format(".Lead({0})", _index));
        }

        public override string GetAsString()
        {
            return String.Format("{0}.Lead({1})", _member.GetAsString(), _index);
        }

    }
}

/*
 * Decorator that appends .NextMember after the wrapped member, both in the MDX command and in the
 * string form. The member must be set through SetMember before either method is called. Clone
 * returns a fresh decorator with no member.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    using System;

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class MemberDecoratorNext : MemberDecorator
    {

        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorNext();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            _member.GenerateMDX(command);
            command.Append(".NextMember");
        }

        public override string GetAsString()
        {
            return String.Format("{0}.NextMember", _member.GetAsString());
        }
    }
}

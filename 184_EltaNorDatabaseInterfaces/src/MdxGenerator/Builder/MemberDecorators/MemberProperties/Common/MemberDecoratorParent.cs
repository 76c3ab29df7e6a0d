/*
 * Two decorators that write the wrapped member's own output and then a navigation suffix: .Parent,
 * or .Members.Item(0) to pick the first member. Like the other decorators, both need SetMember
 * first, and their Clone returns a new decorator with no member attached.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    using System;

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class MemberDecoratorParent : MemberDecorator
    {

        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorParent();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            _member.GenerateMDX(command);
            command.Append(".Parent");
        }

        public override string GetAsString()
        {
            return String.Format("{0}.Parent", _member.GetAsString());
        }
    }

    internal class MemberDecoratorFirst : MemberDecorator
    {

        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorFirst();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            _member.GenerateMDX(command);
            // The index here is fixed at 0, whereas the child-item decorator takes its index as an
            // argument.
            command.Append(".Members.Item(0)");
        }

        public override string GetAsString()
        {
            return String.Format("{0}.Members.Item(0)", _member.GetAsString());
        }
    }
}

/*
 * Two decorators that add child navigation after a wrapped member: one appends .Children, the
 * other appends .Children.Item(n) with a fixed index. Both write the wrapped member first, so
 * SetMember must be called before GenerateMDX or GetAsString. Clone copies only the decorator kind
 * and the index, not the member.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    using System;

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class MemberDecoratorChildren : MemberDecorator
    {

        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorChildren();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            _member.GenerateMDX(command);
            command.Append(".Children");
        }

        public override string GetAsString()
        {
            return String.Format("{0}.Children", _member.GetAsString());
        }
    }

    internal class MemberDecoratorChild : MemberDecorator
    {

        private readonly int _index;

        internal MemberDecoratorChild(int index)
        {
            _index = index;
        }

        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorChild(_index);
        }

        public override void GenerateMDX(MdxCommand command)
        {
            _member.GenerateMDX(command);
            // Example: with index 2 and a member that renders as [A].[B], the output is
            // [A].[B].Children.Item(2).
            command.Append(String.Format(".Children.Item({0})", _index));
        }

        public override string GetAsString()
        {
            return String.Format("{0}.Children.Item({1})", _member.GetAsString(), _index);
        }
    }
}

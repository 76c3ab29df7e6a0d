/*
 * Variant of MdxBuilder whose members builder is created with MemberDecoratorFactoryMpc, so member
 * decorations come from that factory.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Builders
{
    internal class MdxBuilderMpc : MdxBuilder
    {
        public MdxBuilderMpc()
        {
            _membersBuilder = new MembersBuilder(new MemberDecoratorFactoryMpc());
        }
    }
}

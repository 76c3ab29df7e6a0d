/*
 * Base for decorators that wrap a member given through SetMember. Subclasses render that member
 * and then add their own suffix, and Clone gives an unattached copy.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal abstract class MemberDecorator : IMemberDecorator
    {

        protected IMember _member;

        public abstract void GenerateMDX(MdxCommand command);

        public abstract string GetAsString();

        public abstract IMemberDecorator Clone();

        public void SetMember(IMember member)
        {
            _member = member;
        }

    }
}

/*
 * Renders a member list wrapped in braces. It also offers a shared empty set that renders as {}
 * without any member list.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Set
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    using ISet = EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces.ISet;

    internal class Set : ISet
    {

        private static ISet _empty;

        private readonly IMembers _members;

        public static ISet Empty
        {
            get
            {
                // Created on first access and cached after that. The check is not locked, but
                // EmptyMdxSet holds no state, so every instance renders the same {}.
                return _empty ?? (_empty = new EmptyMdxSet());
            }
        }

        public Set(IMembers members)
        {
            _members = members;
        }

        public void GenerateMDX(MdxCommand command)
        {
            command.Append('{');
            _members.GenerateMDX(command);
            command.Append('}');
        }

        private class EmptyMdxSet : ISet
        {

            public void GenerateMDX(MdxCommand command)
            {
                command.Append("{}");
            }

            public string GetAsString()
            {
                return "{}";
            }

        }
    }
}

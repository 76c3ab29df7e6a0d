/*
 * Decorates a member to stand for its descendants at a level given by name, writing Descendants(m,
 * level, Self) with the first name of the list inserted as raw text.
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    internal class MemberDecoratorDescendantsOnNamedLevels : MemberDecorator
    {
        private readonly IList<string> _namedLevels;

         internal MemberDecoratorDescendantsOnNamedLevels(IList<string> namedLevels)
        {
            _namedLevels = namedLevels;
        }

        /// <summary>
        /// The clone reuses the same list object.
        /// </summary>
        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorDescendantsOnNamedLevels( _namedLevels);
        }

        public override void GenerateMDX(MdxCommand command)
        {
            // Entries after the first are ignored and an empty list throws. The name is not quoted
            // or escaped, so it must already be a valid MDX level expression.
            command.Append(string.Format("Descendants({0}, {1}, Self)", _member.GetAsString(), _namedLevels[0]));
        }

        public override string GetAsString()
        {
            return string.Format("Descendants({0}, {1}, Self)", _member.GetAsString(), _namedLevels[0]);
        }
    }
}

/*
 * Decorates a member to stand for its descendants at one numbered level of a given hierarchy,
 * writing Descendants(m, h.Levels(n), Self).
 */
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    internal class MemberDecoratorDescendantsOnLevels : MemberDecorator
    {
        private readonly string _hierarechyUniqeName;
        private readonly IList<int> _levels;

        internal MemberDecoratorDescendantsOnLevels(IList<int> levels, string hierarechyUniqeName)
        {
            _levels = levels;
            _hierarechyUniqeName = hierarechyUniqeName;

        }

        /// <summary>
        /// The clone shares the same levels list rather than copying it, so changes made through
        /// that list show up in both objects.
        /// </summary>
        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorDescendantsOnLevels(_levels, _hierarechyUniqeName);
        }

        public override void GenerateMDX(MdxCommand command)
        {
            // Only the first entry of _levels is used: member [H].[A], hierarchy [H] and levels
            // {2} give Descendants([H].[A], [H].Levels(2), Self). An empty list throws.
            command.Append(string.Format("Descendants({0}, {1}.Levels({2}), Self)", _member.GetAsString(), _hierarechyUniqeName, _levels[0]));
        }

        public override string GetAsString()
        {
            return string.Format("Descendants({0}, {1}.Levels({2}), Self)", _member.GetAsString(), _hierarechyUniqeName, _levels[0]);
        }
    }
}

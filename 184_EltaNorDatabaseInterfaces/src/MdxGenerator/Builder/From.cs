/*
 * Writes the FROM clause of a generated MDX command, wrapping each cube name in square brackets
 * and joining the names with the shared list separator; with no cubes it writes nothing.
 */
using System.Collections.Generic;

using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder
{
    internal class From : IFrom, IResult
    {
        private List<string> _cubes = new List<string>(1);

        public From(string cube)
        {
            _cubes.Add(cube);
        }

        public From(IList<string> cubes)
        {
            _cubes.AddRange(cubes);
        }

        public void GenerateMDX(MdxCommand command)
        {
            if (_cubes.Count == 0)
            {
                return;
            }

            command.Append(" FROM ");

            IEnumerator<string> enumerator = _cubes.GetEnumerator();
            
            if (enumerator.MoveNext())
            {
                command.Append('[');
                command.Append(enumerator.Current);
                command.Append(']');
            }

            // The first cube was written without a separator, so each later one is preceded by it;
            // for example, cubes A and B give " FROM [A]", then the separator, then "[B]".
            while (enumerator.MoveNext())
            {
                command.Append(SeparatedListResultHelper.ListSeparator);
                command.Append('[');
                command.Append(enumerator.Current);
                command.Append(']');
            }
        }
    }
}

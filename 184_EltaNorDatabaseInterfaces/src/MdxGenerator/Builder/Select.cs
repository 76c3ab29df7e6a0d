/*
 * Renders the SELECT clause: it writes the keyword with a trailing space, then lets the axes
 * append their MDX directly after it.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class Select : ISelect
    {

        private readonly IAxes _axes;

        public Select(IAxes axes)
        {
            _axes = axes;
        }

        public void GenerateMDX(MdxCommand command)
        {
            command.Append("SELECT ");
            _axes.GenerateMDX(command);
        }

    }
}

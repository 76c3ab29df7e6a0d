/*
 * Gathers the inputs for one MDX query: cube names, calculated members, member information and
 * per-axis settings, each kept in insertion order. The constructor adds the first cube. The list
 * properties return the live lists, so callers add calculated members and member info through them
 * directly.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.MdxGenerator
{
    internal class MdxParams
    {
        private readonly IList<string> _cubees = new List<string>(1);
        private readonly IList<CalculatedMember> _calculatedMembers = new List<CalculatedMember>(0);
        private readonly IList<MembersInfo> _membersInfo = new List<MembersInfo>(1);
        /// <summary>
        /// Axes are kept in the order they are added; ParamsGenerator adds the axis holding the
        /// members first and an empty axis second.
        /// </summary>
        private readonly IList<AxisParams> _axis = new List<AxisParams>(0);

        internal MdxParams(string cube)
        {
            AddCube(cube);
        }

        internal void AddCube(string cube)
        {
            _cubees.Add(cube);
        }

        public IList<string> Cubes
        {
            get { return _cubees; }
        }

        public IList<CalculatedMember> CalculatedMembers
        {
            get { return _calculatedMembers; }
        }

        public IList<MembersInfo> MembersInfo
        {
            get { return _membersInfo; }
        }

        internal void AddAxisParams(AxisParams axisParams)
        {
            _axis.Add(axisParams);
        }

        public IList<AxisParams> Axis
        {
            get { return _axis; }
        }

        internal bool HasFormulaSpecification
        {
            get
            {
                return _calculatedMembers.Count > 0;
            }
        }
    }
}

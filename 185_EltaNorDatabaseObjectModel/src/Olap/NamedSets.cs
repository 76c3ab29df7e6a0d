using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    using EltaNor.Common.Extenders;

    /// <summary>
    /// Named sets keyed by unique name; enumerating through the interfaces yields the sets.
    /// </summary>
    internal class NamedSets : Dictionary<String, INamedSet>, INamedSets
    {
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        IEnumerator<INamedSet> IEnumerable<INamedSet>.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        INamedSet INamedSets.this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }
    }

    /// <summary>
    /// A named set of a hierarchy; its members are read by evaluating the set on the hierarchy's cube.
    /// </summary>
    internal class NamedSet : OlapObject, INamedSet
    {
        private readonly Hierarchy m_hierarchy;

        public NamedSet(string name, string uniqueName, Hierarchy hierarchy)
            : base(uniqueName, name, null)
        {
            m_hierarchy = hierarchy;
        }

        public override OlapObjectType Type
        {
            get { return OlapObjectType.Set; }
        }

        public string HierarchyUniqueName
        {
            get { return m_hierarchy.UniqueName; }
        }

        public IMemberDataReader Members
        {
            get
            {
                Cube cube = m_hierarchy.Dimension.Cube;
                return cube.Database.ExecuteQuery("Select {" + UniqueName + "} ON columns, {} ON rows FROM [" + cube.UniqueName + "]");
            }
        }
    }
}

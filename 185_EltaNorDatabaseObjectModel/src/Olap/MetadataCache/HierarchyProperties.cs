/*
 * Holds hierarchy properties keyed by unique name, with a lookup that returns null when the name
 * is absent instead of throwing.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
    class HierarchyProperties : Dictionary<string,IHierarchyProperty>, IHierarchyProperties
    {
        public IEnumerable<IHierarchyProperty> Properties { get { return Values; } }

        public IHierarchyProperty TryFindProperty(string uniquename)
        {
            IHierarchyProperty result;

            return TryGetValue(uniquename, out result) ? result : null;
        }
    }
}

using System.Collections.Generic;
using System.Collections;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Member properties of a hierarchy, with lookup by unique name.
    /// </summary>
    public interface IHierarchyProperties
    {
        /// <summary>
        /// Every member property defined for the hierarchy.
        /// </summary>
        IEnumerable<IHierarchyProperty> Properties
        {
            get;
        }

        /// <summary>
        /// Passes member property unique name and returns HierarchProperty if one of the
        /// Member properties of this hierarchy has such name
        /// </summary>
        /// <param name="uniquename">Unique name of member</param>
        IHierarchyProperty TryFindProperty(string uniquename);
    }
}

/*
 * Holds component names that are matched exactly and name parts that are matched as substrings,
 * and ContainComponent decides whether a given component is covered by either list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Log.DataContracts
{
    public class ComponentList
    {
        public List<string> Components { get; set; }
        public List<string> NameParts { get; set; }

        public ComponentList()
        {
            Components = new List<string>();
            NameParts = new List<string>();
        }

        /// <summary>
        /// Gets the count of submitted components.
        /// </summary>
        public int ComponentsCount()
        {
            return Components.Count + NameParts.Count;
        }

        /// <summary>
        /// Gets the value indicating whether the component list contains the submitted value.
        /// </summary>
        public bool ContainComponent(string component)
        {
            // An exact, case-sensitive match against Components is tried first.
            if (Components.Where(o => o == component).FirstOrDefault() != null)
                return true;

            // Asterisks are stripped, so a part like "Log.*" matches any component containing
            // "Log.", e.g. "App.Log.Writer".
            foreach (var nameSpace in NameParts.Select(nameSpace => nameSpace.Replace("*", string.Empty)))
            {
                // A part that is empty after stripping, such as "*" alone, matches every
                // component.
                if (string.Compare(nameSpace, string.Empty) == 0)
                    return true;

                if (component.Contains(nameSpace))
                    return true;
            }

            return false;
        }
    }
}

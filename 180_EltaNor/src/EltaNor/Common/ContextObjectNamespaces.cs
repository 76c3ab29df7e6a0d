using System.Collections.Generic;
using System.Linq;

namespace EltaNor.Common
{
    /// <summary>
    /// The name space under which context objects of some types are named in formulas
    /// ("ProjectVariables.Name").
    /// </summary>
    public class ContextObjectNamespace
    {
        internal ContextObjectNamespace(ContextObjectNamespaceType type, params ContextObjectType[] objectTypes)
        {
            Type = type;
            ObjectTypes = objectTypes;
        }

        public ContextObjectNamespaceType Type { get; private set; }

        public string FullName
        {
            get { return Type.ToString(); }
        }

        public ContextObjectType[] ObjectTypes { get; private set; }

        /// <summary>
        /// The first object of this namespace's types with the given name, in the project's
        /// subsystems (and, with a context, the objects visible from it); null if there is none.
        /// </summary>
        public IContextObject Find(AlnoLix.ObjectModel.IProject project, string name, IContextObject context)
        {
            foreach (AlnoLix.ObjectModel.ISubSystem subSystem in project.SubSystems)
            {
                IContextObjects objects = subSystem.ContextObjects;
                if (objects == null)
                    continue;
                foreach (ContextObjectType type in ObjectTypes)
                {
                    IContextObject found = context == null ? objects.Find(type, name) : objects.Find(type, name, context);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The name spaces of the context object types; a type without one gives null.
    /// </summary>
    public static class ContextObjectNamespaces
    {
        private static readonly ContextObjectNamespace[] namespaces = new ContextObjectNamespace[]
        {
            new ContextObjectNamespace(ContextObjectNamespaceType.ProjectLists, ContextObjectType.List),
            new ContextObjectNamespace(ContextObjectNamespaceType.ProjectVariables, ContextObjectType.Variable),
            new ContextObjectNamespace(ContextObjectNamespaceType.PointOfViews, ContextObjectType.PointOfView),
            new ContextObjectNamespace(ContextObjectNamespaceType.ReportObjects),
            new ContextObjectNamespace(ContextObjectNamespaceType.ReportVariables, ContextObjectType.ReportVariable)
        };

        public static IEnumerable<ContextObjectNamespace> Namespaces
        {
            get { return namespaces; }
        }

        public static ContextObjectNamespace GetNamespace(ContextObjectType type)
        {
            return namespaces.FirstOrDefault(n => n.ObjectTypes.Contains(type));
        }

        /// <summary>
        /// By full name, ignoring case.
        /// </summary>
        public static ContextObjectNamespace GetNamespace(string name)
        {
            return namespaces.FirstOrDefault(n => string.Compare(n.FullName, name, true) == 0);
        }
    }
}

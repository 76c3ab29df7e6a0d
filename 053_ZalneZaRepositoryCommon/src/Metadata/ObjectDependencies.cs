using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Base of the generated *Dependencies classes: the links from one object type to the types
    /// whose rows refer to it, in the order they were registered.
    /// </summary>
    public abstract class ObjectDependencies : IEnumerable<ObjectDependencyDescriptor>
    {
        private readonly List<ObjectDependencyDescriptor> _dependencies = new List<ObjectDependencyDescriptor>();

        protected ObjectDependencyDescriptor RegisterDependency(ObjectDependencyDescriptor dependency)
        {
            _dependencies.Add(dependency);
            return dependency;
        }

        public IEnumerator<ObjectDependencyDescriptor> GetEnumerator()
        {
            return _dependencies.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

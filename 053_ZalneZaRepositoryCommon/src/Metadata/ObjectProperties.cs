using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Base of the generated *Properties classes: the property descriptors of one object type, in
    /// the order they were registered, starting with the Id every stored object has.
    /// </summary>
    public abstract class ObjectProperties : IEnumerable<PropertyDescriptor>
    {
        /// <summary>
        /// The Id property, the first column of every object type.
        /// </summary>
        public static readonly PropertyDescriptor IdProperty = new PropertyDescriptor("Id", 0, 0, false, 0, true, null);

        private readonly List<PropertyDescriptor> _properties = new List<PropertyDescriptor>();

        protected ObjectProperties(PropertyOwnerDescriptor owner)
        {
            Id = RegisterProperty(new PropertyDescriptor(IdProperty.Name, IdProperty.Index, IdProperty.OrdinalIndex, false, 0, true, owner));
        }

        public readonly PropertyDescriptor Id;

        protected PropertyDescriptor RegisterProperty(PropertyDescriptor property)
        {
            _properties.Add(property);
            return property;
        }

        public IEnumerator<PropertyDescriptor> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

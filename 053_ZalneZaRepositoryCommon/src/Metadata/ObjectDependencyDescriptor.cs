/*
 * Holds a record that links a parent object descriptor and property to a child object descriptor
 * and property, all set once in the constructor.
 */
namespace ZalneZa.Repository.Common.Metadata
{
    public class ObjectDependencyDescriptor
    {
        public ObjectDependencyDescriptor(ObjectDescriptor parentObject, PropertyDescriptor parentProperty, ObjectDescriptor childObject, PropertyDescriptor childProperty)
        {
            ParentObjectType = parentObject;
            ParentProperty = parentProperty;
            ChildObjectType = childObject;
            ChildProperty = childProperty;
        }

        /// <summary>
        /// Setters are private, so the values are fixed after construction; null arguments are
        /// stored as given.
        /// </summary>
        public ObjectDescriptor ParentObjectType { get; private set; }
        public PropertyDescriptor ParentProperty { get; private set; }

        public ObjectDescriptor ChildObjectType { get; private set; }
        public PropertyDescriptor ChildProperty { get; private set; }
    }
}

using System.Collections.Generic;
using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Base metadata type descriptor.
    /// </summary>
    public abstract class ObjectDescriptor
    {
        /// <summary>
        /// Filled only through RegisterParentProperty and exposed read-only through
        /// ParentProperties.
        /// </summary>
        private readonly List<PropertyDescriptor> _parentProperties;

        #region constructor(s)

        /// <summary>
        /// Metadata base type constructor.
        /// </summary>
        /// <param name="id">Metadata type identifier.</param>
        /// <param name="metadataTypeId">Metadata database object type identifier.</param>
        /// <param name="classType">Class type name.</param>
        /// <param name="metadataType">Metadata type name.</param>
        internal ObjectDescriptor(string id, string metadataTypeId, string classType, string metadataType)
        {
            // Equality, hashing and both operators look only at Id. Two descriptors built from the
            // same id string therefore compare equal, even if their other fields differ.
            Id = new ObjectDescriptorId(id);
            DatabaseId = new ObjectId(metadataTypeId);
            ClassType = classType;
            MetadataType = metadataType;
            // The owner is keyed by the same class type string that ToString returns.
            PropertiesOwner = new PropertyOwnerDescriptor(classType);
            // Created here, so RegisterParentProperty never sees null and ParentProperties starts
            // empty rather than null.
            _parentProperties = new List<PropertyDescriptor>();
        }

        #endregion

        #region property(ies)

        /// <summary>
        /// Metadata type identifier.
        /// </summary>
        public ObjectDescriptorId Id { get; private set; }

        /// <summary>
        /// Class type name.
        /// </summary>
        public string ClassType { get; private set; }

        /// <summary>
        /// Metadata type name.
        /// </summary>
        public string MetadataType { get; private set; }

        /// <summary>
        /// Metadata database object type identifier.
        /// </summary>
        public ObjectId DatabaseId { get; private set; }

        /// <summary>
        /// Metadata object base descriptor.
        /// </summary>
        public ObjectDescriptor BaseDescriptor
        {
            // Asks the subclass on every read, and nothing is cached at this level.
            get { return GetBaseDescriptor(); }
        }

        /// <summary>
        /// Properties metadata descriptors.
        /// </summary>
        public ObjectProperties Properties
        {
            get { return GetProperties(); }
        }

        /// <summary>
        /// Owner of the Properties property.
        /// </summary>
        public PropertyOwnerDescriptor PropertiesOwner { get; private set; }

        /// <summary>
        /// Metadata descriptor dependencies.
        /// </summary>
        public ObjectDependencies Dependencies
        {
            get { return GetDependencies(); }
        }

        /// <summary>
        /// A collections of properties that are owned by this descriptor.
        /// </summary>
        public IReadOnlyCollection<PropertyDescriptor> ParentProperties
        {
            // Hands out the backing list itself. A reference taken earlier also shows properties
            // registered later.
            get { return _parentProperties; }
        }

        #endregion

        protected abstract ObjectDescriptor GetBaseDescriptor();
        protected abstract ObjectProperties GetProperties();
        protected abstract ObjectDependencies GetDependencies();
        /// <summary>
        /// A type outside this assembly cannot override an internal abstract member. Together with
        /// the internal constructor, this means only this assembly can derive descriptors.
        /// </summary>
        internal abstract void InitializeDependencies();

        #region public method(s)

        /// <summary>
        /// Equals with other descriptor.
        /// </summary>
        /// <param name="other">Other metadata descriptor.</param>
        /// <returns>True if descriptors have the same id.</returns>
        protected virtual bool Equals(ObjectDescriptor other)
        {
            // A null other yields false. The result depends entirely on how ObjectDescriptorId
            // defines equality.
            return !ReferenceEquals(other, null) && other.Id.Equals(Id);
        }

        /// <summary>Indicates whether this instance and a specified object are equal.</summary>
        /// <returns>true if <paramref name="other" /> and this instance are the same type and represent the same value; otherwise, false. </returns>
        /// <param name="other">Another object to compare to. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The type test is false for null, so null is never equal. Any two descriptor
            // subclasses with the same Id count as equal.
            return other is ObjectDescriptor && Equals(other as ObjectDescriptor);
        }

        /// <summary>
        /// Gives hash code value that equals with id hash code value.
        /// </summary>
        /// <returns>Hash code value.</returns>
        public override int GetHashCode()
        {
            // Matches Equals, which compares Id only. Id is assigned only in the constructor, so
            // the hash stays stable while the descriptor is a dictionary key.
            return Id.GetHashCode();
        }

        /// <summary>
        /// Operator for comparing two metadata descriptors are equal.
        /// </summary>
        /// <param name="type1">First Metadata descriptor.</param>
        /// <param name="type2">Second Metadata descriptor.</param>
        /// <returns>True if descriptors has the same ids.</returns>
        public static bool operator ==(ObjectDescriptor type1, ObjectDescriptor type2)
        {
            // Covers two nulls as well as the same instance.
            if (ReferenceEquals(type1, type2))
            {
                return true;
            }
            // A null left side with a non-null right side gives false. Otherwise the Id comparison
            // decides.
            return !ReferenceEquals(type1, null) && type1.Equals(type2);
        }

        /// <summary>
        /// Operator for comparison two metadata descriptors does not equal.
        /// </summary>
        /// <param name="type1">First Metadata descriptor.</param>
        /// <param name="type2">Second Metadata descriptor.</param>
        /// <returns>True if descriptors does not equal with each other.</returns>
        public static bool operator !=(ObjectDescriptor type1, ObjectDescriptor type2)
        {
            // Defined through == so the two operators can never disagree.
            return !(type1 == type2);
        }

        /// <summary>
        /// Gives string value of metadata descriptor.
        /// </summary>
        /// <returns>Metadata descriptor string value.</returns>
        public override string ToString()
        {
            return ClassType;
        }

        #endregion

        public virtual bool HasLazyLoadingProperties
        {
            // The default says there are no lazy-loading properties, and subclasses override it to
            // report otherwise.
            get { return false; }
        }

        /// <summary>
        /// Nothing rejects duplicates. Registering the same property twice lists it twice.
        /// </summary>
        protected void RegisterParentProperty(PropertyDescriptor property)
        {
            _parentProperties.Add(property);
        }
    }
}

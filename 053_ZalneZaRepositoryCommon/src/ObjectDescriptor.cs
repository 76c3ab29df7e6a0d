/*
 * Data-contract descriptor pairing a class type name with a metadata type name, optionally linked
 * to up to two parent properties. Identity rests only on MetadataType: Equals, GetHashCode,
 * CompareTo and ToString all use it. Two descriptors with different ClassType or parents are
 * therefore equal when their metadata names match. ClassTypeEquals gives the separate comparison
 * on ClassType.
 */
using System;
using System.Runtime.Serialization;


namespace ZalneZa.Repository.Common {

	[DataContract]
	public sealed class ObjectDescriptor : IComparable<ObjectDescriptor> {

		#region Constructors

		public ObjectDescriptor(string typeName, string metadataName) : this(typeName, metadataName, null, null) { }

		public ObjectDescriptor(string typeName, string metadataName, PropertyDescriptor parentProperty, PropertyDescriptor secondParentProperty) {
			this.ClassType = typeName;
			this.MetadataType = metadataName;
			this.ParentProperty = parentProperty;
			this.SecondParentProperty = secondParentProperty;
		}

		#endregion


		#region Public methods

		/// <summary>
		/// Parent properties play no part here; both names must be non-empty.
		/// </summary>
		public bool IsValid { get { return !string.IsNullOrEmpty(this.ClassType) && !string.IsNullOrEmpty(this.MetadataType); } }

		public bool ClassTypeEquals(ObjectDescriptor other) {
			if (other == null) return false;
			return string.CompareOrdinal(this.ClassType, other.ClassType) == 0;
		}

		public override bool Equals(object obj) {
			var other = obj as ObjectDescriptor;
			if (other == null) return false;
			return string.CompareOrdinal(this.MetadataType, other.MetadataType) == 0;
		}

		public override int GetHashCode() {
			// Requires a non-null MetadataType; a descriptor built with a null metadata name
			// cannot be hashed.
			return this.MetadataType.GetHashCode();
		}

		public int CompareTo(ObjectDescriptor other) {
			// A null other sorts before this instance. The comparison is ordinal, so "B" sorts
			// before "a".
			if (other == null) return 1;
			return string.CompareOrdinal(this.MetadataType, other.MetadataType);
		}

		public override string ToString() {
			return this.MetadataType;
		}

		#endregion


		#region Public properties
		
		[DataMember] public string ClassType { get; private set; }
		[DataMember] public string MetadataType { get; private set; }
		[DataMember] public PropertyDescriptor ParentProperty { get; private set; }
		[DataMember] public PropertyDescriptor SecondParentProperty { get; private set; }
		#endregion


		#region Operators

		public static bool operator ==(ObjectDescriptor a, ObjectDescriptor b) {
			// Reference checks keep null operands away from Equals and avoid recursing into this
			// operator.
			if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null)) return true;
			if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null)) return false;
			return a.Equals(b);
		}

		public static bool operator !=(ObjectDescriptor a, ObjectDescriptor b) {
			return !(a == b);
		}

		#endregion
	}
}

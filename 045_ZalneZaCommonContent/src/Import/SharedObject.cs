/*
 * Holds a shared object's identity as a source package type, an object type and a unique name,
 * checked as non-null or non-empty in the constructor and serialized as data members. Equality
 * compares all three values, and the hash code mixes the same three so that equal instances hash
 * alike.
 */
using System.Runtime.Serialization;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content.Import
{
    [DataContract]
    public sealed class SharedObject
    {
        public SharedObject(ContentPackageType source, string objectType, string uniqueName)
        {
            ArgumentValidator.IsNotNull("source", source);
            ArgumentValidator.IsNotNullOrEmpty("objectType", objectType);
            ArgumentValidator.IsNotNullOrEmpty("uniqueName", uniqueName);

            this.Source = source;
            this.ObjectType = objectType;
            this.UniqueName = uniqueName;
        }

        [DataMember]
        public ContentPackageType Source { get; private set; }

        [DataMember]
        public string ObjectType { get; private set; }

        [DataMember]
        public string UniqueName { get; private set; }

		private bool Equals(SharedObject other)
		{
			// The static Equals copes with a null Source on either side, and the string
			// comparisons are ordinal and case-sensitive.
			return Equals(this.Source, other.Source) &&
				   string.Equals(this.ObjectType, other.ObjectType) &&
				   string.Equals(this.UniqueName, other.UniqueName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			return obj is SharedObject && Equals((SharedObject)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Null checks are kept because data-contract deserialization does not run the
				// constructor's validation.
				var hashCode = ( this.Source != null ? this.Source.GetHashCode() : 0 );
				hashCode = ( hashCode * 397 ) ^ ( this.ObjectType != null ? this.ObjectType.GetHashCode() : 0 );
				hashCode = ( hashCode * 397 ) ^ ( this.UniqueName != null ? this.UniqueName.GetHashCode() : 0 );
				return hashCode;
			}
		}

		public static bool operator ==( SharedObject left, SharedObject right )
		{
			// object.Equals returns true when both sides are null, false when only one is, and
			// otherwise calls the override.
			return Equals( left, right );
		}

		public static bool operator !=( SharedObject left, SharedObject right )
		{
			return !Equals( left, right );
		}
	}
}

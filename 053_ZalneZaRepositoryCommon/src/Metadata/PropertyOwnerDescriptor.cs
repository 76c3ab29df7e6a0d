/*
 * Names the owner of properties and renders it as an identifier wrapped in the '#' delimiter,
 * which PropertyDescriptor puts in front of its full identifier. Equality and hashing both depend
 * only on the name.
 */
namespace ZalneZa.Repository.Common.Metadata {
    public class PropertyOwnerDescriptor {
        public const char Delimiter = '#';

        public PropertyOwnerDescriptor(string ownerName) {
            Name = ownerName;
        }

        public string Name { get; private set; }

        public string Identifier {
            get {
                // Example: the name Meta yields #Meta#.
                return string.Format("{0}{1}{0}", Delimiter, Name);
            }
        }

        public override bool Equals(object obj) {
            var other = obj as PropertyOwnerDescriptor;
            if (other == null) {
                return false;
            }

            // Names are compared ordinally, so the comparison is case-sensitive.
            return string.CompareOrdinal(Name, other.Name) == 0;
        }

        public override int GetHashCode() {
            return Name.GetHashCode();
        }

        public static bool operator ==(PropertyOwnerDescriptor a, PropertyOwnerDescriptor b) {
            // Nulls are handled before Equals is called, so a null left operand does not throw.
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null)) {
                return true;
            } else if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(PropertyOwnerDescriptor a, PropertyOwnerDescriptor b) {
            return !(a == b);
        }
    }
}

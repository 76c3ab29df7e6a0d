/*
 * Describes one stored property: its name, data and ordinal indexes, nullability, maximum length
 * and optional owner, all set once at construction. Equality is based on the full identifier. That
 * identifier is the owner's identifier and a dot, followed by the name, which may carry an "@@"
 * prefix.
 */
namespace ZalneZa.Repository.Common.Metadata {
    public sealed class PropertyDescriptor {
        private const string Prefix = "@@";

        internal PropertyDescriptor(string propertyName, int dataIndex, int ordinalIndex, bool isNullable, int maxLength, bool usePrefix, PropertyOwnerDescriptor owner) {
            Name = propertyName;
            Index = dataIndex;
            OrdinalIndex = ordinalIndex;
            IsNullable = isNullable;
            MaximumLength = maxLength;
            UsePrefix = usePrefix;
            Owner = owner;
        }

        public string Name { get; private set; }

        private bool UsePrefix { get; set; }

        public string Identifier {
            get {
                // Example: the name Title gives @@Title when UsePrefix is set, and Title
                // otherwise.
                return (this.UsePrefix ? Prefix : string.Empty) + this.Name;
            }
        }

        public string FullIdentifier {
            get {
                // Example: an owner named Meta has the identifier #Meta#, which gives
                // #Meta#.@@Title. With no owner, the result is just Identifier.
                return string.Format("{0}{1}", this.Owner != null ? (this.Owner.Identifier + ".") : string.Empty, this.Identifier);
            }
        }

        public int Index { get; private set; }

        public int OrdinalIndex { get; private set; }

        public bool IsNullable { get; private set; }

        public int MaximumLength { get; private set; }

        public PropertyOwnerDescriptor Owner { get; private set; }

        public override bool Equals(object obj) {
            var other = obj as PropertyDescriptor;
            if (other == null) {
                return false;
            }

            // The ordinal comparison is case-sensitive, so the same name under different owners or
            // prefix settings is unequal.
            return string.CompareOrdinal(FullIdentifier, other.FullIdentifier) == 0;
        }

        public override int GetHashCode() {
            // The hash uses only the name, so descriptors that differ only by owner or prefix
            // share a hash.
            return Name.GetHashCode();
        }

        public static bool operator ==(PropertyDescriptor a, PropertyDescriptor b) {
            // Nulls are settled here first: two nulls are equal and one null is not. Only then
            // does Equals run.
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null)) {
                return true;
            } else if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(PropertyDescriptor a, PropertyDescriptor b) {
            return !(a == b);
        }
    }
}

/*
 * Wraps an ObjectId as a typed identifier and delegates equality, hashing, ordering and text form
 * to the wrapped value. Parse and TryParse accept only identifiers that ObjectDescriptors
 * contains. On an unknown identifier, Parse throws a RepositoryException, while TryParse returns
 * false with a null result. The internal string constructor does no membership check.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Metadata {
    public sealed class ObjectDescriptorId: IComparable, IComparable<ObjectDescriptorId> {
        private readonly ObjectId _id;

        internal ObjectDescriptorId(string identifier) {
            _id = new ObjectId(identifier);
        }

        private ObjectDescriptorId(ObjectId identifier) {
            _id = identifier;
        }

        /// <summary>
        /// This compares the wrapped ids and handles a null argument. Being private, it is reached
        /// through Equals(object) or the == operator.
        /// </summary>
        private bool Equals(ObjectDescriptorId other) {
            return !ReferenceEquals(other, null)
                && _id.Equals(other._id);
        }

        public override bool Equals(object other) {
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // The type test makes null and objects of other types unequal.
            return other is ObjectDescriptorId
                && Equals(other as ObjectDescriptorId);
        }

        public override int GetHashCode() {
            return _id.GetHashCode();
        }

        /// <summary>
        /// Any argument that is not an ObjectDescriptorId becomes null here. It then compares as
        /// smaller and yields 1 instead of throwing.
        /// </summary>
        public int CompareTo(object other) {
            return CompareTo(other as ObjectDescriptorId);
        }

        public int CompareTo(ObjectDescriptorId other) {
            // Null sorts before every instance, so comparing any instance with null returns 1.
            if (ReferenceEquals(null, other)) {
                return 1;
            }

            return _id.CompareTo(other._id);
        }

        public static bool operator ==(ObjectDescriptorId id1, ObjectDescriptorId id2) {
            if (ReferenceEquals(id1, id2)) {
                return true;
            }

            // Two nulls already matched by reference. If only id1 is null the result is false, and
            // otherwise Equals handles a null id2.
            return !ReferenceEquals(null, id1)
                && id1.Equals(id2);
        }


        public static bool operator !=(ObjectDescriptorId id1, ObjectDescriptorId id2) {
            return !(id1 == id2);
        }

        public override string ToString() {
            return _id.ToString();
        }

        public static bool TryParse(string identifier, out ObjectDescriptorId result) {
            ObjectId tmp;

            if (ObjectId.TryParse(identifier, out tmp)) {
                result = new ObjectDescriptorId(tmp);

                // An identifier that parses is still rejected unless ObjectDescriptors contains
                // it. In that case, execution falls through and result is reset to null.
                if (ObjectDescriptors.Contains(result)) {
                    return true;
                }
            }

            result = null;
            return false;
        }

        public static ObjectDescriptorId Parse(string identifier) {
            // Unlike TryParse, this constructs the id before checking membership. A well-formed
            // but unknown identifier throws a RepositoryException that carries the identifier.
            var id = new ObjectDescriptorId(identifier);

            if (!ObjectDescriptors.Contains(id)) {
                throw new RepositoryException(typeof(ObjectDescriptorId), Strings_Exceptions.Exp_Library_InvalidObjectType, identifier);
            }

            return id;
        }
    }
}

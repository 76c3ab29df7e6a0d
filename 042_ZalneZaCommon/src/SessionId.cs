/*
 * Wraps a non-blank string as a session identifier with case-insensitive equality. It is
 * serialized through its private Id member, and Create makes a new one from a GUID.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common
{
    /// <summary>
    /// Identifier of a client session; compares by its text.
    /// </summary>
    [DataContract]
    public sealed class SessionId : IEquatable<SessionId>
    {
        public SessionId(string id)
        {
            // Null, empty and whitespace ids are rejected.
            Validation.ArgumentValidator.IsNotNullOrWhiteSpace("id", id);
            Id = id;
        }

        /// <summary>
        /// Private, but still serialized because of DataMember. Deserialization does not run the
        /// constructor, so the blank check is not applied there.
        /// </summary>
        [DataMember]
        private string Id { get; set; }

        public static SessionId Create()
        {
            // A GUID in the default format: 36 lower-case characters with dashes.
            return new SessionId(Guid.NewGuid().ToString());
        }

        public bool Equals(SessionId other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SessionId);
        }

        public override int GetHashCode()
        {
            // Upper-casing matches the case-ignoring Equals, so equal ids hash alike.
            return Id.ToUpperInvariant().GetHashCode();
        }

        public static bool operator ==(SessionId left, SessionId right)
        {
            // Two nulls are equal; a null and an id are not.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(SessionId left, SessionId right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return Id;
        }
    }
}

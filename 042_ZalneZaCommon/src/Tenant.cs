using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common
{
    /// <summary>
    /// The tenant a user, a registration or a session belongs to, known by its name. Single is
    /// the one tenant of an on-premise installation; Invalid stands for no tenant. Names compare
    /// without regard to case.
    /// </summary>
    [DataContract]
    public sealed class Tenant : IEquatable<Tenant>
    {
        public static readonly Tenant Invalid = new Tenant(string.Empty);

        public static readonly Tenant Single = new Tenant("Single");

        private Tenant(string name)
        {
            Name = name;
        }

        [DataMember]
        public string Name { get; private set; }

        public static Tenant Create(string name)
        {
            return string.IsNullOrWhiteSpace(name) ? Invalid : new Tenant(name);
        }

        public bool Equals(Tenant other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Tenant);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).ToUpperInvariant().GetHashCode();
        }

        public static bool operator ==(Tenant left, Tenant right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Tenant left, Tenant right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

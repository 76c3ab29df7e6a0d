/*
 * Identifies a uniquely named object by its type and its name, comparing names ordinally without
 * case, so that it can serve as a key in dictionaries and sets.
 */
using System;

namespace EltaNor.Common
{
    /// <summary>
    /// The key of a uniquely named object: its type and its unique name (compared without case).
    /// </summary>
    [Serializable]
    public class StringID : IEquatable<StringID>
    {
        public StringID(StringIDType type, string name)
        {
            Type = type;
            Name = name;
        }

        public StringIDType Type { get; private set; }

        public string Name { get; private set; }

        public bool Equals(StringID other)
        {
            return !ReferenceEquals(other, null) && Type == other.Type
                && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StringID);
        }

        public override int GetHashCode()
        {
            // The name is upper-cased before hashing so that names equal without case, such as
            // "abc" and "ABC", hash alike as Equals requires; a null name hashes as 0.
            return (Name == null ? 0 : Name.ToUpperInvariant().GetHashCode()) ^ (int)Type;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", Type, Name);
        }
    }
}

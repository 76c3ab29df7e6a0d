using System.Runtime.Serialization;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.Database.Oracle
{
    /// <summary>
    /// Oracle network service protocol.
    /// </summary>
    [DataContract]
    public class OracleNetServiceProtocol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceProtocol" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public OracleNetServiceProtocol(OracleProtocol value)
        {
            Value = value;
            Description = value.Caption();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceProtocol" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public OracleNetServiceProtocol(string value)
        {
            Value = TryParse(value);
            // A value that fails to parse yields the Tcp caption, not the text that was passed in.
            Description = Value.Caption();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNetServiceProtocol" /> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="description">The description.</param>
        public OracleNetServiceProtocol(OracleProtocol value, string description)
        {
            Value = value;
            // The description is stored as given and is not checked against the value.
            Description = description;
        }

        /// <summary>
        /// Gets the Oracle net service protocol value.
        /// </summary>
        /// <value>
        /// The Oracle net service protocol value.
        /// </value>
        [DataMember]
        public OracleProtocol Value { get; private set; }

        /// <summary>
        /// Gets the description of Oracle net service protocol.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Parse Oracle net service protocol value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The Oracle protocol definition, if fail, Tcp will return.</returns>
        public static OracleProtocol TryParse(string value)
        {
            OracleProtocol protocol;
            // Unrecognised text becomes Tcp, so this overload cannot tell "TCP" from bad input.
            // Use the bool overload when that difference matters.
            return TryParse(value, out protocol) ? protocol : OracleProtocol.Tcp;
        }

        /// <summary>
        /// Try parse Oracle net service protocol value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>Indicate whether the value converted is successful.</returns>
        public static bool TryParse(string value, out OracleProtocol protocol)
        {
            // Enum member names are tried first; a null result means no member matched, so the
            // Oracle keyword spellings below are checked next.
            var enumProtocol = Enum<OracleProtocol>.TryParse(value, true);
            if (enumProtocol != null)
            {
                protocol = enumProtocol.Value;
                return true;
            }

            // The value is upper-cased before matching, so "tcps" is accepted as well. A null
            // string matches no case label.
            switch (value == null ? null : value.ToUpperInvariant())
            {
                case "TCP":
                    protocol = OracleProtocol.Tcp;
                    return true;
                case "TCPS":
                    protocol = OracleProtocol.TcpSecured;
                    return true;
                case "NMP":
                    protocol = OracleProtocol.NamedPipes;
                    return true;
                case "IPC":
                    protocol = OracleProtocol.Ipc;
                    return true;
            }

            // The out value must be assigned even on failure, so Tcp is set here along with a
            // false result.
            protocol = OracleProtocol.Tcp;
            return false;
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <returns>true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.</returns>
        /// <param name="other">An object to compare with this object.</param>
        protected bool Equals(OracleNetServiceProtocol other)
        {
            // Only Value is compared, so instances with different descriptions are equal. The
            // caller must pass a non-null instance; the public override ensures this.
            return Value == other.Value;
        }

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so a derived instance never equals a base instance even when Value
            // is the same.
            if (obj.GetType() != GetType()) return false;
            return Equals((OracleNetServiceProtocol)obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        public override int GetHashCode()
        {
            // Uses only Value, which keeps hashing consistent with Equals.
            return (int)Value;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(OracleNetServiceProtocol left, OracleNetServiceProtocol right)
        {
            // The static object.Equals returns true when both are null and false when only one is,
            // before the override is called.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(OracleNetServiceProtocol left, OracleNetServiceProtocol right)
        {
            return !Equals(left, right);
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// Defines the database schema version.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class DatabaseVersion
    {
        /// <summary>
        /// Contains characters allowed for version numbering. This depends on the database schema.
        /// </summary>
        private const string AllowedChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Contains the complete version information needed by the client.
        /// </summary>
        [DataMember]
        private readonly Version _version;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseVersion"/> class.
        /// </summary>
        /// <param name="major">Specifies the major part of the version number.</param>
        /// <param name="minor">Specifies the minor part of the version number.</param>
        /// <param name="build">Specifies the build number.</param>
        /// <param name="revision">Specifies the revision number.</param>
        public DatabaseVersion(int major, int minor, int build, int revision)
        {
            // Major must be at least 1 and Minor at least 0, otherwise construction fails with the
            // same message as a parse failure.
            if (major < 1 || minor < 0)
                throw new ArgumentException("Invalid version string.");
            build = Math.Max(build, 0);
            revision = Math.Max(revision, 0);

            this._version = new Version(major, minor, build, revision);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseVersion"/> class.
        /// </summary>
        /// <param name="version">Database version.</param>
        public DatabaseVersion(Version version) :
            this(version.Major, version.Minor, version.Build, version.Revision)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseVersion"/> class.
        /// </summary>
        /// <param name="version">Database version.</param>
        public DatabaseVersion(string version) :
            this(Parse(version))
        {
        }

        /// <summary>
        /// Gets the major part of the version number.
        /// </summary>
        public int Major
        {
            get { return this._version.Major; }
        }

        /// <summary>
        /// Gets the minor part of the version number.
        /// </summary>
        public int Minor
        {
            get { return this._version.Minor; }
        }

        /// <summary>
        /// Gets the interface version number.
        /// </summary>
        public string InterfaceVersion
        {
            get { return String.Format("{0}.{1}", this._version.Major, this._version.Minor); }
        }
        
        /// <summary>
        /// Gets the database schema version number.
        /// </summary>
        public Version SchemaVersion
        {
            get { return this._version; }
        }

        /// <summary>
        /// Gets the database version tag.
        /// </summary>
        public string DbVersion
        {
            // The letter is AllowedChars at index Minor, so Minor must be 0 to 35 or this throws
            // IndexOutOfRangeException. For example, 2.13 gives "2D".
            get { return String.Format("{0}{1}", this._version.Major, AllowedChars[this._version.Minor]); }
        }

        /// <summary>
        /// Gets the offset interface version.
        /// </summary>
        /// <param name="offsetBy">Minor version offset.</param>
        /// <returns>Interface version.</returns>
        public string OffsetInterfaceVersion(int offsetBy)
        {
            // No range check is made here, so the minor part can come out negative. For example,
            // 2.13 with offsetBy 3 gives "2.10".
            return String.Format("{0}.{1}", this._version.Major, this._version.Minor - offsetBy);
        }

        /// <summary>
        /// Gets the offset database version.
        /// </summary>
        /// <param name="offsetBy">Minor version offset.</param>
        /// <returns>Database version.</returns>
        public string OffsetDbVersion(int offsetBy)
        {
            // Minor minus offsetBy must fall in 0 to 35 for the same indexing reason. For example,
            // 2.13 with offsetBy 3 gives "2A".
            return String.Format("{0}{1}", this._version.Major, AllowedChars[this._version.Minor - offsetBy]);
        }
        
        /// <summary>
        /// Returns string representation of the version number.
        /// </summary>
        /// <returns>Version number string.</returns>
        public override string ToString()
        {
            return this.SchemaVersion.ToString();
        }

        /// <summary>
        /// Determines whether two objects are equal.
        /// </summary>
        /// <param name="obj">DatabaseVersion object to compare against.</param>
        /// <returns>True if object are equal.</returns>
        public override bool Equals(object obj)
        {
            // The as-cast routes to the overloaded ==, so equality compares all four stored
            // version parts, not references.
            return (obj is DatabaseVersion) && (obj as DatabaseVersion == this);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Uses the same field as ==, so equal instances always share a hash code.
            return this._version.GetHashCode();
        }

        #region Operators

        /// <summary>
        /// Determines whether the first specified object is equal to the second specified object.
        /// </summary>
        /// <param name="x">First repository version object.</param>
        /// <param name="y">Second repository version object.</param>
        /// <returns>True if the first specified object is equal to the second object; false otherwise.</returns>
        public static bool operator ==(DatabaseVersion x, DatabaseVersion y)
        {
            // Two nulls are equal; one null and one instance are not.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return ReferenceEquals(x, null) && ReferenceEquals(y, null);
            return x._version == y._version;
        }

        /// <summary>
        /// Determines whether the first specified object is not equal to the second specified object.
        /// </summary>
        /// <param name="x">First repository version object.</param>
        /// <param name="y">Second repository version object.</param>
        /// <returns>True if the first specified object is not equal to the second object; false otherwise.</returns>
        public static bool operator !=(DatabaseVersion x, DatabaseVersion y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Determines whether the first specified version number indicates a greater version then the second specified version number.
        /// </summary>
        /// <param name="x">First repository version object.</param>
        /// <param name="y">Second repository version object.</param>
        /// <returns>True if the first indicates a greater version then the second object; false otherwise.</returns>
        public static bool operator >(DatabaseVersion x, DatabaseVersion y)
        {
            // Both operands are dereferenced, so a null operand throws NullReferenceException. The
            // other ordering operators inherit this through this operator.
            return x._version > y._version;
        }

        /// <summary>
        /// Determines whether the first specified version number indicates a less version then the second specified version number.
        /// </summary>
        /// <param name="x">First repository version object.</param>
        /// <param name="y">Second repository version object.</param>
        /// <returns>True if the first indicates a less version then the second object; false otherwise.</returns>
        public static bool operator <(DatabaseVersion x, DatabaseVersion y)
        {
            // Defined as neither greater nor equal, so it stays consistent with the > and ==
            // operators.
            return !(x > y) && !(x == y);
        }

        /// <summary>
        /// Determines whether the first specified version number indicates a greater or the same version then the second specified version number.
        /// </summary>
        /// <param name="x">First repository version object.</param>
        /// <param name="y">Second repository version object.</param>
        /// <returns>
        /// True if the first specified object indicates a greater or the same version then the second specified version; 
        /// false otherwise.
        /// </returns>
        public static bool operator >=(DatabaseVersion x, DatabaseVersion y)
        {
            return x > y || x == y;
        }
        
        /// <summary>
        /// Determines whether the first specified version number indicates a less or the same version then the second specified version number.
        /// </summary>
        /// <param name="x">First repository version object.</param>
        /// <param name="y">Second repository version object.</param>
        /// <returns>
        /// True if the first specified object indicates a less or the same version then the second specified version; 
        /// false otherwise.
        /// </returns>
        public static bool operator <=(DatabaseVersion x, DatabaseVersion y)
        {
            return x < y || x == y;
        }

        #endregion

        /// <summary>
        /// Parses a version string.
        /// </summary>
        /// <param name="version">Version string.</param>
        /// <returns>Version object.</returns>
        private static Version Parse(string version)
        {
            // Null and empty input are rejected here, so callers always see ArgumentException
            // rather than the parser's own exception types.
            if (String.IsNullOrEmpty(version))
                throw new ArgumentException("Invalid version string.");
            try
            {
                return Version.Parse(version);
            }
            catch (Exception ex)
            {
                // Any parser failure, such as a bad format, a single component or an out-of-range
                // number, is rethrown as ArgumentException with the original as the inner
                // exception.
                throw new ArgumentException("Invalid version string.", ex);
            }
        }
    }
}

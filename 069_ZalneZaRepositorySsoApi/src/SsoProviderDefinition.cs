using System;
using ZalneZa.Common;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.SsoApi
{
    /// <summary>
    /// A class that holds an SSO provider's information.
    /// </summary>
    public sealed class SsoProviderDefinition
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderDefinition"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="groupId">The group identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="location">The location.</param>
        internal SsoProviderDefinition( AuthenticationSystem type, string groupId, string userId, string location )
        {
            this.Type = type;
            this.GroupTypeId = new ObjectId( groupId );
            this.UserTypeId = new ObjectId( userId );
            this.Location = location;
        }

        /// <summary>
        /// Gets the type of authentication this is.
        /// </summary>
        /// <value>The type.</value>
        public AuthenticationSystem Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the group identifier.
        /// </summary>
        /// <value>The group identifier.</value>
        public ObjectId GroupTypeId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public ObjectId UserTypeId
        {
            get;
            private set;
        }

        /// <summary>
        /// Location plays no part in equality, hashing or the text form.
        /// </summary>
        public string Location
        {
            get;
            private set;
        }

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals( object obj )
        {
            SsoProviderDefinition info = obj as SsoProviderDefinition;
            if( info == null )
                return false;

            // Equality rests only on the authentication system's Id, so two definitions with
            // different group or user type identifiers or locations still compare equal. Keyed
            // collections hold at most one definition per system.
            return this.Type.Id == info.Type.Id;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Hashes the same Id that Equals compares, so equal definitions always share a hash
            // code. Keep the two in step if the equality rule changes.
            return this.Type.Id.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Equal definitions always produce the same text, since both depend only on Type.
            return this.Type.Name;
        }

        /// <summary>
        /// The equality operator for <see cref="SsoProviderDefinition"/>.
        /// </summary>
        /// <param name="a">First instance.</param>
        /// <param name="b">Second instance.</param>
        /// <returns>A value indicating whether or not the two instances equal each other.</returns>
        public static bool operator ==( SsoProviderDefinition a, SsoProviderDefinition b )
        {
            // ReferenceEquals is used rather than == because == here would call this operator
            // again and never return. Two nulls count as equal.
            if( Object.ReferenceEquals( a, null ) && Object.ReferenceEquals( b, null ) )
                return true;

            if( Object.ReferenceEquals( a, null ) || Object.ReferenceEquals( b, null ) )
                return false;

            // Neither side is null at this point, so Equals can be called on a.
            return a.Equals( b );
        }

        /// <summary>
        /// The inequality operator for <see cref="SsoProviderDefinition"/>.
        /// </summary>
        /// <param name="a">First instance.</param>
        /// <param name="b">Second instance.</param>
        /// <returns>A value indicating whether or not the two instances do not equal each other.</returns>
        public static bool operator !=( SsoProviderDefinition a, SsoProviderDefinition b )
        {
            // Defined through == so the null handling matches exactly.
            return !( a == b );
        }
        #endregion
    }
}

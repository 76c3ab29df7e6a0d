using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.SsoApi
{
   /// <summary>
   /// Base for users and groups; equality is defined by provider and identifier only, so name and
   /// description are ignored.
   /// </summary>
   public abstract class SsoMember
	{
		#region Public accessors

		public SsoProviderDefinition Provider { get; private set; }

		/// <summary>
		/// Gets the name of the member. This information is usually
		/// provided in the ObjectInfo dimension and shown to the user in UI.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the description of the member. This information is usually
		/// provided in the ObjectInfo dimension and shown to the user in UI.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Gets a unique identifier of the member. The identifier is
		/// used to identify the member in the external authentication
		/// system (SSO) as well and is used to query further information
		/// about the member from the external authentication system
		/// (SSO).
		/// </summary>
		public string Identifier { get; private set; }

		/// <summary>
		/// Gets the type of the member. The type of the member must
		/// match the member type of the provider, otherwise the SSO
		/// API throws an exception.
		/// </summary>
		public SsoMemberType MemberType { get; private set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Sets the information about the user.
		/// </summary>
		/// <param name="type">The type of the member.</param>
		/// <param name="provider">The provider that created the member.</param>
        /// <param name="name">The name of the user.</param>
		/// <param name="description">A short description of the user.</param>
		/// <param name="identifier">The unique identifier of the user.</param>
        protected SsoMember(SsoMemberType type, SsoProviderDefinition provider, string name, string description, string identifier)
        {
            ArgumentValidator.IsNotNull("provider", provider);
            MemberType = type;
            Name = name;
            Description = description;
            // Identifier is not checked for null, but GetHashCode below will throw if it is null.
            Identifier = identifier;
            Provider = provider;
        }

		#endregion

		#region Overrides

        /// <summary>
		/// Compares two instances of <see cref="SsoMember" />.
		/// </summary>
		/// <remarks>
		/// Compares the related provider and identifier.
		/// </remarks>
		/// <param name="a">The first instance.</param>
		/// <param name="b">The second instance.</param>
		/// <returns>True if the instances are equal, false otherwise.</returns>
		public static bool operator ==(SsoMember a, SsoMember b)
        {
			// Handles early breakout cases

			if (ReferenceEquals(a, b))
			{
				return true;
			}
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			// Top-down comparison

			bool result = 
				(a.Provider == b.Provider) && (a.Identifier == b.Identifier);

			return result;
		}

		/// <summary>
		/// Compares two instances of <see cref="SsoMember" />.
		/// </summary>
		/// <remarks>
		/// Compares the related provider and identifier.
		/// </remarks>
		/// <param name="a">The first instance.</param>
		/// <param name="b">The second instance.</param>
		/// <returns>True if the instances are different, false otherwise.</returns>
		public static bool operator !=(SsoMember a, SsoMember b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1} - {2})", Name, MemberType, Identifier);
		}

        public override int GetHashCode()
		{
            // Hashes only the identifier, consistent with equality: equal members share the
            // identifier and thus the hash.
            return Identifier.GetHashCode();
        }

		public override bool Equals(object obj)
		{
			// A non-member or null obj becomes null, and comparison with a non-null this returns
			// false.
			return this == obj as SsoMember;
		}

		#endregion
	}
}

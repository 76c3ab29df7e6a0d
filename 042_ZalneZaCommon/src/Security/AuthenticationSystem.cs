/*
 * Describes one authentication system by its id, its name and whether it supports the current
 * user; identity is decided by Id alone. Id, Name and SupportsCurrentUser are serialized as data
 * members. DisplayName and Description are looked up in the resource strings, each time they are
 * read, by a key built from Name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Utils.Converters;

namespace ZalneZa.Common.Security
{
	[DataContract]
	[TypeConverter(typeof(AuthenticationSystemTypeConverter))]
	public sealed class AuthenticationSystem
	{
		public AuthenticationSystem(string id, string name, bool supportsCurrentUser)
		{
			// The string constructor parses id with Guid.Parse through ObjectId, so a malformed
			// string throws here.
			Id                  = new ObjectId(id);
			Name                = name;
			SupportsCurrentUser = supportsCurrentUser;
		}

		public AuthenticationSystem(ObjectId id, string name, bool supportsCurrentUser)
		{
			Id                  = id;
			Name                = name;
			SupportsCurrentUser = supportsCurrentUser;
		}

		[DataMember]
		public ObjectId Id { get; private set; }
		[DataMember]
		public string Name { get; private set; }

		/// <summary>
		/// Returns localized display name of current authentication system
		/// </summary>
		public string DisplayName
		{
			// For the Name "Ldap" the key is "Authentication_Ldap_Name"; ResourceManager.GetString
			// returns null when no such key exists.
			get { return Strings.ResourceManager.GetString(string.Format("Authentication_{0}_Name", Name)); }
		}

		/// <summary>
		/// Returns localized description of current authentication system
		/// </summary>
		public string Description
		{
			get { return Strings.ResourceManager.GetString(string.Format("Authentication_{0}_Description", Name)); }
		}

		[DataMember]
		public bool SupportsCurrentUser { get; private set; }

		public override bool Equals(object obj)
		{
			var otherSystem = obj as AuthenticationSystem;
			if (otherSystem == null)
			{
				return false;
			}

			// Two instances with the same Id are equal even if their names or flags differ;
			// ObjectId's == compares the Guid values.
			return Id == otherSystem.Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}

		public static bool operator ==(AuthenticationSystem a, AuthenticationSystem b)
		{
			if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
			{
				return true;
			}

			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return false;
			}

			return a.Equals(b);
		}

		public static bool operator !=(AuthenticationSystem a, AuthenticationSystem b)
		{
			return !(a == b);
		}
	}
}

using System;
using System.Collections.Generic;
using AlnoLix.SsoProvider;

namespace AlnoLix.LdapSsoProvider.Classes
{
	/// <summary>
	/// Two members are equal when type, provider, identifier, name and description all match. The
	/// strings are compared with the current culture and are case-sensitive. Two nulls are equal.
	/// </summary>
	internal class SsoMemberComparer<T> : IEqualityComparer<T>
		where T : SsoMember
	{

		#region IEqualityComparer<SsoMember> Members

		/// <summary>
		/// Indicates whether the two <see cref="SsoMember"/> objects are equal.
		/// </summary>
		/// <param name="x">First <see cref="SsoMember"/> to compare.</param>
		/// <param name="y">Second <see cref="SsoMember"/> to compare.</param>
		/// <returns><c>true</c> if the objects are equal, false otherwise</returns>

		public bool Equals(T x, T y)
		{
			if (x == null)
			{
				return (y == null);
			}
			if (y == null)
			{
				return false;
			}
			if (x.MemberType != y.MemberType)
			{
				return false;
			}
			if (x.ProviderType.CompareTo(y.ProviderType) != 0)
			{
				return false;
			}
			if (String.Compare(x.Identifier, y.Identifier) != 0)
			{
				return false;
			}
			if (String.Compare(x.Name, y.Name) != 0)
			{
				return false;
			}
			if (String.Compare(x.Description, y.Description) != 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns a hash code for the specified <see cref="SsoMember"/>.
		/// </summary>
		/// <param name="obj"><see cref="SsoMember"/> for which a hash code is to be returned.</param>
		/// <returns>A hash code for the specified <see cref="SsoMember"/>.</returns>
		public int GetHashCode(T obj)
		{
			int result = base.GetHashCode();
			if (obj != null)
			{
				// The hash is the unchecked sum of the field hashes, so overflow wraps. A null
				// string adds 0, which matches Equals treating two null strings as equal.
				result += obj.MemberType.GetHashCode();
				result += obj.ProviderType.GetHashCode();
				result += (obj.Identifier != null ? obj.Identifier.GetHashCode() : 0);
				result += (obj.Name != null ? obj.Name.GetHashCode() : 0);
				result += (obj.Description != null ? obj.Description.GetHashCode() : 0);
			}
			return result;
		} 

		#endregion
	}
}

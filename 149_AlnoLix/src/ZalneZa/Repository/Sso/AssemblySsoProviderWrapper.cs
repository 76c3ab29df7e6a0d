using System;
using AlnoLix.SsoProvider;
using System.Reflection;
using System.Globalization;

namespace ZalneZa.Repository.Sso
{
	/// <summary>
	/// Every call goes through reflection, so the loaded provider only has to match these members
	/// by name and parameter list, not by compiled type.
	/// </summary>
	public class AssemblySsoProviderWrapper : ISsoProvider, ISsoProviderBase
	{
		private object m_object;
		private PropertyInfo m_propInfo;

		public AssemblySsoProviderWrapper(object obj)
		{
			// The provider is the value of the object's "ISsoProvider" property, not the object
			// itself. If that property is missing, this line throws.
			m_object = obj.GetType().GetProperty("ISsoProvider").GetValue(obj, null);
			m_propInfo = obj.GetType().GetProperty("ISsoProvider");
		}

		/// <summary>
		/// Determines whether member is valid for this data source.
		/// </summary>
		/// <param name="Member">Typed SsoMember.</param>
		/// <returns>Returns valid or invalid member.</returns>
		public bool IsValid(SsoMember Member)
		{
			// Methods are looked up by name on the property's declared type on every call. An
			// overloaded name there would make GetMethod throw AmbiguousMatchException.
			MethodInfo isValid = m_propInfo.PropertyType.GetMethod("IsValid");
			return (bool)isValid.Invoke(m_object, new object[] { Member });
		}

		/// <summary>
		/// Gets current user.
		/// </summary>
		public SsoUser GetCurrentUser(out string ProviderTicket)
		{
			MethodInfo getCurrentUser = m_propInfo.PropertyType.GetMethod("GetCurrentUser");
			object[] args = new object[] { string.Empty };
			SsoUser user = (SsoUser)getCurrentUser.Invoke(m_object, args);
			ProviderTicket = (string)args[0];
			return user;
		}

		/// <summary>
		/// Gets user groups.
		/// </summary>
		/// <param name="User">Making query for this user.</param>
		/// <param name="RegisteredGroups">All registered groups.</param>
		/// <returns>Returns array of user groups.</returns>
		public SsoGroup[] GetUserGroups(SsoUser User, SsoGroup[] RegisteredGroups)
		{
			MethodInfo getUserGroups = m_propInfo.PropertyType.GetMethod("GetUserGroups");
			return (SsoGroup[])getUserGroups.Invoke(m_object, new object[] { User, RegisteredGroups });
		}

		/// <summary>
		/// Gets group members.
		/// </summary>
		/// <param name="Group">Query for this group.</param>
		/// <param name="RegisteredUsers">All registered users.</param>
		/// <returns>Returns array of group members.</returns>
		public SsoUser[] GetGroupUsers(SsoGroup Group, SsoUser[] RegisteredUsers)
		{
			MethodInfo getGroupUsers = m_propInfo.PropertyType.GetMethod("GetGroupUsers");
			return (SsoUser[])getGroupUsers.Invoke(m_object, new object[] { Group, RegisteredUsers });
		}

		/// <summary>
		/// Returns string to be written in Additional parameters textbox when creating a new SSO compatible provider. 
		/// </summary>
		public string AdditionalParameterDefinition()
		{
			// Base members are looked up through the ISsoProviderBase interface of the declared
			// type. If that type does not implement the interface, GetInterface returns null and
			// this line throws.
			MethodInfo m_AdditionalParameterDefinition = m_propInfo.PropertyType.GetInterface("ISsoProviderBase").GetMethod("AdditionalParameterDefinition");
			return (string)m_AdditionalParameterDefinition.Invoke(m_object, new object[] { });
		}

		/// <summary>
		/// Init
		/// </summary>
		/// <param name="Parameters">Parameters string written in Parameters field when creating a new SSO compatible provider.</param>
		public bool Init(string Parameters, string UserName, string Password, string[] AdditionalParameters)
		{
			MethodInfo init = m_propInfo.PropertyType.GetInterface("ISsoProviderBase").GetMethod("Init");
			// With ExactBinding, the argument types must match Init's parameters exactly. An empty
			// culture name gives the invariant culture.
			return (bool)init.Invoke
				(m_object, BindingFlags.ExactBinding, null, new object[] { Parameters, UserName, Password, AdditionalParameters }, new CultureInfo(string.Empty));
		}

		/// <summary>
		/// Returns the GUID typed provider
		/// </summary>
		public Guid ProviderType
		{
			get
			{
				// Unlike the methods, this uses the runtime type of the provider instance and
				// takes the first member named "ProviderType". It throws if that member is not a
				// property.
				return (Guid)((PropertyInfo)m_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderType")[0]).GetValue(m_object, null);
			}
		}

		/// <summary>
		/// Returns the GUID typed provider user
		/// </summary>
		public Guid ProviderUserType
		{
			get
			{
				return (Guid)((PropertyInfo)m_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderUserType")[0]).GetValue(m_object, null);
			}
		}

		/// <summary>
		/// Returns the GUID typed provider group
		/// </summary>
		public Guid ProviderGroupType
		{
			get
			{
				return (Guid)((PropertyInfo)m_object.GetType().GetInterface("ISsoProviderBase").GetMember("ProviderGroupType")[0]).GetValue(m_object, null);
			}
		}
		
		/// <summary>
		/// Close
		/// </summary>
		public void Close()
		{
		}

	}
}

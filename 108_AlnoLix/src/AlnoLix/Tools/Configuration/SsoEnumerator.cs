using System;
using System.Collections.Generic;
using System.Reflection;

namespace AlnoLix.Tools.Configuration
{
	/// <summary>Enumerates the single sign-on providers through the optional SSO authentication assembly.</summary>
	internal class SsoEnumerator
	{
		#region Private Attributes

		/// <summary>The SSO authentication type, if available</summary>
		private Type _sso;
		/// <summary>The property that lists the SSO providers</summary>
		private PropertyInfo _property;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SsoEnumerator"/> class and looks up the SSO authentication type.
		/// </summary>
		public SsoEnumerator()
		{
			try
			{
				// The SSO assembly is loaded with this assembly's own identity and only the name
				// changed, so version and key must match.
				AssemblyName ssoAssemblyName = GetType().Assembly.GetName().Clone() as AssemblyName;
				ssoAssemblyName.Name = "AlnoLix.SSOAuthentication";
				Assembly ssoAssembly = Assembly.Load(ssoAssemblyName);
				if (ssoAssembly != null)
				{
					_sso = ssoAssembly.GetType("AlnoLix.SSO.SSOAuthentication");
					if (_sso != null)
					{
						_property = _sso.GetProperty("SsoProviders");
					}
				}
			}
			catch
			{
				// the SSO assembly is optional
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the SSO providers for a repository registration.
		/// </summary>
		/// <param name="registration">The repository registration.</param>
		/// <returns>The provider identifiers, or null if they are not available.</returns>
		public IEnumerable<Guid> GetProviders(IRepositoryRegistration registration)
		{
			// This returns null rather than an empty set when the SSO assembly or its property is
			// not available, and callers must tell the two apart.
			if (_sso == null || _property == null)
			{
				return null;
			}
			try
			{
				// The SSO type needs a constructor that takes the registration. Any failure in it
				// yields null.
				object ssoInstance = Activator.CreateInstance(_sso, new object[] { registration });
				if (ssoInstance != null)
				{
					return _property.GetValue(ssoInstance, null) as IEnumerable<Guid>;
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		#endregion
	}
}

using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.SsoApi
{
	/// <summary>
	/// SSO provider definitions.
	/// </summary>
	public static class SsoProviderDefinitions
	{
		/// <summary>
		/// List of SSO providers.
		/// </summary>
		private static List<SsoProviderDefinition> _providers;

		/// <summary>
		/// Basic authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition Basic;

		/// <summary>
		/// Windows system.
		/// </summary>
		public static readonly SsoProviderDefinition Windows;

		/// <summary>
		/// Ldap authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition Ldap;

		/// <summary>
		/// OA Framework authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition OaFramework;

		/// <summary>
		/// BPA authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition DorverenBpa;

		/// <summary>
		/// IFS authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition DorverenFs;

		/// <summary>
		/// SOP authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition DorverenSop;

		/// <summary>
		/// ISS authentication system.
		/// </summary>
		public static readonly SsoProviderDefinition DorverenSs;

		/// <summary>
		/// Initializes static fields of the class.
		/// </summary>
		static SsoProviderDefinitions()
		{
			// The two strings for each source are fixed identifiers. Changing one breaks the match
			// with anything already stored under the old value.
			Basic = new SsoProviderDefinition(
				AuthenticationSystems.Basic,
				"57E2F1AA-9E96-46B4-9E11-C437711F1A98",
				"CBDF3849-24F6-4162-A1CF-40820E174BFA",
				null);

			Windows = new SsoProviderDefinition(
				AuthenticationSystems.Windows,
				"7DDFB027-6931-4CDF-BF87-AE5602C65B57",
				"C0248421-1639-405E-A576-314B151BABFD",
				"Windows");

			Ldap = new SsoProviderDefinition(
				AuthenticationSystems.Ldap,
				"101EBA56-1D62-439E-9F17-7057249F91C1",
				"C2B0BFCE-61F2-44E4-8ACD-61BB1090AD60",
				"LDAP");

			OaFramework = new SsoProviderDefinition(
				AuthenticationSystems.OaFramework,
				"8DEAB7C5-1559-4883-B19C-8CFC16C48B7A",
				"63F45C9F-09D0-40c3-83E0-3A0F8F0E4667",
				"OA Framework");

			DorverenBpa = new SsoProviderDefinition(
				AuthenticationSystems.DorverenBpa,
				"63041CAF-F9A1-43d7-B443-2EA77C55BE36",
				"9135491A-C823-4e54-AE59-39DD85EA247F",
				"BPA");

			DorverenFs = new SsoProviderDefinition(
				AuthenticationSystems.DorverenFs,
				"0FA792E3-E58C-49C9-90A2-CA052C5CFB8D",
				"7832F555-6C37-4200-801A-1974FF7635E6",
				"IFS");

			DorverenSop = new SsoProviderDefinition(
				AuthenticationSystems.DorverenSop,
				"99C9E160-E9CF-4E7A-B46D-A07DAD9EE4DE",
				"7EB434A7-16B1-4152-8D40-C637FBDF7442",
				"SOP");

			DorverenSs = new SsoProviderDefinition(
				AuthenticationSystems.DorverenSs,
				"52D2BE5F-8967-427C-9137-0CD5BDFCAA7E",
				"A363B18A-0E5A-42B7-83A5-02704FD5C04F",
				"ISS");

			// The list is built only after every field is assigned, so it never holds a null
			// entry.
			_providers = new List<SsoProviderDefinition>();

			// The order of these adds is the order All yields. If two definitions share a Type.Id,
			// Get returns the earlier one.
			_providers.Add(Basic);
			_providers.Add(Windows);
			_providers.Add(Ldap);
			_providers.Add(OaFramework);
			_providers.Add(DorverenBpa);
			_providers.Add(DorverenFs);
			_providers.Add(DorverenSop);
			_providers.Add(DorverenSs);
		}

		/// <summary>
		/// List of all supported SSO providers.
		/// </summary>
		public static IEnumerable<SsoProviderDefinition> All { get { return _providers; } }

		/// <summary>
		/// Gets an SSO provider by an 
		/// authentication system id.
		/// </summary>
		/// <param name="id">Authentication system id.</param>
		/// <returns>SSO provider.</returns>
		public static SsoProviderDefinition Get(ObjectId id)
		{
			// A null id returns null rather than being compared inside the lookup.
			if (id == null)
				return null;

			// Returns null when no source has this id.
			return _providers.FirstOrDefault(p => p.Type.Id == id);
		}

		/// <summary>
		/// Gets an SSO provider by an
		/// authentication system.
		/// </summary>
		/// <param name="type">Authentication system.</param>
		/// <returns>SSO provider.</returns>
		public static SsoProviderDefinition Get(AuthenticationSystem type)
		{
			// A null type returns null instead of throwing on type.Id.
			if (type == null)
				return null;

			// Matches by Id, not by instance, so a separately created AuthenticationSystem with
			// the same Id still finds its definition.
			return _providers.FirstOrDefault(p => p.Type.Id == type.Id);
		}
	}
}

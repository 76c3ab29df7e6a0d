/*
 * Defines the known authentication systems as static fields, builds them once in the static
 * constructor and keeps them in a list for enumeration and for lookup by id or by name. Each Name
 * comes from nameof on its field, so it matches both the field and the constant of the same name
 * in the nested Name class. Both lookups return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Security
{
	public static class AuthenticationSystems
	{
		private static readonly List<AuthenticationSystem> Systems;

		#region Systems

		public static readonly AuthenticationSystem Basic;
		public static readonly AuthenticationSystem Windows;
		public static readonly AuthenticationSystem Ldap;
		public static readonly AuthenticationSystem OaFramework;
		public static readonly AuthenticationSystem DorverenFs;
		public static readonly AuthenticationSystem DorverenBpa;
		public static readonly AuthenticationSystem DorverenSop;
		public static readonly AuthenticationSystem DorverenSs;

		#endregion

		public static class Name
		{
			public const string Basic       = "Basic";
			public const string Windows     = "Windows";
			public const string Ldap        = "Ldap";
			public const string OaFramework = "OaFramework";
			public const string DorverenFs     = "DorverenFs";
			public const string DorverenBpa    = "DorverenBpa";
			public const string DorverenSop    = "DorverenSop";
			public const string DorverenSs     = "DorverenSs";
		}

		static AuthenticationSystems()
		{
			// Basic uses ObjectId.Empty as its id, so Get(ObjectId.Empty) returns Basic.
			Basic       = new AuthenticationSystem(ObjectId.Empty, nameof(Basic), false);
			Windows     = new AuthenticationSystem("7F59033D-A4BD-4D98-9493-0886580FFE3D", nameof(Windows), true);
			Ldap        = new AuthenticationSystem("56CB3A60-9062-411e-BF84-CEEE8E663997", nameof(Ldap), false);
			OaFramework = new AuthenticationSystem("E2A3B117-E566-4fa8-B945-A49415D17E33", nameof(OaFramework), false);
			DorverenFs     = new AuthenticationSystem("43A11889-6723-4AFB-A448-CF65668D98DA", nameof(DorverenFs), true);
			DorverenBpa    = new AuthenticationSystem("4E2CDC96-3BD0-4825-ADC1-98995D2E95E3", nameof(DorverenBpa), false);
			DorverenSop    = new AuthenticationSystem("0FF69F35-C534-4277-9EF1-45568DF8E6E3", nameof(DorverenSop), false);
			DorverenSs     = new AuthenticationSystem("E1661F0A-5F89-4186-BCF3-548C6D49AD81", nameof(DorverenSs), true);

			// The list is filled only after every field is set, and the order of the Add calls is
			// the order that All enumerates and that FirstOrDefault scans.
			Systems = new List<AuthenticationSystem>();
			Systems.Add(Basic);
			Systems.Add(Windows);
			Systems.Add(Ldap);
			Systems.Add(OaFramework);
			Systems.Add(DorverenFs);
			Systems.Add(DorverenBpa);
			Systems.Add(DorverenSop);
			Systems.Add(DorverenSs);
		}

		public static IEnumerable<AuthenticationSystem> All
		{
			get { return Systems; }
		}

		public static AuthenticationSystem Get(ObjectId id)
		{
			ArgumentValidator.IsNotNull(nameof(id), id);

			// An id that matches no system yields null; matching compares Guid values through
			// ObjectId's ==.
			return Systems.FirstOrDefault(s => s.Id == id);
		}

		public static AuthenticationSystem Get(string name)
		{
			ArgumentValidator.IsNotNullOrEmpty(nameof(name), name);

			// Matching ignores case under the invariant culture, so "ldap" finds Ldap.
			return Systems.FirstOrDefault(s =>
				String.Equals(s.Name, name, StringComparison.InvariantCultureIgnoreCase));
		}
	}
}

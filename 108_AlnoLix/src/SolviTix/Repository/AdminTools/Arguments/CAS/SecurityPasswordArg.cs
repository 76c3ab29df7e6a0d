/*
 * Declares the security password argument, a PasswordArgument reachable as securitypassword.
 * Unlike the database password arguments it does not override Password, so the value comes back
 * exactly as the base class gives it.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
	internal class SecurityPasswordArg : PasswordArgument
	{
		public new static readonly ArgId ID = ArgId.Create("security-password");

		private static readonly string[] LongNamesList = new[]
                                                             {
                                                                 "securitypassword"
                                                             };

		protected override IEnumerable<string> LongNames
		{
			get { return LongNamesList; }
		}
	}
}

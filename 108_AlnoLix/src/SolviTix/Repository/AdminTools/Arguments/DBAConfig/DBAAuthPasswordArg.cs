/*
 * Declares the password argument for DBA authentication, named dbaauthpassword. Its value is
 * handed out in escaped form for use in a connection string.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using SolviTix.Repository.AdminTools.Common;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBAAuthPasswordArg : PasswordArgument
    {
        public new static readonly ArgId ID = ArgId.Create("dba-auth-password");

		private static readonly string[] longNames = new[]
		                                             {
		                                                 "dbaauthpassword"
		                                             };

		protected override IEnumerable<string> LongNames
		{
			get { return longNames; }
		}

		/// <summary>
		/// Wraps the base value in ConnectionStringEscaper.Escape, so every reader of Password gets
		/// the escaped text rather than what was typed.
		/// </summary>
		public override string Password
		{
			get { return ConnectionStringEscaper.Escape(base.Password); }
		}
	}
}

/*
 * Declares the database password argument, reachable by three long names or the short name p. Its
 * value is returned escaped for use in a connection string.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using SolviTix.Repository.AdminTools.Common;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
	internal class DBPasswordArg : PasswordArgument
	{
		public DBPasswordArg()
		{}

		/// <summary>
		/// Lets code in this assembly build the argument from an existing RawArgument instead of
		/// the parameterless constructor.
		/// </summary>
		internal DBPasswordArg (RawArgument rawArg)
			: base(rawArg)
		{}

		public new static readonly ArgId ID = ArgId.Create("db-password");

		protected override IEnumerable<string> LongNames
		{
			get { return longNames; }
		}

        protected override IEnumerable<string> ShortNames
        {
            get { return shortNames; }
        }

		/// <summary>
		/// Returns ConnectionStringEscaper.Escape applied to the base password, so all readers of
		/// Password get the escaped form. The raw text is only reachable through the base class.
		/// </summary>
		public override string Password
		{
			get { return ConnectionStringEscaper.Escape(base.Password); }
		}

		public override string HelpDescription
		{
			get { return "Password for the database server account."; }
		}

		private static readonly string[] longNames = new[] {
		                                                   	"dbpassword", 
                                                            "db-pwd",
                                                            "dbpwd",
                                                           };

        private static readonly string[] shortNames = new[]
                                                          {
                                                              "p",
                                                          };
	}
}

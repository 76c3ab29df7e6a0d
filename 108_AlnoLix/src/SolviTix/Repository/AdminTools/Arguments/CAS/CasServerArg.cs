/*
 * Defines the command-line argument for the CAS server name. It is accepted under the long name
 * casserver and checked by the shared server-name validator.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
	/// <summary>
	/// CAS server argument
	/// </summary>
	internal class CasServerArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("cas-server");

		private static readonly string[] LongNamesList = new[]
			{
				"casserver"
			};

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// Whether a value is valid is decided entirely by
        /// ArgumentValueValidator.IsServerNameValid.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }
    }
}

/*
 * Declares the integer command-line argument for the BIS LDAP port, found under the long name
 * "bisldapport" and accepted only when ArgumentValueValidator.IsServerPortValid approves the text.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisLdapPortArg : IntegerArgument
    {
        #region public

        /// <summary>
        /// Id by which jobs name this argument when they request the port.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("bis-ldap-port");

        #endregion
        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerPortValid(value);
        }

        #endregion

        #region private

        private static readonly string[] LongNamesList = new[] {
            "bisldapport"
        };

        #endregion
    }
}

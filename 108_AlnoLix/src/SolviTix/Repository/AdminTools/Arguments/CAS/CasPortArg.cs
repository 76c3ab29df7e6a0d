/*
 * Declares the integer argument "cas-port", written "casport", whose value is accepted only when
 * ArgumentValueValidator.IsServerPortValid approves it.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    internal class CasPortArg : IntegerArgument
    {
        public static readonly ArgId ID = ArgId.Create("cas-port");
        private static readonly string[] LongNamesList = new[] { "casport" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// The shared validator makes the whole decision, and no further range check is added here.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerPortValid(value);
        }
    }
}

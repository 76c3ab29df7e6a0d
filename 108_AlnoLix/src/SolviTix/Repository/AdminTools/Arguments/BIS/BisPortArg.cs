/*
 * Declares the integer argument with id bis-port, accepted under the long name bisport.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisPortArg : IntegerArgument
    {
        public static readonly ArgId ID = ArgId.Create("bis-port");

        private static readonly string[] LongNamesList = new string[] { "bisport" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// Besides the integer handling inherited from IntegerArgument, the value must also pass
        /// the shared server-port check.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerPortValid(value);
        }
    }
}

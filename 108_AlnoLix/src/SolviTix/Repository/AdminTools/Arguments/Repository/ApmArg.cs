/*
 * Declares the argument with id apm, whose only long name is opm. It refuses null and empty
 * values.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class ApmArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("apm");

        private static readonly string[] longNames = new[] { "opm" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "Alea Permission Management (Olap Permission Management)"; }
        }

        /// <summary>
        /// Whitespace-only values pass this check, because only null and empty are tested.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

    }
}

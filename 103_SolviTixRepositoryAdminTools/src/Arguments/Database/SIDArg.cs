/*
 * Declares the argument with ID "SID", whose only long name is "sid" and which rejects blank
 * values.
 */
using System.Collections.Generic;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class SIDArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("SID");
        private static readonly string[] longNames = {"sid"};

        public override ArgId Id
        {
            get { return ID; }
        }

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Only null, empty or whitespace-only text fails; padded text like " x " passes.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}

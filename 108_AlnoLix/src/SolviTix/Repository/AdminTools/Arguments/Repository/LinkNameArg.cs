/*
 * Declares the "link-name" argument, written "linkname", which names a dependency link in help
 * text and accepts any value that is not null or empty.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class LinkNameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("link-name");
        private static readonly string[] longNames = new[] { "linkname" };

        protected override IEnumerable<string> LongNames {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "Name of the dependency link"; }
        }

        /// <summary>
        /// Only null and "" fail, so a value made only of spaces still passes.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !String.IsNullOrEmpty(value);
        }
    }
}

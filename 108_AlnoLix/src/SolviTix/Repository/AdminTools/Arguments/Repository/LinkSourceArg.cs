/*
 * Declares the "link-source" argument, written "linksource", which holds the link's source folder
 * and is valid only when ArgumentValueValidator.IsDirExist accepts it.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class LinkSourceArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("link-source");
        private static readonly string[] longNames = new[] { "linksource" };

        protected override IEnumerable<string> LongNames {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "Source folder of the link."; }
        }

        /// <summary>
        /// Validity depends on the file system when the value is checked, not only on the text
        /// itself.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsDirExist(value);
        }

    }
}

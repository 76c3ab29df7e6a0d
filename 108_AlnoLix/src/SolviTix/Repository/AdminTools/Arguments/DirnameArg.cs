/*
 * Declares the directory argument, named directory or dir. Its value is checked with
 * ArgumentValueValidator.IsFilename, the same check FilenameArg uses.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments
{
    internal class DirnameArg : Argument
    {
        public new static readonly ArgId ID = ArgId.Create("Dirname");

        private static readonly string[] LongNamesList = new[]
                                                             {
                                                                 "directory", "dir"
                                                             };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// Validation goes through the file-name validator rather than a separate directory test.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsFilename(v);
        }
    }
}

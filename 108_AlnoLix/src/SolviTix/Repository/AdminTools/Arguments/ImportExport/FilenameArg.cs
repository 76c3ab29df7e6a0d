/*
 * Declares the file name argument, named file and validated by ArgumentValueValidator.IsFilename.
 * ProviderFileArg derives from it and replaces both the names and the check.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
    internal class FilenameArg : Argument
    {
        public new static readonly ArgId ID = ArgId.Create("filename");

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsFilename(v);
        }

        /// <summary>
        /// With no access modifier this array is private, so ProviderFileArg declares its own
        /// longNames instead of reusing it.
        /// </summary>
        static readonly string[] longNames = new []
                                               {
                                                   "file"
                                               };
    }
}

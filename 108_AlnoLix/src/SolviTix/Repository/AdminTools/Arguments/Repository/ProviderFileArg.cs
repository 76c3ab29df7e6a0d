/*
 * Declares the provider-file argument, a FilenameArg named providerfile whose value must name an
 * existing file.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class ProviderFileArg : FilenameArg
    {
        /// <summary>
        /// Hides FilenameArg.ID, so ProviderFileArg.ID must be used to refer to this argument.
        /// </summary>
        public new static readonly ArgId ID = ArgId.Create("provider-file");

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "Provides location of the provider binary file"; }
        }

        /// <summary>
        /// Replaces the inherited IsFilename check with IsFileExist and does not call base, so
        /// FilenameArg's rule no longer applies here.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsFileExist(v);
        }

        static readonly string[] longNames = new[]
                                               {
                                                   "providerfile"
                                               };
    }
}

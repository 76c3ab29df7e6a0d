/*
 * Declares the "repository-password" argument as a PasswordArgument with four accepted long
 * spellings, taking validation and help text from the base class.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class RepositoryPasswordArg : PasswordArgument
    {
        public static readonly ArgId ID = ArgId.Create("repository-password");
        private static readonly string[] longNames = new string[] { "repository-pwd", "repo-password", "repo-pwd", "repopwd" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }
    }
}

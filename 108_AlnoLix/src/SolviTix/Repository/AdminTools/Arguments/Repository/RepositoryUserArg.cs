/*
 * Declares the repository user argument, accepted under four long names in hyphenated and
 * run-together forms. Its value is validated by ArgumentValueValidator.IsUserNameValid.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class RepositoryUserArg : Argument
    {
        public new static readonly ArgId ID = ArgId.Create("repository-user");

        /// <summary>
        /// Both the hyphenated and the run-together spellings are listed explicitly. Whether name
        /// matching ignores case is left to the base Argument class.
        /// </summary>
        private static readonly string[] LongNamesList = new[] 
                                                    {
                                                        "repo-user",
                                                        "RepoUser",
                                                        "repository-username",
                                                        "RepositoryUsername",
                                                    };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList;}
        }

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }
    }
}

/*
 * Declares three arguments describing a content connection: a URL, a repository name and a project
 * name. Each pairs an ArgId with a single long name and overrides the value check. The URL must
 * pass the shared URI validator, and both names only need non-blank text.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
    internal class ContentConnectionUrlArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("content-connection-url");

        private static readonly string[] LongNamesList = {"ContentConnectionUrl"};
        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        protected override bool IsValueValid(string v)
        {
            bool rv = ArgumentValueValidator.IsUriValid(v);
            return rv;
        }
    }

    internal class ContentConnectionRepositoryNameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("content-connection-repository-name");

		private static readonly string[] LongNamesList = { "ContentConnectionRepositoryName" };
        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        protected override bool IsValueValid(string v)
        {
            // Null, empty and whitespace-only values such as "   " are all rejected; any text with
            // one visible character passes.
            return !string.IsNullOrWhiteSpace(v);
        }      
    }

    internal class ContentConnectionProjectNameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("content-connection-project-name");

		private static readonly string[] LongNamesList = { "ContentConnectionProjectName" };
        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        protected override bool IsValueValid(string v)
        {
            // Same rule as the repository name, so "  x " is accepted while null, empty or blank
            // text is refused.
            return !string.IsNullOrWhiteSpace(v);
        }      
    }
}

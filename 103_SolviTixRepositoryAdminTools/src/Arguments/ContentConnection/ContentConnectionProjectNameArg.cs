/*
 * Declares the content-connection-project-name argument with the long name
 * ContentConnectionProjectName, accepting any project name that is not blank.
 */
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
    class ContentConnectionProjectNameArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("content-connection-project-name");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Rejects null, empty and whitespace-only values, so "  " fails.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return !string.IsNullOrWhiteSpace(v);
        }

        private static readonly string[] LongNamesList =
            new string[] { "ContentConnectionProjectName" };
    }
}

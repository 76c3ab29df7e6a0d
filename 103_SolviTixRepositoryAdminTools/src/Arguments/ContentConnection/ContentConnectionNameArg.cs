/*
 * Declares the content-connection-name argument with the long name ContentConnectionName,
 * accepting any name that is not blank.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
    class ContentConnectionNameArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("content-connection-name");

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
            new string[] { "ContentConnectionName" };
    }
}

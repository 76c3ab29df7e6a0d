/*
 * Declares the content-connection-description argument with the long name
 * ContentConnectionDescription; it adds no value check of its own, so only the base Argument rules
 * apply to the description text.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
    class ContentConnectionDescriptionArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("content-connection-description");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        private static readonly string[] LongNamesList =
            new string[] { "ContentConnectionDescription" };
    }
}

/*
 * Declares the content-connection-url argument with the long name ContentConnectionUrl, accepting
 * a value only when it passes the URI check.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
    class ContentConnectionUrlArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("content-connection-url");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Delegates entirely to ArgumentValueValidator.IsUriValid, so its rules decide which
        /// addresses pass.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            bool valid = ArgumentValueValidator.IsUriValid(v);
            return valid;
        }

        private static readonly string[] LongNamesList =
            new string[] { "ContentConnectionUrl" };
    }
}

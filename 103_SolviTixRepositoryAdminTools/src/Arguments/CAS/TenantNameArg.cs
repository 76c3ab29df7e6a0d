/*
 * Declares a tenant argument that rejects blank values; unlike its neighbours, its id is
 * TenantName and its long name is tenant-name.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    class TenantNameArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("TenantName");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Rejects null, empty and whitespace-only values.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        private static readonly string[] LongNamesList =
            new string[] { "tenant-name" };
    }
}

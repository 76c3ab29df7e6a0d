/*
 * Declares a boolean switch with the ID as-sys-dba, recognised under three long names.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class AsSysDbaArg : BooleanArgument
    {
        public new static readonly ArgId ID = ArgId.Create("as-sys-dba");
        /// <summary>
        /// Public, so the aliases are reachable from outside the class. The trailing comma adds no
        /// entry, so there are exactly three names.
        /// </summary>
        public static readonly string[] LongNamesList = new[] 
                                                     {
                                                         "assysdba",
                                                         "sysdba",
                                                         "sys-dba",
                                                     };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }
    }
}

/*
 * Boolean command-line argument asking for an Oracle connection with SYSDBA privilege.
 * OracleBuilder sets that privilege only when this argument is present and true.
 */
using System.Collections.Generic;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class AsSysDbaArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create( "as-sys-dba" );

        /// <summary>
        /// Alternate long names accepted for the option, shared publicly and returned by LongNames.
        /// </summary>
        public static readonly string[] LongNamesList = new [] { "assysdba" ,
                                                                 "sysdba" ,
                                                                 "sys-dba" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }
    }
}

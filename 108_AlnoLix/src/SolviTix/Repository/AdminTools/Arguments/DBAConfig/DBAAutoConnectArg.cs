/*
 * Defines a boolean command-line flag, "dbaautoconnect", together with its help text.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine;


namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBAAutoConnectArg : BooleanArgument
    {
        /// <summary>
        /// The ArgId string "dba-auto-connect" differs from the long name; jobs refer to this flag
        /// through the ID.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("dba-auto-connect");
        private static readonly string[] longNames = new[] 
        { 
            "dbaautoconnect"
        };

        protected override IEnumerable<string> LongNames { get { return longNames; } }
        
        public override string HelpDescription
        {
            get
            {
                return "Sets whether to connect alias automatically after user is logged in.";
            }
        }
    }
}

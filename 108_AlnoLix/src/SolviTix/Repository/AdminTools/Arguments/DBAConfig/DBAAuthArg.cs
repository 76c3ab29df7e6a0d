/*
 * Defines a single-selection list argument, "dbaauth", whose value is one member of
 * EDatabaseAuthenticationType.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine;
using AlnoLix.Tree;


namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBAAuthArg : ListArgument<EDatabaseAuthenticationType>
    {
        /// <summary>
        /// Single selection means the list holds at most one chosen item.
        /// </summary>
        public DBAAuthArg()
            : base(SelectionType.Single, null)
        { }

        public static readonly ArgId ID = ArgId.Create("dba-auth");
        private static readonly string[] longNames = new[] 
        { 
            "dbaauth"
        };

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// Reads FirstItem, the one selected authentication type.
        /// </summary>
        public EDatabaseAuthenticationType Type { get { return FirstItem; } }
    }
}

/*
 * Boolean argument for the data source's persist-security-info setting. Both connection string
 * builders copy it into PersistSecurityInfo only when it is present.
 */
using System.Collections.Generic;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class PersistSecInfoArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create( "persist-security-info" );

        /// <summary>
        /// Extra long names accepted for this option. The static array is shared by every instance
        /// and returned by LongNames.
        /// </summary>
        private static readonly string[] longNames = { "persistsecurityinfo" ,
                                                       "persist-si" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get
            {
                return "Whether the data source can persist sensitive authentication " +
                       "information such as a password.";
            }
        }
    }
}

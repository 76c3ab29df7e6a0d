/*
 * Boolean argument, identified as "use-existing", that allows the repository to be created inside
 * a database that already exists. It can be given under any of three alternate long names.
 */
using System.Collections.Generic;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    internal class CreateInExistingArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create( "use-existing" );

        /// <summary>
        /// Static and shared by every instance; LongNames hands back this same array.
        /// </summary>
        private static readonly string[] LongNamesList = { "useexisting" ,
                                                           "create-in-existing-db" ,
                                                           "createinexistingdb" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        public override string HelpDescription
        {
            get { return "Allows to create repository in existing database."; }
        }
    }
}

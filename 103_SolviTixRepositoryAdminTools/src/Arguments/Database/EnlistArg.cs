/*
 * Boolean argument for whether the pooler enlists the connection in the current transaction. Both
 * connection string builders apply it only when it is present.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class EnlistArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create( "enlist" );

        /// <summary>
        /// The default is the first entry of the inherited NoValues list.
        /// </summary>
        protected override string DefaultValue
        {
            get { return NoValues[0]; }
        }

        public override string HelpDescription
        {
            get
            {
                return "Whether the database server connection pooler automatically enlists " +
                        "the connection in the creation thread's current transaction context.";
            }
        }
    }
}

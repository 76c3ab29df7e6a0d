/*
 * Declares a yes/no argument controlling enlistment in the creation thread's transaction context.
 */
namespace ZalneZa.Common.Console.Arguments.Database {
    public class EnlistArg : BooleanArgument {
        public static readonly ArgId ID = ArgId.Create("enlist");

        /// <summary>
        /// The default is the first "no" spelling from the base, so enlistment is off unless
        /// requested.
        /// </summary>
        protected override string DefaultValue {
            get { return NoValues[0]; }
        }

        public override string HelpDescription {
            get { return @"Whether the database server connection pooler automatically enlists the connection in the creation thread's current transaction context"; }
        }
    }
}

using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that can be used to define the user of the database
    /// </summary>
    public class DbUserArg : Argument
    {
       
        public static readonly ArgId ID = ArgId.Create("db-user");

        public DbUserArg()
        {
        }

        /// <summary>
        /// Lets a caller build the argument directly from an already parsed raw argument.
        /// </summary>
        public DbUserArg(RawArgument rawArg) : base(rawArg)
        {
        }

        /// <summary>
        /// Defines the description of the <see cref="DbUserArg"/>
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "User ID to be used when connecting to database server";
            }
        }

        protected override bool IsValueValid(string value)
        {
            // User name format rules live in ArgumentValueValidator.
            return ArgumentValueValidator.IsUserNameValid(value);
        }
    }
}

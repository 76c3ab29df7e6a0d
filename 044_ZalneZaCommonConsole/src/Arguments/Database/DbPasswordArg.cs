using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that can be used to define the password of the database
    /// </summary>
    public class DbPasswordArg : PasswordArgument
    {
        public static readonly ArgId ID = ArgId.Create("db-password");

        public DbPasswordArg()
        {
        }

        /// <summary>
        /// Lets a caller build the argument directly from an already parsed raw argument.
        /// </summary>
        public DbPasswordArg(RawArgument rawArg) : base(rawArg)
        {
        }

        /// <summary>
        /// Defines the description of the <see cref="DbPasswordArg"/>
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Password for the database server account";
            }
        }
    }
}

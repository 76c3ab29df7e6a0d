/*
 * Declares the argument with id db-user, the user ID for the database connection. It is accepted
 * as dbuser or short name u, and its value must pass the shared user-name check.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class DBUserArg : ZalneZa.Common.CommandLine.Argument
    {
        public static readonly ArgId ID = ArgId.Create("db-user");

        private static readonly string[] longNames = { "dbuser" };

        private static readonly string[] shortNames = { "u" };

        public DBUserArg()
        {
        }

        /// <summary>
        /// Builds the argument from an already parsed raw argument by passing it to the base. Being
        /// internal, this constructor can only be called from within this assembly.
        /// </summary>
        internal DBUserArg(RawArgument rawArg)
            : base(rawArg)
        {
        }

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        protected override IEnumerable<string> ShortNames { get { return shortNames; } }

        public override string HelpDescription
        {
            get { return "User ID to be used when connecting to database server."; }
        }

        /// <summary>
        /// A value is accepted only when the shared user-name validator accepts it.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }
    }
}

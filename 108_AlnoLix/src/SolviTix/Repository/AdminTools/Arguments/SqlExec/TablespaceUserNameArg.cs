/*
 * Declares the argument with id tablespace-user, naming the owner of a created tablespace.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    internal class TablespaceUserNameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("tablespace-user");

        /// <summary>
        /// Three spellings are accepted, including the mixed-case TablespaceUserName; the id string
        /// itself is not among them.
        /// </summary>
        private static readonly string[] longNames = new[]
            {
                "TablespaceUserName",
                "ts-user",
                "tablespace-user-name",
            };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "Name of the user who 'owns' created tablespace."; }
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

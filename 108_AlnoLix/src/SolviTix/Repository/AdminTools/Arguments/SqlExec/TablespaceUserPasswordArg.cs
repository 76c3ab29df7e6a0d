/*
 * Defines a password argument for the tablespace owner, accepted under five long names, and
 * returns the password in escaped form.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Common;


namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    internal class TablespaceUserPasswordArg : PasswordArgument
    {
        public static readonly ArgId ID = ArgId.Create("tablespace-password");
        
        private static readonly string[] longNames = new[] { "TablespaceUserPassword", "ts-pwd", "tablespace-pwd", "tablespacepassword", "tablespace-user-password" };

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// Passes the raw password through ConnectionStringEscaper.Escape, so every caller of
        /// Password gets the escaped string for use inside a connection string.
        /// </summary>
        public override string Password
        {
            get { return ConnectionStringEscaper.Escape(base.Password); }
        }

        public override string HelpDescription
        {
            get
            {
                return "Password of user who 'owns' the tablespace.";
            }
        }
    }
}

/*
 * Declares a yes/no argument for Windows authentication that also answers to the
 * trusted_connection name and accepts "sspi" as a true value. Validation and IsTrue both extend
 * the base boolean checks with a case-insensitive "sspi" match. Help notes that it replaces the
 * user and password arguments and applies to MsSql and Postgres only.
 */
using System;
using System.Collections.Generic;


namespace ZalneZa.Common.Console.Arguments.Database
{
    using Help.Utils;
    using Help;


    public class IntegratedSecurityArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create("integrated-security");
        private static readonly string[] AltNames = { "trusted_connection" };
        private const string NameSspi = "sspi";

        protected override IEnumerable<string> LongNames {
            get { return AltNames; }
        }

        /// <summary>
        /// For example, "SSPI" fails the base check but matches NameSspi ignoring case, so IsTrue
        /// returns true.
        /// </summary>
        public override bool IsTrue 
        {
            get { return base.IsTrue || string.Equals(Value, NameSspi, StringComparison.InvariantCultureIgnoreCase); }
        }

        public override string HelpDescription {
            get
            {
                return
                    string.Format("Use Windows authentication to connect to the SQL Server"
                    );
            }
        }

        protected override bool IsValueValid(string value) {
            return base.IsValueValid(value) || string.Equals(value, NameSspi, StringComparison.InvariantCultureIgnoreCase);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc) {
            base.DoBuildHelp(argdoc);
            argdoc.Notes.Add(
                new TextUnit("replaces "), new Help.TextUnits.ArgUnit(DbUserArg.ID), new TextUnit(" and "), new Help.TextUnits.ArgUnit(DbPasswordArg.ID)
                );
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql, DbProviderArg.ProviderType.Postgres);
        }
    }
}

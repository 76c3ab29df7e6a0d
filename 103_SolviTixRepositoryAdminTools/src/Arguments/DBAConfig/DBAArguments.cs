/*
 * Groups the argument types for configuring a database alias: authentication user, password and
 * type, description, auto-connect flag, custom connection string and OLE DB provider. Only
 * DBAAuthUserArg adds a long name, and none of these types overrides value validation, so the base
 * classes decide what passes. Help text comes either from a HelpDescription override or, for the
 * provider, from example notes.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Repository.Metadata.Objects;
using System.Collections.Generic;
namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    /// <summary>
    /// Carries the user name for alias authentication; it is the only type here with a long name,
    /// dbaauthuser.
    /// </summary>
    class DBAAuthUserArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-auth-user");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return longNames;
            }
        }

        private static readonly string[] longNames = new string[] { "dbaauthuser" };
    }

    class DBADescriptionArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-description");

        public override string HelpDescription
        {
            get { return "Description for the database-alias"; }
        }
    }

    class DBAAutoConnectArg : BooleanArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-auto-connect");

        public override string HelpDescription
        {
            get { return "Sets whether to connect alias automatically after user is logged in."; }
        }
    }


    /// <summary>
    /// Parses its value into an EDatabaseAuthenticationType through ListArgument.
    /// </summary>
    class DBAAuthArg : ListArgument<EDatabaseAuthenticationType>
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-auth");

        /// <summary>
        /// Allows a single selection, with a comma as the separator.
        /// </summary>
        public DBAAuthArg() : base(SelectionType.Single, null, ",") { }

        /// <summary>
        /// Returns the first parsed item, which with single selection is the only one.
        /// </summary>
        public EDatabaseAuthenticationType Type
        {
            get { return FirstItem; }
        }

        /// <summary>
        /// The default is given as the enum member's name, so list parsing reads it back as
        /// Existingconnection.
        /// </summary>
        protected override string DefaultValue
        {
            get { return EDatabaseAuthenticationType.Existingconnection.ToString(); }
        }
    }

    class DBACustomConnStringArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-custom-connection-string");

        public override string HelpDescription
        {
            get { return "Connection-string for Custom driver of Relational provider."; }
        }
    }


    class DBAOleDbProviderArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-oledb-provider");


        /// <summary>
        /// Adds an "Example:" heading, then one indented line per provider, each formatted as the
        /// argument id, an equals sign and a quoted provider name.
        /// </summary>
        protected override void DoBuildHelp(ZalneZa.Common.Console.Help.IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            argdoc.Notes.Add(new ZalneZa.Common.Console.Help.TextUnits.ExampleUnit("Example:"));

            argdoc.Notes.Add(new ZalneZa.Common.Console.Help.TextUnit[]
                    {
                    new ZalneZa.Common.Console.Help.TextUnits.IndentUnit(1),
                    new ZalneZa.Common.Console.Help.TextUnits.ExampleUnit("{0}=\"Microsoft.Jet.OLEDB\"", base.Id.AsString)
                    });
            argdoc.Notes.Add(new ZalneZa.Common.Console.Help.TextUnit[]
                    {
                    new ZalneZa.Common.Console.Help.TextUnits.IndentUnit(1),
                    new ZalneZa.Common.Console.Help.TextUnits.ExampleUnit("{0}=\"MSOLAP\"", base.Id.AsString)
                    });


            argdoc.Notes.Add(new ZalneZa.Common.Console.Help.TextUnit[]
                    {
                    new ZalneZa.Common.Console.Help.TextUnits.IndentUnit(1),
                    new ZalneZa.Common.Console.Help.TextUnits.ExampleUnit("{0}=\"OraOLEDB.Oracle\"", base.Id.AsString)
                    });

            argdoc.Notes.Add(new ZalneZa.Common.Console.Help.TextUnit[]
                    {
                    new ZalneZa.Common.Console.Help.TextUnits.IndentUnit(1),
                    new ZalneZa.Common.Console.Help.TextUnits.ExampleUnit("{0}=\"SQLNCLI10\"", base.Id.AsString)
                    });

        }

    }

    class DBAAuthPasswordArg : PasswordArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("dba-auth-password");

        /// <summary>
        /// Every read returns the escaped form of the base password rather than the raw text, so
        /// escaping the result again would apply the escaping twice.
        /// </summary>
        public override string Password
        {
            get
            {
                return ZalneZa.Common.Console.Common.ConnectionStringEscaper.Escape(base.Password);
            }
        }
    }
}

/*
 * Prints the repository's database providers as a text table on the console. DoExecute connects
 * using the mandatory repository user and password arguments, passes the provider collection to
 * ListProviders, and reports success once the table is written. ListProviders draws a border line,
 * a header row and one row per provider, marking each true capability flag with an X.
 */
using System;
using AlnoLix.Tree;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs.DBAConfig
{
    /// <summary>
    /// Provides textual description of available database providers.
    /// </summary>
    internal class ListDbProvidersJob : RepositoryJob
    {
        #region Constants

        /// <summary>
        /// Id for ListDbProvidersJob
        /// </summary>
        public static readonly JobId ID = JobId.Create("list-db-providers");

        /// <summary>
        /// Alternate names for ListDbProvidersJob
        /// </summary>
	    private static readonly string[] AltNames = { "ListDBProviders" };

        #endregion


        #region Protected Properties

        protected override System.Collections.Generic.IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        protected override System.Collections.Generic.IEnumerable<ArgId> MandatorySpecificArgs
        {
            get { return new[] {RepositoryUserArg.ID, RepositoryPasswordArg.ID}; }
        }

        /// <summary>
        /// Description of what this job (command) does.
        /// </summary>
        public override string HelpDescription
        {
            get { return "Lists supported database providers."; }
        }

        #endregion

        #region  Methods

        /// <summary>
        /// Lists available database providers onto console.
        /// </summary>
        /// <exception cref="Exception"/>
        protected override void DoExecute()
        {
            Root repository = Connect(this);
            ListProviders(repository.DatabaseProviders);
            // Result is set only after every row is printed. An exception from Connect or from the
            // listing propagates out of DoExecute with Result unset here.
            Result = new SuccessResult();
        }

        private static void ListProviders(DatabaseProviders providers)
        {
            // Widths of 20, five times 9, and 45 equal the PadRight widths used in the header and
            // the rows. The extra dashes at both ends match the single spaces in the row format,
            // so the borders line up.
            var line = string.Format(
                "+-{0}+{1}+{2}+{3}+{4}+{5}+{6}-+",
                new string('-', 20),
                new string('-', 9),
                new string('-', 9),
                new string('-', 9),
                new string('-', 9),
                new string('-', 9),
                new string('-', 45)
                );
            Console.WriteLine(line);
            Console.WriteLine(
                "| {0}|{1}|{2}|{3}|{4}|{5}| {6}|",
                " Name".PadRight(20),
                " IsOLAP".PadRight(9),
                " IsRDBMS".PadRight(9),
                " IsSAP".PadRight(9),
                " NTAuth".PadRight(9),
                " UseODBO".PadRight(9),
                " Description".PadRight(45)
                );
            Console.WriteLine(line);
            foreach (var provider in providers)
            {
                // A null Description becomes empty text so that PadRight can be called on it.
                var desc = provider.Description ?? string.Empty;
                // PadRight only pads and never truncates, so a name longer than 20 characters or a
                // description longer than 45 pushes that row's later borders out of line.
                var msg = string.Format(
                    "| {0}|{1}|{2}|{3}|{4}|{5}| {6}|",
                    provider.Name.PadRight(20),
                    X(provider.IsOLAP),
                    X(provider.IsRDBMS),
                    X(provider.IsSAP),
                    X(provider.NTAuthPossible),
                    X(provider.UseODBO),
                    desc.PadRight(45)
                    );
                Console.WriteLine(msg);
            }
            Console.WriteLine(line);
        }

        /// <summary>
        /// Both results are nine characters, the width of a flag column: four spaces, then X or a
        /// space, then four spaces.
        /// </summary>
        private static string X(bool value)
        {
            if (!value)
                return "         ";
            return "    X    ";
        }

        #endregion
    }
}

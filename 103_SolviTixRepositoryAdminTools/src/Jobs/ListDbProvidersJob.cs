/*
 * Prints the database providers from repository metadata as a console table with fixed-width
 * columns, then reports success. ListProviders builds one border string and reuses it above the
 * header, below the header and after the last row. Each boolean capability becomes a centred X or
 * blank cell.
 */
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Repository.Metadata.Objects;
using Console = System.Console;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class ListDbProvidersJob : RepositoryJob
    {
        public static readonly JobId ID = JobId.Create("list-db-providers");

        #region Overridden members

        public override string HelpDescription
        {
            get { return "Lists supported database providers."; }
        }

        protected override void ExecuteJob()
        {
            var metadata = Connect(this);
            ListProviders(metadata.DatabaseProviders);

            Result = new SuccessResult();
        }
        #endregion

        #region Auxilliaries

        private static void ListProviders(DatabaseProviders providers)
        {
            // The border widths match the row format. The first column is "| " plus 20 characters,
            // the flag columns are 9 characters each, and the last is a space plus 45 characters,
            // matching "-" plus 45 dashes.
            var headerUpper = string.Format("+-{0}+{1}+{2}+{3}+{4}+{5}+{6}-+",
                                            new string('-', 20),
                                            new string('-', 9),
                                            new string('-', 9),
                                            new string('-', 9),
                                            new string('-', 9),
                                            new string('-', 9),
                                            new string('-', 45));

            Console.WriteLine(headerUpper);

            Console.WriteLine("| {0}|{1}|{2}|{3}|{4}|{5}| {6}|",
                              " Name".PadRight(20),
                              " IsOLAP".PadRight(9),
                              " IsRDBMS".PadRight(9),
                              " IsSAP".PadRight(9),
                              " NTAuth".PadRight(9),
                              " UseODBO".PadRight(9),
                              " Description".PadRight(45));

            Console.WriteLine(headerUpper);

            foreach (DatabaseProvider provider in providers)
            {
                // A null description prints as blanks. PadRight never truncates, so a name over 20
                // characters or a description over 45 makes its row wider than the borders.
                string description = provider.Description ?? string.Empty;
                string line = string.Format("| {0}|{1}|{2}|{3}|{4}|{5}| {6}|",
                                            provider.Name.PadRight(20),
                                            X(provider.IsOLAP),
                                            X(provider.IsRDBMS),
                                            X(provider.IsSAP),
                                            X(provider.NTAuthPossible),
                                            X(provider.UseODBO),
                                            description.PadRight(45));

                Console.WriteLine(line);
            }

            Console.WriteLine(headerUpper);
        }

        /// <summary>
        /// Returns a 9-character cell so that the flag columns line up with their 9-dash borders.
        /// </summary>
        private static string X(bool value)
        {
            return value ? "    X    " : "         ";
        }

        #endregion
    }
}

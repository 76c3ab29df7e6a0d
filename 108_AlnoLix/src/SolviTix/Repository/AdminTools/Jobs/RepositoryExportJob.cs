/*
 * Exports database objects to a provider-independent file format. RepositoryImpExJob drives the
 * transfer and calls ExecuteTransfer at the step that does the work.
 */
using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Jobs.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class RepositoryExportJob : RepositoryImpExJob
    {
        public static readonly JobId ID = JobId.Create("export-repository");
        private static readonly string[] AltNames = new[] 
        { 
            "repository-export", "RepositoryExport", "ExportRepository",
        };

        protected override System.Collections.Generic.IEnumerable<string> AlternateNames { get { return AltNames; } }

        public override string HelpDescription
        {
            get
            {
                return "Export objects of the database to provider independant file format.";
            }
        }

        /// <summary>
        /// Returns the bool from Transfer.Export, which the base class receives as the outcome of
        /// the transfer.
        /// </summary>
        protected override bool ExecuteTransfer(Transfer t)
        {
            return t.Export();
        }
    }
}

/*
 * Import job whose per-transfer step is Transfer.Replace. Everything else, from argument lists to
 * connecting and error collection, comes from RepositoryImpExJob. Its help describes importing the
 * export file after erasing the target area.
 */
using System.Collections.Generic;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Arguments;
using ZalneZa.Common.ConsoleTools.Arguments.DMDB;
using ZalneZa.Common.ConsoleTools.Arguments.Login;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.IR;
using SolviTix.Repository.AdminTools.Arguments.Ldap;
using SolviTix.Repository.AdminTools.Jobs.ImportExport;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class RepositoryReplaceJob : RepositoryImpExJob
    {
        #region public
              
        public static readonly JobId ID = JobId.Create("replace-repository");

        protected override IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        public override string HelpDescription
        {
            get { return @"Import objects from the export file into the database after erasing the target area."; }
        }

        #endregion
        #region protected

        protected override bool ExecuteTransfer(ImportExport.Transfer t)
        {
            // A false return marks this transfer as failed; RepositoryImpExJob then adds its
            // messages to the error text and continues with the next transfer.
            bool result = t.Replace();
            return result;
        }
        #endregion

        #region private

        /// <summary>
        /// Extra names for this job besides its id.
        /// </summary>
        private static readonly string[] AltNames = new[] { 
            "repository-replace",
            "RepositoryReplace",
            "ReplaceRepository"
        };

        #endregion
    }
}

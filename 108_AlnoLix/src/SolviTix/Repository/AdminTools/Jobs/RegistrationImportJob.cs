/*
 * Imports a repository registration from a text file into the machine configuration and saves it.
 * Configure requires the file to exist before execution starts. DoExecute reads the whole file,
 * passes the text to Registrations.Import, and saves the configuration only if the import
 * succeeds. Two known import errors get specific messages: an existing name and a newer file
 * version. Every other exception, including read and save failures, is reported together with the
 * file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.Tools.Configuration;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using System.IO;


namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class RegistrationImportJob : Job
    {
        public static readonly JobId ID = JobId.Create("import-registration");
        private static readonly string[] altNames = new[] { "ImportRegistration", "RegistrationImport", "Registration-Import" };

        protected override IEnumerable<string> AlternateNames { get { return altNames; } }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                return new[] { FilenameArg.ID };
            }
        }

        public override string HelpDescription
        {
            get
            {
                return "Imports repository registration from a file.";
            }
        }

        public override GroupId Group
        {
            get
            {
                return SolviTix.Repository.AdminTools.Help.KnownGroups.Registration;
            }
        }

        /// <summary>
        /// Replaces the filename argument's validator with a file-exists check, so a wrong path is
        /// rejected during validation.
        /// </summary>
        protected override void Configure()
        {
            SetArgValidator(FilenameArg.ID, ZalneZa.Common.CommandLine.Arguments.ArgumentValueValidator.IsFileExist);
        }

        protected override void DoExecute()
        {
            string filename = GetValue(FilenameArg.ID);

            try
            {
                string text;

                // Reads the full file as text; the Import call parses it.
                using (StreamReader reader = File.OpenText(filename))
                {
                    text = reader.ReadToEnd();
                    reader.Close();
                }
                IRepositoryConfiguration rc = DWCoreConfiguration.Singleton.MachineConfiguration;
                try
                {
                    // Save runs only after Import returns, so a failed import leaves the stored
                    // configuration unsaved.
                    IRepositoryRegistration r = rc.Registrations.Import(text, null);
                    rc.Save();
                    Result = new SuccessResult("Registration of repository '{0}' was successfully imported from {1}", r.Name, filename);
                }
                catch (CommonObjectStoreAlreadyExistException e)
                {
                    Result = new FailureResult("Error: Repository registration with the name '{0}' already exists.", e.Name);
                }
                catch (InvalidConfigurationVersionException)
                {
                    Result = new FailureResult("Error: file is of newer version");
                }
            }
            catch (Exception exp)
            {
                Result = new FailureResult(exp," Error: Failed to import repository registration from {0}", filename);
            }
        }
    }
}
